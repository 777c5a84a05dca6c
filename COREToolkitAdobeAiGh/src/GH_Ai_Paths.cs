using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    /// <summary>
    /// Grasshopper component that converts geometry or paths, writes them to a layer through
    /// generated javascript, and returns the created paths.
    /// </summary>
    public class GH_Ai_Paths : GH_Component
    {
        public GH_Ai_Paths() : base(
          "Add Paths Script", 
          "Add Paths Script", 
          "Add Paths to an Illustrator document and return its javascript", 
          Constants.LongName, 
          "Paths")
        {
        }
        
        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Geometry / Paths", "G/P", "A list of Path objects or geometry to draw (Point, Curve, Brep, Mesh)", GH_ParamAccess.list);
            pManager.AddGenericParameter("Layer", "L", "An Illustrator layer", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager.AddBooleanParameter("Clear", "C", "Optionally clear the contents of the Layer before baking", GH_ParamAccess.item, false);
            pManager[2].Optional = true;
            pManager.AddBooleanParameter("Bake", "B", "Paths will be baked to Illustrator when true", GH_ParamAccess.item, false);
            pManager[3].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Paths", "P", "The Illustrator Paths", GH_ParamAccess.list);
            pManager.AddGenericParameter("Layer", "L", "The path's source layer", GH_ParamAccess.item);
            pManager.AddTextParameter("Text", "T", "The javascript that was run in Illustrator", GH_ParamAccess.item);
        }

        /// <summary>
        /// Nothing is written and an empty list is returned unless Bake is true. The layer and the
        /// javascript are still sent to the outputs.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<Grasshopper.Kernel.Types.IGH_Goo> objs = new List<Grasshopper.Kernel.Types.IGH_Goo>();
            bool clear = false;
            bool bake = true;

            if (!DA.GetDataList(0, objs)) return;

            Grasshopper.Kernel.Types.IGH_Goo layerGoo = null;
            AiLayer alayer = null;
            // Layer is marked optional, but the solve stops when it is missing or is not a layer.
            if (!DA.GetData(1, ref layerGoo)) return;
            if (!CastGoo.ToAiLayer(layerGoo, ref alayer)) return;

            if (!DA.GetData(2, ref clear)) return;
            if (!DA.GetData(3, ref bake)) return;

            List<AiPath> paths = new List<AiPath>();
            String script = String.Empty;

            if (bake)
            {
                // Clearing removes both plain and compound paths from the layer before the new
                // ones are added.
                if (clear) alayer.ClearPaths();
                if (clear) alayer.ClearCompoundPaths();

                List<AiPath> apaths = new List<AiPath>(); List<AiPath.PathTypes> order = new List<AiPath.PathTypes>();
                // compoundCount counts compound paths. pathCount counts curves and points together, because both
                // come back from GetPaths rather than GetCompoundPaths.
                int compoundCount = 0; int pathCount = 0;

                foreach(Grasshopper.Kernel.Types.IGH_Goo obj in objs)
                {
                    AiPath apath = AssignPath.SetPath(obj);
                    if (apath.PathType == AiPath.PathTypes.Compound) compoundCount++;
                    if (apath.PathType == AiPath.PathTypes.Curve) pathCount++;
                    if (apath.PathType == AiPath.PathTypes.Point) pathCount++;
                    order.Add(apath.PathType);
                    apaths.Add(apath);
                }

                script = ToAiScript.AddPaths(alayer, apaths);
                
                // The new paths are taken to be the last ones on the layer. All earlier entries
                // are trimmed so only the newly added tail remains. For example, 10 paths with
                // pathCount 3 keeps indices 7 to 9. GetPaths lists the compound paths after the plain
                // ones, so they are left out here.
                List<AiPath> addedPaths = alayer.GetPaths().FindAll(p => p.PathType != AiPath.PathTypes.Compound);
                List<AiPath> addedCompounds = alayer.GetCompoundPaths();
                addedPaths.RemoveRange(0, addedPaths.Count - pathCount);
                addedCompounds.RemoveRange(0, addedCompounds.Count - compoundCount);

                // The counters are reused as cursors to rebuild the input order. Each compound
                // path takes the next compound, an empty path draws nothing and is given back as it
                // came, and every other type takes the next plain path.
                compoundCount = 0; pathCount = 0;
                foreach (AiPath.PathTypes pt in order)
                {
                    if (pt == AiPath.PathTypes.Compound)
                    {
                        paths.Add(addedCompounds[compoundCount]);
                        compoundCount += 1;
                    }
                    else if (pt == AiPath.PathTypes.None)
                    {
                        paths.Add(apaths[paths.Count]);
                    }
                    else
                    {
                        paths.Add(addedPaths[pathCount]);
                        pathCount += 1;
                    }
                }
            }

            DA.SetDataList(0, paths);
            DA.SetData(1, alayer);
            DA.SetData(2, script);
        }

        protected override System.Drawing.Bitmap Icon => global::CORE.Toolkit.Adobe.Ai.Gh.Properties.Resources.ill_Path_Multiple_01;

        public override Guid ComponentGuid => new Guid("f34688dc-a809-4a18-89ad-f6b149491e66");
    }
}
