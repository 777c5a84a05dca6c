/*
 * Splits an Illustrator text object into its contents string and a piece of geometry chosen by the
 * kind of text. The input is read directly as AiText, then replaced by the result of
 * AssignPath.CloneText before any property is read. Contents are output first, then a switch on
 * TextType picks the geometry.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Types;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_TextDeconstruct : GH_Component
    {
        public GH_Ai_TextDeconstruct()
#pragma warning disable CS0618 // Type or member is obsolete
            : base("Deconstruct Text", "DeText", "Decostruct and Illustrator Layer", Constants.LongName, "Text")
#pragma warning restore CS0618 // Type or member is obsolete
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Text", "T", "An Illustrator Text Object", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Text Contents", "T", "The text contents", GH_ParamAccess.item);
            // A geometry parameter so that it can carry either the point or the curve chosen
            // below.
            pManager.AddGeometryParameter("Geometry", "G", "The geometry of the text object", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Starts as an AiTextEmpty instance; a missing input returns before it is used.
            AiText text = new AiTextEmpty();
            if (!DA.GetData(0, ref text)) return;
            text = AssignPath.CloneText(text);

            DA.SetData(0, text.Contents);
            // Paragraph text is cast to AiTextPoint and gives its origin point, while Path and
            // Area text give their curve. Any other TextType, such as Empty, leaves the geometry
            // output unset, though the contents are still output.
            switch (text.TextType)
            {
                case AiText.TextTypes.Paragraph:
                    AiTextPoint textPoint = (AiTextPoint)text;
                    DA.SetData(1, textPoint.Origin);
                    break;
                case AiText.TextTypes.Path:
                    AiTextCurve textCurve = (AiTextCurve)text;
                    DA.SetData(1, textCurve.Curve);
                    break;
                case AiText.TextTypes.Area:
                    AiTextArea textArea = (AiTextArea)text;
                    DA.SetData(1, textArea.Curve);
                    break;
            }

        }



        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Text_De_01;



        public override Guid ComponentGuid
        {
            get { return new Guid("2a3b294c-f3e4-4d0f-a12e-fce417c745de"); }
        }
    }
}
