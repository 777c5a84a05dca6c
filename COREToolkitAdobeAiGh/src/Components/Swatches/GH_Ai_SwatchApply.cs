/*
 * Applies a swatch to a path. SolveInstance reads a path and a swatch, calls the swatch's
 * ApplyToPath on that path, and outputs the same path object. If either input cannot be read, the
 * solve stops and the output is left empty.
 */
using System;
using System.Drawing;
using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using CORE.Toolkit.Adobe.Ai;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Swatches
{
    public class GH_Ai_SwatchApply : GH_Component
    {
        public GH_Ai_SwatchApply () : base (
            "Apply Swatch",
            "ApplySwatch",
            "Apply an Illustrator Swatch to an Illustrator Path object",
            Constants.LongName,
            Constants.Graphics)
        {
        }

        /// <summary>
        /// Places the component in the fourth section of its toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(
            GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Path.Name,
                Constants.Path.NickName,
                Constants.Path.Input,
                GH_ParamAccess.item);

            pManager.AddGenericParameter(
                Constants.Swatch.Name,
                Constants.Swatch.NickName,
                Constants.Swatch.Input,
                GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(
            GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Path.Name,
                Constants.Path.NickName,
                Constants.Path.Output,
                GH_ParamAccess.item);
        }

        protected override void SolveInstance (IGH_DataAccess DA)
        {
            // The starting value is replaced when GetData succeeds; it is only the variable's
            // initial value.
            AiPath aiPath = new AiPathEmpty();
            // Generic inputs are read straight into the typed variable; if nothing can be read,
            // there is no output.
            if (!DA.GetData(0, ref aiPath)) return;

            AiSwatch aiSwatch = null;
            if (!DA.GetData(1, ref aiSwatch)) return;

            // Any changes ApplyToPath makes are visible through the path that is output next.
            aiSwatch.ApplyToPath(aiPath);

            DA.SetData(0, aiPath);
        }

        protected override Bitmap Icon
        {
            get
            {
                return Properties.Resources.ill_Swatch_01;
            }
        }

        /// <summary>
        /// Saved definitions find this component by this identifier, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("55b8a5e3-03e7-4bc0-9846-06c6eff99297"); }
        }
    }
}
