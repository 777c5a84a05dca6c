/*
 * Two components hand JavaScript to a running Illustrator through an AiApp: one passes the script
 * text to DoScript, and the other passes a file path to DoScriptFromFile. Both read the
 * application, the script or path, and a Run toggle in that order. Nothing runs unless Run is
 * true, and each one outputs the Run value as its Status.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using System;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_AppDoScript : GH_Component
    {
        public GH_Ai_AppDoScript() : base("Do Script", "Script", "Runs a user defined Script", Constants.LongName, "Application") { }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("App", "A", "The Illustrator application", GH_ParamAccess.item);
            pManager.AddTextParameter("Script", "S", "An Illustrator compatible javascript", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Run", "R", "The provided script will run in the application when true", GH_ParamAccess.item, false);
            // Run has a default of false and is optional, so the component still solves without it
            // and stays idle.
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddBooleanParameter("Status", "S", "Will toggle true when resolved then return to false", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiApp app = null;
            // When no App arrives, or it cannot be read as an AiApp, the solve ends here with no
            // Status output.
            if (!DA.GetData(0, ref app)) return;

            string script = string.Empty;
            if (!DA.GetData(1, ref script)) return;

            bool run = false;
            DA.GetData(2, ref run);

            // The script runs on every solve while Run is true, so a toggle left on runs it again
            // each time any input changes.
            if (run) app.DoScript(script);

            // Status is the Run value read above and does not depend on what DoScript returns.
            DA.SetData(0, run);
        }

        protected override Bitmap Icon => Resources.ill_App_Script_01;

        public override Guid ComponentGuid => new Guid("65817476-3b12-4ac6-b0e1-99700d5a443a");
    }

    public class GH_Ai_AppDoScriptFile : GH_Component
    {
        public GH_Ai_AppDoScriptFile() : base("Do Script Path", "Script", "Runs a user defined Script from a file. The extension must be a (.jsx) extension", Constants.LongName, "Application") { }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("App", "A", "The Illustrator application", GH_ParamAccess.item);
            pManager.AddTextParameter("FilePath", "F", "An Illustrator compatible javascript javascript file", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Run", "R", "The provided script will run in the application when true", GH_ParamAccess.item, false);
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddBooleanParameter("Status", "S", "Will toggle true when resolved then return to false", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiApp app = null;
            if (!DA.GetData(0, ref app)) return;

            string filepath = string.Empty;
            if (!DA.GetData(1, ref filepath)) return;

            bool run = false;
            DA.GetData(2, ref run);

            // If the path does not name an existing file, nothing is sent to Illustrator, but
            // Status still reports the Run value.
            if (System.IO.File.Exists(filepath))
            {
                if (run) app.DoScriptFromFile(filepath);
            }

            DA.SetData(0, run);
        }

        protected override Bitmap Icon => Resources.ill_App_Jsx_01;

        public override Guid ComponentGuid => new Guid("69bb0f03-fdc7-4aa3-9a88-b935187dc58d");
    }
}
