/*
 * Runs a JavaScript text string in Illustrator through an AiApp wrapper when the Run input is
 * true, and echoes Run as Status. It needs an application from the Illustrator App component and a
 * script string. Without both of those the solve stops before anything runs.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using System;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    /// <summary>
    /// Adds an Illustrator wrapper of DoScript to a Grasshopper script.
    /// </summary>
    public class GH_Ai_App_DoScript : GH_Component
    {
        public GH_Ai_App_DoScript() : base("Do Script", "DoScript", "Runs a user defined Script", Constants.LongName, Constants.App) { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Application.Name, Constants.Application.NickName, Constants.Application.Input, GH_ParamAccess.item);
            pManager.AddTextParameter("Script", "S", "Illustrator compatible javascript text", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Run", "R", "The provided script will run in the application when true.", GH_ParamAccess.item, false);
            // Run already has a default of false, so marking it optional only keeps the component
            // from flagging an unconnected input.
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddBooleanParameter("Status", "S", "Toggles to true when resolved, then returns to false", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiApp app = null;
            // GetData must convert the generic input to AiApp. If nothing is connected or the item
            // is not an application, the component returns with no Status output.
            if (!DA.GetData(0, ref app)) return;

            string script = string.Empty;
            // A missing script ends the solve too, so Run is never read without both earlier
            // inputs.
            if(!DA.GetData(1, ref script)) return;

            bool run = false;
            // The return value is ignored: if Run yields nothing, run keeps its false initial
            // value.
            DA.GetData(2, ref run);

            // The script executes on every solution while Run stays true, so any upstream change
            // that re-solves this component runs it again.
            if (run) app.DoScript(script);
            // Status reports the Run value itself, not any result from DoScript.
            DA.SetData(0, run);
        }

        protected override System.Drawing.Bitmap Icon => Resources.ill_App_Script_01;
        public override Guid ComponentGuid => new Guid("65817476-3b12-4ac6-b0e1-99700d5a443a");
    }
}
