/*
 * Lists all paths on an Illustrator layer by casting the single generic input to an AiLayer and
 * sending out the result of its GetPaths call.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_PathsByLayer : GH_Component
    {
        public GH_Ai_PathsByLayer() : base(
          "Get Paths by Layer", 
          "Paths by Layer", 
          "Get Paths to an Illustrator Layer", 
          Constants.LongName,
          "Paths")
        {
        }
        
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Layer", "L", "An Illustrator Layer", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Paths", "P", "The paths on the current Illustrator Layer", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Grasshopper.Kernel.Types.IGH_Goo lgoo = null;
            AiLayer alayer = null;

            if (!DA.GetData(0, ref lgoo)) return;
            // A missing input or a failed cast to AiLayer ends the solve early and leaves the
            // Paths output without data.
            if (!CastGoo.ToAiLayer(lgoo, ref alayer)) return;

            // The list is forwarded as GetPaths returns it, with no filtering by PathType and no
            // reordering.
            List<AiPath> apaths = alayer.GetPaths();

            DA.SetDataList(0, apaths);
        }

        protected override System.Drawing.Bitmap Icon => global::CORE.Toolkit.Adobe.Ai.Gh.Properties.Resources.ill_Path_Layer_01;

        public override Guid ComponentGuid => new Guid("bb3007fc-a457-4f9d-8f13-d97d8f0138ba");
    }
}
