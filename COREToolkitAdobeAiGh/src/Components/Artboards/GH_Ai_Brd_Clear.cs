/*
 * Grasshopper component that takes an Illustrator document as generic input and converts it
 * through CastGoo to an AiDoc. It then calls ClearArtboards on it and passes the same document
 * object to the output, so downstream components can keep working on it.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;


namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Artboards
{
    public class GH_Ai_Brd_Clear : GH_Component
    {
        public GH_Ai_Brd_Clear()
          : base("Clear Artboards", "ClearBrd", "Clears all but the active Illustrator Artboard in the Illustrator Document", Constants.LongName, Constants.Artboards)
        {
        }

        #region Properties

        /// <summary>
        /// Secondary exposure places the component in the second group of its ribbon panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        #endregion

        #region Methods

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Input, GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Output, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // gather input params
            IGH_Goo ghInDoc = null;
            // A missing input ends this solve with no output.
            if (!DA.GetData(0, ref ghInDoc)) return;
            AiDoc inDoc = null;
            // If CastGoo cannot turn the goo into an AiDoc, ClearArtboards is never called and no
            // output is set.
            if (!CastGoo.ToAiDoc(ghInDoc, ref inDoc)) return;

            // run component function
            inDoc.ClearArtboards();

            DA.SetData(0, inDoc);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Artboard_Delete_01;
        #endregion

        #region Identity 

        /// <summary>
        /// Grasshopper matches saved definitions to this component by this fixed id, so it must not
        /// change.
        /// </summary>
        public override Guid ComponentGuid => new Guid("5e7cf03a-f3e0-4295-8116-4157f4c63bae");

        #endregion

    }
}
