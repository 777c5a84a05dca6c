/*
 * Lists the brushes of an Illustrator document wrapper as AiBrush items. The document comes in as
 * goo, is converted by CastGoo.ToAiDoc, and AiDoc.GetBrushes supplies the list that is output.
 * These items can feed the Apply Brush component's brush input.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    /// <summary>
    /// Adds an Illustrator wrapper Document's Brushes to a Grasshopper script.
    /// </summary>
    public class GH_Ai_BrushesGet : GH_Component
    {
        public GH_Ai_BrushesGet() : base("Get Brushes", "GetBrs", "Gets the Illustrator Document's Brushes", Constants.LongName, Constants.Graphics){ }
        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Input, GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // List access emits all brushes on one branch, and the plural name is built from the
            // single brush constant.
            pManager.AddGenericParameter($"{Constants.Brush.Name}s", Constants.Brush.NickName, Constants.Brush.Outputs, GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo doc = null;
            AiDoc aiDoc = null;
            // An unconnected document input ends the solve with no output.
            if (!DA.GetData(0, ref doc)) return;
            // The document is converted through CastGoo, and a failed cast also leaves the output
            // empty.
            if (!CastGoo.ToAiDoc(doc, ref aiDoc)) return;

            List<AiBrush> brushes = new List<AiBrush>();
            // The empty list created above is replaced by the list GetBrushes returns.
            brushes = aiDoc.GetBrushes();
            // The order of the output follows GetBrushes, and an empty result gives an empty
            // output.
            DA.SetDataList(0, brushes);
        }

        protected override System.Drawing.Bitmap Icon => Resources.ill_Brushes_Get_01;

        public override Guid ComponentGuid => new Guid("779cfeac-88a5-41f6-bf61-632293da81c3");
    }
}
