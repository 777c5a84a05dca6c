using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using CORE.Toolkit.Adobe.Ai;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Images
{
    /// <summary>
    /// Grasshopper component that removes the placed objects from a layer while Activate is true,
    /// then passes the layer on.
    /// </summary>
    public class GH_Ai_Img_Clear : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GH_Ai_Img_Clear class.
        /// </summary>
        public GH_Ai_Img_Clear() : base(
            "Clear Images",
            "ClrImg",
            "Clear the Illustrator Images on an Illustrator Layer",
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
                Constants.Layer.Name,
                Constants.Layer.NickName,
                Constants.Layer.Input,
                GH_ParamAccess.item
                );
            // Activate defaults to true, so a connected layer is cleared on every solve unless the
            // user switches it off.
            pManager.AddBooleanParameter(
                "Activate",
                "_A",
                "If true, the Illustrator Layer will be cleared",
                GH_ParamAccess.item,
                true
                );

        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Layer.Name,
                Constants.Layer.NickName,
                Constants.Layer.Output,
                GH_ParamAccess.item
                );
            // Status echoes the Activate value, so downstream components can tell whether a clear
            // ran.
            pManager.AddBooleanParameter(
                "Status",
                "S",
                "The Activate boolean status",
                GH_ParamAccess.item
                );
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo layerGoo = null;
            AiLayer aiLayer = null;

            if (!DA.GetData(0, ref layerGoo)) { return; }
            // If the input cannot be converted to a layer, the solve returns before any clear and
            // leaves both outputs empty.
            if (!CastGoo.ToAiLayer(layerGoo, ref aiLayer)) { return; }

            bool activate = true;
            // The return value is ignored; if the read fails, activate keeps its default of true.
            DA.GetData(1, ref activate);

            if (activate)
            {
                aiLayer.ClearPlacedObjects();
            }

            DA.SetData(0, aiLayer);
            DA.SetData(1, activate);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get => Properties.Resources.ill_Image_Clear;
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper uses this ID to find the component in saved definitions.
            get { return new Guid("bf894283-6c86-427c-9874-2d675d0e9f8d"); }
        }
    }
}
