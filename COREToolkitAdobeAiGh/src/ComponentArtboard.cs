/*
 * Four components work with Illustrator artboards. Add Artboard builds an AiArtBoard from a
 * document and an optional name. Get Artboards lists all of a document's artboards. Deconstruct
 * splits an artboard into its name and boundary rectangle. Modify sets a new name or rectangle on
 * an artboard. Document and artboard inputs arrive as generic goo and are converted through
 * CastGoo, and any failed conversion ends the solve with no outputs.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_Artboard : GH_Component
    {
        public GH_Ai_Artboard() : base("Add Artboard", "Artboard", "Gets a artboard from an Illustrator document", Constants.LongName, "Artboards") { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Doc", "D", "The Illustrator document", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "The name of a artboard", GH_ParamAccess.item);
            pManager[1].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Artboard", "B", "The Illustrator Document Artboard Object", GH_ParamAccess.item);
            pManager.AddGenericParameter("Doc", "D", "The artboard's source document", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo docGoo = null;
            AiDoc doc = null;
            if (!DA.GetData(0, ref docGoo)) return;
            // Generic input lets the Doc wire carry any goo, and CastGoo.ToAiDoc decides whether
            // it holds a document; when it returns false the component outputs nothing.
            if (!CastGoo.ToAiDoc(docGoo, ref doc)) return;

            string name = string.Empty;
            AiArtBoard artboard = null;
            // With a Name the two-argument constructor is used, and without one the document-only
            // constructor is used; what each does inside Illustrator lies in AiArtBoard.
            if (DA.GetData(1, ref name))
            {
                artboard = new AiArtBoard(doc, name);
            }
            else
            {
                artboard = new AiArtBoard(doc);
            }
            
            DA.SetData(0, artboard);
            // The document goes out as a new AiDoc built from the input document, rather than as
            // the input object itself.
            DA.SetData(1, new AiDoc(doc));
        }
        protected override Bitmap Icon => Resources.ill_Artboard_Add_01;

        public override Guid ComponentGuid => new Guid("ac3c63cc-8aee-47c7-ad72-a4adfc664883");
    }

    public class GH_Ai_ArtboardDeconstruct : GH_Component
    {
        public GH_Ai_ArtboardDeconstruct() : base("Deconstruct Artboard", "DeBoard", "Deconstructs an artboard", Constants.LongName, "Artboards") { }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Artboard", "B", "An Artboard Object", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Set a new Artboard name", GH_ParamAccess.item);
            pManager.AddRectangleParameter("Rectangle", "R", "The Artboard's boundary rectangle", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo artboardGoo = null;
            AiArtBoard artboard = null;
            if (!DA.GetData(0, ref artboardGoo)) return;
            // Conversion goes through CastGoo.ToAiArtboard, so an input that is not an artboard
            // stops the solve before either output is set.
            if (!CastGoo.ToAiArtboard(artboardGoo, ref artboard)) return;

            DA.SetData(0, artboard.Name);
            DA.SetData(1, artboard.Boundary);
        }

        protected override Bitmap Icon => Resources.ill_Artboard_De_01;

        public override Guid ComponentGuid => new Guid("0cde226e-329b-44fd-b84c-1fdad41ad292");
    }

    public class GH_Ai_ArtboardModify : GH_Component
    {
        public GH_Ai_ArtboardModify() : base("Modify Artboard", "Modify Artboard", "Modifies an artboard from an Illustrator document", Constants.LongName, "Artboards") { }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Artboard", "B", "An Artboard Object", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Set a new Artboard name", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager.AddRectangleParameter("Rectangle", "R", "The Artboard's boundary rectangle", GH_ParamAccess.item);
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Artboard", "B", "The modified Illustrator layer object", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo artboardGoo = null;
            AiArtBoard artboard = null;
            if (!DA.GetData(0, ref artboardGoo)) return;
            if (!CastGoo.ToAiArtboard(artboardGoo, ref artboard)) return;

            string name = string.Empty;
            // This default rectangle is only a receiver for GetData; it is never applied unless
            // the Rectangle input supplies a value.
            Rectangle3d rect = new Rectangle3d();

            // Name and Rectangle are checked separately, so either, both or neither can be
            // changed; with neither, the artboard passes through unchanged.
            if (DA.GetData(1, ref name))
            {
                artboard.Name = name;
            }
            if (DA.GetData(2, ref rect))
            {
                // The Boundary setter gets the rectangle exactly as it arrives, with no check on
                // its size or plane.
                artboard.Boundary = rect;
            }

            // The output is the artboard produced by the cast, carrying any new Name or Boundary
            // that was set above.
            DA.SetData(0, artboard);
        }

        protected override Bitmap Icon => Resources.ill_Artboard_Modify_01;

        public override Guid ComponentGuid => new Guid("84f0253e-cb16-4bd7-8099-71a493d0d6a0");
    }

    public class GH_Ai_Artboards : GH_Component
    {
        public GH_Ai_Artboards() : base("Get Artboards", "Artboards", "Gets a artboard from an Illustrator document", Constants.LongName, "Artboards") { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Doc", "D", "An Illustrator document", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Artboards", "B", "The active Illustrator Document's Artboard objects", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo docGoo = null;
            AiDoc doc = null;
            if (!DA.GetData(0, ref docGoo)) return;
            if (!CastGoo.ToAiDoc(docGoo, ref doc)) return;

            System.Collections.Generic.List<AiArtBoard> artboards = new System.Collections.Generic.List<AiArtBoard>();
            // GetArtboards supplies the list, and it is output as list data with one item per
            // artboard it returns.
            artboards = doc.GetArtboards();

            DA.SetDataList(0, artboards);
        }

        protected override Bitmap Icon => Resources.ill_Artboards_Get_01;

        public override Guid ComponentGuid => new Guid("fabfd2d3-11b4-404f-b616-d469c8235829");
    }
}
