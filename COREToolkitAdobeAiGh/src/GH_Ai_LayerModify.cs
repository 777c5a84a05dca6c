/*
 * Changes chosen properties of an Illustrator layer and passes the layer on. The layer input is
 * converted with CastGoo.ToAiLayer. Each of the four optional inputs that carries data then
 * overwrites one property: name, color, blend mode or visibility. Unconnected inputs leave their
 * property as it was, because each assignment is guarded by the result of DA.GetData. The changed
 * layer is set on the single output.
 */
namespace CORE.Toolkit.Adobe.Ai.Gh
{
    using Grasshopper.Kernel;
    using Grasshopper.Kernel.Parameters;
    using Grasshopper.Kernel.Types;
    using System;
    using System.Drawing;

    /// <summary>
    ///     Modifies the properties of an AiLayer
    /// </summary>
    public class GH_Ai_LayerModify : GH_Component
    {
        public GH_Ai_LayerModify()
          : base("Modify Layer", "ModLyr",
              "Modify an Illustrator Layer's properties",
              Constants.LongName, Constants.Layers)
        {
        }


        public override GH_Exposure Exposure => GH_Exposure.secondary;


        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter($"{Constants.Layer.Name}", $"{Constants.Layer.NickName}", $"{Constants.Layer.Input}", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", $"Set the Illustrator Layer name", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager.AddColourParameter("Color", "C", $"Set the Illustrator Layer preview color", GH_ParamAccess.item);
            pManager[2].Optional = true;
            pManager.AddIntegerParameter("Blend Mode", "B", $"Set the Illustrator Layer Blend Mode", GH_ParamAccess.item);
            pManager[3].Optional = true;
            pManager.AddBooleanParameter("Visibility", "V", $"Set the Illustrator Layer Visibility", GH_ParamAccess.item);
            pManager[4].Optional = true;
            // Index 3 is the blend mode input added above. The cast to Param_Integer is needed to
            // attach named values, which let a user pick a mode by name while the solve still
            // receives an integer.
            var blendModeParam = (Param_Integer)pManager[3];
            // Each member of AiLayer.BlendModes becomes one named value, so the choices follow the
            // enum without edits here.
            foreach (AiLayer.BlendModes mode in Enum.GetValues(typeof(AiLayer.BlendModes)))
            {
                blendModeParam.AddNamedValue(mode.ToString(), (int)mode);
            }
        }


        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter($"{Constants.Layer.Name}", $"{Constants.Layer.NickName}", $"{Constants.Layer.Output}", GH_ParamAccess.item);
        }


        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo obj = null;
            AiLayer layer = null;
            if (!DA.GetData(0, ref obj)) return;
            if (!CastGoo.ToAiLayer(obj, ref layer)) return;
            string name = string.Empty;
            Color color = Color.Black;
            // These defaults are placeholders only, because none is applied unless its matching
            // GetData call succeeds.
            int blendMode = 0;
            bool visible = false;

            if (DA.GetData(1, ref name))
            {
                layer.Name = name;
            }
            if (DA.GetData(2, ref color))
            {
                layer.LayerColor = color;
            }
            if (DA.GetData(3, ref blendMode))
            {
                // The integer, for example a named value picked from the list registered above, is
                // cast straight to BlendModes.
                layer.BlendMode = (AiLayer.BlendModes)blendMode;
            }
            if (DA.GetData(4, ref visible))
            {
                layer.Visible = visible;
            }
            
            // The output is the converted layer itself, carrying whichever properties were
            // overwritten above.
            DA.SetData(0, layer);
        }


        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Layer_Modify_01;


        public override Guid ComponentGuid => new Guid("f706dbc5-b857-4ac9-9527-828adc7d5696");
    }
}
