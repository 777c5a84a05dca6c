/*
 * Places image files on an Illustrator layer by plane and uniform scale. SolveInstance gathers
 * paths, planes and scales, then extends each shorter list by repeating its last item up to the
 * longest count. It then creates one AiImage per index and places it on the layer. Placement
 * happens only when Bake is true and the layer input converts to an AiLayer. The images and the
 * layer go to the outputs.
 */
using System;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using CORE.Toolkit.Adobe.Ai;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Images
{
    public class GH_Ai_Img_AddPoint : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GH_Ai_Img_AddPoint class.
        /// </summary>
        public GH_Ai_Img_AddPoint() : base(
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
            // Paths are read as a list and matched to planes and scales by index.
            pManager.AddTextParameter(
                Constants.FilePath.Name,
                Constants.FilePath.NickName,
                Constants.FilePath.Input,
                GH_ParamAccess.list
                );
            // The layer is generic data and is turned into an AiLayer in SolveInstance.
            pManager.AddGenericParameter(
                Constants.Layer.Name,
                Constants.Layer.NickName,
                Constants.Layer.Input,
                GH_ParamAccess.item
                );
            // Each plane sets an image's position and rotation.
            pManager.AddPlaneParameter(
                "Plane",
                "F",
                "The Image Object Plane, controls location and rotation",
                GH_ParamAccess.list
                );
            pManager.AddNumberParameter(
                "Scale",
                "S",
                "The Image Object uniform scale",
                GH_ParamAccess.list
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

            // Inputs 2 to 5 are marked optional. A missing plane list still stops the solve, while
            // a missing scale falls back to 1.0.
            pManager[2].Optional = true;
            pManager[3].Optional = true;
            pManager[4].Optional = true;
            pManager[5].Optional = true;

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

            List<Plane> planes = new List<Plane>();
            if (!DA.GetDataList(2, planes)) { return; }

            List<double> scales = new List<double>();
            // Without any scale input, scale 1.0 is used, and padding then spreads it to every
            // image.
            if (!DA.GetDataList(3, scales)) { scales.Add(1.0); }

            // n is the longest of the path, plane and scale counts.
            int n = Math.Max(paths.Count, planes.Count);
            // For example, 2 paths, 1 plane and 3 scales give n = 3.
            n = Math.Max(n, scales.Count);

            // Continuing that example, paths become [p0, p1, p1] and planes become [f0, f0, f0].
            // Each padding step reads the last item, so each list needs at least one element.
            for (int i = paths.Count; i < n; i++) { paths.Add(paths[paths.Count - 1]); }
            for (int i = planes.Count; i < n; i++) { planes.Add(planes[planes.Count - 1]); }
            for (int i = scales.Count; i < n; i++) { scales.Add(scales[scales.Count - 1]); }

            bool clear = false;
            DA.GetData(4, ref clear);

            bool bake = false;
            DA.GetData(5, ref bake);

            IGH_Goo layerGoo = null;
            AiLayer layer = null;

            List<AiImage> aiImgList = new List<AiImage>();

            // Without a layer the solve returns before any output is set.
            if (!DA.GetData(1, ref layerGoo)) { return; }

            // If the conversion fails, the image list stays empty and the layer output is null.
            if (CastGoo.ToAiLayer(layerGoo, ref layer))
            {
                if (bake)
                {
                    // Clearing happens before placement, so only objects already on the layer are
                    // removed.
                    if(clear) layer.ClearPlacedObjects();

                    for (int i = 0; i < n; i++)
                    {
                        // This AiImage constructor takes a plane and a scale rather than a
                        // bounding rectangle.
                        AiImage aiImg = new AiImage(paths[i], planes[i], scales[i]);
                        aiImg.SetImage(layer);

                        aiImgList.Add(aiImg);
                    }
                }
            }

            // Both outputs are set even when Bake is false. In that case the image list is empty.
            DA.SetDataList(0, aiImgList);
            DA.SetData(1, layer);

        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get => Properties.Resources.ill_Image_Add_Point;
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("b7df5c19-ab7d-408a-bce7-54c9ce5f802d"); }
        }
    }
}
