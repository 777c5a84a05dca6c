/*
 * Shows one colour as a filled swatch on the Grasshopper canvas. The floating parameter collects
 * its incoming data itself: CollectVolatileData_FromSources pulls every source into branches
 * renumbered {0}, {1}, … and converts non-colour items to GH_Colour. OnVolatileDataCollected then
 * copies the first item of the first non-empty branch into the color field. The nested attributes
 * class reads that field on each Objects-channel redraw and fills a resizable capsule with it.
 * That field is the only state passed from data collection to drawing, and it is reset to
 * transparent before each collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public class GH_Ai_Utl_PreviewColor : GH_Param<GH_Colour>
    {
        /// <summary>
        /// The colour drawn by Render, written only by the two collection methods; it stays
        /// transparent when there is no usable first item.
        /// </summary>
        private Color color = Color.Transparent;

        /// <summary>
        /// Item access, so downstream components take the colours one at a time.
        /// </summary>
        public GH_Ai_Utl_PreviewColor () : base (
            new GH_InstanceDescription (
                "Preview Color",
                "PrevClr",
                "Preview a Color",
                Constants.LongName,
                Constants.Utilities
            ),
            GH_ParamAccess.item)
        {
        }
        /// <summary>
        /// Supplies a blank GH_Colour whenever the base parameter needs a fresh instance of its
        /// data type.
        /// </summary>
        protected override GH_Colour InstantiateT () => new GH_Colour ();

        public override GH_Exposure Exposure => GH_Exposure.primary;

        public override void CreateAttributes ()
        {
            m_attributes = new ResizableComponentAttributes(this);
        }

        /// <summary>
        /// Floating means the parameter sits on the canvas by itself rather than as an input or
        /// output of a component.
        /// </summary>
        public override GH_ParamKind Kind => GH_ParamKind.floating;

        /// <summary>
        /// Draws the parameter as a capsule with a colour-filled inner box that the user can resize
        /// by dragging its edges.
        /// </summary>
        public class ResizableComponentAttributes : GH_ResizableAttributes<GH_Ai_Utl_PreviewColor>
        {
            public ResizableComponentAttributes (GH_Ai_Utl_PreviewColor owner) : base (owner)
            {
                // The default 70×35 size matches MinimumSize, so a new swatch starts at the
                // smallest allowed size.
                this.Bounds = new Rectangle(0, 0, 70, 35);
            }

            protected override Size MinimumSize => new Size(70, 35);

            /// <summary>
            /// A 6-pixel band along each edge acts as the resize handle.
            /// </summary>
            protected override Padding SizingBorders => new Padding(6);

            protected override void Layout()
            {
                // Keeps the user-chosen size and only moves the box to the current pivot.
                this.Bounds = new RectangleF(this.Pivot, this.Bounds.Size);
            }

            protected override void Render(GH_Canvas canvas, System.Drawing.Graphics graphics, GH_CanvasChannel channel)
            {
                var docObject = Owner as GH_Ai_Utl_PreviewColor;

                var borderThickness = 5f;

                // Wires are drawn on their own channel so that they sit under the object layer.
                if (channel == GH_CanvasChannel.Wires)
                    RenderIncomingWires(canvas.Painter, Owner.Sources, Owner.WireDisplay);

                if (channel == GH_CanvasChannel.Objects)
                {
                    // The capsule is disposed right after Render, so it is rebuilt on every
                    // redraw.
                    var capsule = GH_Capsule.CreateCapsule(this.Bounds, GH_Palette.Normal, 5, 30);
                    capsule.AddInputGrip(this.InputGrip.Y);
                    capsule.AddOutputGrip(this.OutputGrip.Y);
                    capsule.SetJaggedEdges(false, false);
                    capsule.Render(graphics, this.Selected, Owner.Locked, true);
                    capsule.Dispose();

                    // The bounds are cut to whole pixels before insetting. For example, 70×35
                    // becomes an inner 60×25 box at an offset of 5, 5.
                    var bounds = new RectangleF((int)this.Bounds.X, (int)this.Bounds.Y, (int)this.Bounds.Width, (int)this.Bounds.Height);
                    bounds.Inflate(-borderThickness, -borderThickness);
                    // A transparent colour leaves the capsule showing through, with only the black
                    // outline visible.
                    using (var brush = new SolidBrush(docObject.color)) graphics.FillRectangle(brush, bounds);
                    using (var pen = new Pen(Color.Black)) graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                }
            }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return Properties.Resources.ill_Preview_Solid_01; }
        }

        /// <summary>
        /// Saved definitions find this parameter by this identifier, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("77107923-b6d3-41fa-96fe-7e5cf7b803bb"); }
        }

        /// <summary>
        /// Every branch of every source gets a new flat path in order. For example, a source with
        /// paths {0;1} and {0;2}, followed by a source with {0}, yields {0}, {1}, {2}.
        /// </summary>
        protected override void CollectVolatileData_FromSources()
        {
            this.VolatileData.Clear();

            this.color = Color.Transparent;

            // With no wires the data stays empty and the colour stays transparent.
            if (this.SourceCount == 0) return;

            int volatileBranchIndex = -1;
            foreach (IGH_Param source in this.Sources)
            {
                // Each source is asked to collect first, so its VolatileData is current before it
                // is read.
                source.CollectData();

                // Sources in any other phase are skipped, and their branches take no path numbers.
                if (source.Phase == GH_SolutionPhase.Collected || source.Phase == GH_SolutionPhase.Computed)
                {
                    IGH_Structure volatileData = source.VolatileData;
                    if (volatileData != null && !volatileData.IsEmpty)
                    {
                        // A colour tree is appended as is, with no per-item conversion.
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
                                    // Null items are kept as placeholders, so item positions
                                    // within a branch are preserved.
                                    if (item == null)
                                    {
                                        m_data.Append(null, volatilePath);
                                        continue;
                                    }
                                    GH_Colour colour = Cast_Object(item);
                                    // Items that cannot be converted are dropped from the branch,
                                    // and an error is raised for each one.
                                    if (colour == null) AddRuntimeMessage(GH_RuntimeMessageLevel.Error, string.Format("Data conversion failed from {0} to {1}", item.TypeName, TypeName));
                                    else m_data.Append(colour, volatilePath);
                                }
                            }
                        }
                    }
                }
            }
            // Shrinks the tree's storage once all sources have been appended.
            m_data.TrimExcess();
        }

        /// <summary>
        /// Runs after collection and takes the first value from the collected tree.
        /// </summary>
        protected override void OnVolatileDataCollected()
        {
            this.color = Color.Transparent;
            if (!m_data.IsEmpty)
            {
                // The first item of the first branch that holds any can be a null placeholder; the
                // preview then stays transparent.
                var first = this.m_data.Branches.FirstOrDefault(b => b.Count > 0);
                if (first != null && first[0] != null)
                {
                    color = first[0].Value;
                }
            }
        }
    }
}
