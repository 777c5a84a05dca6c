/*
 * Applies an Illustrator brush wrapper to an Illustrator path wrapper and outputs the path. Both
 * inputs are read directly as AiPath and AiBrush through GetData's conversion, without CastGoo.
 * The brush does the work through AiBrush.ApplyToPath.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    /// <summary>
    /// Applies an Illustrator Brush to an Illustrator Path in a Grasshopper script.
    /// </summary>
    public class GH_Ai_BrushApply : GH_Component
    {
        public GH_Ai_BrushApply() : base("Apply Brush", "ApplyBrs", "Apply an Illustrator Brush to an Illustrator Path object", Constants.LongName, Constants.Graphics) {}

        /// <summary>
        /// Primary exposure puts it in the first group of the Graphics sub-tab.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Path.Name, Constants.Path.NickName, Constants.Path.Input, GH_ParamAccess.item);
            pManager.AddGenericParameter(Constants.Brush.Name, Constants.Brush.NickName, Constants.Brush.Input, GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Path.Name, Constants.Path.NickName, Constants.Path.Output, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The AiPathEmpty instance is only an initial value; a successful GetData replaces it
            // with the incoming path.
            AiPath path = new AiPathEmpty();
            // A missing or unconvertible path stops the solve before the brush is read.
            if (!DA.GetData(0, ref path)) return;

            AiBrush brush = null;
            // The brush must also convert, otherwise nothing is applied and no path is output.
            if (!DA.GetData(1, ref brush)) return;

            // ApplyToPath receives the path object, and that same reference is then written to the
            // output.
            brush.ApplyToPath(path);
            DA.SetData(0, path);
        }

        protected override System.Drawing.Bitmap Icon => Resources.ill_Brush_01;

        public override Guid ComponentGuid => new Guid("7b5f4671-7c30-4b4e-a7d0-09fdb2f663a6");
    }
}
