/*
 * Reads an Illustrator document wrapper's name, file path, maximum boundary and color space into
 * four separate outputs. The document comes in as goo and is converted with CastGoo.ToAiDoc. A
 * failed cast leaves all four outputs empty. Values are read from AiDoc properties and written by
 * output index.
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
    public class GH_Ai_DocDeconstruct : GH_Component
    {
        public GH_Ai_DocDeconstruct() : base("Deconstruct Document", "DeDoc", "Deconstruct an Illustrator Document", Constants.LongName, Constants.Documents){ }
        /// <summary>
        /// Tertiary exposure places it after the get/set and load/close groups of the Documents
        /// sub-tab.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Document.Name, Constants.Document.NickName, Constants.Document.Input, GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "The Illustrator Document Name", GH_ParamAccess.item);
            // The file path output borrows the input description constant, so its tooltip reads as
            // an input description.
            pManager.AddTextParameter(Constants.FilePath.Name, Constants.FilePath.NickName, Constants.FilePath.Input, GH_ParamAccess.item);
            // Registration order fixes the indices: 0 Name, 1 File Path, 2 Rectangle, 3 Color
            // Space.
            pManager.AddRectangleParameter("Rectangle", "R", "The Illustrator Document's Maximum boundary rectangle", GH_ParamAccess.item);
            pManager.AddTextParameter("Color Space", "C", "The Illustrator Document's current color space", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo docGoo = null;
            AiDoc doc = null;
            if (!DA.GetData(0, ref docGoo)) return;
            // Every property read below depends on this cast having succeeded.
            if (!CastGoo.ToAiDoc(docGoo, ref doc)) return;

            string name = doc.Name;
            string path = doc.FilePath;
            string colorSpace = doc.ColorSpace;
            // Boundary is read after the color space, but it is written to index 2 because the
            // rectangle output was registered before the color space output.
            Rhino.Geometry.Rectangle3d boundary = doc.Boundary;

            DA.SetData(0, name);
            DA.SetData(1, path);
            DA.SetData(2, boundary);
            // Index 3 is the Color Space text output; swapping indices 2 and 3 would send a
            // rectangle to a text parameter.
            DA.SetData(3, colorSpace);
        }

        protected override System.Drawing.Bitmap Icon => Resources.ill_Document_De_01;

        public override Guid ComponentGuid => new Guid("1ff851f7-fa09-4366-b40d-2b0af9ff87b2");
    }
}
