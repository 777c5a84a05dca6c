/*
 * Returns the text objects currently selected in an Illustrator document. The selection is read
 * only while the Activate input is true.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_TextBySelection : GH_Component
    {
        public GH_Ai_TextBySelection() : base(
          "Get Text by Selection", 
          "TxtBySel", 
          "Gets the currently selected Text objects", 
          Constants.LongName, 
          "Text")
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Document", "D", "The Illustrator document", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Activate", "A", "If true, the selected paths will be returned", GH_ParamAccess.item, false);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Text Objects", "T", "An Illustrator Text Object", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Grasshopper.Kernel.Types.IGH_Goo docGoo = null;
            AiDoc doc = null;

            if (!DA.GetData(0, ref docGoo)) return;
            // A missing document or a failed cast to AiDoc returns before any output is set.
            if (!CastGoo.ToAiDoc(docGoo, ref doc)) return;

            bool activate = true;
            // The bool returned by GetData is ignored. Activate is registered with default false,
            // so an unconnected input yields false. The local true survives only if GetData
            // assigns nothing.
            DA.GetData(1, ref activate);

            // When Activate is false, the empty list is still written, so the output holds an
            // empty list rather than no data.
            List<AiText> texts = new List<AiText>();
            if (activate) texts = doc.GetSelectedTexts();
            
            DA.SetDataList(0, texts);
        }

        protected override System.Drawing.Bitmap Icon => global::CORE.Toolkit.Adobe.Ai.Gh.Properties.Resources.ill_Text_Selection_01;

        public override Guid ComponentGuid => new Guid("ec559eae-5779-406a-be60-52bd3a026f53");
    }
}
