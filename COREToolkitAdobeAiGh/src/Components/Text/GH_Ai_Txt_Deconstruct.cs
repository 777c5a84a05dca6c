/*
 * Splits an Illustrator text object into its contents and its placement geometry. The input passes
 * through AssignPath.CloneText, its contents go to the first output, and its TextType picks which
 * geometry goes to the second.
 */
using System;

using System.Drawing;

using Grasshopper.Kernel;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_Txt_Deconstruct : GH_Component
    {
        public GH_Ai_Txt_Deconstruct() : base("Deconstruct Text", "DeTxt", "Deconstruct an Illustrator Text object", Constants.LongName, Constants.Texts) { }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.TextObj.Name, Constants.TextObj.NickName, Constants.TextObj.Input, GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Text Contents", "T", "The Text Object contents", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Geometry", "G", "The geometry defining the text object placement", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiText text = new AiTextEmpty();
            // A missing text input ends the solve before either output is set.
            if (!DA.GetData(0, ref text)) return;

            text = AssignPath.CloneText(text);

            DA.SetData(0, text.Contents);

            // Point text gives its Origin, curve text its Curve, and box text the Curve of its
            // AiTextArea. Each cast relies on TextType matching the object's actual subtype. A
            // TextType of None matches no case, so the geometry output stays empty while the
            // contents output is still set.
            switch (text.TextType)
            {
                case AiText.TextTypes.Point:
                    {
                        AiTextPoint textPoint = (AiTextPoint)text;
                        DA.SetData(1, textPoint.Origin);
                        break;
                    }
                case AiText.TextTypes.Curve:
                    {
                        AiTextCurve textCurve = (AiTextCurve)text;
                        DA.SetData(1, textCurve.Curve);
                        break;
                    }
                case AiText.TextTypes.Box:
                    {
                        AiTextArea textArea = (AiTextArea)text;
                        DA.SetData(1, textArea.Curve);
                        break;
                    }
            }
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Text_De_01;
        public override Guid ComponentGuid => new Guid("2a3b294c-f3e4-4d0f-a12e-fce417c745de");
    }
}
