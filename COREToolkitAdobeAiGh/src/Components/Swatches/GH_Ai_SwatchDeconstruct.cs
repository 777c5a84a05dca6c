/*
 * Splits a swatch into its name and colour. SolveInstance reads the one generic input as a swatch
 * and writes its Name and Color properties to the text and colour outputs. If the input cannot be
 * read, the solve stops and both outputs are left empty.
 */
using System;
using System.Drawing;
using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using CORE.Toolkit.Adobe.Ai;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Swatches
{
    public class GH_Ai_SwatchDeconstruct : GH_Component
    {
        public GH_Ai_SwatchDeconstruct () : base (
            "Deconstruct Swatch",
            "DeSwatch",
            "Deconstructs an Illustrator Swatch",
            Constants.LongName,
            Constants.Graphics)
        {
        }

        /// <summary>
        /// Places the component in the fourth section of its toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quarternary;

        protected override void RegisterInputParams(
            GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Swatch.Name,
                Constants.Swatch.NickName,
                Constants.Swatch.Input,
                GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(
            GH_Component.GH_OutputParamManager pManager)
        {
            // Output 0 holds the name; output 1, registered next, holds the colour. SolveInstance
            // writes them by these indices.
            pManager.AddTextParameter(
                "Name",
                "N",
                "The Swatch Name",
                GH_ParamAccess.item);
            pManager.AddColourParameter(
                "Color",
                "C",
                "The Swatch Color",
                GH_ParamAccess.item);
        }

        protected override void SolveInstance (IGH_DataAccess DA)
        {
            AiSwatch aiSwatch = null;
            // A failed read returns before either output is set.
            if (!DA.GetData(0, ref aiSwatch)) return;

            DA.SetData(0, aiSwatch.Name);
            // The Color value goes to a colour parameter, which converts it on assignment.
            DA.SetData(1, aiSwatch.Color);
        }

        protected override Bitmap Icon
        {
            get
            {
                return Properties.Resources.ill_Swatch_De_01;
            }
        }

        /// <summary>
        /// Saved definitions find this component by this identifier, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("da800e80-ffff-49e3-9f74-f5e038100089"); }
        }
    }
}
