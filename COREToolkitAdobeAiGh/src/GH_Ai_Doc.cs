/*
 * Produces an Illustrator document wrapper from an application wrapper. It uses a named document
 * when a file name is given, otherwise only the application, which the description says yields the
 * active document. The application is passed through on a second output so later components can
 * keep using it. The application input is required and the name is optional.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using System;
using System.Drawing;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;
using Rhino.Geometry.Collections;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    /// <summary>
    /// Adds an Illustrator Document wrapper to a Grasshopper script.
    /// </summary>
    public class GH_Ai_Doc : GH_Component
    {
        public GH_Ai_Doc() : base("Set Document", "SetDoc", "Gets or Adds an Illustrator Document by name, or if no name is provided, the currently active Illustrator Document will be returned.", Constants.LongName, Constants.Documents) {}

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Application.Name, Constants.Application.NickName, Constants.Application.Input, GH_ParamAccess.item);
            pManager.AddTextParameter(Constants.FileName.Name, Constants.FileName.NickName, Constants.FileName.Input, GH_ParamAccess.item);
            // File name is optional, and whether it has a value picks the AiDoc constructor below.
            pManager[1].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Output, GH_ParamAccess.item);
            pManager.AddGenericParameter(Constants.Application.Name, Constants.Application.NickName, Constants.Application.Output, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiApp app = null;
            string name = string.Empty;
            AiDoc doc = null;

            // The application is read straight into AiApp by GetData, with no CastGoo step. A
            // missing or unconvertible application stops the solve with both outputs empty.
            if (!DA.GetData(0, ref app)) return;
            if(DA.GetData(1, ref name))
            {
                // With a name, AiDoc receives both the application and that name; the description
                // says it gets or adds a document by that name.
                doc = new AiDoc(app, name);
            }
            else
            {
                // With no name, only the application is passed.
                doc = new AiDoc(app);
            }
            
            // Output 0 is the document and output 1 is the unchanged application wrapper.
            DA.SetData(0, doc);
            DA.SetData(1, app);
        }

        protected override System.Drawing.Bitmap Icon => Resources.ill_Document_Add_01;

        public override Guid ComponentGuid => new Guid("da716311-7134-417d-bdf7-569d554fa980");
    }
}
