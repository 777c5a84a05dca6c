/*
 * Reads an Illustrator text object's font family, size, colour and justification onto four
 * outputs. The colour combines the text's RGB with an alpha derived from its Opacity.
 * Justification is output as the enum member's name string.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Types;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_TextFont : GH_Component
    {
        public GH_Ai_TextFont()
#pragma warning disable CS0618 // Type or member is obsolete
            : base("Get Text Font", "DeFont", "Decostruct and Illustrator Text Font", Constants.LongName, "Text")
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
            pManager.AddTextParameter("Font", "F", "The Font Family", GH_ParamAccess.item);
            pManager.AddNumberParameter("Size", "S", "The size of the text characters", GH_ParamAccess.item);
            pManager.AddColourParameter("Color", "C", "The color of the text", GH_ParamAccess.item);
            pManager.AddTextParameter("Justification", "J", "The paragraph justification of the text", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiText text = new AiTextEmpty();
            if (!DA.GetData(0, ref text)) return;
            // The properties below are read from the CloneText result, not from the incoming
            // object.
            text = AssignPath.CloneText(text);

            DA.SetData(0, text.Family);
            DA.SetData(1, text.Size);
            Color color = text.TextColor;
            // Opacity on a 0 to 1 scale becomes an alpha of 0 to 255, truncated by the int cast.
            // For example, 0.5 gives 127, and the RGB of TextColor is kept.
            color = Color.FromArgb((int)(text.Opacity * 255), color);
            DA.SetData(2, color);
            // Emits the enum member name, which is the same string the Modify Text Font component
            // registers as a named value for its Justification input.
            DA.SetData(3, text.Justification.ToString());
        }



        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Text_01;



        public override Guid ComponentGuid
        {
            get { return new Guid("fd797094-0db0-4a8a-9299-ea1b270f8336"); }
        }
    }
}
