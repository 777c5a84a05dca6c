/*
 * Lists the symbols in a document. SolveInstance reads the generic input as goo, converts it with
 * CastGoo.ToAiDoc, and writes the result of GetSymbols straight to the list output. If either step
 * fails, the output is left empty. No Exposure override is given, so the component uses the base
 * class's default toolbar placement.
 */
using System;
using System.Drawing;
using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using CORE.Toolkit.Adobe.Ai;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Symbols
{
    public class GH_Ai_Sym_GetAll : GH_Component
    {
        public GH_Ai_Sym_GetAll () : base (
            "Get Symbols",
            "GetSym",
            "Get the Illustrator Symbols in an Illustrator Document",
            Constants.LongName,
            Constants.Symbols)
        {
        }

        protected override void RegisterInputParams(
            GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(
            Constants.Document.Name,
            Constants.Document.NickName,
            Constants.Document.Input,
            GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(
            GH_Component.GH_OutputParamManager pManager)
        {
            // The name gains an "s" because the output holds the document's whole list of symbols.
            pManager.AddGenericParameter(
                Constants.Symbol.Name + "s",
                Constants.Symbol.NickName,
                Constants.Symbol.Outputs,
                GH_ParamAccess.list);
        }

        protected override void SolveInstance (IGH_DataAccess DA)
        {
            // The raw goo is kept separate, because the conversion to a document is done by
            // CastGoo.
            IGH_Goo goo = null;
            AiDoc aiDoc = null;

            if (!DA.GetData (0, ref goo)) return;
            // A failed conversion stops before GetSymbols is called.
            if (!CastGoo.ToAiDoc(goo, ref aiDoc)) return;

            DA.SetDataList(0, aiDoc.GetSymbols());
        }

        protected override Bitmap Icon
        {
            get
            {
                return Properties.Resources.ill_Symbols_Get_01;
            }
        }

        /// <summary>
        /// Saved definitions find this component by this identifier, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("391140ce-5a16-4bc1-a105-bafb82ae5edf"); }
        }
    }
}
