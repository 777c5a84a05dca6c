using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using CORE.Toolkit.Adobe.Ai;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Layers
{
    /// <summary>
    /// Grasshopper component that calls ClearLayers on a document and outputs the same document, so
    /// later steps can be chained after the clear.
    /// </summary>
    public class GH_Ai_LayersClear : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GH_Ai_LayersClear class.
        /// </summary>
        public GH_Ai_LayersClear() : base(
            "Clear Layer",
            "ClrLyr",
            "Clears all but the top Illustrator Layer in the Illustrator Document",
            Constants.LongName,
            Constants.Layers)
        { }

        /// <summary>
        /// Sets the exposure level for the component.
        /// </summary>
        public override GH_Exposure Exposure { get => GH_Exposure.secondary; }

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
                Constants.Document.Name,
                Constants.Document.NickName,
                Constants.Document.Output,
                GH_ParamAccess.item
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
            // If the input cannot be converted to an AiDoc, the solve returns with no output and
            // nothing is cleared.
            if (!CastGoo.ToAiDoc(aiDocGoo, ref aiDoc)) { return; }

            // This runs on every solve that has a valid document; there is no boolean switch to
            // hold it back.
            aiDoc.ClearLayers();
            DA.SetData(0, aiDoc);
        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get => Properties.Resources.ill_Layer_Clear_01;
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper uses this ID to find the component in saved definitions.
            get { return new Guid("9146a39d-0694-482a-8843-2855cddc2315"); }
        }
    }
}
