/*
 * Takes one document input, casts it to an AiDoc with CastGoo.ToAiDoc, and outputs the list that
 * AiDoc.GetSymbols returns; a missing or uncastable document stops the solve with the output left
 * empty.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Types;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Symbols
{
    /// <summary>
    /// Lists all the symbols defined in an Illustrator document.
    /// </summary>
    public class GH_Ai_Symbols : GH_Component
    {
        public GH_Ai_Symbols()
#pragma warning disable CS0618 // Type or member is obsolete
            : base("Get Symbols", "GetSymbol", "Get the Symbols to an Illustrator layer", Constants.LongName, "Symbols")
#pragma warning restore CS0618 // Type or member is obsolete
        {
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The input is generic, so any goo arrives and SolveInstance decides by casting
            // whether it is a document.
            pManager.AddGenericParameter("Doc", "D", "An Illustrator document", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Symbols", "S", "The active Illustrator Document's Symbol objects", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {

        #region Collect data
            IGH_Goo docGoo = null;
            AiDoc doc;
            if (!DA.GetData(0, ref docGoo)) return;
            // Nothing is output when no document is supplied or the input cannot be cast to a
            // document.
            if (!CastGoo.ToAiDoc(docGoo, out doc)) return;
        #endregion

        #region Compute
            // The returned list is output as is, without filtering.
            DA.SetDataList(0, doc.GetSymbols());
        #endregion

        }



        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Symbols_Get_01;



        public override Guid ComponentGuid
        {
            // Grasshopper uses this ID to find the component in saved definitions.
            get { return new Guid("391140ce-5a16-4bc1-a105-bafb82ae5edf"); }
        }
    }
}
