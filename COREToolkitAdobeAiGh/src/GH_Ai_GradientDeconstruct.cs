/*
 * Grasshopper component that splits an Illustrator gradient into its colors and their parameters.
 * SolveInstance reads the input directly as an AiGradient and writes its Colors and Parameters
 * properties to two list outputs.
 */
using System;
using System.Runtime.Remoting.Messaging;

using Grasshopper.Kernel;
using Rhino.Geometry;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;
using System.Drawing;
using CORE.Toolkit.Adobe.Ai.Gh.Properties;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_GradientDeconstruct : GH_Component
    {
        public GH_Ai_GradientDeconstruct() : base("Deconstruct Gradient", "DeGrad", 
            "Deconstructs an Illustrator Gradient", 
            Constants.LongName, Constants.Graphics ){}


        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.tertiary;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Gradient.Name,
                Constants.Gradient.NickName,
                Constants.Gradient.Input,
                GH_ParamAccess.item
                );
            
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Both outputs use list access, so each gradient yields one list of colors and one
            // list of numbers per solve.
            pManager.AddColourParameter("Colors", "C", "The Illustrator Gradient's colors",
                GH_ParamAccess.list);
            pManager.AddNumberParameter("Parameters", "P", "The Illustrator Gradient's color parameters",
                GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiGradient gradient = null;
            // Without a readable gradient, the method returns and sets neither output for this
            // iteration.
            if (!DA.GetData(0, ref gradient)) return;

            var colors = gradient.Colors;
            var parameters = gradient.Parameters;

            // Each list is written as the gradient returns it; no pairing, reordering or resizing
            // happens here.
            DA.SetDataList(0, colors);
            DA.SetDataList(1, parameters);

        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.ill_Gradient_De_01;
            }
        }

        public override Guid ComponentGuid
        {
            get
            {
                // Grasshopper identifies saved instances by this GUID, so it must stay fixed for
                // existing definitions to reload the component.
                return new Guid("60e7467a-4149-4fd5-a49c-adf2bac0f51d");
            }
        }
    }
}
