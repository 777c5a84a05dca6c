using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using CORE.Toolkit.Adobe.Ai;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Images
{
    /// <summary>
    /// Grasshopper component that lists the images in an Illustrator document.
    /// </summary>
    public class GH_Ai_Img_GetByDoc : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GH_Ai_Img_GetByDoc class.
        /// </summary>
        public GH_Ai_Img_GetByDoc() : base(
            "Get Images by Document",
            "DocImgs",
            "Get Illustrator Images in an Illustrator Document",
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
                Constants.Document.Name,
                Constants.Document.NickName,
                Constants.Document.Input,
                GH_ParamAccess.item
                );
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Image.Name,
                Constants.Image.NickName,
                Constants.Image.Outputs,
                GH_ParamAccess.list
                );
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo aiDocGoo = null;
            AiDoc aiDoc = null;

            if (!DA.GetData(0, ref aiDocGoo)) { return; }
            // If the input cannot be converted to an AiDoc, the solve returns with no output.
            if (!CastGoo.ToAiDoc(aiDocGoo, ref aiDoc)) { return; }

            // Whatever list GetImages returns is output directly, without filtering.
            List<AiImage> images = aiDoc.GetImages();

            DA.SetDataList(0, images);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get => Properties.Resources.ill_Image_Get_By_Layer;
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper uses this ID to find the component in saved definitions.
            get { return new Guid("70754d35-9ba7-4545-a145-043c1d21c7d3"); }
        }
    }
}
