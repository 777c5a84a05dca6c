/*
 * Lists the swatches of a document. SolveInstance reads the generic input as raw goo, converts it
 * to a document with CastGoo.ToAiDoc, and outputs the list returned by the document's GetSwatches.
 * If either the read or the conversion fails, the output is left empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using CORE.Toolkit.Adobe.Ai;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Swatches
{
    public class GH_Ai_SwatchesGet : GH_Component
    {
        public GH_Ai_SwatchesGet () : base (
            "Get Swatches",
            "GetSwatches",
            "Gets the Illustrator Document's Swatches",
            Constants.LongName,
            Constants.Graphics)
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.quarternary;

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
            // The name gains an "s" because the output holds a whole list of swatches.
            pManager.AddGenericParameter(
                Constants.Swatch.Name + "s",
                Constants.Swatch.NickName,
                Constants.Swatch.Outputs,
                GH_ParamAccess.list
            );
        }

        protected override void SolveInstance (IGH_DataAccess DA)
        {
            // The input is read as IGH_Goo and converted by CastGoo, not read directly into the
            // document type.
            IGH_Goo goo = null;
            AiDoc aiDoc = null;

            if (!DA.GetData(0, ref goo)) return;
            // A failed conversion ends the solve without setting any output.
            if (!CastGoo.ToAiDoc(goo, ref aiDoc)) return;

            var aiSwatches = new List<AiSwatch>();
            // The empty list made above is replaced at once by the list that GetSwatches returns.
            aiSwatches = aiDoc.GetSwatches ();

            DA.SetDataList(0, aiSwatches);
        }

        protected override Bitmap Icon
        {
            get
            {
                return Properties.Resources.ill_Swatches_Get_01;
            }
        }

        /// <summary>
        /// Saved definitions find this component by this identifier, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("2583de8e-a9c4-47a4-93e3-2ca65705e9e8"); }
        }
    }
}
