/*
 * Grasshopper component that outputs the paths returned by GetPaths on an Illustrator layer. The
 * single generic input may be a layer, a document or an application; ToAiLayer builds a layer from
 * the latter two through the AiLayer constructor. Unconvertible input stops the solve without
 * output or a runtime message.
 */
using System.Collections.Generic;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_Pth_GetByLyr : GH_Component
    {
        public GH_Ai_Pth_GetByLyr() : base("Get Paths by Layer", "LyrPaths", "Get the Illustrator Paths in an Illustrator Layer", Constants.LongName, Constants.Paths) { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Layer.Name, Constants.Layer.NickName, Constants.Layer.Input, GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Path.Name, Constants.Path.NickName, Constants.Path.Outputs, GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo input = null;
            AiLayer layer = null;
            if (!DA.GetData(0, ref input))  return;
            // Layer, document or application inputs pass this check; any other type ends the solve
            // here.
            if (!input.ToAiLayer(ref layer))  return;

            List<AiPath> paths = layer.GetPaths();

            DA.SetDataList(0, paths);
        }

        protected override Bitmap Icon => Properties.Resources.ill_Path_Layer_01;

        /// <summary>
        /// Saved Grasshopper files refer to the component by this fixed Guid, so it must not
        /// change.
        /// </summary>
        public override System.Guid ComponentGuid => new System.Guid("bb3007fc-a457-4f9d-8f13-d97d8f0138ba");       
    }
}
