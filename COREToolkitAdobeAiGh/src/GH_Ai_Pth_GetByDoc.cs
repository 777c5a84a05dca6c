/*
 * Grasshopper component that outputs the list of paths returned by GetPaths on an Illustrator
 * document. It reads one generic item, which ToAiDoc accepts as a document or promotes from an
 * application, and writes the list to its only output. Input that cannot be converted ends the
 * solve with no output and no runtime message.
 */
using System.Collections.Generic;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_Pth_GetByDoc : GH_Component
    {
        public GH_Ai_Pth_GetByDoc() : base("Get Paths by Document", "DocPaths", "Get Illustrator Paths in an Illustrator Document", Constants.LongName, Constants.Paths) { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Input, GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Path.Name, Constants.Path.NickName, Constants.Path.Outputs, GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo input = null;
            AiDoc document = null;
            if (!DA.GetData(0, ref input))  return;
            // Only an AiDoc or an AiApp gets past this check; anything else returns here silently.
            if (!input.ToAiDoc(ref document))  return;

            List<AiPath> paths = document.GetPaths();

            DA.SetDataList(0, paths);
        }

        protected override Bitmap Icon => Properties.Resources.ill_Path_Document_01;

        /// <summary>
        /// Saved Grasshopper files refer to the component by this fixed Guid, so changing it breaks
        /// existing definitions.
        /// </summary>
        public override System.Guid ComponentGuid => new System.Guid("88726348-d2b3-4ab8-bd72-9fd587575011");       
    }
}
