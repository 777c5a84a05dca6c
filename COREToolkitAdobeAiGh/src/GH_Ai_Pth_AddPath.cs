/*
 * Turns a list of Illustrator paths or Rhino geometry into AiPath objects and, when Bake is true,
 * draws them onto a layer. Inputs are converted with AssignPath.SetPath only after the layer input
 * converts through CastGoo.ToAiLayer. If Bake and Clear are both true, the layer's paths and
 * compound paths are removed first. Each path is then placed on the layer, and its graphics and
 * properties are applied, in that order.
 */
namespace CORE.Toolkit.Adobe.Ai.Gh
{
    using Grasshopper.Kernel;
    using Grasshopper.Kernel.Types;
    using System;
    using System.Collections.Generic;


    /// <summary>
    ///     The grasshopper wrapper for AiPath.SetPath
    /// </summary>
    public class GH_Ai_Pth_AddPath : GH_Component
    {
        public GH_Ai_Pth_AddPath()
          : base("Add Path", "AddPath",
              "Add an Illustrator Path to an Illustrator Layer",
              Constants.LongName, Constants.Paths)
        {
        }


        public override GH_Exposure Exposure => GH_Exposure.primary;


        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter($"Geometry / Path", "G/P", $"An Illustrator Path Object or Rhino Geometry to draw (Point, Curve, Brep, Mesh)", GH_ParamAccess.list);
            pManager.AddGenericParameter($"{Constants.Layer.Name}", $"{Constants.Layer.NickName}", $"{Constants.Layer.Input}", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager.AddBooleanParameter("Clear", $"X", $"Optionally clear the contents of the Layer before baking", GH_ParamAccess.item, false);
            pManager[2].Optional = true;
            pManager.AddBooleanParameter("Bake", $"_B", $"Paths will be baked to Illustrator when true", GH_ParamAccess.item, false);
            pManager[3].Optional = true;
        }


        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter($"{Constants.Path.Name}", $"{Constants.Path.NickName}", $"{Constants.Path.Input}", GH_ParamAccess.list);
            pManager.AddGenericParameter($"{Constants.Layer.Name}", $"{Constants.Layer.NickName}", $"{Constants.Layer.Input}", GH_ParamAccess.item);
        }


        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<IGH_Goo> objs = new List<IGH_Goo>();
            if (!DA.GetDataList(0, objs)) return;
            bool clear = false;
            // Clear and Bake are registered with false defaults, so without wiring nothing is
            // cleared or baked.
            DA.GetData(2, ref clear);
            bool bake = false;
            DA.GetData(3, ref bake);
            List<AiPath> paths = new List<AiPath>();

            IGH_Goo layerGoo = null;
            AiLayer layer = null;
            // The layer is read after Clear and Bake. If no layer arrives, the solve ends here and
            // nothing is output.
            if (!DA.GetData(1, ref layerGoo)) return;
            // If the layer cannot be converted, no path is built, and the outputs get an empty
            // list and a null layer.
            if (CastGoo.ToAiLayer(layerGoo, ref layer))
            {
                foreach (var obj in objs)
                {
                    // Conversion keeps the input order, so the path output lines up one-to-one
                    // with the geometry input.
                    AiPath path = AssignPath.SetPath(obj);

                    paths.Add(path);
                }

                // Conversion runs first, so the path output is filled even when Bake is false.
                if (bake)
                {
                    // Clearing happens only inside the bake branch, so Clear alone has no effect
                    // while Bake is false.
                    if (clear) { layer.ClearPaths(); }
                    if (clear) { layer.ClearCompoundPaths(); }

                    foreach (var p in paths)
                    {
                        // For each path, placement on the layer comes before the graphics and
                        // properties calls, and each path is finished before the next starts.
                        p.SetPath(layer);
                        p.ApplyGraphics();
                        p.ApplyProperties();
                    }
                }
            }
            DA.SetDataList(0, paths);
            DA.SetData(1, layer);
        }


        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Path_Add_01;


        public override Guid ComponentGuid => new Guid("efae7ac0-1c0a-4459-8775-aa170ac6a083");
    }
}
