/*
 * Changes the contents and opacity of an Illustrator text object and leaves any value that was not
 * supplied as it was. Both optional inputs are read before the text, and opacity is clamped to 0
 * to 1. The text input is passed through AssignPath.CloneText and cast by TextType, so the
 * supplied values are set on the concrete type before it is output.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Types;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Collections;
using Rhino.Geometry;
using System;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_TextModify : GH_Component
    {
        public GH_Ai_TextModify()
#pragma warning disable CS0618 // Type or member is obsolete
            : base("Modify Text", "ModText", "Modifies an Illustrator text object's attributes", Constants.LongName, "Text")
#pragma warning restore CS0618 // Type or member is obsolete
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Text", "T", "A Text Object", GH_ParamAccess.item);
            pManager.AddTextParameter("Contents", "C", "The contents", GH_ParamAccess.item);
            pManager[1].Optional = true;
            // The stated 0 to 1 range is enforced in SolveInstance by clamping, not by the
            // parameter itself.
            pManager.AddNumberParameter("Opacity", "O", "Modify the opacity of the path (0-1)", GH_ParamAccess.item);
            pManager[2].Optional = true;
            
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Text", "T", "The updated text object", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {

        #region Collect data
            //Check if data has been filled
            AiText text = new AiTextEmpty();
            string newContents = string.Empty;
            // This initial 1 is never applied, because Opacity is written only when opacitySet is
            // true.
            double newOpacity = 1;
            bool contentsSet = DA.GetData(1, ref newContents);
            bool opacitySet = DA.GetData(2, ref newOpacity);

            // Clamps before the switch, so every branch receives a value from 0 to 1; for example,
            // 1.4 becomes 1 and -0.2 becomes 0.
            if (newOpacity > 1) newOpacity = 1;
            if (newOpacity < 0) newOpacity = 0;

            // The return value is ignored; with no text input, the AiTextEmpty created above is
            // what gets cloned and edited.
            DA.GetData(0, ref text);
            text = AssignPath.CloneText(text);

            // Each branch casts to the class that matches TextType before setting Contents and
            // Opacity. A TextType outside these four cases sets no output.
            switch (text.TextType)
            {
                case AiText.TextTypes.Paragraph:
                    AiTextPoint textPoint = (AiTextPoint)text;
                    if (contentsSet) textPoint.Contents = newContents;
                    if (opacitySet) textPoint.Opacity = newOpacity;
                    DA.SetData(0, textPoint);
                    break;
                case AiText.TextTypes.Path:
                    AiTextCurve textCurve = (AiTextCurve)text;
                    if (contentsSet) textCurve.Contents = newContents;
                    if (opacitySet) textCurve.Opacity = newOpacity;
                    DA.SetData(0, textCurve);
                    break;
                case AiText.TextTypes.Area:
                    AiTextArea textArea = (AiTextArea)text;
                    if (contentsSet) textArea.Contents = newContents;
                    if (opacitySet) textArea.Opacity = newOpacity;
                    DA.SetData(0, textArea);
                    break;
                case AiText.TextTypes.Empty:
                    AiTextEmpty textEmpty = (AiTextEmpty)text;
                    if (contentsSet) textEmpty.Contents = newContents;
                    if (opacitySet) textEmpty.Opacity = newOpacity;
                    DA.SetData(0, textEmpty);
                    break;
            }

        #endregion
        }


        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Text_Modify_01;



        public override Guid ComponentGuid
        {
            get { return new Guid("5df44efb-0bd9-4555-804b-47ccb72c329b"); }
        }
    }
}
