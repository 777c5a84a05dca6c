/*
 * Lists every text object in an Illustrator document by casting the single generic input to an
 * AiDoc and sending out the result of its GetTexts call.
 */
using Grasshopper.Kernel;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_TextByDocument : GH_Component
    {
        public GH_Ai_TextByDocument() : base(
          "Get Text by Document", 
          "TxtByDocument", 
          "Gets Text object in the current document", 
          Constants.LongName, 
          "Text")
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Doc", "D", "An Illustrator Doc", GH_ParamAccess.item);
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
            // If the input is missing or CastGoo cannot produce an AiDoc, the method returns
            // before any output is set, so the Text Objects list gets no data.
            if (!CastGoo.ToAiDoc(docGoo, ref doc)) return;

            // The list comes straight from GetTexts and is passed on without filtering or
            // reordering.
            List<AiText> atxt = doc.GetTexts();

            DA.SetDataList(0, atxt);
        }

        protected override System.Drawing.Bitmap Icon => global::CORE.Toolkit.Adobe.Ai.Gh.Properties.Resources.ill_Text_Document_01;

        public override Guid ComponentGuid => new Guid("0106e321-0fb6-4da2-aa58-524381f31411");
    }
}
