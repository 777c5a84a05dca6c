using Rhino.Geometry;

namespace CORE.Toolkit.Adobe.Ai
{
    public class AiPathPoint : AiPath
    {
        Point3d geometry = new Point3d();

        public AiPathPoint() : base(PathTypes.Point)
        {
            //Nothing to do here
        }

        /// <summary>
        /// The copy links to the same drawing object as the source, so redrawing or renaming
        /// through one affects the other.
        /// </summary>
        public AiPathPoint(AiPathPoint IllustratorPathPoint) : base(IllustratorPathPoint)
        {
            geometry = IllustratorPathPoint.geometry;
            geometryType = GeometryTypes.Point;
            comObj = IllustratorPathPoint.comObj;
        }

        /// <summary>
        /// This draws the point on the layer straight away.
        /// </summary>
        public AiPathPoint(AiLayer layer, Point3d point) : base(PathTypes.Point)
        {
            //This isn't just recursion.
            SetPath(layer, point);
        }

        public AiPathPoint(Point3d point) : base(PathTypes.Point)
        {
            geometry = point;
            geometryType = GeometryTypes.Point;
        }

        public override string Name
        {
            get
            {
                if (comObj != null)
                {
                    name = comObj.Name;
                }
                return name;
            }
            set
            {
                name = value;
                if (comObj != null)
                {
                    comObj.Name = name;
                }
            }
        }

        /// <summary>
        /// The drawing stores opacity on a 0–100 scale and this class uses 0–1, so 0.5 here is
        /// written as 50 and a stored 50 reads back as 0.5.
        /// </summary>
        public override double Opacity
        {
            get
            {
                if (comObj != null)
                {
                    opacity = comObj.Opacity / 100.0;
                }
                return opacity;
            }
            set
            {
                opacity = value;
                if (comObj != null)
                {
                    comObj.Opacity = opacity * 100;
                }
            }
        }

        /// <summary>
        /// When linked, the position is read back from the center of the drawn path, and that
        /// overwrites the cached point.
        /// </summary>
        public virtual Point3d Geometry
        {
            get
            {
                if (comObj != null)
                {
                    geometry = Illustrator.PathCenter(comObj);
                }
                return geometry;
            }
        }

        /// <summary>
        /// Any drawing object this wraps is deleted before a new one is added, so the wrapper never
        /// leaves an older copy of the point on the page.
        /// </summary>
        public override void SetPath(AiLayer layer)
        {
            // Destroy the existing Illustrator path object.
            if (geometry != null)
            {
                geometryType = GeometryTypes.Point;
                if (comObj != null)
                {
                    comObj.Delete();
                }
            }

            // Create the new path object and fill the "comObj" field with a
            // reference to this new object.
            comObj = ToIllustrator.AddPath(layer, geometry);
        }

        /// <summary>
        /// Assigning the cached value through the Opacity setter pushes it to the linked drawing
        /// object.
        /// </summary>
        public override void ApplyGraphics()
        {
            // Set the graphic properties which have been registered.
            if (comObj != null)
            {
                Opacity = opacity;
            }
        }

        public void SetPath(AiLayer layer, Point3d point)
        {
            geometry = point;
            SetPath(layer);
        }

        public override string ToString()
        {
            // Only X and Y are shown, because the drawing is flat; a drawn point is read from the document.
            Point3d point = Geometry;
            return "Ai Path Point {" + point.X + ", " + point.Y + "}";
        }
    }
}
