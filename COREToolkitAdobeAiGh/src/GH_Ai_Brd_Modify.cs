/*
 * Changes the name and/or boundary of an Illustrator artboard wrapper and outputs the same
 * artboard object. The artboard arrives as goo and goes through CastGoo.ToAiArtboard. Each of the
 * two optional inputs is applied only when it supplies a value, so either change can be made
 * alone.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Drawing;
using System.Linq;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    /// <summary>
    /// Adds an Illustrator wrapper of an Illustrator Artboard to a Grasshopper script.
    /// </summary>
    public class GH_Ai_Brd_Modify : GH_Component
    {
        public GH_Ai_Brd_Modify() : base("Modify Artboard", "ModBrd", "Modifies an Illustrator Artboard from an Illustrator Document", Constants.LongName, Constants.Artboards) { }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Artboard.Name, Constants.Artboard.NickName, Constants.Artboard.Input, GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Set a new Artboard name", GH_ParamAccess.item);
            // Name is optional so the rectangle can be changed without renaming.
            pManager[1].Optional = true;
            pManager.AddRectangleParameter("Rectangle", "R", "The Artboard's boundary rectangle", GH_ParamAccess.item);
            // Rectangle is optional so the name can be changed without touching the boundary.
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Artboard.Name, Constants.Artboard.NickName, $"The modified {Constants.Artboard.Output}", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo artboardGoo = null;
            AiArtBoard artboard = null;
            if (!DA.GetData(0, ref artboardGoo)) return;
            // If the artboard cannot be cast, nothing is changed and no output is written.
            if (!CastGoo.ToAiArtboard(artboardGoo, ref artboard)) return;

            string name = string.Empty;
            // The default Rectangle3d is only a placeholder; it is never assigned unless GetData
            // succeeds.
            Rectangle3d rect = new Rectangle3d();
            // The name setter runs only when the Name input has a value. An unconnected Name
            // leaves the existing name as it is.
            if(DA.GetData(1, ref name))
            {
                artboard.Name = name;
            }

            // The boundary is set after the name, and only when a rectangle arrives. Leaving
            // Rectangle unconnected keeps the current boundary.
            if(DA.GetData(2, ref rect))
            {
                artboard.Boundary = rect;
            }

            // The output is the artboard instance whose properties were just set.
            DA.SetData(0, artboard);
        }

        protected override System.Drawing.Bitmap Icon => Resources.ill_Artboard_Modify_01;

        public override Guid ComponentGuid => new Guid("84f0253e-cb16-4bd7-8099-71a493d0d6a0");
    }
}
