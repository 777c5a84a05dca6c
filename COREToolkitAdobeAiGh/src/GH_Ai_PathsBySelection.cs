/*
 * Returns the paths currently selected in an Illustrator document. The selection is read only
 * while the Activate input is true.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_PathsBySelection : GH_Component
    {
        public GH_Ai_PathsBySelection() : base(
          "Paths By Selection", 
          "Selected Paths", 
          "Description", 
          Constants.LongName,
          "Paths")
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Document", "D", "The Illustrator document", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Activate", "A", "If true, the selected paths will be returned", GH_ParamAccess.item, false);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Paths", "P", "The paths on the current Illustrator Layer", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Grasshopper.Kernel.Types.IGH_Goo dgoo = null;
            AiDoc adoc = null;

            if (!DA.GetData(0, ref dgoo)) return;
            // A missing document or a failed cast to AiDoc returns before any output is set.
            if (!CastGoo.ToAiDoc(dgoo, ref adoc)) return;

            bool activate = true;
            // The bool returned by GetData is ignored. Activate is registered with default false,
            // so an unconnected input yields false. The local true survives only if GetData
            // assigns nothing.
            DA.GetData(1, ref activate);

            // When Activate is false, the empty list is still written, so the output holds an
            // empty list rather than no data.
            List<AiPath> paths = new List<AiPath>();
            if (activate) paths = adoc.GetSelectedPaths();
            
            DA.SetDataList(0, paths);
        }

        protected override System.Drawing.Bitmap Icon => global::CORE.Toolkit.Adobe.Ai.Gh.Properties.Resources.ill_Path_Selected_01;

        public override Guid ComponentGuid => new Guid("04441a82-5f4c-4b2c-98d5-5529f0e703a3");
    }
}
