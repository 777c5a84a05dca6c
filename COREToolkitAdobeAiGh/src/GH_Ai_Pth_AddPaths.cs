/*
 * Converts a list of paths or Rhino geometry to AiPath objects and sends them to Illustrator in
 * one script through ToAiScript.AddPaths. It then reads the layer back, so the output holds the
 * paths as they are stored there. The code records each input's path type and counts the compound
 * and the other paths. It keeps that many entries from the end of the layer's two lists and
 * replays the recorded order to merge them. Without Bake, the outputs are an empty path list, the
 * layer as given and an empty script.
 */
namespace CORE.Toolkit.Adobe.Ai.Gh
{
    using Grasshopper.Kernel;
    using Grasshopper.Kernel.Types;
    using System;
    using System.Collections.Generic;


    /// <summary>
    ///     The grasshopper component wrapper for AiPath.SetPath
    /// </summary>
    public class GH_Ai_Pth_AddPaths : GH_Component
    {
        public GH_Ai_Pth_AddPaths()
          : base("Add Paths", "AddPaths",
              $"Add multiple Illustrator Paths to an Illustrator Document and return the javascript for debugging purposes",
              Constants.LongName, Constants.Paths)
        {
        }


        public override GH_Exposure Exposure => GH_Exposure.primary;


        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter($"Geometry / Paths", "G/P", $"A list of Illustrator Path Objects or Rhino Geometry to draw (Point, Curve, Brep, Mesh)", GH_ParamAccess.list);
            pManager.AddGenericParameter($"{Constants.Layer.Name}", $"{Constants.Layer.NickName}", $"{Constants.Layer.Input}", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager.AddBooleanParameter("Clear", $"X", $"Optionally clear the contents of the Layer before baking", GH_ParamAccess.item, false);
            pManager[2].Optional = true;
            pManager.AddBooleanParameter("Bake", $"_B", $"Paths will be baked to Illustrator when true", GH_ParamAccess.item, false);
            pManager[3].Optional = true;
        }


        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter($"{Constants.Path.Name}s", $"{Constants.Path.NickName}", $"{Constants.Path.Outputs}", GH_ParamAccess.item);
            pManager.AddGenericParameter($"{Constants.Layer.Name}", $"{Constants.Layer.NickName}", $"{Constants.Layer.Output}", GH_ParamAccess.item);
            pManager.AddTextParameter("Text", "T", $"The javascript that was run in Illustrator", GH_ParamAccess.item);
        }


        protected override void SolveInstance(IGH_DataAccess DA)
        {
            var objs = new List<IGH_Goo>();
            bool clear = false;
            bool bake = true;

            //Input
            if (!DA.GetDataList(0, objs)) return;
            IGH_Goo layerGoo = null;
            AiLayer layer = null;
            if (!DA.GetData(1, ref layerGoo)) return;
            if (!CastGoo.ToAiLayer(layerGoo, ref layer)) return;
            // Clear and Bake must each supply a value or the solve stops. Their registered
            // defaults of false normally provide one.
            if (!DA.GetData(2, ref clear)) return;
            if (!DA.GetData(3, ref bake)) return;

            List<AiPath> paths = new List<AiPath>();
            string script = string.Empty;

            //Activate
            if (bake)
            {
                if (clear) { layer.ClearPaths(); }
                if (clear) { layer.ClearCompoundPaths(); }

                //Convert the goo into AiPaths
                List<AiPath> allpaths = new List<AiPath>();
                // The order list records each input's type, so results read back from the layer in
                // two separate lists can be put back into input order.
                List<AiPath.PathTypes> order = new List<AiPath.PathTypes>();
                // compCount counts compound inputs, and pathCount counts curves and points. Paths
                // of type None go into neither count.
                int compCount = 0;
                int pathCount = 0;
                foreach (var obj in objs)
                {
                    AiPath path = AssignPath.SetPath(obj);

                    if (path.PathType == AiPath.PathTypes.Compound) { compCount++; }
                    if (path.PathType == AiPath.PathTypes.Curve) { pathCount++; }
                    if (path.PathType == AiPath.PathTypes.Point) { pathCount++; }
                    order.Add(path.PathType);
                    allpaths.Add(path);
                }

                //Send them to Illustrator
                script = ToAiScript.AddPaths(layer, allpaths);

                //Get the paths from the document so we can return them.
                // GetPaths lists the compound paths after the plain ones, so they are left out here.
                var pathAdd = layer.GetPaths().FindAll(p => p.PathType != AiPath.PathTypes.Compound);
                var compAdd = layer.GetCompoundPaths();
                // Only the last pathCount entries are kept, as the paths just added. For example,
                // with 5 plain paths on the layer and 2 added, RemoveRange(0, 3) leaves the last
                // 2.
                pathAdd.RemoveRange(0, pathAdd.Count - pathCount);
                // The same trimming is applied to compound paths, keeping the last compCount
                // entries.
                compAdd.RemoveRange(0, compAdd.Count - compCount);
                // Both counters are reset so they can serve as read positions into pathAdd and
                // compAdd during the merge.
                compCount = 0;
                pathCount = 0;
                // Takes each entry from the matching list, so the output order follows the input
                // order. An empty path draws nothing, so it is given back as it came.
                foreach (var type in order)
                {
                    if (type == AiPath.PathTypes.Compound)
                    {
                        paths.Add(compAdd[compCount]);
                        compCount++;
                    }
                    else if (type == AiPath.PathTypes.None)
                    {
                        // paths.Count equals the index of the current input, because each earlier
                        // input added one entry. For example, with order Curve then None,
                        // paths.Count is 1 on the second pass, so allpaths[1] is that same empty
                        // path.
                        paths.Add(allpaths[paths.Count]);
                    }
                    else
                    {
                        paths.Add(pathAdd[pathCount]);
                        pathCount++;
                    }
                }
            }
            DA.SetDataList(0, paths);
            DA.SetData(1, layer);
            // script stays empty when Bake is false, because it is only built inside the bake
            // branch.
            DA.SetData(2, script);
        }


        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Path_Multiple_01;


        public override Guid ComponentGuid => new Guid("f34688dc-a809-4a18-89ad-f6b149491e66");
    }
}
