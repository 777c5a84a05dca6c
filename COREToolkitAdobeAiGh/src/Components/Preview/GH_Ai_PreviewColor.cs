/*
 * Passes a single colour straight through and shows it on the canvas as a filled swatch on the
 * component body. SolveInstance stores the incoming colour in the public background field. The
 * custom attributes, installed by CreateAttributes, lay out an inner rectangle inset from the
 * component bounds. Each time the Objects channel renders, they read background from the owner and
 * fill that rectangle with it. The field is the only state the two classes share, so the swatch
 * shows the last solved colour.
 */
using System;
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
    public class GH_Ai_PreviewColor : GH_Component
    {
        /// <summary>
        /// Read by ColorAttributes_Custom.Render, and it stays White until the first solve.
        /// </summary>
        public Color background = Color.White;

        public GH_Ai_PreviewColor()
            : base("Preview Color", "PrevClr", "Preview a Color", Constants.LongName, "Preview")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        public override void CreateAttributes()
        {
            // Rebuilding the attributes resets the swatch to white until the next solve sets it
            // again.
            this.background = Color.White;
            m_attributes = new ColorAttributes_Custom(this);
        }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddColourParameter("Color", " ", "The color to preview", GH_ParamAccess.item, Color.White);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddColourParameter("Color", " ", "The color", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // This value is kept if GetData reads nothing, and the input's own default is also
            // White, so an unconnected input previews as white.
            Color col_In = Color.White;

            // Get Inputs
            DA.GetData(0, ref col_In);

            // Set Output
            DA.SetData(0, col_In);

            // All four channels are copied, including alpha, so a translucent input is drawn
            // translucent over the capsule underneath.
            background = Color.FromArgb(col_In.A, col_In.R, col_In.G, col_In.B);
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.ill_Preview_Solid_01; }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("77107923-b6d3-41fa-96fe-7e5cf7b803bb"); }
        }
    }


    public class ColorAttributes_Custom : GH_ComponentAttributes
    {
        public ColorAttributes_Custom(GH_Component owner) : base(owner) { }

        private Rectangle ButtonBounds { get; set; }

        protected override void Layout()
        {
            base.Layout();

            GH_Ai_PreviewColor comp = this.Owner as GH_Ai_PreviewColor;

            Rectangle rec = GH_Convert.ToRectangle(Bounds);
            int width = rec.Width;
            int height = rec.Height;


            Rectangle recSmall = rec;
            recSmall.X += 3;
            // Bottom minus the full height is the top, so Y lands 3 pixels below the top; with X
            // moved by 3 and the width and height each reduced by 6, the inner rectangle is inset
            // 3 pixels on every side, e.g. bounds (0,0,100,40) give (3,3,94,34).
            recSmall.Y = recSmall.Bottom - height + 3; // From bottom
            recSmall.Height = height - 6;
            recSmall.Width = width - 6;

            Bounds = rec;
            ButtonBounds = recSmall;
        }

        protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            base.Render(canvas, graphics, channel);

            // Only GH_Ai_PreviewColor attaches these attributes, so the owner cast yields the
            // component that holds the background colour.
            GH_Ai_PreviewColor comp = this.Owner as GH_Ai_PreviewColor;

            if (channel == GH_CanvasChannel.Objects)
            {
                // The capsule uses the inset rectangle rather than the full bounds, so the frame
                // that base.Render drew around the component stays visible around it.
                GH_Capsule button = GH_Capsule.CreateCapsule(ButtonBounds, GH_Palette.Normal, 0, 0);
                button.Render(graphics, Selected, Owner.Locked, true);
                button.AddOutputGrip(OutputGrip.Y);
                button.Dispose();
                button = null;

                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                RectangleF rec = ButtonBounds;
                // The fill uses the same rectangle as the capsule and is drawn after it, so it
                // paints over the capsule body with the stored colour.
                using (var brush = new SolidBrush(comp.background)) graphics.FillRectangle(brush, rec);

                format.Dispose();
            }
        }
    }

}
