/*
 * Places Illustrator symbols on a layer at given planes and scales. The symbol, plane and scale
 * lists are first padded to a common length by repeating each list's last item. Only when Bake is
 * true is each symbol added to the layer, with its location, angle and scale set from the matching
 * index. Clear empties the layer's symbols first, and only as part of a bake. The padded symbol
 * list is output whether or not baking happens.
 */
using CORE.Toolkit.Adobe.Ai.Gh.Types;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Symbols
{
    public class GH_Ai_SymbolAdd : GH_Component
    {
        public GH_Ai_SymbolAdd()
#pragma warning disable CS0618 // Type or member is obsolete
            : base("Add Symbols", "Add Symbols", "Add Symbols to an Illustrator layer", Constants.LongName, "Symbols")
#pragma warning restore CS0618 // Type or member is obsolete
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Symbols", "S", "An Illustrator symbol", GH_ParamAccess.list);
            pManager.AddGenericParameter("Layer", "L", "An Illustrator layer", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager.AddPlaneParameter("Planes", "P", "The placment plane for the symbol. Sets location and angle of the symbol", GH_ParamAccess.list);
            // Defaults to a single scale of 1, so an unconnected input scales every placed symbol
            // by 1.
            pManager.AddNumberParameter("Scales", "S", "A unitized scale value", GH_ParamAccess.list, 1);
            pManager[3].Optional = true;
            pManager.AddBooleanParameter("Clear", "C", "Clears the symbols from the current layer if true", GH_ParamAccess.item, false);
            pManager[4].Optional = true;
            pManager.AddBooleanParameter("Bake", "B", "Path will be baked to Illustrator when true", GH_ParamAccess.item, false);
            pManager[5].Optional = true;

        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Symbol", "S", "An Illustrator symbol", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {

        #region Collect data
            //Catch aggregate input
            List<AiSymbol> symbols = new List<AiSymbol>();
            if (!DA.GetDataList(0, symbols)) return;
            IGH_Goo layerGoo = null;
            AiLayer layer;
            if (!DA.GetData(1, ref layerGoo)) return;
            if (!CastGoo.ToAiLayer(layerGoo, out layer)) return;
            List<Plane> planes = new List<Plane>();
            if (!DA.GetDataList(2, planes)) return;
            List<double> scales = new List<double>();
            DA.GetDataList(3, scales);
            // Guards the padding step below, which reads the list's last item and so needs at
            // least one entry.
            if (scales.Count < 1)
                scales.Add(1);

            //Clear Write 
            bool clear = false;
            DA.GetData(4, ref clear);

            //Write?
            bool bake = false;
            DA.GetData(5, ref bake);
        #endregion

        #region Align data

            // Takes the longest of the three lists. For example, 2 symbols, 5 planes and 1 scale
            // give 5, so symbol index 1 fills indices 2 to 4 and the single scale fills indices 1
            // to 4.
            int maxCount = Math.Max(planes.Count, symbols.Count);
            maxCount = Math.Max(maxCount, scales.Count);


            for (int i = symbols.Count; i < maxCount; i++)
                symbols.Add(symbols[symbols.Count - 1]);

            for (int i = planes.Count; i < maxCount; i++)
                planes.Add(planes[planes.Count - 1]);

            for (int i = scales.Count; i < maxCount; i++)
                scales.Add(scales[scales.Count - 1]);
        #endregion

        #region Compute

            if (bake)
            {
                // Clearing happens only inside the bake branch, so setting Clear alone never
                // touches the layer.
                if (clear)
                    layer.ClearSymbols();

                // build the items
                for (int j = 0; j < symbols.Count; j++)
                {
                    var symbol = symbols[j];
                    var plane = planes[j];
                    double scale = scales[j];
                    Point3d loc = plane.Origin;
                    // Rotation of the plane's X axis against world X, measured in the XY plane,
                    // converted from radians to degrees and negated; a returned π/2 becomes -90.
                    double angle = -Vector3d.VectorAngle(plane.XAxis, Vector3d.XAxis, Plane.WorldXY) * 180 / Math.PI;
                    // For each entry, location, angle and scale are assigned after AddToLayer.
                    symbol.AddToLayer(layer);
                    symbol.Location = loc;
                    symbol.Angle = angle;
                    symbol.Scale = scale;
                }

                
            }
            // Outputs the padded list, so the count equals maxCount even when nothing was baked.
            DA.SetDataList(0, symbols);

        #endregion

        }



        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Symbol_Place_01;



        public override Guid ComponentGuid
        {
            get { return new Guid("7c4b6d54-1a68-4f53-8813-961a27a66b00"); }
        }
    }
}
