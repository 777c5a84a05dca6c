/*
 * Lists all paths of an Illustrator document by casting the single generic input to an AiDoc and
 * sending out the result of its GetPaths call.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_PathsByDoc : GH_Component
    {
        public GH_Ai_PathsByDoc() : base(
          "Get Paths by Document", 
          "Paths by Doc", 
          "Get all the paths in a doc", 
          Constants.LongName,
          "Paths")
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Doc", "D", "An Illustrator Doc", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Paths", "P", "The paths on the current Illustrator Document", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Grasshopper.Kernel.Types.IGH_Goo dgoo = null;
            AiDoc adoc = null;

            if (!DA.GetData(0, ref dgoo)) return;
            // A missing input or a failed cast to AiDoc ends the solve early and leaves the Paths
            // output without data.
            if (!CastGoo.ToAiDoc(dgoo, ref adoc)) return;

            // The list is forwarded as GetPaths returns it, with no filtering by PathType and no
            // reordering.
            List<AiPath> apaths = adoc.GetPaths();

            DA.SetDataList(0, apaths);
        }

        protected override System.Drawing.Bitmap Icon => global::CORE.Toolkit.Adobe.Ai.Gh.Properties.Resources.ill_Path_Document_01;

        public override Guid ComponentGuid => new Guid("88726348-d2b3-4ab8-bd72-9fd587575011");
    }
}
