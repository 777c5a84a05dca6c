/*
 * Clears symbols from a layer when a switch is on. SolveInstance converts the generic input to a
 * layer through CastGoo.ToAiLayer. It calls ClearSymbols only when Activate is true, then outputs
 * the layer and the switch value. If reading or converting the layer fails, nothing is cleared and
 * neither output is set.
 */
using System;
using System.Drawing;
using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using CORE.Toolkit.Adobe.Ai;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Symbols
{
    public class GH_Ai_Sym_Clear : GH_Component
    {
        public GH_Ai_Sym_Clear () : base (
            "Clear Symbols",
            "ClrSym",
            "Clears Illustrator Symbols from the current Illustrator Layer",
            Constants.LongName,
            Constants.Symbols)
        {
        }

        /// <summary>
        /// Places the component in the second section of its toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(
            GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Layer.Name,
                Constants.Layer.NickName,
                Constants.Layer.Input,
                GH_ParamAccess.item);

            // Defaults to true, so a component with nothing wired to Activate clears the layer on
            // every solve.
            pManager.AddBooleanParameter(
                "Activate",
                "_A",
                "If true, the Illustrator Layer will be cleared",
                GH_ParamAccess.item,
                true);
        }

        protected override void RegisterOutputParams(
            GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Layer.Name,
                Constants.Layer.NickName,
                Constants.Layer.Output,
                GH_ParamAccess.item);

            // Echoes the Activate value, so downstream components can tell whether clearing ran.
            pManager.AddBooleanParameter(
                "Status",
                "S",
                "The Activate boolean status",
                GH_ParamAccess.item);
        }

        protected override void SolveInstance (IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            AiLayer aiLayer = null;

            if (!DA.GetData(0, ref goo)) return;
            // A layer that cannot be converted ends the solve before any clearing.
            if (!CastGoo.ToAiLayer(goo, ref aiLayer)) return;

            var active = true;
            // If this read fails, active keeps its starting value of true, matching the input's
            // default.
            DA.GetData(1, ref active);

            if (active)
            {
                aiLayer.ClearSymbols();
            }

            // The layer is output whether or not it was cleared, so it can be passed along either
            // way.
            DA.SetData(0, aiLayer);
            DA.SetData(1, active);
        }

        protected override Bitmap Icon
        {
            get
            {
                return Properties.Resources.ill_Symbol_Clear_01;
            }
        }

        /// <summary>
        /// Saved definitions find this component by this identifier, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("5a033346-1702-4d9e-a25c-ca571a1638a1"); }
        }
    }
}
