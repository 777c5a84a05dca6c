/*
 * Splits an Illustrator artboard wrapper into its name and its boundary rectangle. The input
 * arrives as raw goo and is converted with CastGoo.ToAiArtboard. If the conversion fails, neither
 * output is set.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    /// <summary>
    /// Adds an Illustrator wrapper of an Illustrator Artboard to a Grasshopper script.
    /// </summary>
    public class GH_Ai_Brd_Deconstruct : GH_Component
    {
        public GH_Ai_Brd_Deconstruct() : base("Deconstruct Artboard", "DeBrd", "Deconstruct an Illustrator Artboard", Constants.LongName, Constants.Artboards) { }
        /// <summary>
        /// Tertiary exposure puts it in the third group of the Artboards sub-tab, after the get/set
        /// and modify components.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Artboard.Name, Constants.Artboard.NickName, Constants.Artboard.Input, GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "The Artboard's name", GH_ParamAccess.item);
            pManager.AddRectangleParameter("Rectangle", "R", "The Artboard's boundary rectangle", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo artboardGoo = null;
            AiArtBoard artboard = null;
            // The input is first read as IGH_Goo rather than as AiArtBoard, so the project's own
            // CastGoo conversion decides what counts as an artboard.
            if (!DA.GetData(0, ref artboardGoo)) return;
            // A false result from the cast leaves both outputs empty.
            if (!CastGoo.ToAiArtboard(artboardGoo, ref artboard)) return;

            // Output indices follow registration order: 0 is Name, 1 is Rectangle.
            DA.SetData(0, artboard.Name);
            // Boundary is a Rhino Rectangle3d, which matches the rectangle output parameter
            // registered above.
            DA.SetData(1, artboard.Boundary);
        }

        protected override System.Drawing.Bitmap Icon => Resources.ill_Artboard_De_01;

        public override Guid ComponentGuid => new Guid("0cde226e-329b-44fd-b84c-1fdad41ad292");

    }
}
