/*
 * Holds the name, kind and appearance of a drawn path and keeps a late-bound handle to the
 * matching object in the host drawing application. Subclasses supply SetPath, which takes a layer,
 * and ApplyGraphics. ApplyProperties pushes the stored name and opacity onto the handle, so the
 * handle must be set first. Assigning ComObj pulls the host object's name into the local field,
 * and setting Name writes through to the handle when one exists. The other appearance setters
 * change only local fields.
 */
using System.Drawing;
using System.Collections.Generic;
using CORE.Toolkit;

namespace CORE.Toolkit.Adobe.Ai
{
    public abstract class AiPath
    {
        /// <summary>
        /// Both kinds stay None unless a constructor or subclass sets them.
        /// </summary>
        protected PathTypes pathType = PathTypes.None;
        protected GeometryTypes geometryType = GeometryTypes.None;
        protected dynamic comObj = null; // needs to be type Illustrator.PathItem, but won't load
        protected double opacity = 1;
        protected string name = "Unnamed";
        protected Color strokeColor = Color.Black;
        protected double strokeWidth = 1;
        /// <summary>
        /// The copy constructor and MatchAppearance assign this reference, so both paths then share
        /// one list and edits through either are seen by both.
        /// </summary>
        protected List<double> strokePattern = new List<double>();
        protected Color fillColor = Color.Transparent;

        public AiPath()
        {

        }

        /// <summary>
        /// Copies kinds, name and appearance but not comObj, so the copy has no host handle until
        /// ComObj is assigned.
        /// </summary>
        public AiPath(AiPath IllustratorPath)
        {
            pathType = IllustratorPath.pathType;
            geometryType = IllustratorPath.geometryType;
            name = IllustratorPath.name;
            opacity = IllustratorPath.opacity;
            strokeColor = IllustratorPath.strokeColor;
            strokeWidth = IllustratorPath.strokeWidth;
            strokePattern = IllustratorPath.strokePattern;
            fillColor = IllustratorPath.fillColor;
        }

        public AiPath(PathTypes pathType)
        {
            this.pathType = pathType;
        }

        // -------------------------------------------------------------
        // Properties
        // -------------------------------------------------------------
        public virtual dynamic ComObj
        {
            get
            {
                // Returns the field as is; the null branch gives the same result as returning
                // comObj directly.
                if (comObj != null)
                    return comObj;
                else
                    return null;
            }
            set
            {
                // The field is assigned before Name is read, so the local name is taken from the
                // new host object.
                comObj = value;
                name = comObj.Name;
            }
        }



        public GeometryTypes GeometryType
        {
            get { return geometryType; }
        }



        public PathTypes PathType
        {
            get { return pathType; }
        }



        public virtual string Name
        {
            get { return name; }
            // The write-through is skipped while no handle is attached.
            set { name = value; if (comObj != null) comObj.Name = value; }
        }



        public virtual double Opacity
        {
            get { return opacity; }
            set { opacity = value; }
        }



        public virtual Color StrokeColor
        {
            get { return strokeColor; }
            set { strokeColor = value; }
        }



        public virtual double Width
        {
            get { return strokeWidth; }
            set { strokeWidth = value; }
        }



        public virtual List<double> Pattern
        {
            get { return strokePattern; }
            set { strokePattern = value; }
        }



        public virtual Color FillColor
        {
            get { return fillColor; }
            set { fillColor = value; }
        }



        // -------------------------------------------------------------
        // Members
        // -------------------------------------------------------------
        public abstract void SetPath(AiLayer layer);

        public void MatchAppearance(AiPath illPath)
        {
            // Copies only appearance; name, path and geometry kinds and the handle stay as they
            // are.
            opacity = illPath.opacity;
            strokeColor = illPath.strokeColor;
            strokeWidth = illPath.strokeWidth;
            strokePattern = illPath.strokePattern;
            fillColor = illPath.fillColor;
        }

        public void ApplyProperties()
        {
            // Throws at run time if no handle is set.
            comObj.Name = name;
            // Opacity is stored as a fraction and scaled by 100 here, so a stored 0.5 is sent as
            // 50.
            comObj.Opacity = opacity * 100;
        }

        public abstract void ApplyGraphics();

        // -------------------------------------------------------------
        // Enumeration Types
        // -------------------------------------------------------------
        public enum PathTypes
        {
            None = 0,
            Point = 1,
            Curve = 2,
            Compound = 3
        }



        public enum GeometryTypes
        {
            None = 0,
            Point = 1,
            Line = 2,
            Circle = 3,
            Ellipse = 4,
            Polyline = 5,
            Curve = 6,
            Brep = 7
        }
    }
}
