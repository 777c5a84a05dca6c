using System;
using Grasshopper.Kernel;
using Rhino.Geometry;

using CORE.Toolkit.Adobe.Ai;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Images
{
    /// <summary>
    /// Grasshopper component that crops an image with a closed planar curve and passes the image on.
    /// </summary>
    public class GH_Ai_Img_Crop : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GH_Ai_Img_Crop class.
        /// </summary>
        public GH_Ai_Img_Crop() : base(
            "Crop Image",
            "CrpImg",
            "Crop an Illustrator Image with a Closed Planar Curve",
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
            // A single AiImage item comes in.
            pManager.AddGenericParameter(
                Constants.Image.Name,
                Constants.Image.NickName,
                Constants.Image.Input,
                GH_ParamAccess.item
                );
            pManager.AddCurveParameter("Curve", "C", "A closed and planar curve", GH_ParamAccess.item);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // This is declared as a single image item.
            pManager.AddGenericParameter(
                Constants.Image.Name,
                Constants.Image.NickName,
                Constants.Image.Output,
                GH_ParamAccess.item
                );
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiImage image = null;
            if (!DA.GetData(0, ref image)) { return; }
            Curve curve = null;
            if (!DA.GetData(1, ref curve)) { return; }

            image.Crop(curve);
            DA.SetData(0, image);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get => Properties.Resources.ill_Image_Add_Rect;
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper uses this ID to find the component in saved definitions.
            get { return new Guid("3dcf9243-0fdb-43be-bd26-dae2dcf6924c"); }
        }
    }
}
