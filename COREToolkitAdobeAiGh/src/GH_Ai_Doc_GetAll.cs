/*
 * Lists the documents an Illustrator application wrapper reports through AiApp.GetDocuments. It
 * takes the AiApp produced by the Illustrator App component and outputs the documents as one list.
 * Those items can then feed any component that takes a Document input.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    /// <summary>
    /// Adds an Illustrator wrapper of an Illustrator Document's to a Grasshopper script.
    /// </summary>
    public class GH_Ai_Doc_GetAll : GH_Component
    {
        public GH_Ai_Doc_GetAll() : base("Get Documents", "GetDocs", "Gets all the open Illustrator Documents", Constants.LongName, Constants.Documents) { }
        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Application.Name, Constants.Application.NickName, Constants.Application.Input, GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // List access sends every document on a single branch.
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Outputs, GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiApp app = null;
            List<AiDoc> docs = new List<AiDoc>();

            // Without a convertible application input, the solve stops and the list output stays
            // empty.
            if (!DA.GetData(0, ref app)) return;
            // The empty list allocated above is replaced by the list GetDocuments returns.
            docs = app.GetDocuments();

            // The output order is the order GetDocuments returned, and an empty list gives an
            // empty output.
            DA.SetDataList(0, docs);
        }

        protected override System.Drawing.Bitmap Icon => Resources.ill_Documents_Get_01;

        public override Guid ComponentGuid => new Guid("1ce99b7e-4a67-49d5-b7a3-3d56efcc8e62");
    }
}
