/*
 * Takes an AiApp and outputs the documents returned by its GetDocuments as a list, one item for
 * each document in that result.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_Docs : GH_Component
    {
        public GH_Ai_Docs() : base("Get Documents", "Docs", "Gets all the open Illustrator Documents", Constants.LongName, "Documents") { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("App", "A", "The Illustrator application", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Docs", "D", "The active Illustrator Doc objects", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiApp app = null;
            List<AiDoc> docs = new List<AiDoc>();
            // Unlike the other document components, the App is read directly as AiApp without
            // CastGoo, and a failed read ends the solve.
            if (!DA.GetData(0, ref app)) return;

            // GetDocuments supplies the list that becomes the output.
            docs = app.GetDocuments();

            DA.SetDataList(0, docs);
        }

        protected override Bitmap Icon => Resources.ill_Documents_Get_01;

        public override Guid ComponentGuid => new Guid("1ce99b7e-4a67-49d5-b7a3-3d56efcc8e62");
    }
}
