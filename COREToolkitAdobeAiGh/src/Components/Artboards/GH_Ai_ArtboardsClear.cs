/*
 * Casts the single document input to AiDoc, calls ClearArtboards on it, and outputs that same
 * document object so later components can chain off the modified document. A missing input or a
 * failed cast ends the solve with nothing written to the output.
 */
using System;
using System.Drawing;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Artboards
{
    public class GH_Ai_ArtboardsClear : GH_Component
    {
        public GH_Ai_ArtboardsClear()
            : base("Clear Artboards", "Clear Artboards", "Clears all but the active Artboard in the Document", Constants.LongName, "Artboards")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Document", "D", "A Document Object", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Document", "D", "The modified Illustrator document object", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Local Input
            IGH_Goo gooDoc = null;

            // Local Output
            AiDoc cDoc = null;

            // GetData fails when the input is empty or null, so the solve stops before any cast or
            // clear is attempted.
            if (!DA.GetData(0, ref gooDoc)) { return; }

            // Input that CastGoo cannot turn into an AiDoc ends the solve silently, and
            // ClearArtboards is never reached.
            if (!CastGoo.ToAiDoc(gooDoc, ref cDoc)) { return; }

            cDoc.ClearArtboards();

            DA.SetData(0, cDoc);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.ill_Artboard_Delete_01; }
        }

        public override Guid ComponentGuid
        {
            // Saved Grasshopper definitions find this component by its Guid, so changing it makes
            // existing files lose the component.
            get { return new Guid("5e7cf03a-f3e0-4295-8116-4157f4c63bae"); }
        }
    }
}
