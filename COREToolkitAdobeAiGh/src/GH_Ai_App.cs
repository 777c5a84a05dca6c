/*
 * Creates an AiApp object for the running Illustrator instance when Activate is true and outputs
 * it for the other components to use. When Activate is false, it leaves the output empty.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using System;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_App : GH_Component
    {
        public GH_Ai_App() : base("Illustrator App", "App", "The active Illustrator application object", Constants.LongName, "Application") { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Activate", "A", "", GH_ParamAccess.item, false);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Application Object", "A", "The application object of the currently active instance of Illustrator", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool activate = false;
            // Activate has a default value, so this only stops the solve if that value cannot be
            // read.
            if (!DA.GetData(0, ref activate)) return;

            if (activate)
            {
                // A new AiApp is built on each solve while Activate is true, and nothing is kept
                // between solves.
                AiApp app = new AiApp();
                DA.SetData(0, app);
            }
        }

        protected override System.Drawing.Bitmap Icon => Resources.ill_AppStart_01;

        public override Guid ComponentGuid => new Guid("8f3c5288-11db-45fc-8c69-678cfaf27283");
    }
}
