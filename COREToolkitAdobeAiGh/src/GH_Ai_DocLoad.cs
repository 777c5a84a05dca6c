/*
 * Opens an Illustrator document from a file path through an AiApp wrapper when Load is true, and
 * outputs the resulting document. The application and path are both needed before Load is read.
 * The output is written only on a solve where Load is true. While Load stays true, every solution
 * calls DocumentFromFile again.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using System;
using System.Drawing;
using System.Linq;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    /// <summary>
    /// Adds an Illustrator Document wrapper to a Grasshopper script.
    /// </summary>
    public class GH_Ai_DocLoad : GH_Component
    {
        public GH_Ai_DocLoad() : base("Load Document", "LoadDoc", "Loads an Illustrator Document from a file path", Constants.LongName, Constants.Documents){ }
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Application.Name, Constants.Application.NickName, Constants.Application.Input, GH_ParamAccess.item);
            pManager.AddTextParameter(Constants.FilePath.Name, Constants.FilePath.NickName, Constants.FilePath.Input, GH_ParamAccess.item);
            // The path is flagged optional, yet a missing path still ends the solve in
            // SolveInstance, so nothing loads without it.
            pManager[1].Optional = true;
            pManager.AddBooleanParameter("Load", "_L", "The Document will be loaded if toggled to true.", GH_ParamAccess.item, false);
            // Load defaults to false, so the file is not opened until the toggle is switched on.
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // The output's description is taken from the Document input constant.
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Input, GH_ParamAccess.item);

        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiApp app = null;
            // The application is read directly as AiApp, and a missing one stops the solve.
            if (!DA.GetData(0, ref app)) return;

            string filepath = string.Empty;
            // With no path, the solve ends before Load is considered.
            if (!DA.GetData(1, ref filepath)) return;

            bool load = false;
            // The document output is set only when Load has a value that is true; otherwise it
            // stays empty. The path is passed to DocumentFromFile without any existence check
            // here.
            if(DA.GetData(2, ref load))
            {
                if(load) DA.SetData(0, app.DocumentFromFile(filepath));
            }
        }

        protected override System.Drawing.Bitmap Icon => Resources.ill_Document_Load_01;

        public override Guid ComponentGuid => new Guid("7d5910a9-d3e3-4f7e-b7cd-1aefffefec1c");
    }
}
