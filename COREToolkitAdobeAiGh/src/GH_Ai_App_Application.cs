/*
 * Grasshopper component that hands an Illustrator application wrapper (AiApp) to downstream
 * components, but only while its Activate input is true. The wrapper it outputs is what the
 * document, script and load components in this toolkit take as their Application input.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using System;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    /// <summary>
    /// Adds an Illustrator wrapper of a native Illustrator Application to a Grasshopper script.
    /// </summary>
    public class GH_Ai_App_Application : GH_Component
    {
        /// <summary>
        /// Base arguments are the display name, nickname, description, tab and sub-tab; Exposure
        /// places it in the primary group of that sub-tab.
        /// </summary>
        public GH_Ai_App_Application() : base("Illustrator App", "App", "Get the active Illustrator Application object", Constants.LongName, Constants.App) {}
        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The default of false means a freshly placed component produces no application until
            // the user switches it on.
            pManager.AddBooleanParameter("Activate", "_A", "If true, live links to Illustrator. (Adobe Illustrator must be installed)", GH_ParamAccess.item, false);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Application.Name, Constants.Application.NickName, Constants.Application.Output, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool active = false;
            // If Activate has no value, the solve ends and the output stays empty.
            if (!DA.GetData(0, ref active)) return;

            // When Activate is false nothing is written, so every downstream component sees an
            // empty Application input and stops at its own first GetData check.
            if (active)
            {
                // A new wrapper is constructed on every solve while Activate is true.
                AiApp app = new AiApp();
                DA.SetData(0, app);
            }
        }

        protected override System.Drawing.Bitmap Icon => Resources.ill_AppStart_01;
        /// <summary>
        /// Grasshopper identifies this component in saved definitions by this GUID, so it must
        /// never change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("8f3c5288-11db-45fc-8c69-678cfaf27283");
    }
}
