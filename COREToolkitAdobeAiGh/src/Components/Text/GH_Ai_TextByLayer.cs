/*
 * Lists every text object on an Illustrator layer by casting the single generic input to an
 * AiLayer and sending out the result of its GetTexts call.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_TextByLayer : GH_Component
    {
        public GH_Ai_TextByLayer() : base(
          "Get Text by Layer", 
          "TxtByLayer", 
          "Gets Text object on the current layer", 
          Constants.LongName, 
          "Text")
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Layer", "L", "An Illustrator Layer", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Text Objects", "T", "An Illustrator Text Object", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Grasshopper.Kernel.Types.IGH_Goo layerGoo = null;
            AiLayer layer = null;

            if (!DA.GetData(0, ref layerGoo)) return;
            // A missing input or a failed cast to AiLayer ends the solve early, before any output
            // is set, so the Text Objects list gets no data.
            if (!CastGoo.ToAiLayer(layerGoo, ref layer)) return;

            // The list from GetTexts is forwarded as returned, with no filtering or reordering.
            List<AiText> atxt = layer.GetTexts();

            DA.SetDataList(0, atxt);
        }

        protected override System.Drawing.Bitmap Icon => global::CORE.Toolkit.Adobe.Ai.Gh.Properties.Resources.ill_Text_Layer_01;

        public override Guid ComponentGuid => new Guid("aea1f16d-01d5-4885-a1d0-987e17fb6960");
    }
}
