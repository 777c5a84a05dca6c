/*
 * Passes whatever single item arrives on the input to AssignPath.SetPath and writes the returned
 * AiPath to the output. No type check happens here, so any handling of points, curves, Breps,
 * meshes or existing Path objects is up to SetPath.
 */
using System;
using System.Drawing;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Paths
{
    public class GH_Ai_PathConvert : GH_Component
    {
        public GH_Ai_PathConvert()
            : base("Create Path", "Create Path", "Converts geometry to a Path", Constants.LongName, "Paths")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // With item access the solve runs once per incoming item, so a list of geometry
            // produces one path per element.
            pManager.AddGenericParameter("Geometry / Paths", "G/P", "A list of Path objects or geometry to draw (Point, Curve, Brep, Mesh)", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Path", "P", "The Illustrator Path", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Local Input
            IGH_Goo gooGArt = null;

            // Local Output
            AiPath cPath = null;

            if (!DA.GetData(0, ref gooGArt)) { return; }

            // The raw goo is handed over uncast, and the choice of conversion is made inside
            // SetPath.
            cPath = AssignPath.SetPath(gooGArt);

            // The result is written without a null check.
            DA.SetData(0, cPath);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.ill_Path_Make_01; }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("5372b2a3-27b2-44d9-b36b-af56b9444151"); }
        }
    }
}
