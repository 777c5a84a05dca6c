/*
 * Two components move geometry between Grasshopper and Illustrator paths. Add Paths turns each
 * input item into an AiPath through AssignPath.SetPath, optionally clears the layer, and, when
 * Bake is true, writes each path to the layer and applies its graphics and properties. Deconstruct
 * Path turns one item back into Rhino geometry by switching on its PathType.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Properties;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public class GH_Ai_Path : GH_Component
    {
        public GH_Ai_Path() : base("Add Paths", "Add Paths", "Add Paths to an Illustrator layer", Constants.LongName, "Paths") { }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Geometry / Path", "G/P", "A Path object or geometry to draw (Point, Curve, Brep, Mesh)", GH_ParamAccess.list);
            pManager.AddGenericParameter("Layer", "L", "An Illustrator layer", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager.AddBooleanParameter("Clear", "C", "Optionally clear the contents of the Layer before baking", GH_ParamAccess.item, false);
            pManager[2].Optional = true;
            pManager.AddBooleanParameter("Bake", "B", "Paths will be baked to Illustrator when true", GH_ParamAccess.item, false);
            pManager[3].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Path", "P", "An Illustrator Path", GH_ParamAccess.list);
            pManager.AddGenericParameter("Layer", "L", "The path's source layer", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<IGH_Goo> geo = new List<IGH_Goo>();
            // Geometry is read as a list, so one solve handles every item on the wire; an empty or
            // missing list ends the solve.
            if (!DA.GetDataList(0, geo)) return;

            bool clear = false;
            DA.GetData(2, ref clear);

            bool bake = false;
            DA.GetData(3, ref bake);

            List<AiPath> paths = new List<AiPath>();

            IGH_Goo layerGoo = null;
            AiLayer layer = null;
            // Even though Layer is marked optional, a missing Layer ends the solve here, so
            // neither output is set.
            if (!DA.GetData(1, ref layerGoo)) return;
            // If the goo is not a layer, conversion is skipped and the component outputs an empty
            // path list and a null layer.
            if (CastGoo.ToAiLayer(layerGoo, ref layer))
            {
                foreach (IGH_Goo g in geo)
                {
                    // AssignPath.SetPath picks the AiPath subtype for each item, whether it is a
                    // point, a curve, other geometry or an existing path.
                    AiPath p = AssignPath.SetPath(g);
                    paths.Add(p);
                }
                
                if (bake)
                {
                    // Clear only takes effect together with Bake, and it runs before any new path
                    // is written, so the freshly baked paths are not removed.
                    if (clear) layer.ClearPaths();
                    if (clear) layer.ClearCompoundPaths();
                    foreach (AiPath p in paths)
                    {
                        // The path is placed on the layer first, and then its graphics and
                        // properties are applied to it in that order.
                        p.SetPath(layer);
                        p.ApplyGraphics();
                        p.ApplyProperties();
                    }
                    
                }
            }
            
            // The converted paths are output whether or not they were baked, so they can be
            // inspected before Bake is turned on.
            DA.SetDataList(0, paths);
            DA.SetData(1, layer);
        }

        protected override Bitmap Icon => Resources.ill_Path_Add_01;

        public override Guid ComponentGuid => new Guid("efae7ac0-1c0a-4459-8775-aa170ac6a083");
    }

    public class GH_Ai_PathDeconstruct : GH_Component
    {
        public GH_Ai_PathDeconstruct() : base("Deconstruct Path", "DePath", "Deconstructs a Path", Constants.LongName, "Paths") { }

        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Path", "P", "A Path Object", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Geometry", "G", "The Rhino geometry", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo pathGoo = null;
            if (!DA.GetData(0, ref pathGoo)) return;
            AiPath path = AssignPath.SetPath(pathGoo);

            // The PathType decides which subclass the path is cast to, and each geometry case
            // outputs that subclass's Geometry; a None path outputs null.
            switch (path.PathType)
            {
                case AiPath.PathTypes.Point:
                    AiPathPoint point = (AiPathPoint)path;
                    DA.SetData(0, point.Geometry);
                    break;

                case AiPath.PathTypes.Curve:
                    AiPathCurve curve = (AiPathCurve)path;
                    DA.SetData(0, curve.Geometry);
                    break;
                case AiPath.PathTypes.Compound:
                    AiPathCompound compound = (AiPathCompound)path;
                    DA.SetData(0, compound.Geometry);
                    break;

                case AiPath.PathTypes.None:
                    AiPathEmpty m = (AiPathEmpty)path;
                    DA.SetData(0, null);
                    break;
            }
        }

        protected override Bitmap Icon => Resources.ill_Path_De_01;

        public override Guid ComponentGuid => new Guid("f280ffc7-9d10-4217-8e67-a952bff0b292");
    }
}
