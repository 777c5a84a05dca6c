using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using CORE.Toolkit.Adobe.Ai;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Patterns
{
    /// <summary>
    /// Grasshopper component that lists the patterns held by an Illustrator document.
    /// </summary>
    public class GH_Ai_PatternsGet : GH_Component
    {
        /// <summary>
        /// Initializes a new instance of the GH_Ai_PatternsGet class.
        /// </summary>
        public GH_Ai_PatternsGet() : base(
            "Get Patterns",
            "GetPat",
            "Gets the Illustrator Document's Patterns",
            Constants.LongName,
            Constants.Graphics)
        { }

        /// <summary>
        /// Sets the exposure level for the component.
        /// </summary>
        public override GH_Exposure Exposure { get => GH_Exposure.quinary; }

        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Document.Name,
                Constants.Document.NickName,
                Constants.Document.Input,
                GH_ParamAccess.item
                );
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Pattern.Name,
                Constants.Pattern.NickName,
                Constants.Pattern.Outputs,
                GH_ParamAccess.list
                );
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The input arrives as generic goo and is converted to AiDoc by CastGoo. Anything that
            // cannot be converted ends the solve with no output.
            IGH_Goo aiDocGoo = null;
            AiDoc aiDoc = null;

            if (!DA.GetData(0, ref aiDocGoo)) { return; }
            if (!CastGoo.ToAiDoc(aiDocGoo, ref aiDoc)) { return; }

            List<AiPattern> aiPatternList = new List<AiPattern>();
            // This overwrites the empty list made on the line above; the list returned by
            // GetPatterns is what gets output.
            aiPatternList = aiDoc.GetPatterns();
            DA.SetDataList(0, aiPatternList);

        }

        /// <summary>
        /// Provides an Icon for the component.
        /// </summary>
        protected override System.Drawing.Bitmap Icon
        {
            get => Properties.Resources.ill_Patterns_Get_01;
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper uses this ID to find the component in saved definitions.
            get { return new Guid("166808d0-775f-4afd-b0d4-44aa2cd1c870"); }
        }
    }
}
