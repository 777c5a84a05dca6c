/*
 * Places image files on an Illustrator layer, each fitted into a rectangle. SolveInstance reads
 * file paths and rectangles, then pads the shorter list by repeating its last item so both lists
 * reach the same length. It then builds one AiImage per pair with the chosen fitting mode and
 * places it on the layer. Images are created only when Bake is true and the layer input converts
 * to an AiLayer. The built images and the layer are passed downstream.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using CORE.Toolkit.Adobe.Ai;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Images
{
    public class GH_Ai_Img_AddArea : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GH_Ai_Img_AddArea class.
        /// </summary>
        public GH_Ai_Img_AddArea() : base(
            "Add Image",
            "AddImg",
            "Add an Illustrator Image to an Illustrator Document",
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
            // Input 0 takes a list of file paths, so one component can place several images in one
            // solve.
            pManager.AddTextParameter(
                Constants.FilePath.Name,
                Constants.FilePath.NickName,
                Constants.FilePath.Input,
                GH_ParamAccess.list
                );
            // The layer comes in as generic data and is converted in SolveInstance through
            // CastGoo.ToAiLayer.
            pManager.AddGenericParameter(
                Constants.Layer.Name,
                Constants.Layer.NickName,
                Constants.Layer.Input,
                GH_ParamAccess.item
                );
            // Rectangles pair with paths by index after padding; a single rectangle is reused for
            // every path.
            pManager.AddRectangleParameter(
                "Rectangle",
                "R",
                "The Rectangle Boundary of the Image",
                GH_ParamAccess.list
                );
            // Fitting Mode takes the integer value of AiImage.FittingMode; the default is Fit.
            pManager.AddIntegerParameter(
                "Fitting Mode",
                "M",
                "The fitting mode in the boundary",
                GH_ParamAccess.item,
                (int)AiImage.FittingMode.Fit
                );
            pManager.AddBooleanParameter(
                "Clear",
                "X",
                "Optionally clear the contents of the Layer before baking",
                GH_ParamAccess.item,
                false
                );
            pManager.AddBooleanParameter(
                "Bake",
                "_B",
                "Paths will be baked to Illustrator when true",
                GH_ParamAccess.item,
                false
                );

            // Inputs 2 to 5 are optional, and paths and layer stay required. SolveInstance still
            // returns early when no rectangle arrives, so the rectangle input does not behave as
            // optional.
            pManager[2].Optional = true;
            pManager[3].Optional = true;
            pManager[4].Optional = true;
            pManager[5].Optional = true;

            // The cast holds because index 3 was registered by AddIntegerParameter above. Adding
            // one named value per FittingMode member lets users pick a mode by name instead of
            // typing its integer.
            Grasshopper.Kernel.Parameters.Param_Integer param = (Grasshopper.Kernel.Parameters.Param_Integer)pManager[3];
            foreach (var fit in Enum.GetValues(typeof(AiImage.FittingMode)))
            {
                param.AddNamedValue(fit.ToString(), (int)fit);
            }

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
            pManager.AddGenericParameter(
                Constants.Layer.Name,
                Constants.Layer.NickName,
                Constants.Layer.Output,
                GH_ParamAccess.item
                );
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<string> paths = new List<string>();
            if (!DA.GetDataList(0, paths)) { return; }

            List<Rectangle3d> rects = new List<Rectangle3d>();
            if (!DA.GetDataList(2, rects)) { return; }

            // The longer list sets the count, e.g. 3 paths and 1 rectangle give n = 3.
            int n = Math.Max(paths.Count, rects.Count);

            int fittingMode = (int)AiImage.FittingMode.Fit;
            DA.GetData(3, ref fittingMode);

            // Padding copies the last element, e.g. rectangles [A] with n = 3 become [A, A, A].
            // This step assumes each list holds at least one item.
            for (int i = paths.Count; i < n; i++) { paths.Add(paths[paths.Count - 1]); }
            for (int i = rects.Count; i < n; i++) { rects.Add(rects[rects.Count - 1]); }

            bool clear = false;
            DA.GetData(4, ref clear);

            bool bake = false;
            DA.GetData(5, ref bake);

            IGH_Goo layerGoo = null;
            AiLayer layer = null;

            List<AiImage> aiImgList = new List<AiImage>();

            // A missing layer ends the solve before anything is placed, and the outputs stay
            // unset.
            if (!DA.GetData(1, ref layerGoo)) { return; }

            // If the conversion fails, layer stays null. The component then outputs an empty image
            // list and a null layer.
            if (CastGoo.ToAiLayer(layerGoo, ref layer))
            {
                // When Bake is false, nothing is placed, but the layer is still passed through so
                // downstream components keep working.
                if (bake)
                {
                    // The layer is cleared before the loop, so the images placed in this solve are
                    // not removed by the clear.
                    if (clear) layer.ClearPlacedObjects();

                    for (int i = 0; i < n; i++)
                    {
                        // The integer mode is cast straight to the FittingMode enum.
                        AiImage aiImg = new AiImage(paths[i], rects[i], (AiImage.FittingMode)fittingMode
                            );
                        // SetImage puts the image on the given layer.
                        aiImg.SetImage(layer);

                        aiImgList.Add(aiImg);
                    }
                }
            }

            // The image list holds only the images placed in this solve and is empty when nothing
            // was baked.
            DA.SetDataList(0, aiImgList);
            DA.SetData(1, layer);

        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get => Properties.Resources.ill_Image_Add_01;
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("64d427e8-a68d-414e-920d-98b6466a9382"); }
        }
    }
}
