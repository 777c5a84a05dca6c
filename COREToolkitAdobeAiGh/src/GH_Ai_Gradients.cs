/*
 * Reads a document from generic goo, converts it with CastGoo, and outputs the document's
 * gradients from GetGradients as a list.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_Gradients : GH_Component
    {
        public GH_Ai_Gradients() : base("Get Gradients", "Gradients", "Gets the document's gradients", Constants.LongName, "Graphics") { }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Doc", "D", "An Illustrator document", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Gradients", "G", "The active Illustrator Document's Gradient objects", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo docGoo = null;
            AiDoc doc = null;
            if (!DA.GetData(0, ref docGoo)) return;
            // When CastGoo cannot turn the input into an AiDoc, the solve ends before the
            // Gradients output is set.
            if (!CastGoo.ToAiDoc(docGoo, ref doc)) return;

            List<AiGradient> gradients = new List<AiGradient>();
            // GetGradients supplies the list, and it is output unchanged with one item per
            // gradient it returns.
            gradients = doc.GetGradients();

            DA.SetDataList(0, gradients);
        }

        protected override Bitmap Icon => Resources.ill_Gradients_Get_01;

        public override Guid ComponentGuid => new Guid("ad640adb-d99f-4a30-8f02-32845b971cb3");
    }
}
