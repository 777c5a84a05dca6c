/*
 * Wraps an Illustrator compound path and pairs it with a Rhino Brep and cached style values.
 * Constructors that take no layer only store the geometry, converting a mesh to a planar Brep.
 * With a layer, SetPath draws the geometry into Illustrator and keeps the returned COM object.
 * Once that object exists, each style getter refreshes its cache from Illustrator and each setter
 * writes the cache and then pushes it to Illustrator.
 */
using System.Collections.Generic;
using System.Drawing;
using Rhino.Geometry;

namespace CORE.Toolkit.Adobe.Ai
{
    public class AiPathCompound : AiPath
    {
        #region parameters

        private Brep geometry = null;
        #endregion

        #region constructors

        public AiPathCompound() : base(PathTypes.Compound) { }

        /// <summary>
        /// Copies references, so the copy shares the same Brep and the same COM object as the
        /// source rather than getting its own Illustrator item.
        /// </summary>
        public AiPathCompound(AiPathCompound IllustratorPathCompound) : base(IllustratorPathCompound)
        {
            this.geometryType = IllustratorPathCompound.geometryType;
            this.geometry = IllustratorPathCompound.geometry;
            this.comObj = IllustratorPathCompound.comObj;
        }

        public AiPathCompound(Mesh mesh) : base(PathTypes.Compound)
        {
            this.geometryType = GeometryTypes.Brep;
            geometry = ToRhino.ToPlanarBrep(mesh);
        }

        public AiPathCompound(Brep brep) : base(PathTypes.Compound)
        {
            this.geometryType = GeometryTypes.Brep;
            geometry = brep;
        }

        /// <summary>
        /// geometryType is set inside SetPath, and only when the given Brep is not null.
        /// </summary>
        public AiPathCompound(AiLayer layer,Brep brep) : base(PathTypes.Compound)
        {
            SetPath(layer,brep);
        }

        public AiPathCompound(AiLayer layer,Mesh mesh) : base(PathTypes.Compound)
        {
            SetPath(layer,mesh);
        }

        #endregion

        #region properties

        public override Color StrokeColor
        {
            get
            {
                if (comObj != null)
                {
                    // Illustrator COM collections are 1-based, so this reads the first sub-path,
                    // and its stroke stands in for the whole compound path.
                    strokeColor = Illustrator.RGBToDrawingColor(comObj.PathItems[1].StrokeColor, comObj.Opacity);
                }
                return strokeColor;
            }
            set
            {
                strokeColor = value;
                if (comObj != null)
                    comObj = ToIllustrator.SetCompoundPathStroke(comObj, strokeColor);
            }
        }

        public override Color FillColor
        {
            get
            {
                if (comObj != null)
                {
                    fillColor = Illustrator.RGBToDrawingColor(comObj.PathItems[1].FillColor, comObj.Opacity);
                }
                return fillColor;
            }
            set
            {
                fillColor = value;
                if (comObj != null)
                    comObj = ToIllustrator.SetCompoundPathFill(comObj, fillColor);
            }
        }

        public override double Width
        {
            get
            {
                // Width is read from the first sub-path only, while the setter applies the width
                // across the compound path through SetCompoundStrokeWidths.
                if (comObj != null)
                    strokeWidth = comObj.PathItems[1].StrokeWidth;
                return strokeWidth;
            }
            set
            {
                strokeWidth = value;
                if (comObj != null)
                    comObj = ToIllustrator.SetCompoundStrokeWidths(comObj, strokeWidth);
            }
        }

        public override double Opacity
        {
            get
            {
                // Illustrator stores opacity as 0 to 100, and it is exposed here as 0 to 1; for
                // example, 75 becomes 0.75, and setting 0.4 writes 40.
                if (comObj != null)
                    opacity = comObj.Opacity / 100.0;
                return opacity;
            }
            set
            {
                opacity = value;
                if (comObj != null)
                    comObj.Opacity = opacity * 100.0;
            }
        }

        public override List<double> Pattern
        {
            get
            {
                if (comObj != null)
                    strokePattern = GetStrokePattern(comObj.PathItems[1]);
                return strokePattern;
            }
            set
            {
                strokePattern = value;
                if (comObj != null)
                    comObj = ToIllustrator.SetCompoundStrokePatterns(comObj, strokePattern);
            }
        }

        public Brep Geometry
        {
            get
            {
                // When a COM object exists, every read rebuilds the Brep from Illustrator, so
                // edits made there replace the stored geometry.
                if (comObj != null)
                    geometry = Illustrator.PathToBrep(comObj);
                return geometry;
            }
        }

        #endregion

        public override void SetPath(AiLayer layer)
        {
            // Does nothing while geometry is null. Otherwise any earlier COM object is deleted
            // first, so repeated calls replace the Illustrator item instead of adding duplicates.
            if (geometry != null)
            {
                geometryType = GeometryTypes.Brep;
                if (comObj != null)
                    comObj.Delete();

                comObj = ToIllustrator.AddPath(layer, geometry);
            }
        }

        public void SetPath(AiLayer layer, Brep brep)
        {
            geometry = brep;
            SetPath(layer);
        }

        public void SetPath(AiLayer layer,Mesh mesh)
        {
            geometry = ToRhino.ToPlanarBrep(mesh);
            SetPath(layer);
        }

        private List<double> GetStrokePattern(dynamic pathItem)
        {
            List<double> dashes = new List<double>();
            // StrokeDashes comes back as an object array, and each element is cast to double; if
            // the array is empty, the list is empty.
            foreach (object dash in (object[])pathItem.StrokeDashes)
            {
                dashes.Add((double)dash);
            }
            return dashes;
        }

        public override void ApplyGraphics()
        {
            // Sends each cached value through its property setter to push it to Illustrator, for
            // example after SetPath has created a fresh object. Without a COM object nothing
            // happens.
            if (comObj != null)
            {
                StrokeColor = strokeColor;
                Width = strokeWidth;
                Pattern = strokePattern;
                FillColor = fillColor;
                Opacity = opacity;
            }
        }

        public override string ToString()
        {
            return ("Ai Compound Path | " + base.name);
        }
    }
}
