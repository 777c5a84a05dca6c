using System;

using Grasshopper.Kernel;
using Rhino.Geometry;

using CORE.Toolkit.Adobe.Ai;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Images
{
    /// <summary>
    /// Grasshopper component that outputs the boundary rectangle of an AiImage.
    /// </summary>
    public class GH_Ai_Img_Deconstruct : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GH_Ai_Img_Deconstruct class.
        /// </summary>
        public GH_Ai_Img_Deconstruct() : base(
            "Deconstruct Image",
            "DeImg",
            "Deconstruct an Illustrator Image Object",
            Constants.LongName,
            Constants.Images)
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
                Constants.Image.Name,
                Constants.Image.NickName,
                Constants.Image.Input,
                GH_ParamAccess.item
                );
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddRectangleParameter(
                "Boundary Rectangle",
                "R",
                "The Image Boundary",
                GH_ParamAccess.item
                );
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiImage image = null;
            // With no image connected the solve returns and the boundary stays empty.
            if (!DA.GetData(0, ref image)) { return; }

            // The rectangle comes from AiImage.GetBoundary.
            DA.SetData(0, image.GetBoundary());
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get => Properties.Resources.ill_Image_Deconstruct;
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper uses this ID to find the component in saved definitions.
            get { return new Guid("a54bb915-816e-436d-b061-98e32b3adb8d"); }
        }
    }
}
