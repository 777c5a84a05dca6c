/*
 * Changes the font attributes of an Illustrator text object after the input passes through
 * AssignPath.CloneText. Family, size, color and justification are each applied only when supplied.
 * The Justification input offers the AiText.Justifications members as named integer values, and
 * the chosen integer is cast back to the enum for each text type. Point text treats Left
 * differently from the other types.
 */
using System;

using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_Txt_ModifyFont : GH_Component
    {
        public GH_Ai_Txt_ModifyFont() : base("Modify Text Font", "ModTxtFont", "Modifies an Illustrator Text object's font attributes", Constants.LongName, Constants.Texts) { }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.TextObj.Name, Constants.TextObj.NickName, Constants.TextObj.Input, GH_ParamAccess.item);
            pManager.AddTextParameter("Font", "F", "Set the Font Family" + Environment.NewLine + Environment.NewLine + "Names with Sub Styles should be formatted as follows (Roboto-Regular)", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager.AddNumberParameter("Size", "S", "Set the size of the Text characters", GH_ParamAccess.item);
            pManager[2].Optional = true;
            pManager.AddColourParameter("Color", "C", "Set the color of the Text", GH_ParamAccess.item);
            pManager[3].Optional = true;
            pManager.AddIntegerParameter("Justification", "J", "Set the paragraph justification of the Text", GH_ParamAccess.item);
            pManager[4].Optional = true;

            // Index 4 is the Justification integer parameter added just above, so this cast
            // matches it. Each enum member is registered under its name with its integer value, so
            // the input can be picked by name and turned back into the enum with a plain cast.
            var param = (Param_Integer)pManager[4];
            foreach (AiText.Justifications just in Enum.GetValues(typeof(AiText.Justifications)))
            {
                param.AddNamedValue(just.ToString(), (int)just);
            }
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.TextObj.Name, Constants.TextObj.NickName, Constants.TextObj.Output, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiText text = new AiTextEmpty();
            string font = string.Empty;
            // These defaults, NaN for size and Color.Empty for color, are written only when the
            // matching got flag is true.
            double size = double.NaN;
            Color color = Color.Empty;
            int just = 0;

            bool gotFont = DA.GetData(1, ref font);
            bool gotSize = DA.GetData(2, ref size);
            bool gotColor = DA.GetData(3, ref color);
            bool gotJust = DA.GetData(4, ref just);

            // The return value is ignored, so a missing text leaves the AiTextEmpty default to be
            // cloned and modified.
            DA.GetData(0, ref text);
            text = AssignPath.CloneText(text);

            // Every space is removed from the family name, so "Roboto - Regular" becomes
            // "Roboto-Regular", the hyphenated form the input description asks for.
            if (gotFont) font = font.Replace(" ", string.Empty);

            // A TextType outside these four cases sets no output.
            switch (text.TextType)
            {
                case AiText.TextTypes.Point:
                    {
                        AiTextPoint tp = (AiTextPoint)text;
                        if (gotFont) tp.Family = font;
                        if (gotSize) tp.Size = size;
                        if (gotColor) tp.TextColor = color;
                        if (gotJust)
                        {
                            // Only for point text, a Left value is swapped for FullJustify before
                            // it is assigned; curve, box and empty text take the integer as given.
                            if (just == (int)AiText.Justifications.Left) just = (int)AiText.Justifications.FullJustify;
                            tp.Justification = (AiText.Justifications)just;
                        }

                        DA.SetData(0, tp);
                        break;
                    }
                case AiText.TextTypes.Curve:
                    {
                        AiTextCurve tc = (AiTextCurve)text;
                        if (gotFont) tc.Family = font;
                        if (gotSize) tc.Size = size;
                        if (gotColor) tc.TextColor = color;
                        // The integer is cast to the enum without a range check, so a value
                        // outside the named members is stored as it is.
                        if (gotJust) tc.Justification = (AiText.Justifications)just;

                        DA.SetData(0, tc);
                        break;
                    }
                case AiText.TextTypes.Box:
                    {
                        AiTextArea ta = (AiTextArea)text;
                        if (gotFont) ta.Family = font;
                        if (gotSize) ta.Size = size;
                        if (gotColor) ta.TextColor = color;
                        if (gotJust) ta.Justification = (AiText.Justifications)just;

                        DA.SetData(0, ta);
                        break;
                    }
                case AiText.TextTypes.None:
                    {
                        AiTextEmpty te = (AiTextEmpty)text;
                        if (gotFont) te.Family = font;
                        if (gotSize) te.Size = size;
                        if (gotColor) te.TextColor = color;
                        if (gotJust) te.Justification = (AiText.Justifications)just;

                        DA.SetData(0, te);
                        break;
                    }
            }
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Text_Font_01;
        public override Guid ComponentGuid => new Guid("fa3d4382-61ca-413e-a151-e6181a033623");
    }
}
