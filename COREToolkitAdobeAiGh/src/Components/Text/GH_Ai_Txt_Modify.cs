/*
 * Changes the contents and opacity of an Illustrator text object. The optional inputs are read
 * first, opacity is clamped to 0–1, and the text passes through AssignPath.CloneText. Only the
 * values that were supplied are then written to the text before it is output. Each TextType is
 * cast to its matching subtype so the setters run on that type.
 */
using System;

using System.Drawing;

using Grasshopper.Kernel;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Text
{
    public class GH_Ai_Txt_Modify : GH_Component
    {
        public GH_Ai_Txt_Modify() : base("Modify Text", "ModText", "Modifies an Illustrator Text object's attributes", Constants.LongName, Constants.Texts) { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.TextObj.Name, Constants.TextObj.NickName, Constants.TextObj.Input, GH_ParamAccess.item);
            pManager.AddTextParameter("Contents", "C", "Set the Text contents", GH_ParamAccess.item);
            pManager[1].Optional = true;
            pManager.AddNumberParameter("Opacity", "O", "Set the Text opacity (0-1)", GH_ParamAccess.item);
            pManager[2].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(Constants.TextObj.Name, Constants.TextObj.NickName, Constants.TextObj.Output, GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            AiText text = new AiTextEmpty();

            string contents = string.Empty;
            // opacity starts at 1, but the got flags, not these defaults, decide whether a value
            // is applied.
            double opacity = 1;

            bool gotContents = DA.GetData(1, ref contents);
            bool gotOpacity = DA.GetData(2, ref opacity);

            // The clamp runs even when no opacity was given and leaves the default 1 as it is.
            // Supplied values are held in range, so 1.5 becomes 1 and -0.2 becomes 0.
            if (opacity > 1) opacity = 1;
            if (opacity < 0) opacity = 0;

            // The result of this read is not checked, so with no text connected the AiTextEmpty
            // default is what reaches CloneText.
            DA.GetData(0, ref text);
            text = AssignPath.CloneText(text);

            // Each branch applies only the inputs that were supplied and leaves other attributes
            // as CloneText returned them. A TextType outside these four cases leaves the output
            // unset.
            switch (text.TextType)
            {
                case AiText.TextTypes.Point:
                    {
                        AiTextPoint tp = (AiTextPoint)text;
                        if (gotContents) tp.Contents = contents;
                        if (gotOpacity) tp.Opacity = opacity;

                        DA.SetData(0, tp);
                        break;
                    }
                case AiText.TextTypes.Curve:
                    {
                        AiTextCurve tc = (AiTextCurve)text;
                        if (gotContents) tc.Contents = contents;
                        if (gotOpacity) tc.Opacity = opacity;

                        DA.SetData(0, tc);
                        break;
                    }
                case AiText.TextTypes.Box:
                    {
                        AiTextArea ta = (AiTextArea)text;
                        if (gotContents) ta.Contents = contents;
                        if (gotOpacity) ta.Opacity = opacity;

                        DA.SetData(0, ta);
                        break;
                    }
                case AiText.TextTypes.None:
                    {
                        AiTextEmpty te = (AiTextEmpty)text;
                        if (gotContents) te.Contents = contents;
                        if (gotOpacity) te.Opacity = opacity;

                        DA.SetData(0, te);
                        break;
                    }
            }
        }

        protected override System.Drawing.Bitmap Icon => Properties.Resources.ill_Text_Modify_01;
        public override Guid ComponentGuid => new Guid("5df44efb-0bd9-4555-804b-47ccb72c329b");
    }
}
