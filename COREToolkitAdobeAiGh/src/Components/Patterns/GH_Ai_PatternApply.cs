using System;
using Grasshopper.Kernel;
using Rhino.Geometry;

using CORE.Toolkit.Adobe.Ai;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Patterns
{
    /// <summary>
    /// Grasshopper component that applies an AiPattern to an AiPath and passes the same path object
    /// on.
    /// </summary>
    public class GH_Ai_PatternApply : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GH_Ai_PatternApply class.
        /// </summary>
        public GH_Ai_PatternApply() : base(
            "Apply Pattern",
            "ApplyPat",
            "Apply a Illustrator Pattern to an Illustrator Path object",
            Constants.LongName,
            Constants.Graphics)
        { }

        /// <summary>
        /// Sets the exposure level for the component.
        /// </summary>
        public override GH_Exposure Exposure { get => GH_Exposure.hidden; }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Path.Name,
                Constants.Path.NickName,
                Constants.Path.Input,
                GH_ParamAccess.item
                );
            pManager.AddGenericParameter(
                Constants.Pattern.Name,
                Constants.Pattern.NickName,
                Constants.Pattern.Input,
                GH_ParamAccess.item
                );
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Path.Name,
                Constants.Path.NickName,
                Constants.Path.Output,
                GH_ParamAccess.item
                );
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // This starts as an empty path so the variable is never null before GetData fills it.
            AiPath path = new AiPathEmpty();
            if (!DA.GetData(0, ref path)) { return; }

            AiPattern pattern = null;
            // If no pattern is connected the solve returns before the pattern is used.
            if (!DA.GetData(1, ref pattern)) { return; }

            // This changes the path instance it receives, and that same instance is output.
            pattern.ApplyToPath(path);

            DA.SetData(0, path);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get => Properties.Resources.ill_Pattern_01;
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper uses this ID to find the component in saved definitions.
            get { return new Guid("230dc0ca-c6e5-4ba7-a00e-74a69a8e2006"); }
        }
    }
}
