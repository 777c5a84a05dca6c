/*
 * Shows a list of colours as stacked horizontal bands inside a resizable canvas box. Collection
 * works as in the single-colour preview: each source branch is renumbered {0}, {1}, … and each
 * item is converted to GH_Colour. OnVolatileDataCollected then flattens every non-null colour,
 * branch by branch, into the colors list. Render reads that list on each redraw and gives each
 * colour an equal share of the inner box's height. The list is replaced rather than cleared before
 * each collection, so drawing always sees a complete list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.GUI.Gradient;

namespace CORE.Toolkit.Adobe.Ai.Gh.Components.Preview
{
    public class GH_Ai_Utl_PreviewColors : GH_Param<GH_Colour>
    {
        /// <summary>
        /// Flattened colours in tree order, with nulls skipped; this list is the only state that
        /// Render reads.
        /// </summary>
        private List<Color> colors = new List<Color> ();

        /// <summary>
        /// List access, so downstream components get each branch as a whole.
        /// </summary>
        public GH_Ai_Utl_PreviewColors () : base (
            new GH_InstanceDescription (
                "Preview Colors",
                "PrevClrs",
                "Preview a List of Colors",
                Constants.LongName,
                Constants.Utilities
            ),
            GH_ParamAccess.list)
        {
        }
        protected override GH_Colour InstantiateT () => new GH_Colour ();

        public override GH_Exposure Exposure => GH_Exposure.primary;

        public override void CreateAttributes ()
        {
            m_attributes = new ResizableComponentAttributes(this);
        }

        public override GH_ParamKind Kind => GH_ParamKind.floating;

        public class ResizableComponentAttributes : GH_ResizableAttributes<GH_Ai_Utl_PreviewColors>
        {
            public ResizableComponentAttributes (GH_Ai_Utl_PreviewColors owner) : base (owner)
            {
                this.Bounds = new Rectangle(0, 0, 70, 35);
            }

            protected override Size MinimumSize => new Size(70, 35);

            /// <summary>
            /// A 6-pixel band along each edge acts as the resize handle.
            /// </summary>
            protected override Padding SizingBorders => new System.Windows.Forms.Padding(6);

            protected override void Layout()
            {
                this.Bounds = new RectangleF(this.Pivot, this.Bounds.Size);
            }

            protected override void Render(GH_Canvas canvas, System.Drawing.Graphics graphics, GH_CanvasChannel channel)
            {
                var docObject = Owner as GH_Ai_Utl_PreviewColors;

                var borderThickness = 5f;

                if (channel == GH_CanvasChannel.Wires)
                    RenderIncomingWires(canvas.Painter, Owner.Sources, Owner.WireDisplay);

                if (channel == GH_CanvasChannel.Objects)
                {
                    var capsule = GH_Capsule.CreateCapsule(this.Bounds, GH_Palette.Normal, 5, 30);
                    capsule.AddInputGrip(this.InputGrip.Y);
                    capsule.AddOutputGrip(this.OutputGrip.Y);
                    capsule.SetJaggedEdges(false, false);
                    capsule.Render(graphics, this.Selected, Owner.Locked, true);
                    capsule.Dispose();

                    var bounds = new RectangleF((int)this.Bounds.X, (int)this.Bounds.Y, (int)this.Bounds.Width, (int)this.Bounds.Height);
                    bounds.Inflate(-borderThickness, -borderThickness);
                 
                    // With no colours the box is filled with transparent, leaving just the outline
                    // over the capsule.
                    if (docObject.colors.Count < 1)
                    {
                        using (var brush = new SolidBrush(Color.Transparent)) graphics.FillRectangle(brush, bounds);
                    }
                    else
                    {
                        // The band count is capped at the box height in pixels, so no band is
                        // thinner than one pixel. Colours past that count are not drawn.
                        float colorCount = docObject.colors.Count;
                        colorCount = Math.Min(colorCount, bounds.Height);
                        // For example, 10 colours in the default 60×25 inner box give bands 2.5
                        // pixels high. With 40 colours the count is capped to 25, giving 1-pixel
                        // bands for the first 25 colours.
                        float height = bounds.Height / colorCount;

                        // The count is a float, so the loop runs while i is below the possibly
                        // fractional cap. A height of 25.5 would draw 26 bands.
                        for (int i = 0; i < colorCount; i ++)
                        {
                            System.Drawing.RectangleF colorBounds = new RectangleF(
                                bounds.X,
                                bounds.Y + (height * i),
                                bounds.Width,
                                height
                            );
                            // Bands run top to bottom in list order.
                            using (var brush = new SolidBrush(docObject.colors[i])) graphics.FillRectangle(brush, colorBounds);
                        }
                    }

                    // The outline is drawn last so that it sits on top of the bands.
                    using (var pen = new Pen(Color.Black)) graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                }
            }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.ill_Preview_Colors_01; }
        }

        public override Guid ComponentGuid
        {
            get { return new Guid("81a25a33-93a5-4d62-abc1-8655a83636e5"); }
        }

        /// <summary>
        /// Every branch of every source gets the next flat path in turn, whatever its original path
        /// was.
        /// </summary>
        protected override void CollectVolatileData_FromSources()
        {
            this.VolatileData.Clear();

            // A new empty list rather than Clear, so the list stays empty if there are no sources.
            this.colors = new List<Color>();

            if (this.SourceCount == 0) return;

            int volatileBranchIndex = -1;
            foreach (IGH_Param source in this.Sources)
            {
                source.CollectData();

                // Only sources that reached the Collected or Computed phase contribute branches.
                if (source.Phase == GH_SolutionPhase.Collected || source.Phase == GH_SolutionPhase.Computed)
                {
                    IGH_Structure volatileData = source.VolatileData;
                    if (volatileData != null && !volatileData.IsEmpty)
                    {
                        // A tree that already holds colours is appended without conversion.
                        var colourTree = volatileData as GH_Structure<GH_Colour>;
                        if (colourTree != null)
                        {
                            foreach (List<GH_Colour> branch in colourTree.Branches)
                            {
                                volatileBranchIndex++;
                                m_data.AppendRange(branch, new GH_Path(volatileBranchIndex));
                            }
                        }
                        else
                        {
                            int volatilePathCount = volatileData.PathCount;
                            for (int i = 0; i < volatilePathCount; i++)
                            {
                                volatileBranchIndex++;
                                var volatilePath = new GH_Path(volatileBranchIndex);
                                foreach (IGH_Goo item in volatileData.get_Branch(i))
                                {
                                    // Null items keep their slot in the tree, but
                                    // OnVolatileDataCollected skips them.
                                    if (item == null)
                                    {
                                        m_data.Append(null, volatilePath);
                                        continue;
                                    }
                                    GH_Colour colour = Cast_Object(item);
                                    // A failed conversion raises an error for that item and leaves
                                    // it out of the branch.
                                    if (colour == null) AddRuntimeMessage(GH_RuntimeMessageLevel.Error, string.Format("Data conversion failed from {0} to {1}", item.TypeName, TypeName));
                                    else m_data.Append(colour, volatilePath);
                                }
                            }
                        }
                    }
                }
            }
            m_data.TrimExcess();
        }

        /// <summary>
        /// Rebuilds the list from the collected tree so that it matches the latest solution.
        /// </summary>
        protected override void OnVolatileDataCollected()
        {
            this.colors = new List<Color>();
            if (!m_data.IsEmpty)
            {
                foreach (List<GH_Colour> branch in m_data.Branches)
                {
                    foreach (GH_Colour item in branch)
                    {
                        // Nulls kept during collection are dropped here, so they take up no band.
                        if (item != null)
                        {
                            this.colors.Add(item.Value);
                        }
                    }
                }
            }
        }
    }
}
