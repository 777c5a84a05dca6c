/*
 * Reads a document from generic goo, converts it with CastGoo, and outputs the document's brushes
 * from GetBrushes as a list.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_Brushes : GH_Component
    {
        public GH_Ai_Brushes() : base("Get Brushes", "Brushes", "Gets the document's brushes", Constants.LongName, "Graphics") { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Doc", "D", "An Illustrator document", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Brushes", "B", "The active Illustrator Document's Brush objects", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo docGoo = null;
            AiDoc doc = null;
            if (!DA.GetData(0, ref docGoo)) return;
            // A document input that CastGoo cannot convert stops the solve, so the Brushes output
            // stays empty.
            if (!CastGoo.ToAiDoc(docGoo, ref doc)) return;

            List<AiBrush> brushes = new List<AiBrush>();
            // GetBrushes supplies the list, and it is passed to the output unchanged with one item
            // per brush it returns.
            brushes = doc.GetBrushes();

            DA.SetDataList(0, brushes);
        }

        protected override Bitmap Icon => Resources.ill_Brushes_Get_01;

        public override Guid ComponentGuid => new Guid("779cfeac-88a5-41f6-bf61-632293da81c3");
    }
}
