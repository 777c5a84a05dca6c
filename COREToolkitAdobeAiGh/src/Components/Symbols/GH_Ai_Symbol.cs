/*
 * Looks up an Illustrator symbol by name in a given document and outputs it. The document input
 * arrives as generic goo and is converted with CastGoo.ToAiDoc before the name is read. If either
 * input is missing or the conversion fails, SolveInstance returns without setting the output.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Types;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Symbols
{
    public class GH_Ai_Symbol : GH_Component
    {
        public GH_Ai_Symbol()
#pragma warning disable CS0618 // Type or member is obsolete
            : base("Get Symbol", "GetSymbol", "Get a Symbol in the Illustrator layer", Constants.LongName, "Symbols")
#pragma warning restore CS0618 // Type or member is obsolete
        {
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Doc", "D", "An Illustrator document", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "The Illustrator Symbol's Name", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Symbol", "S", "The active Illustrator Document's Symbol ", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {

        #region Collect data
            IGH_Goo docGoo = null;
            AiDoc doc;
            if (!DA.GetData(0, ref docGoo)) return;
            // A document that cannot be converted ends the solve here, so GetSymbolByName is
            // reached only with a converted AiDoc and a read name.
            if (!CastGoo.ToAiDoc(docGoo, out doc)) return;
            string name = string.Empty;
            if (!DA.GetData(1, ref name)) return;
        #endregion

        #region Compute
            DA.SetData(0, doc.GetSymbolByName(name));
        #endregion

        }



        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Symbol_Add_01;



        public override Guid ComponentGuid
        {
            // Grasshopper stores this fixed id in saved definitions; changing it makes existing
            // files lose this component.
            get { return new Guid("71f61d73-5073-47d0-9723-f94f7b519636"); }
        }
    }
}
