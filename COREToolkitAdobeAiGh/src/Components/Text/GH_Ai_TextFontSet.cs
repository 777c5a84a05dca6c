/*
 * Applies optional font changes (family, size, colour and justification) to the Illustrator text
 * object returned by AssignPath.CloneText. Each optional input is read first, and a flag records
 * whether it was supplied. The text input is then read and cloned, and only supplied values are
 * written after casting the object to its concrete type by TextType. Font names lose all spaces,
 * and for paragraph text a Left justification is stored as FullJustify. The modified object is
 * output; a TextType outside the four handled cases produces no output.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Types;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_TextFontSet : GH_Component
    {
        public GH_Ai_TextFontSet()
#pragma warning disable CS0618 // Type or member is obsolete
            : base("Modify Text Font", "Modify Font", "Modifies an Illustrator text object's font attributes", Constants.LongName, "Text")
#pragma warning restore CS0618 // Type or member is obsolete
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Text", "T", "An Illustrator Text Object", GH_ParamAccess.item);
            // The description asks for family and style joined with a hyphen, and SolveInstance
            // strips any spaces as well.
            pManager.AddTextParameter("Font", "F", "The Font Family" + Environment.NewLine + Environment.NewLine + "Names with Sub Styles should be formatted as follows (Roboto-Regular)", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager.AddNumberParameter("Size", "S", "The size of the text characters", GH_ParamAccess.item);
            pManager[2].Optional = true;
            pManager.AddColourParameter("Color", "C", "The color of the text", GH_ParamAccess.item);
            pManager[3].Optional = true;
            pManager.AddIntegerParameter("Justification", "J", "The paragraph justification of the text", GH_ParamAccess.item);
            pManager[4].Optional = true;
            // The cast relies on index 4 being the integer parameter added just above.
            Param_Integer param = (Param_Integer)pManager[4];
            // Registers every Justifications member as a named value, pairing its name with its
            // integer, so users can pick a member by name.
            foreach (AiText.Justifications j in Enum.GetValues(typeof(AiText.Justifications)))
            {
                param.AddNamedValue(j.ToString(), (int)j);
            }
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
            string newFont = string.Empty;
            // These initial values are never applied; each one is written to the text only when
            // its matching flag is true.
            double newSize = double.NaN;
            System.Drawing.Color newColor = System.Drawing.Color.Empty;
            int newJust = 0;
            bool fontSet = DA.GetData(1, ref newFont);
            bool sizeSet = DA.GetData(2, ref newSize);
            bool colorSet = DA.GetData(3, ref newColor);
            bool justSet = DA.GetData(4, ref newJust);

            // The return value is ignored, so with no text input the AiTextEmpty created above is
            // what gets cloned and edited.
            DA.GetData(0, ref text);
            text = AssignPath.CloneText(text);
            
            if (fontSet)
                newFont = newFont.Replace(" ", string.Empty);

            switch (text.TextType)
            {
                case AiText.TextTypes.Paragraph:
                    AiTextPoint textPoint = (AiTextPoint)text;
                    if (fontSet) textPoint.Family = newFont;
                    if (sizeSet) textPoint.Size = newSize;
                    if (colorSet) textPoint.TextColor = newColor;
                    if (justSet)
                    {
                        // Only the paragraph branch remaps Left to FullJustify; the Path, Area and
                        // Empty branches store the selected value unchanged.
                        if (newJust == (int)AiText.Justifications.Left) newJust = (int)AiText.Justifications.FullJustify;
                        textPoint.Justification = (AiText.Justifications)newJust;
                    }
                    DA.SetData(0, textPoint);
                    break;
                case AiText.TextTypes.Path:
                    AiTextCurve textCurve = (AiTextCurve)text;
                    if (fontSet) textCurve.Family = newFont;
                    if (sizeSet) textCurve.Size = newSize;
                    if (colorSet) textCurve.TextColor = newColor;
                    if (justSet) textCurve.Justification = (AiText.Justifications)newJust;
                    DA.SetData(0, textCurve);
                    break;
                case AiText.TextTypes.Area:
                    AiTextArea textArea = (AiTextArea)text;
                    if (fontSet) textArea.Family = newFont;
                    if (sizeSet) textArea.Size = newSize;
                    if (colorSet) textArea.TextColor = newColor;
                    if (justSet) textArea.Justification = (AiText.Justifications)newJust;
                    DA.SetData(0, textArea);
                    break;
                // Empty text accepts the same edits and is still output.
                case AiText.TextTypes.Empty:
                    AiTextEmpty textEmpty = (AiTextEmpty)text;
                    if (fontSet) textEmpty.Family = newFont;
                    if (sizeSet) textEmpty.Size = newSize;
                    if (colorSet) textEmpty.TextColor = newColor;
                    if (justSet) textEmpty.Justification = (AiText.Justifications)newJust;
                    DA.SetData(0, textEmpty);
                    break;
            }

        #endregion
        }


        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Text_Font_01;



        public override Guid ComponentGuid
        {
            get { return new Guid("fa3d4382-61ca-413e-a151-e6181a033623"); }
        }
    }
}
