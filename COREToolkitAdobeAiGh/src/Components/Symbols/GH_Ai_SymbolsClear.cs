/*
 * Casts the first input to an AiLayer and calls ClearSymbols on it when the Activate flag is true,
 * then outputs the same layer object and the flag. With Activate false the layer passes through
 * untouched, so the clear can be toggled off without rewiring.
 */
using System;
using System.Linq;
using System.Drawing;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Symbols
{
    public class GH_Ai_SymbolsClear : GH_Component
    {
        public GH_Ai_SymbolsClear()
            : base("Clear Symbols", "ClearSym", "Clears symbols from the current layer", Constants.LongName, "Symbols")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Layer", "L", "A Layer Object", GH_ParamAccess.item);
            // Because this defaults to true, an unconnected Activate input clears the layer on
            // every solve.
            pManager.AddBooleanParameter("Activate", "A", "The layer will be cleared if true", GH_ParamAccess.item, true);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Layer", "L", "The modified Illustrator layer object", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Status", "S", "The Activate boolean status", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Local Input
            IGH_Goo gooLayer = null;

            // Local Output
            AiLayer cLayer = null;

            if (!DA.GetData(0, ref gooLayer)) { return; }

            if (!CastGoo.ToAiLayer(gooLayer, ref cLayer)) { return; }

            bool activate = true;
            // The return value is ignored, so if no value is read, activate keeps its initial
            // true.
            DA.GetData(1, ref activate);

            if (activate)
                cLayer.ClearSymbols();

            DA.SetData(0, cLayer);
            // The flag is echoed so downstream components can tell whether a clear ran for this
            // layer.
            DA.SetData(1, activate);

        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.ill_Symbol_Clear_01; }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("5a033346-1702-4d9e-a25c-ca571a1638a1"); }
        }
    }
}
