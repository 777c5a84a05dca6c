/*
 * Clears a layer's paths and compound paths through ClearPaths and ClearCompoundPaths when
 * Activate is true. It then passes the layer and the Activate value on, so later components can
 * run after the clearing.
 */
namespace CORE.Toolkit.Adobe.Ai.Gh
{
    using Grasshopper.Kernel;
    using Grasshopper.Kernel.Types;
    using System;


    /// <summary>
    ///     The Grasshopper Component
    /// </summary>
    public class GH_Ai_Pth_Clear : GH_Component
    {
        public GH_Ai_Pth_Clear()
          : base("Clear Paths", "ClrPath",
              "Clear the Illustrator Paths on an Illustrator Layer",
              Constants.LongName, Constants.Paths)
        {
        }


        public override GH_Exposure Exposure => GH_Exposure.quarternary;


        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter($"{Constants.Layer.Name}", $"{Constants.Layer.NickName}", $"{Constants.Layer.Input}", GH_ParamAccess.item);
            // Activate defaults to true, so a connected layer is cleared on each solve unless a
            // false value is wired in.
            pManager.AddBooleanParameter($"Activate", "_A", $"If true, the Illustrator Layer will be cleared", GH_ParamAccess.item, true);
        }


        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter($"{Constants.Layer.Name}", $"{Constants.Layer.NickName}", $"{Constants.Layer.Output}", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Status", "S", "The Activate boolean status", GH_ParamAccess.item);
        }


        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo obj = null;
            AiLayer layer = null;
            if (!DA.GetData(0, ref obj)) return;
            if (!CastGoo.ToAiLayer(obj, ref layer)) return;
            bool activate = true;
            // The return value is ignored, so if no value arrives, activate keeps its initial
            // true.
            DA.GetData(1, ref activate);

            if (activate)
            {
                layer.ClearPaths();
                // Both calls are needed because compound paths are cleared by their own method,
                // the same pair the Add Path components use.
                layer.ClearCompoundPaths();
            }

            DA.SetData(0, layer);
            // Outputting the status lets later components see whether clearing ran for this item.
            DA.SetData(1, activate);
        }


        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Path_Clear_01;


        public override Guid ComponentGuid => new Guid("07a58b23-0717-4274-a983-9592fb5dd092");
    }
}
