/*
 * Reads an Illustrator document object from the single input, casts it to AiDoc, and outputs the
 * list returned by GetGraphics as a list parameter. A missing input or a failed cast stops the
 * solve with nothing written to the output. The Patterns and Swatches getters follow the same
 * steps and differ only in the getter they call and the item type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Graphics
{
    public class GH_Ai_Graphics : GH_Component
    {
        public GH_Ai_Graphics()
            : base("Get Graphics", "Graphics", "Gets the document's graphics", Constants.LongName, "Graphics")
        {
        }

        /// <summary>
        /// Secondary places this component in the second group of the Graphics subcategory panel,
        /// ahead of Swatches (quarternary) and Patterns (quinary).
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

        #region I/O

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Doc", "D", "An Illustrator document", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Graphics", "G", "The active Illustrator Document's Graphic objects", GH_ParamAccess.list);
        }

        #endregion

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Local Input
            IGH_Goo gooDoc = null;

            // Local Output
            AiDoc cAiDoc = null;

            // Get input 
            if (!DA.GetData(0, ref gooDoc)) { return; }

            // Cast input to native 
            if (!CastGoo.ToAiDoc(gooDoc, ref cAiDoc)) { return; }

            List<AiGraphic> cGraphics = new List<AiGraphic>();
            // The list allocated just above is replaced by the one GetGraphics returns, and
            // SetDataList then emits each element as a separate output item.
            cGraphics = cAiDoc.GetGraphics();

            // Set output
            DA.SetDataList(0, cGraphics);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.ill_Graphics_Get_01; }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("6d17ba45-9b3c-439e-a4e5-403d9ef42c19"); }
        }
    }
}
