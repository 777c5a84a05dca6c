/*
 * Runs an Illustrator script stored on disk through the AiApp wrapper when Run is true. It mirrors
 * the Do Script component, but takes a file path instead of script text. Before running, it checks
 * that the path points to an existing file. Status echoes the Run input.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    /// <summary>
    /// Adds an Illustrator wrapper of Application.doScript() by file to a Grasshopper script.
    /// </summary>
    public class GH_Ai_App_DoScriptFile : GH_Component
    {
        public GH_Ai_App_DoScriptFile() : base("Do Script Path", "DoScript2", "Runs a user defined Script from a file. The extension must be a (.jsx) extension", Constants.LongName, Constants.App) { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Application.Name, Constants.Application.NickName, Constants.Application.Input, GH_ParamAccess.item);
            pManager.AddTextParameter(Constants.FilePath.Name, Constants.FilePath.NickName, $"{Constants.FilePath.Input} The file must be a javascript file with the (.jsx) extension", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Run", "_R", "The provided script will run in the application when true.", GH_ParamAccess.item, false);
            // Run has a default of false, so an unconnected Run input never triggers the script.
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddBooleanParameter("Status", "S", "Will toggle true when resolved, then return to false", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiApp app = null;
            // Without a convertible application input the solve stops and Status is left empty.
            if (!DA.GetData(0, ref app)) return;

            string filepath = string.Empty;
            // A missing path ends the solve before Run is read.
            if (!DA.GetData(1, ref filepath)) return;

            bool run = false;
            // If Run yields no value, run stays false.
            DA.GetData(2, ref run);

            // File.Exists returns false for an empty, malformed or missing path, so such input
            // skips the call without throwing. Only existence is tested before running.
            if(File.Exists(filepath))
            {
                // While Run stays true, the file is executed on each solution.
                if(run) app.DoScriptFromFile(filepath);
            }

            // Status is set even when the file does not exist, so true here means Run was true,
            // not that the script ran.
            DA.SetData(0, run);
        }

        protected override System.Drawing.Bitmap Icon => Resources.ill_App_Jsx_01;

        public override Guid ComponentGuid => new Guid("69bb0f03-fdc7-4aa3-9a88-b935187dc58d");
    }
}
