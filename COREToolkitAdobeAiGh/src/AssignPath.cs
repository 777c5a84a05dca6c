/*
 * Turns Grasshopper values into Illustrator path and text wrappers. ClonePath and CloneText copy a
 * wrapper through the copy constructor that matches its type tag, so a component can edit the
 * result without touching the incoming item. SetPath tries sources in order: an existing path
 * wrapper, then known Grasshopper type names mapped to point, curve or compound paths, then any
 * geometry that is a Brep or Mesh. SetText accepts only existing text wrappers. Both return null
 * when nothing matches, which the stroke component checks before using the result.
 */
using Grasshopper.Kernel.Types;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace CORE.Toolkit.Adobe.Ai.Gh
{
    public static class AssignPath
    {
        /// <summary>
        /// The switch picks the copy constructor from PathType and casts to the matching subclass.
        /// A PathType with no case here returns the original reference, not a copy.
        /// </summary>
        public static AiPath ClonePath(this AiPath path)
        {
            switch (path.PathType)
            {
                case AiPath.PathTypes.None:
                    path = new AiPathEmpty((AiPathEmpty)path);
                    break;

                case AiPath.PathTypes.Point:
                    path = new AiPathPoint((AiPathPoint)path);
                    break;

                case AiPath.PathTypes.Curve:
                    path = new AiPathCurve((AiPathCurve)path);
                    break;

                case AiPath.PathTypes.Compound:
                    path = new AiPathCompound((AiPathCompound)path);
                    break;
            }

            return path;
        }

        public static AiPath SetPath(this IGH_Goo goo)
        {
            AiPath path = null;
            // An input that already holds an AiPath is copied rather than returned, so later
            // setters such as the stroke component's do not alter the upstream item.
            if (goo.CastTo<AiPath>(out path))
            {
                return ClonePath(path);
            }
            else
            {
                Curve curve = null;
                // TypeName is matched as a literal string. For example, a circle goo reporting
                // "Circle" is cast to a Circle, converted to a NURBS curve and wrapped as an
                // AiPathCurve; rectangles, arcs and polylines follow the same route.
                switch (goo.TypeName)
                {
                    case "Point":
                        Point3d pt=new Point3d();
                        goo.CastTo<Point3d>(out pt);
                        return new AiPathPoint(pt);

                    case "Curve":
                        goo.CastTo<Curve>(out curve);
                        return new AiPathCurve(curve);

                    case "Circle":
                        Circle circle = new Circle();
                        goo.CastTo<Circle>(out circle);
                        curve = circle.ToNurbsCurve();
                        return new AiPathCurve(curve);
                        
                    case "Rectangle":
                        Rectangle3d rec = new Rectangle3d();
                        goo.CastTo<Rectangle3d>(out rec);
                        curve = rec.ToNurbsCurve();
                        return new AiPathCurve(curve);

                    case "Arc":
                        Arc arc = new Arc();
                        goo.CastTo<Arc>(out arc);
                        curve = arc.ToNurbsCurve();
                        return new AiPathCurve(curve);

                    case "Polyline":
                        Polyline pline = new Polyline();
                        goo.CastTo<Polyline>(out pline);
                        curve = pline.ToNurbsCurve();
                        return new AiPathCurve(curve);

                    // Surfaces share the Brep branch: the goo is cast to Brep, so a surface
                    // reaches AiPathCompound as a Brep.
                    case "Surface":
                    case "Brep":
                        Brep brep = new Brep();
                        goo.CastTo<Brep>(out brep);
                        return new AiPathCompound(brep);
                }

                // A type name that matched no case gets a second chance. Any goo castable to
                // GeometryBase is dispatched by its ObjectType: Brep and Mesh become compound
                // paths, and every other type falls through to null.
                GeometryBase geo = null;
                if (goo.CastTo<GeometryBase>(out geo))
                {
                    switch (geo.ObjectType)
                    {
                        case ObjectType.Brep:
                            Brep brep = geo as Brep;
                            return new AiPathCompound(brep);
                        case ObjectType.Mesh:
                            Mesh mesh = geo as Mesh;
                            return new AiPathCompound(mesh);
                    }
                }                
            }
            return null;
        }

        /// <summary>
        /// Mirrors ClonePath for text, with the Box tag mapped to AiTextArea. An unhandled TextType
        /// returns the same instance.
        /// </summary>
        public static AiText CloneText(this AiText text)
        {
            switch (text.TextType)
            {
                case AiText.TextTypes.None:
                    text = new AiTextEmpty((AiTextEmpty)text);
                    break;

                case AiText.TextTypes.Point:
                    text = new AiTextPoint((AiTextPoint)text);
                    break;

                case AiText.TextTypes.Curve:
                    text = new AiTextCurve((AiTextCurve)text);
                    break;

                case AiText.TextTypes.Box:
                    text = new AiTextArea((AiTextArea)text);
                    break;
            }

            return text;
        }

        /// <summary>
        /// Text has no geometry conversion, so any input that is not already an AiText yields null.
        /// </summary>
        public static AiText SetText(this IGH_Goo goo)
        {
            AiText text = null;
            if (goo.CastTo<AiText>(out text))
            {
                return CloneText(text);
            }
            return null;
        }
    }
}
