/*
 * Grasshopper component that reads an Illustrator layer as generic input and converts it with
 * CastGoo to an AiLayer. It outputs, as a list, the images returned by the layer's GetImages.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;


namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Images
{
    public class GH_Ai_Img_GetByLyr : GH_Component
    {
        public GH_Ai_Img_GetByLyr()
          : base("Get Images by Layer", "LyrImgs", "Get Illustrator Images in an Illustrator Layer", Constants.LongName, Constants.Images)
        {
        }

        #region Properties

        /// <summary>
        /// The hidden flag keeps the component out of the toolbar ribbon, while the obscure and
        /// secondary flags stay set alongside it.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden | GH_Exposure.obscure | GH_Exposure.secondary;

        #endregion

        #region Methods

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Layer.Name, Constants.Layer.NickName, Constants.Layer.Input, GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Image.Name, Constants.Image.NickName, Constants.Image.Outputs, GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // gather input params
            IGH_Goo ghInLyr = null;
            if (!DA.GetData(0, ref ghInLyr)) return;
            AiLayer inLyr = null;
            // If the input is missing or CastGoo cannot produce an AiLayer, the solve ends here
            // and GetImages is never called.
            if (!CastGoo.ToAiLayer(ghInLyr, ref inLyr)) return;
            List<AiImage> outImgs = inLyr.GetImages();

            // Each AiImage becomes its own item in the list output.
            DA.SetDataList(0, outImgs);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Image_Get_By_Lyr;
        #endregion

        #region Identity

        public override Guid ComponentGuid => new Guid("cf80a06d-710b-471e-a59b-5bd3fcd1085d");

        #endregion
    }
}
