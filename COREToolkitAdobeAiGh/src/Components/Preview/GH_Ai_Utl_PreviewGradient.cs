/*
 * Previews a colour gradient on the canvas from paired lists of colours and positions.
 * SolveInstance stores the colours and their positions, as floats, in the component's public lists
 * and passes the colours through. The custom attributes widen the component, place a gradient
 * strip inside it, and build a ColorBlend from those lists on each Objects-channel render. Render
 * sorts and pads the lists in place, so the stored lists are reordered after the first redraw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

using Grasshopper.Kernel;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Attributes;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Preview
{
    public class GH_Ai_Utl_PreviewGradient : GH_Component
    {
        /// <summary>
        /// Each colour pairs with the position at the same index; both lists are replaced only when
        /// the input counts match.
        /// </summary>
        public List<Color> colors = new List<Color>();
        public List<float> parameters = new List<float>();

        public GH_Ai_Utl_PreviewGradient () : base (
            "Preview Gradient",
            "PrevGrad",
            "Preview a Gradient",
            Constants.LongName,
            Constants.Utilities)
        {
        }

        public override GH_Exposure Exposure => GH_Exposure.primary;

        /// <summary>
        /// Both lists are reset whenever new attributes are made, so a fresh display draws a plain
        /// black-to-white gradient until the next solve.
        /// </summary>
        public override void CreateAttributes()
        {
            this.colors = new List<Color> ();
            this.parameters = new List<float> ();
            this.m_attributes = new GradientAttributes_Custom(this);
        }

        protected override void RegisterInputParams(
            GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddColourParameter(
                "Colors",
                " ",
                "The Preview Colors",
                GH_ParamAccess.list);

            pManager.AddNumberParameter(
                "Parameters",
                " ",
                "The Preview Color Parameters",
                GH_ParamAccess.list);
        }

        protected override void RegisterOutputParams(
            GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddColourParameter(
                "Colors",
                " ",
                "The Preview Colors",
                GH_ParamAccess.list);
        }

        /// <summary>
        /// Reads the colours and positions, keeps them for drawing, and outputs the colours
        /// unchanged.
        /// </summary>
        protected override void SolveInstance (IGH_DataAccess DA)
        {
            var colors = new List<Color>();
            DA.GetDataList(0, colors);

            var parameters = new List<double>();
            DA.GetDataList(1, parameters);

            // If the counts differ, the output is left empty and the previously stored lists stay
            // as they were.
            if (parameters.Count != colors.Count) return;

            this.colors = colors;

            this.parameters = new List<float>();
            foreach (var parameter in parameters)
            {
                this.parameters.Add((float)parameter);
            }

            // The output is the input colour list in its original order, not the sorted order used
            // for drawing.
            DA.SetDataList(0, colors);
        }

        protected override Bitmap Icon
        {
            get
            {
                return Properties.Resources.ill_Preview_Gradient_01;
            }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("bbcc2651-1a82-4e56-85a9-992edf656db5"); }
        }
    }

    /// <summary>
    /// Attributes that draw a gradient strip over a widened component body.
    /// </summary>
    public class GradientAttributes_Custom : GH_ComponentAttributes
    {
        public GradientAttributes_Custom (GH_Component owner) : base (owner)
        {
        }

        /// <summary>
        /// The area of the gradient strip, recomputed on each Layout.
        /// </summary>
        private Rectangle ButtonBounds { get; set; }

        protected override void Layout()
        {
            base.Layout();

            Rectangle rectangle = GH_Convert.ToRectangle(base.Bounds);
            // The body is made four times as wide as the base layout gives. For example, 60×40
            // becomes 240×40.
            rectangle.Width = (rectangle.Width * 4);

            var width = rectangle.Width;
            var height = rectangle.Height;

            // The strip is inset 3 pixels on every side, so 240×40 gives a 234×34 strip starting 3
            // pixels in from the top-left corner.
            Rectangle recSmall = rectangle;
            recSmall.X = recSmall.Left + 3;
            recSmall.Y = recSmall.Bottom - height + 3;
            recSmall.Height = height - 6;
            recSmall.Width = width - 6;

            base.Bounds = rectangle;
            this.ButtonBounds = recSmall;
        }

        protected override void Render(GH_Canvas canvas, System.Drawing.Graphics graphics, GH_CanvasChannel channel)
        {
            // The base component is drawn first, and the strip is then painted over its body.
            base.Render(canvas, graphics, channel);

            var owner = this.Owner as GH_Ai_Utl_PreviewGradient;
            if (channel == GH_CanvasChannel.Objects)
            {
                GH_Capsule capsule = GH_Capsule.CreateCapsule(this.ButtonBounds, GH_Palette.Normal, 0, 0);
                capsule.Render(graphics, base.Selected, Owner.Locked, true);
                capsule.AddOutputGrip(base.OutputGrip.Y);
                capsule.Dispose();
                capsule = null;
                RectangleF rect = this.ButtonBounds;
                // Without stops the brush fades from black to white from left to right.
                LinearGradientBrush linearGradientBrush = new LinearGradientBrush(rect, Color.Black, Color.White, 0f, isAngleScaleable: false);

                // Blend
                var colors = owner.colors;
                var positions = owner.parameters;
                // An empty colour list skips the blend and keeps the default black-to-white fade.
                if (owner.colors.Count > 0)
                {
                    ColorBlend blend = new ColorBlend ();
                    // The blend takes positions from 0 to 1 in rising order, so each position is
                    // held to that range and the stops are sorted by it.
                    var stops = positions.Select((t, i) => new { Position = Math.Min(Math.Max(t, 0f), 1f), Color = colors[i] })
                        .OrderBy(stop => stop.Position).ToList();
                    // The sorted stops are written back into the owner's lists, which are the same
                    // objects as positions and colors.
                    positions.Clear(); positions.AddRange(stops.Select(stop => stop.Position));
                    colors.Clear(); colors.AddRange(stops.Select(stop => stop.Color));
                    // The blend must cover 0 and 1, so missing ends are filled with the nearest
                    // colour. For example, positions 0.8, 0.2 and 1.5 with colours A, B and C
                    // become 0 B, 0.2 B, 0.8 A, 1 C.
                    if (positions[0] > 0)
                    {
                        positions.Insert(0, 0);
                        colors.Insert(0, colors[0]);
                    }
                    if (positions[positions.Count - 1] < 1)
                    {
                        positions.Add(1);
                        colors.Add(colors[colors.Count - 1]);
                    }
                    // Positions and colours have equal counts here, because each padding step adds
                    // one of each.
                    blend.Positions = positions.ToArray();
                    blend.Colors = colors.ToArray();
                    linearGradientBrush.InterpolationColors = blend;
                }

                graphics.FillRectangle(linearGradientBrush, rect);
                linearGradientBrush.Dispose();
            }
        }
    }
}
