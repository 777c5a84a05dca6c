/*
 * Closes an Illustrator document wrapper when Close is true, optionally saving first, and reports
 * the Close value. The document arrives as goo and is converted by CastGoo.ToAiDoc. Save defaults
 * to true and Close defaults to false, so a newly placed component does nothing until Close is
 * switched on.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    /// <summary>
    /// Adds an Illustrator Document wrapper to a Grasshopper script.
    /// </summary>
    public class GH_Ai_DocClose : GH_Component
    {
        public GH_Ai_DocClose() : base("Close Document", "CloseDoc", "Closes an Illustrator Document", Constants.LongName, Constants.Documents){ }
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Input, GH_ParamAccess.item);
            // Save defaults to true, so the document is saved before closing unless the user sets
            // it to false.
            pManager.AddBooleanParameter("Save", "S", "If true, the Illustrator Document will be saved before closing.", GH_ParamAccess.item, true);
            pManager[1].Optional = true;
            // Close defaults to false, so connecting a document alone never closes it.
            pManager.AddBooleanParameter("Close", "_C", "If true, the  Illustrator Document will be closed", GH_ParamAccess.item, false);
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddBooleanParameter("Closed", "C", "True when the Document is closed", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo doc = null;
            AiDoc aiDoc = null;
            if (!DA.GetData(0, ref doc)) return;
            // Without a document that casts successfully, the solve ends and Closed stays empty.
            if (!CastGoo.ToAiDoc(doc, ref aiDoc)) return;

            bool save = true;
            // The return value is ignored, so if Save yields nothing, save keeps its true initial
            // value.
            DA.GetData(1, ref save);

            bool close = false;
            // CloseDocument is called only when Close has a value and that value is true. The Save
            // flag is passed through to decide whether saving happens first.
            if(DA.GetData(2, ref close))
            {
               if(close) aiDoc.CloseDocument(save);
            }

            // Closed echoes the Close input, so it reads true even though the close call's outcome
            // is not checked here.
            DA.SetData(0, close);
        }

        protected override System.Drawing.Bitmap Icon => Resources.ill_Document_Close_01;

        public override Guid ComponentGuid => new Guid("b6c3fd3a-ec63-4b61-abb7-25d8b6eaab64");
    }
}
