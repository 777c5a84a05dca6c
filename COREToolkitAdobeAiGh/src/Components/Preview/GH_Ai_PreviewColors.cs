/*
 * Passes a list of colours through unchanged and shows them on the canvas as horizontal bands
 * stacked on the component body. SolveInstance stores the incoming list in the public backgrounds
 * field. ColorsAttributes_Custom reads that field in Layout, where it makes the component taller
 * by a factor of the colour count. It reads the field again in Render, where it splits the inset
 * rectangle into one band per colour. With no colours the body keeps its base height and is filled
 * white.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Attributes;
using Grasshopper.GUI.Canvas;
using Grasshopper.GUI;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Preview
{
    public class GH_Ai_PreviewColors : GH_Component
    {
        /// <summary>
        /// Shared with ColorsAttributes_Custom, and its count sets both the component's height and
        /// the number of bands drawn.
        /// </summary>
        public List<Color> backgrounds = new List<Color>();

        public GH_Ai_PreviewColors()
            : base("Preview Colors", "PrevClrs", "Preview a list of colors", Constants.LongName, "Preview")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        public override void CreateAttributes()
        {
            // Emptied whenever the attributes are rebuilt, so layout starts again at the base
            // height.
            this.backgrounds = new List<Color>();
            m_attributes = new ColorsAttributes_Custom(this);
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddColourParameter("Colors", " ", "The colors to preview", GH_ParamAccess.list);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddColourParameter("Colors", " ", "The colors", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<Color> cols_In = new List<Color>();

            // Get Inputs
            DA.GetDataList(0, cols_In);

            // Set Output
            DA.SetDataList(0, cols_In);

            // The list object itself is stored rather than a copy, and Layout and Render read it
            // the next time they are called.
            this.backgrounds = cols_In;
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.ill_Preview_Colors_01; }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("81a25a33-93a5-4d62-abc1-8655a83636e5"); }
        }
    }


    public class ColorsAttributes_Custom : GH_ComponentAttributes
    {
        public ColorsAttributes_Custom(GH_Component owner) : base(owner) { }

        private Rectangle ButtonBounds { get; set; }

        protected override void Layout()
        {
            base.Layout();

            GH_Ai_PreviewColors comp = this.Owner as GH_Ai_PreviewColors;

            Rectangle rec = GH_Convert.ToRectangle(Bounds);
            int width = rec.Width;
            int height = rec.Height;

            // Height scales with the colour count: a base height of 40 with 3 colours gives 120,
            // while an empty list keeps 40.
            if (comp.backgrounds.Count > 0) height = rec.Height * comp.backgrounds.Count;

            rec.Width = width;
            rec.Height = height;

            Rectangle recSmall = rec;
            recSmall.X += 3;
            // Bottom minus height is the top, so the inner rectangle starts 3 pixels down and,
            // with the 6-pixel reductions, is inset 3 pixels all round; a height of 120 becomes
            // 114.
            recSmall.Y = recSmall.Bottom - height + 3; // From bottom
            recSmall.Height = height - 6;
            recSmall.Width = width - 6;

            Bounds = rec;
            ButtonBounds = recSmall;
        }

        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            base.Render(canvas, graphics, channel);

            GH_Ai_PreviewColors comp = this.Owner as GH_Ai_PreviewColors;

            if (channel == GH_CanvasChannel.Objects)
            {
                GH_Capsule button = GH_Capsule.CreateCapsule(ButtonBounds, GH_Palette.Normal, 0, 0);
                button.Render(graphics, Selected, Owner.Locked, true);
                button.AddOutputGrip(OutputGrip.Y);
                button.Dispose();
                button = null;

                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                int backCount = comp.backgrounds.Count;
                if (backCount > 0)
                {
                    // Integer division gives 114 / 3 = 38 pixels per band; when the height does
                    // not divide evenly the remainder at the bottom is left unpainted, e.g. 114 /
                    // 4 = 28 leaves 2 pixels.
                    int segHeight = ButtonBounds.Height / backCount;
                    for (int i = 0; i < backCount; i++)
                    {
                        // Band i starts i band-heights below the inner top, so the colours appear
                        // in list order from top to bottom.
                        RectangleF rec = new RectangleF(ButtonBounds.Left, ButtonBounds.Top + i * segHeight, ButtonBounds.Width, segHeight);
                        using (var brush = new SolidBrush(comp.backgrounds[i])) graphics.FillRectangle(brush, rec);
                    }
                }
                else
                {
                    // With no colours the whole inner rectangle is filled white, the same default
                    // the single-colour preview uses.
                    using (var brush = new SolidBrush(Color.White)) graphics.FillRectangle(brush, ButtonBounds);
                }

                format.Dispose();
            }
        }
    }

}
