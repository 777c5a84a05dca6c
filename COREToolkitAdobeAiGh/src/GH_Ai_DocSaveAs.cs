/*
 * Grasshopper component that saves an Illustrator document to disk and passes the same document
 * on. SolveInstance converts the generic input to an AiDoc through CastGoo, then works out a
 * folder, file name and extension. It calls AiDoc.SaveAs only when the Save input reads true. When
 * no folder or name is connected, it uses the saved Grasshopper file's folder (or a public
 * documents folder) and a UTC timestamp instead.
 */
using System;
using System.Runtime.Remoting.Messaging;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;
using System.Drawing;
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using System.Windows.Forms;
using System.IO;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_DocSaveAs : GH_Component
    {
        public GH_Ai_DocSaveAs() : base("Save Document As", "SaveDoc", "Save an Illustrator Document to a file path", 
            Constants.LongName, Constants.Documents ){}

        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.secondary;
            }
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Document.Name,
                Constants.Document.NickName,
                Constants.Document.Input,
                GH_ParamAccess.item
                );

            pManager.AddTextParameter(Constants.Directory.Name, Constants.Directory.NickName,
                Constants.Directory.Input, GH_ParamAccess.item);
            // Inputs 1 to 4 are optional, and their positions are the indices SolveInstance reads.
            // The folder and name have no default value, so GetData reports false when they are
            // unconnected, and that is what triggers the fallbacks.
            pManager[1].Optional = true;

            pManager.AddTextParameter(Constants.FileName.Name, Constants.FileName.NickName, 
                Constants.FileName.Input, GH_ParamAccess.item);
            pManager[2].Optional = true;

            pManager.AddIntegerParameter("Extension", "E", "The file extension type.",
                GH_ParamAccess.item, (int)AiDoc.FileExtensions.ai);

            pManager[3].Optional = true;
            // Input 3 was just added by AddIntegerParameter, so the cast holds. The named values
            // only label menu choices, and any integer that arrives is cast to FileExtensions as
            // given.
            var extensionParam = (Param_Integer)pManager[3];

            extensionParam.AddNamedValue(".ai", (int)AiDoc.FileExtensions.ai);
            extensionParam.AddNamedValue(".eps", (int)AiDoc.FileExtensions.eps);
            extensionParam.AddNamedValue(".pdf", (int)AiDoc.FileExtensions.pdf);

            // Because the default is false, GetData succeeds with false and nothing is written
            // until the user sets Save to true.
            pManager.AddBooleanParameter("Save", "_S", 
                "If true, the Illustrator Document will be saved", GH_ParamAccess.item, false);

            pManager[4].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(
                Constants.Document.Name,
                Constants.Document.NickName,
                Constants.Document.Output,
                GH_ParamAccess.item
                );

        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo docGoo = null;
            // A missing document, or a value CastGoo cannot turn into an AiDoc, ends the solve
            // with no output.
            if (!DA.GetData(0, ref docGoo)) return;

            AiDoc doc = null;
            if (!CastGoo.ToAiDoc(docGoo, ref doc)) return;

            var directory = @"C:\Users\Public\Documents\";
            var hasDirectory = DA.GetData(1, ref directory);
            // With no folder input, the folder holding the saved Grasshopper file is used. A
            // definition with a null FilePath keeps the public documents path.
            if (!hasDirectory)
                if (OnPingDocument().FilePath != null)
                    directory = Path.GetDirectoryName(OnPingDocument().FilePath);

            // CreateDirectory also builds any missing parent folders, so SaveAs receives a folder
            // that exists.
            if (!Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            // The default name is the UTC year, two-digit day, unpadded month, then hours, minutes
            // and seconds, so each second gives a new name. A connected name replaces it.
            var filename = DateTime.UtcNow.ToString("yyyy-dd-M_HH-mm-ss");
            DA.GetData(2, ref filename);

            var extension = (int)AiDoc.FileExtensions.ai;
            DA.GetData(3, ref extension);
            var save = true;
            if (DA.GetData(4, ref save))
                if (save)
                    doc.SaveAs(directory, filename, (AiDoc.FileExtensions)extension);
            // The document is output whether or not it was saved, so downstream components still
            // run while Save is false.
            DA.SetData(0, doc);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return Resources.ill_Document_Save_01;
            }
        }

        public override Guid ComponentGuid
        {
            get
            {
                return new Guid("50aaa252-642f-4d1d-8366-629fa978b958");
            }
        }
    }
}
