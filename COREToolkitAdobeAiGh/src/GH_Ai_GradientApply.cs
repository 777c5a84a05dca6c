/*
 * Grasshopper component that applies an Illustrator gradient to an Illustrator path and outputs
 * that path. Both inputs are read straight into AiPath and AiGradient, with no CastGoo step, and
 * the solve stops if either one cannot be read.
 */
using System;
using System.Runtime.Remoting.Messaging;

using Grasshopper.Kernel;
using Rhino.Geometry;
using GH_IO.Serialization;

using CORE.Toolkit.Adobe.Ai.Gh.Properties;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_GradientApply : GH_Component
    {
        public GH_Ai_GradientApply() : base("Apply Gradient", "ApplyGrad", "Apply an " +
            "Illustrator Gradient to an Illustrator Path object", 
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
                Constants.Path.Name,
                Constants.Path.NickName,
                Constants.Path.Input,
                GH_ParamAccess.item
                );

            pManager.AddGenericParameter(
                Constants.Gradient.Name,
                Constants.Gradient.NickName,
                Constants.Gradient.Input,
                GH_ParamAccess.item
                );
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Path.Name,
                Constants.Path.NickName,
                Constants.Path.Output,
                GH_ParamAccess.item
                );
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {

            // The empty path is only a starting value. GetData replaces it, and if GetData fails
            // the method returns before the placeholder is used.
            AiPath path = new AiPathEmpty();
            if (!DA.GetData(0, ref path)) return;

            AiGradient gradient = null;
            if (!DA.GetData(1, ref gradient)) return;

            // This line is reached only after both inputs were read, so gradient is not null here.
            gradient.ApplyToPath(path);


            // The output is the same path object handed to ApplyToPath, so any change that call
            // makes to it travels downstream.
            DA.SetData(0, path);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.ill_Gradient_01;
            }
        }

        public override Guid ComponentGuid
        {
            get
            {
                // Grasshopper identifies saved instances by this GUID, so it must stay fixed for
                // existing definitions to reload the component.
                return new Guid("614419e3-b95b-44d5-ba0f-e5e4f67ffd7e");
            }
        }
    }
}
