using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using CORE.Toolkit.Adobe.Ai;
using CORE.Toolkit.Adobe.Ai.Gh.Properties;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Paths
{
    /// <summary>
    /// Grasshopper component that turns Rhino geometry, or an existing path, into an AiPath.
    /// </summary>
    public class GH_Ai_Pth_Convert : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GH_Ai_Pth_Convert class.
        /// </summary>
        public GH_Ai_Pth_Convert() : base(
            "Convert To Path",
            "ToPath",
            "Convert Rhino Geometry to an Illustrator Path",
            Constants.LongName,
            Constants.Paths)
        { }

        /// <summary>
        /// Sets the exposure level for the component.
        /// </summary>
        public override GH_Exposure Exposure { get => GH_Exposure.primary; }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The input is generic so that points, curves, breps, meshes and paths all arrive
            // through the one input.
            pManager.AddGenericParameter(
                "Geometry / Path",
                "G/P",
                "An Illustrator Path Object or Rhino Geometry to draw (Point, Curve, Brep, Mesh)",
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
            IGH_Goo geo = null;
            if (!DA.GetData(0, ref geo)) { return; }

            // AssignPath.SetPath chooses the conversion based on the runtime type of the goo.
            AiPath path = AssignPath.SetPath(geo);

            DA.SetData(0, path);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get => Properties.Resources.ill_Path_Make_01;
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper uses this ID to find the component in saved definitions.
            get { return new Guid("5372b2a3-27b2-44d9-b36b-af56b9444151"); }
        }
    }
}
