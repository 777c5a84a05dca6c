/*
 * Grasshopper component that outputs the paths selected in an Illustrator document, gated by a
 * boolean. The document input goes through ToAiDoc, so an application is also accepted. When
 * Activate is false, an empty list is written and GetSelectedPaths is never called. Unconvertible
 * input returns before the toggle is read.
 */
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_Pth_GetBySel : GH_Component
    {
        public GH_Ai_Pth_GetBySel() : base("Get Paths By Selection", "SelPaths", "Get the Illustrator Paths currently selected in an Illustrator Document", Constants.LongName, Constants.Paths) { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Input, GH_ParamAccess.item);
            // The default of false means a newly placed component outputs nothing until Activate
            // is set to true.
            pManager.AddBooleanParameter("Activate", "_A", "If true, the selected Illustrator Paths will be returned", GH_ParamAccess.item,false);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // The name gets an "s" appended ("Paths"), unlike the other path components, whose
            // output is named "Path".
            pManager.AddGenericParameter(Constants.Path.Name + "s", Constants.Path.NickName, Constants.Path.Outputs, GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo input = null;
            AiDoc document = null;
            if (!DA.GetData(0, ref input))  return;
            if (!input.ToAiDoc(ref document)) return;

            // This initial true is only kept if reading input 1 fails; otherwise the input's
            // value, by default false, replaces it.
            bool active = true;
            DA.GetData(1, ref active);

            // Starts as an empty list so the output is still set, to nothing, when the toggle is
            // off.
            List<AiPath> paths = new List<AiPath>();
            if (active) paths = document.GetSelectedPaths();

            DA.SetDataList(0, paths);
        }

        protected override Bitmap Icon => Properties.Resources.ill_Path_Selected_01;

        public override System.Guid ComponentGuid => new System.Guid("04441a82-5f4c-4b2c-98d5-5529f0e703a3");       
    }
}
