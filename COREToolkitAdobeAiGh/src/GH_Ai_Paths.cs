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
            List<Grasshopper.Kernel.Types.IGH_Goo> pgoo = new List<Grasshopper.Kernel.Types.IGH_Goo>();
            bool cflag = false;
            bool bflag = true;

            if (!DA.GetDataList(0, pgoo)) return;

            Grasshopper.Kernel.Types.IGH_Goo llgoo = null;
            AiLayer alayer = null;
            // Layer is marked optional, but the solve stops when it is missing or is not a layer.
            if (!DA.GetData(1, ref llgoo)) return;
            if (!CastGoo.ToAiLayer(llgoo, ref alayer)) return;

            if (!DA.GetData(2, ref cflag)) return;
            if (!DA.GetData(3, ref bflag)) return;

            List<AiPath> rpaths = new List<AiPath>();
            String jscrip = String.Empty;

            if (bflag)
            {
                // Clearing removes both plain and compound paths from the layer before the new
                // ones are added.
                if (cflag) alayer.ClearPaths();
                if (cflag) alayer.ClearCompoundPaths();

                List<AiPath> apaths = new List<AiPath>(); List<AiPath.PathTypes> atype = new List<AiPath.PathTypes>();
                // cnt counts compound paths. ccnt counts curves and points together, because both
                // come back from GetPaths rather than GetCompoundPaths.
                int cnt = 0; int ccnt = 0;

                foreach(Grasshopper.Kernel.Types.IGH_Goo pp in pgoo)
                {
                    AiPath apath = AssignPath.SetPath(pp);
                    if (apath.PathType == AiPath.PathTypes.Compound) cnt++;
                    if (apath.PathType == AiPath.PathTypes.Curve) ccnt++;
                    if (apath.PathType == AiPath.PathTypes.Point) ccnt++;
                    atype.Add(apath.PathType);
                    apaths.Add(apath);
                }

                jscrip = ToAiScript.AddPaths(alayer, apaths);
                
                // The new paths are taken to be the last ones on the layer. All earlier entries
                // are trimmed so only the newly added tail remains. For example, 10 paths with
                // ccnt 3 keeps indices 7 to 9. GetPaths lists the compound paths after the plain
                // ones, so they are left out here.
                List<AiPath> cpts = alayer.GetPaths().FindAll(p => p.PathType != AiPath.PathTypes.Compound);
                List<AiPath> cptscompound = alayer.GetCompoundPaths();
                cpts.RemoveRange(0, cpts.Count - ccnt);
                cptscompound.RemoveRange(0, cptscompound.Count - cnt);

                // The counters are reused as cursors to rebuild the input order. Each compound
                // path takes the next compound, an empty path draws nothing and is given back as it
                // came, and every other type takes the next plain path.
                cnt = 0; ccnt = 0;
                foreach (AiPath.PathTypes pt in atype)
                {
                    if (pt == AiPath.PathTypes.Compound)
                    {
                        rpaths.Add(cptscompound[cnt]);
                        cnt += 1;
                    }
                    else if (pt == AiPath.PathTypes.None)
                    {
                        rpaths.Add(apaths[rpaths.Count]);
                    }
                    else
                    {
                        rpaths.Add(cpts[ccnt]);
                        ccnt += 1;
                    }
                }
            }

            DA.SetDataList(0, rpaths);
            DA.SetData(1, alayer);
            DA.SetData(2, jscrip);
        }

        protected override System.Drawing.Bitmap Icon => global::CORE.Toolkit.Adobe.Ai.Gh.Properties.Resources.ill_Path_Multiple_01;

        public override Guid ComponentGuid => new Guid("f34688dc-a809-4a18-89ad-f6b149491e66");
    }
}
