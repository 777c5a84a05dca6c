/*
 * Exposes an Illustrator layer's properties as separate Grasshopper outputs. SolveInstance reads
 * one generic input, converts it to an AiLayer through CastGoo.ToAiLayer, and writes five outputs
 * in order: name, color, locked flag, visibility and blend mode. The output indices used in
 * SolveInstance must match the order in RegisterOutputParams.
 */
namespace CORE.Toolkit.Adobe.Ai.Gh
{
    using Grasshopper.Kernel;
    using Grasshopper.Kernel.Types;
    using System;


    /// <summary>
    ///     Deconstructs an AiLayer class into individual components
    /// </summary>
    public class GH_Ai_LayerDeconstruct : GH_Component
    {
        public GH_Ai_LayerDeconstruct()
          : base("Deconstruct Layer", "DeLyr",
              "Deconstructs an Illustrator Layer",
              Constants.LongName, Constants.Layers)
        {
        }


        /// <summary>
        /// Tertiary places this component in the third group of the Layers panel, after the Set and
        /// Modify components.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.tertiary;


        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter($"{Constants.Layer.Name}", $"{Constants.Layer.NickName}", $"{Constants.Layer.Input}", GH_ParamAccess.item);
        }


        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", $"The Illustrator Layer name", GH_ParamAccess.item);
            pManager.AddColourParameter("Color", "C", $"The Illustrator Layer color", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Locked", "L", $"The Illustrator Layer locked status", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Visibility", "V", $"The Illustrator Layer visibility status", GH_ParamAccess.item);
            pManager.AddTextParameter("Blend Mode", "B", $"The Illustrator Layer blend mode", GH_ParamAccess.item);
        }


        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo obj = null;
            AiLayer layer = null;
            if (!DA.GetData(0, ref obj)) return;
            // If the input cannot be converted, the solve returns early and none of the five
            // outputs gets a value for this item.
            if (!CastGoo.ToAiLayer(obj, ref layer)) return;

            DA.SetData(0, layer.Name);
            DA.SetData(1, layer.LayerColor);
            DA.SetData(2, layer.Locked);
            DA.SetData(3, layer.Visible);
            // The blend mode enum is sent as its name rather than its integer, so the text output
            // shows a readable mode.
            DA.SetData(4, layer.BlendMode.ToString());
        }


        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Layer_De_01;


        public override Guid ComponentGuid => new Guid("3ff0c7ec-11a0-4c0a-8971-6d9f9b431830");
    }
}
