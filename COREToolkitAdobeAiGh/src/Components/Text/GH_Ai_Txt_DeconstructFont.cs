/*
 * Reads the font settings of an Illustrator text object after AssignPath.CloneText. It outputs the
 * family, the size, a color whose alpha comes from the text's opacity, and the justification as
 * its enum name.
 */
using System;

using System.Drawing;

using Grasshopper.Kernel;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_Txt_DeconstructFont : GH_Component
    {
        public GH_Ai_Txt_DeconstructFont() : base("Deconstruct Text Font", "DeTxtFont", "Deconstruct and Illustrator Text object's font", Constants.LongName, Constants.Texts) { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.TextObj.Name, Constants.TextObj.NickName, Constants.TextObj.Input, GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Font", "F", "The Font Family", GH_ParamAccess.item);
            pManager.AddNumberParameter("Size", "S", "The Text Character Size", GH_ParamAccess.item);
            pManager.AddColourParameter("Color", "C", "The Text Color", GH_ParamAccess.item);
            pManager.AddTextParameter("Justification", "J", "The paragraph justification of the text", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiText text = new AiTextEmpty();
            // With no text input the solve ends and all four outputs stay unset.
            if (!DA.GetData(0, ref text)) return;

            text = AssignPath.CloneText(text);

            DA.SetData(0, text.Family);
            DA.SetData(1, text.Size);

            Color color = text.TextColor;
            // Opacity from 0 to 1 scales to an alpha from 0 to 255, cut down by the int cast: 0.5
            // gives 127.5, which becomes 127. FromArgb accepts alpha only from 0 to 255, so this
            // depends on Opacity staying between 0 and 1.
            color = Color.FromArgb((int)(text.Opacity * 255), color);
            DA.SetData(2, color);
            // The justification is output as its enum member name, not its integer value.
            DA.SetData(3, text.Justification.ToString());
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Text_01;
        public override Guid ComponentGuid => new Guid("fd797094-0db0-4a8a-9299-ea1b270f8336");
    }
}
