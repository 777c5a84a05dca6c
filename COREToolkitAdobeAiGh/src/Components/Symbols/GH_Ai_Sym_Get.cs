/*
 * Looks up a symbol by name in an Illustrator document: SolveInstance casts the first input to
 * AiDoc, reads a name, and outputs whatever GetSymbolByName returns for that name.
 */
using System;

using System.Windows.Forms;

using System.Drawing;

using Rhino.Geometry;
using Rhino.Geometry.Intersect;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Symbols
{
    public class GH_Ai_Sym_Get : GH_Component
    {
        public GH_Ai_Sym_Get() : base("Get Symbol", "GetSym", "Get an Illustrator Symbol in an Illustrator Document by name", Constants.LongName, Constants.Symbols) { }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Output, GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "The Illustrator Symbol's Name", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Symbol.Name, Constants.Symbol.NickName, Constants.Symbol.Output, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo docGoo = null;
            AiDoc doc = null;

            if (!DA.GetData(0, ref docGoo)) return;
            // If the document input cannot be cast to AiDoc, the solve ends and the output stays
            // unset.
            if (!CastGoo.ToAiDoc(docGoo, ref doc)) return;

            string name = string.Empty;
            // Without a name the solve stops here, before any lookup on the document.
            if (!DA.GetData(1, ref name)) return;

            // The lookup result goes straight to the output with no check, so for an unknown name
            // the output holds whatever GetSymbolByName returns.
            DA.SetData(0, doc.GetSymbolByName(name));
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Symbol_Add_01;
        public override Guid ComponentGuid => new Guid("71f61d73-5073-47d0-9723-f94f7b519636");
    }
}
