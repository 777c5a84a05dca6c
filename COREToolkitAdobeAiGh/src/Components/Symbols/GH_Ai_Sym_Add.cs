/*
 * Places Illustrator symbols on a layer. SolveInstance reads the symbols, a layer, the placement
 * planes, optional scales and the Clear and Bake flags, then pads the symbol, plane and scale
 * lists to one length. When Bake is true, it adds each symbol to the layer and sets its location,
 * rotation and scale from the plane and scale at the same index. The symbol list goes to the
 * output whether or not anything was baked.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;

using System.Drawing;

using Rhino.Geometry;
using Rhino.Geometry.Intersect;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Symbols
{
    public class GH_Ai_Sym_Add : GH_Component
    {
        public GH_Ai_Sym_Add() : base("Add Symbols", "AddSyms", "Add Illustrator Symbols to an Illustrator Layer", Constants.LongName, Constants.Symbols) { }

        public override GH_Exposure Exposure => GH_Exposure.secondary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Symbol.Name + "s", Constants.Symbol.NickName, Constants.Symbol.Input, GH_ParamAccess.list);
            pManager.AddGenericParameter(Constants.Layer.Name, Constants.Layer.NickName, Constants.Layer.Input, GH_ParamAccess.item);
            pManager[1].Optional = false;
            pManager.AddPlaneParameter("Planes", "P", "The placement plane for the symbol. Sets the location and angle of the symbol", GH_ParamAccess.list);
            pManager.AddNumberParameter("Scales", "S", "A unitized scale value", GH_ParamAccess.list, 1.0);
            pManager[3].Optional = true;
            pManager.AddBooleanParameter("Clear", "C", "Clears the symbols from the current layer if true", GH_ParamAccess.item, false);
            pManager[4].Optional = true;
            pManager.AddBooleanParameter("Bake", "_B", "Symbols will be baked to Illustrator when true", GH_ParamAccess.item, false);
            pManager[5].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.Symbol.Name + "s", Constants.Symbol.NickName, Constants.Symbol.Outputs, GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<AiSymbol> symbols = new List<AiSymbol>();
            // Symbols, layer and planes are required: if any read or the layer cast fails, the
            // solve stops and no output is set.
            if (!DA.GetDataList(0, symbols)) return;

            IGH_Goo layerGoo = null;
            AiLayer layer = null;
            if (!DA.GetData(1, ref layerGoo)) return;
            if (!CastGoo.ToAiLayer(layerGoo, ref layer)) return;

            List<Plane> planes = new List<Plane>();
            if (!DA.GetDataList(2, planes)) return;

            List<double> scales = new List<double>();
            DA.GetDataList(3, scales);
            // An empty scale list falls back to a single 1.0, so the padding below always has a
            // last value to repeat.
            if (scales.Count < 1) scales.Add(1.0);

            bool clear = false;
            DA.GetData(4, ref clear);

            bool bake = false;
            DA.GetData(5, ref bake);

            // The longest of the three lists sets the count, and each shorter list is padded by
            // repeating its last entry. For example, 1 symbol, 3 planes and 2 scales give len 3:
            // the symbol appears three times and the scales become s0, s1, s1.
            int len = Math.Max(planes.Count, symbols.Count);
            len = Math.Max(len, scales.Count);

            for (int i = symbols.Count; i < len; i++)
            {
                symbols.Add(symbols[symbols.Count - 1]);
            }

            for (int i = planes.Count; i < len; i++)
            {
                planes.Add(planes[planes.Count - 1]);
            }

            for (int i = scales.Count; i < len; i++)
            {
                scales.Add(scales[scales.Count - 1]);
            }

            if (bake)
            {
                // Clearing happens only inside the bake branch, so Clear does nothing while Bake
                // is false.
                if (clear) layer.ClearSymbols();
                for (int i = 0; i < symbols.Count; i++)
                {
                    AiSymbol sym = symbols[i];
                    Plane pln = planes[i];
                    double scl = scales[i];

                    Point3d pt = pln.Origin;
                    // VectorAngle returns, in radians, the angle between the plane's X axis and
                    // world X, measured in world XY. Dividing by π and multiplying by 180 turns it
                    // into degrees, and then the sign is flipped: π/2 becomes 90 and is stored as
                    // -90.
                    double angle = -((Vector3d.VectorAngle(pln.XAxis, Vector3d.XAxis, Plane.WorldXY) / Math.PI) * 180);

                    sym.AddToLayer(layer);
                    sym.Location = pt;
                    sym.Angle = angle;
                    sym.Scale = scl;
                }
            }
            // The output is the padded list, so its count equals len even when nothing was baked.
            DA.SetDataList(0, symbols);
        }
        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Symbol_Place_01;
        public override System.Guid ComponentGuid => new System.Guid("7c4b6d54-1a68-4f53-8813-961a27a66b00");
    }
}
