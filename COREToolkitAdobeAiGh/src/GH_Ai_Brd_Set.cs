/*
 * Obtains an artboard from an Illustrator document wrapper, either by name or through the
 * document-only constructor. It outputs that artboard together with a document wrapper built from
 * the input document. The component description says a named artboard is found, or added when no
 * artboard has that name. The document arrives as goo and is converted by CastGoo.ToAiDoc.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Drawing;
using System.Linq;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    /// <summary>
    /// Adds an Illustrator wrapper of an Illustrator Artboard to a Grasshopper script.
    /// </summary>
    public class GH_Ai_Brd_Set : GH_Component
    {
        public GH_Ai_Brd_Set() : base("Set Artboard", "SetBrd", "Get an Illustrator Artboard by name from an Illustrator Document or Add a new Illustrator Artboard if the name does not exist", Constants.LongName, Constants.Artboards){ }
        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Input, GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Artboard Name. If the Artboard name does not exist, a new Artboard will be created", GH_ParamAccess.item);
            // Name is optional, and its presence selects which AiArtBoard constructor is used
            // below.
            pManager[1].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Artboard.Name, Constants.Artboard.NickName, Constants.Artboard.Output, GH_ParamAccess.item);
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, "Artboard's source Illustrator Document Object", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo doc = null;
            AiDoc aiDoc = null;
            if (!DA.GetData(0, ref doc)) return;
            // A failed document cast ends the solve before any artboard is created or looked up.
            if (!CastGoo.ToAiDoc(doc, ref aiDoc)) return;

            string name = string.Empty;
            AiArtBoard artboard = null;
            // With a Name value, the two-argument constructor receives it, per the description
            // finding or adding that artboard.
            if(DA.GetData(1, ref name))
            {
                artboard = new AiArtBoard(aiDoc, name);
            }
            else
            {
                // Without a name, only the document is passed.
                artboard = new AiArtBoard(aiDoc);
            }

            // Outputs follow registration order: 0 is the artboard, 1 is the document.
            DA.SetData(0, artboard);
            // The document output is a fresh AiDoc constructed from the input wrapper rather than
            // the input object itself.
            DA.SetData(1, new AiDoc(aiDoc));
        }

        protected override System.Drawing.Bitmap Icon => Resources.ill_Artboard_Add_01;

        public override Guid ComponentGuid => new Guid("ac3c63cc-8aee-47c7-ad72-a4adfc664883");

    }
}
