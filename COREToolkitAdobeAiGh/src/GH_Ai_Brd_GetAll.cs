/*
 * Lists every artboard of an Illustrator document wrapper as AiArtBoard items. The document comes
 * in as goo and is converted by CastGoo.ToAiDoc. Its artboards are then fetched with
 * AiDoc.GetArtboards and written out as one list. If the conversion fails, the solve ends with no
 * output.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    /// <summary>
    /// Adds an Illustrator wrapper Document's Artboards to a Grasshopper script.
    /// </summary>
    public class GH_Ai_Brd_GetAll : GH_Component
    {
        public GH_Ai_Brd_GetAll() : base("Get Artboards", "GetBrd", "Gets all Illustrator Artboards from the Illustrator Document", Constants.LongName, Constants.Artboards){ }
        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Input, GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // The output uses list access, so the whole collection is emitted on one branch rather
            // than item by item.
            pManager.AddGenericParameter($"{Constants.Artboard.Name}s", Constants.Artboard.NickName, Constants.Artboard.Outputs, GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo doc = null;
            AiDoc aiDoc = null;
            // A missing document input ends the solve immediately.
            if (!DA.GetData(0, ref doc)) return;
            // The document is converted through CastGoo, and a failed cast leaves the list output
            // empty.
            if (!CastGoo.ToAiDoc(doc, ref aiDoc)) return;

            List<AiArtBoard> artboards = new List<AiArtBoard>();
            // The list created on the previous line is replaced by the one GetArtboards returns.
            artboards = aiDoc.GetArtboards();
            // SetDataList writes the collection in the order GetArtboards returned it, and an
            // empty list yields an empty output.
            DA.SetDataList(0, artboards);
        }

        protected override System.Drawing.Bitmap Icon => Resources.ill_Artboards_Get_01;

        public override Guid ComponentGuid => new Guid("fabfd2d3-11b4-404f-b616-d469c8235829");

    }
}
