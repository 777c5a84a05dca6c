/*
 * Grasshopper component that reads an Illustrator path and an Illustrator graphic and calls the
 * graphic's ApplyToPath with that path. It then sends the same path object out, so the output
 * shows whatever ApplyToPath did to it.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;


namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Graphics
{
    public class GH_Ai_GraphicsApply : GH_Component
    {
        public GH_Ai_GraphicsApply()
          : base("Apply Graphic", "ApplyGph", "Apply an Illustrator Graphic to an Illustrator Path object", Constants.LongName, Constants.Graphics)
        {
        }

        #region Properties

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        #endregion

        #region Methods

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Path.Name, Constants.Path.NickName, Constants.Path.Input, GH_ParamAccess.item);
            pManager.AddGenericParameter(Constants.Graphic.Name, Constants.Graphic.NickName, Constants.Graphic.Input, GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Path.Name, Constants.Path.NickName, Constants.Path.Output, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // gather input params
            AiPath inAiPath = new AiPathEmpty();
            // The path is read straight into an AiPath, relying on Grasshopper's own cast rather
            // than CastGoo. If the input is missing or will not cast, the solve ends before the
            // graphic is read.
            if (!DA.GetData(0, ref inAiPath)) return;
            AiGraphic inGph = null;
            // Both inputs are required: a missing graphic also ends the solve and leaves the
            // output empty.
            if (!DA.GetData(1, ref inGph)) return;

            // run code
            inGph.ApplyToPath(inAiPath);

            DA.SetData(0, inAiPath);
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Graphics_01;
        #endregion

        #region Identity

        public override Guid ComponentGuid => new Guid("66c98e0d-d981-407b-ac0c-2dd6fa726189");

        #endregion
    }
}
