/*
 * Wraps a Rhino curve as an Illustrator path, keeping a cached field for each graphic attribute
 * alongside an optional COM object, comObj. Each getter refreshes its field from comObj when one
 * exists, and each setter stores the field and then pushes it to comObj. Values set before a path
 * exists are therefore kept and can be replayed later by ApplyGraphics. SetPath deletes any
 * existing COM path and creates a new one on the layer, testing for a polyline, circle, ellipse or
 * general curve in the same order ParseType uses to record geometryType.
 */
using System.Collections.Generic;

namespace CORE.Toolkit.Adobe.Ai
{
    public class AiPathCurve : AiPath
    {
        private Rhino.Geometry.Curve geometry = null;

        public AiPathCurve() : base(PathTypes.Curve) { }

        /// <summary>
        /// The curve and the COM object are shared by reference, not cloned, so edits through
        /// either instance reach the same Illustrator item.
        /// </summary>
        public AiPathCurve(AiPathCurve IllustratorPathCurve) : base(IllustratorPathCurve)
        {
            geometry = IllustratorPathCurve.geometry;
            comObj = IllustratorPathCurve.comObj;
        }

        /// <summary>
        /// Only records the curve and its type; nothing is created in Illustrator until
        /// SetPath(layer) is called.
        /// </summary>
        public AiPathCurve(Rhino.Geometry.Curve curve) : base(PathTypes.Curve)
        {
            ParseType(curve);
        }

        public AiPathCurve(AiLayer layer, Rhino.Geometry.Curve curve) : base(PathTypes.Curve)
        {
            ParseType(curve);
            SetPath(layer, curve);
        }

        #region FieldGetSetters
        public override string Name
        {
            get
            {
                if (comObj != null) name = (string)comObj.Name;
                return name;
            }
            set
            {
                if (comObj != null) comObj.Name = value;
                name = value;
            }
        }

        public override double Opacity
        {
            get
            {
                // Illustrator holds opacity as 0–100 and this wrapper uses 0–1, so 75 reads back
                // as 0.75 and setting 0.5 writes 50.
                if (comObj != null) opacity = comObj.Opacity / 100.0;
                return opacity;
            }
            set
            {
                opacity = value;
                if (comObj != null) comObj.Opacity = value * 100;
            }
        }

        public override System.Drawing.Color StrokeColor
        {
            get
            {
                // The COM opacity passed here is the raw 0–100 value, not the scaled Opacity
                // property.
                if (comObj != null) strokeColor = Illustrator.RGBToDrawingColor(comObj.StrokeColor, comObj.Opacity);
                return strokeColor;
            }
            set
            {
                strokeColor = value;
                if (comObj != null)
                {
                    comObj.StrokeColor = ToIllustrator.ToIllRGB(strokeColor);
                    // A color with alpha 0 switches the stroke off entirely, while any other alpha
                    // switches it on.
                    comObj.Stroked = strokeColor.A != 0;
                }
            }
        }

        public override System.Drawing.Color FillColor
        {
            get
            {
                if (comObj != null) fillColor = Illustrator.RGBToDrawingColor(comObj.FillColor, comObj.Opacity);
                return fillColor;
            }
            set
            {
                fillColor = value;
                if (comObj != null)
                {
                    comObj.FillColor = ToIllustrator.ToIllRGB(fillColor);
                    comObj.Filled = fillColor.A != 0;
                }
            }
        }

        public override double Width
        {
            get
            {
                if (comObj != null) strokeWidth = (double)comObj.StrokeWidth;
                return strokeWidth;
            }
            set
            {
                strokeWidth = value;
                if (comObj != null) comObj.StrokeWidth = strokeWidth;
            }
        }

        public override List<double> Pattern
        {
            get
            {
                if (comObj != null) strokePattern = GetStrokePattern();
                return strokePattern;
            }
            set
            {
                strokePattern = value;
                if (comObj != null) SetStrokePattern(strokePattern);
            }
        }

        /// <summary>
        /// Has no setter, so the curve changes only through the constructors, SetPath(layer, curve)
        /// or ParseType.
        /// </summary>
        public virtual Rhino.Geometry.Curve Geometry
        {
            get
            {
                if (comObj != null) geometry = Illustrator.PathToCurve(comObj);
                return geometry;
            }
        }
        #endregion

        #region Public Methods
        public void SetPath(AiLayer layer, Rhino.Geometry.Curve curve)
        {
            geometry = curve;
            ParseType(curve);
            // Rebuilds the Illustrator path from the new curve, but graphic attributes are not
            // reapplied here.
            SetPath(layer);
        }
        #endregion

        #region Private Methods
        public void ParseType(Rhino.Geometry.Curve curve)
        {
            geometry = curve;

            Rhino.Geometry.Circle circle;
            Rhino.Geometry.Ellipse ellipse;
            Rhino.Geometry.Polyline pl;

            // A null curve throws here. The order decides the type: a true circle is also an
            // ellipse but is recorded as Circle because it is tested first. The ellipse test only
            // runs on closed curves.
            if (geometry.TryGetPolyline(out pl)) geometryType = GeometryTypes.Polyline;
            else if (geometry.TryGetCircle(out circle)) geometryType = GeometryTypes.Circle;
            else if (geometry.IsClosed && geometry.TryGetEllipse(out ellipse)) geometryType = GeometryTypes.Ellipse;
            else geometryType = GeometryTypes.Curve;
        }

        public override void SetPath(AiLayer layer)
        {
            if (geometry != null)
            {
                // The old item is removed first, so repeated calls leave one path. If geometry is
                // null, nothing happens and any existing comObj stays.
                if (comObj != null) comObj.Delete();

                Rhino.Geometry.Circle circle;
                Rhino.Geometry.Ellipse ellipse;
                Rhino.Geometry.Polyline pl;

                // Uses the same test order as ParseType, so the created shape matches the recorded
                // geometryType.
                if (geometry.TryGetPolyline(out pl)) comObj = ToIllustrator.AddPath(layer, pl);
                else if (geometry.TryGetCircle(out circle)) comObj = ToIllustrator.AddPath(layer, circle);
                else if (geometry.IsClosed && geometry.TryGetEllipse(out ellipse)) comObj = ToIllustrator.AddPath(layer, ellipse);
                else comObj = ToIllustrator.AddPath(layer, geometry);
            }
        }

        private List<double> GetStrokePattern()
        {
            List<double> numbers = new List<double>();

            // StrokeDashes comes back as an untyped object array of doubles.
            foreach (object number in (object[])comObj.StrokeDashes)
            {
                // Unboxing cast, so any element that is not a double throws InvalidCastException.
                numbers.Add((double)number);
            }
            return numbers;
        }

        private void SetStrokePattern(List<double> numbers)
        {
            List<object> objectList = new List<object>();

            foreach (double number in numbers)
            {
                // Each value is boxed to mirror the untyped array read back in GetStrokePattern,
                // so [4, 2] becomes object[] { 4.0, 2.0 }.
                objectList.Add(number);
            }

            comObj.StrokeDashes = objectList.ToArray();
        }

        public override void ApplyGraphics()
        {
            if(comObj != null)
            {
                // Each cached field goes back through its own setter, which pushes it to comObj.
                // Nothing is read from Illustrator first, so these values overwrite whatever the
                // path currently holds.
                StrokeColor = strokeColor;
                Width = strokeWidth;
                Pattern = strokePattern;
                FillColor = fillColor;
                Opacity = opacity;
            }
        }
        #endregion

        public override string ToString()
        {
            // Reads the cached name field rather than Name, so it never queries Illustrator.
            return "Ai Path Curve | " + name;
        }
    }
}
