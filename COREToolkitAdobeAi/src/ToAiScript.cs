/*
 * Turns Rhino geometry wrapped in AiPath objects into Illustrator JavaScript and runs it in
 * Illustrator. AddPaths is the entry point. It emits lines that look up the document and layer by
 * name and bind illDocument, illLayer, illPaths and illCompoundPaths. It then calls ParsePath for
 * each path, which emits the geometry, then fill and stroke, then name and opacity. The fragments
 * share JavaScript variable names, chiefly illPath, which each geometry step declares or reassigns
 * and the later property lines act on. So they only work when joined in this order into the single
 * script that DoJavaScript runs.
 */
using Rhino.Geometry;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Web;

namespace CORE.Toolkit.Adobe.Ai
{
    public static class ToAiScript
    {
        /// <summary>
        /// Emits name and opacity assignments on the script variable named by parent. A name of
        /// "Unnamed" is replaced by the GeometryType name. Other names are escaped with
        /// JavaScriptStringEncode so a quote cannot end the single-quoted literal.
        /// </summary>
        public static string SetProperties(this AiPath path,string parent = "illPath")
        {
            var str = new StringBuilder();

            if (path.Name != "Unnamed")
            {
                str.AppendLine(parent + ".name = '" + HttpUtility.JavaScriptStringEncode(path.Name) + "';");

            }
            else
            {
                str.AppendLine(parent +  ".name = '" + path.GeometryType.ToString() + "';");

            }

            // Opacity is scaled from a fraction to a percentage and written as a quoted string,
            // e.g. 0.5 becomes '50'.
            str.AppendLine(parent + ".opacity = '" + Math.Round(path.Opacity * 100, Illustrator.Digits).ToString(CultureInfo.InvariantCulture) + "';");





            return str.ToString();
        }

        /// <summary>
        /// An alpha of zero is the only test for "no stroke"; the RGB channels are ignored in that
        /// case.
        /// </summary>
        public static string ToStrokeScript(this AiPath input, string target = "illPath")
        {
            var str = new StringBuilder();

            if (input.StrokeColor.A > 0)
            {


                str.AppendLine(target + ".stroked = true;");
                // Declares illStrokeClr with var each time; JavaScript allows the redeclaration,
                // so many paths in one script can reuse the name.
                str.AppendLine(ToAiScript.ToScript(input.StrokeColor, "illStrokeClr"));
                str.AppendLine(target + ".strokeColor = illStrokeClr;");
                // Invariant culture keeps a '.' decimal point whatever the machine's locale, since
                // a ',' would split the script value.
                str.AppendLine(target + ".strokeWidth = " + input.Width.ToString(CultureInfo.InvariantCulture) + ";");
                str.AppendLine(target + ".strokeDashes = " + PatternToScript(input.Pattern) + ";");

                return str.ToString();
            }
            else
            {
                str.AppendLine("illPath.stroked = false;");
                return str.ToString();

            }
        }

        /// <summary>
        /// An empty pattern yields "[]"; a null pattern throws when Select enumerates it.
        /// </summary>
        public static string PatternToScript(List<double> pattern)
        {
            // The numbers are joined in the invariant culture's formatting, as the script reads
            // them, to build the dash array for the script.
            var script = "[" + string.Join(",", pattern.Select(n => n.ToString(CultureInfo.InvariantCulture))) + "]";
            return script;
        }

        /// <summary>
        /// Works like ToStrokeScript: zero alpha turns filling off, and otherwise the colour is
        /// declared as illFillClr and assigned.
        /// </summary>
        public static string ToFillScript(this AiPath input, string target = "illPath")
        {
            var str = new StringBuilder();

            if (input.FillColor.A > 0)
            {
                str.AppendLine(target + ".filled = true;");
                str.AppendLine(ToAiScript.ToScript(input.FillColor, "illFillClr"));
                str.AppendLine(target + ".fillColor = illFillClr;");

                return str.ToString();
            }
            else
            {
                str.AppendLine("illPath.filled = false;");
                return str.ToString();

            }
        }

        /// <summary>
        /// Declares an RGBColor script variable named by title from the 0–255 channels, e.g. R=10,
        /// G=20, B=30 gives red 10, green 20, blue 30. Alpha is not written.
        /// </summary>
        public static string ToScript(this System.Drawing.Color input, string title)
        {
            var str = new StringBuilder();

            str.AppendLine("var " + title + " = new RGBColor();");
            str.AppendLine(title + ".red = " + input.R + ";");
            str.AppendLine(title + ".green = " + input.G + ";");
            str.AppendLine(title + ".blue = " + input.B + ";");

            return str.ToString();
        }

        public static string ParsePath(this AiPath path, AiLayer layer)
        {
            var str = new StringBuilder();

            // Writes a script comment naming the path type, which marks where each path's block
            // starts in the returned script.
            str.AppendLine("//" + path.PathType.ToString());
            // Point paths get geometry and properties but no fill or stroke. Compound paths get
            // fill and stroke inside their own ToPath, and their properties go on illCompound
            // rather than illPath. A PathType outside these three cases adds only the comment
            // line.
            switch (path.PathType)
            {

                case AiPath.PathTypes.Point:
                    str.AppendLine(ToAiScript.ToPath((AiPathPoint)path, layer));
                    str.AppendLine(SetProperties(path,"illPath"));
                    break;
                case AiPath.PathTypes.Curve:
                    str.AppendLine(ToAiScript.ToPath((AiPathCurve)path, layer));
                    str.AppendLine(SetPathGraphics((AiPathCurve)path));
                    str.AppendLine(SetProperties(path, "illPath"));
                    break;
                case AiPath.PathTypes.Compound:
                    str.AppendLine(ToAiScript.ToPath((AiPathCompound)path, layer));
                    str.AppendLine(SetProperties(path, "illCompound" ));
                    break;

            }

            return str.ToString();
        }

        /// <summary>
        /// Adds an empty path item and then sets its whole path to a one-point array.
        /// </summary>
        public static string ToPath(this AiPathPoint path, AiLayer layer)
        {
            var str = new StringBuilder();

            str.AppendLine(AddPath(layer));
            str.AppendLine(ToAiScript.ToScript(path.Geometry));
           

            return str.ToString();

        }




        /// <summary>
        /// Everything is delegated to the AiPathCompound ToScript overload, which adds its own
        /// compound item.
        /// </summary>
        public static string ToPath(this AiPathCompound path, AiLayer layer)
        {

            var str = new StringBuilder();


            str.AppendLine(ToAiScript.ToScript(path));

            return str.ToString();
        }

        public static string ToPath(this AiPathCurve path, AiLayer layer)
        {
            var str = new StringBuilder();

            // When a COM object is attached, ParseType is run on the geometry again before
            // GeometryType is read by the switch.
            if (path.ComObj != null) path.ParseType(path.Geometry);
            // Circle, ellipse and general curve branches create their own path item through
            // illPaths.ellipse or illPaths.add. Only line and polyline first need AddPath to make
            // an empty illPath for setEntirePath.
            switch (path.GeometryType)
            {
                case AiPath.GeometryTypes.Circle:

                    Circle circle;
                    path.Geometry.TryGetCircle(out circle);
                    str.AppendLine(ToAiScript.ToScript(circle));
                    

                break;
                case AiPath.GeometryTypes.Ellipse:

                    Rhino.Geometry.Ellipse ellipse;
                    path.Geometry.TryGetEllipse(out ellipse);
                    str.AppendLine(ToAiScript.ToScript(ellipse));
                    
                    break;
                case AiPath.GeometryTypes.Line:

                    str.AppendLine(ToAiScript.AddPath(layer));
                    // Only the curve's start and end points are used to build the line.
                    str.AppendLine(ToAiScript.ToScript(new Line(path.Geometry.PointAtStart, path.Geometry.PointAtEnd)));
                    
                    break;
                case AiPath.GeometryTypes.Polyline:
        
                    Polyline polyline = new Polyline();
                    path.Geometry.TryGetPolyline(out polyline);
                    str.AppendLine(ToAiScript.AddPath(layer));
                    str.AppendLine(ToAiScript.ToScript(polyline));
                    
                    break;
                case AiPath.GeometryTypes.Curve:

                    str.AppendLine(ToAiScript.ToScript(path.Geometry.ToNurbsCurve()));
                    
                    break;
            }
            return str.ToString();
        }

        /// <summary>
        /// Fill comes before stroke, and both always target illPath.
        /// </summary>
        public static string SetPathGraphics(this AiPath input)
        {
            var str = new StringBuilder();

            str.AppendLine(ToAiScript.ToFillScript(input,"illPath"));
            str.AppendLine(ToAiScript.ToStrokeScript(input,"illPath"));

            return str.ToString();
        }

        /// <summary>
        /// input is dynamic, so Name is resolved at run time on whatever object is passed, here the
        /// COM parent of the layer. The emitted line has no trailing newline; the blank line
        /// WriteLayer starts with separates it from what follows.
        /// </summary>
        public static string WriteDocument(dynamic input)
        {
            var str = new StringBuilder();

            str.AppendLine("");
            str.Append("var illDocument = app.documents.getByName(\"");
            str.Append(HttpUtility.JavaScriptStringEncode(input.Name));
            str.Append("\");");
            return str.ToString();
        }

        /// <summary>
        /// Binds illLayer, illPaths and illCompoundPaths, which every later fragment refers to by
        /// name.
        /// </summary>
        public static string WriteLayer(dynamic input)
        {
            var str = new StringBuilder();

            str.AppendLine("");
            str.Append("var illLayer = illDocument.layers.getByName(\"");
            str.Append(HttpUtility.JavaScriptStringEncode(input.Name));
            str.Append("\");");
            str.AppendLine(" ");
            str.AppendLine("var illPaths = illLayer.pathItems;");
            str.AppendLine("var illCompoundPaths = illLayer.compoundPathItems;");
            return str.ToString();
        }

        /// <summary>
        /// The document and layer lines are emitted even when paths is empty. The whole script is
        /// run in one DoJavaScript call and also returned, so the exact text sent can be inspected.
        /// </summary>
        public static string AddPaths(this AiLayer input, List<AiPath> paths)
        {

            var str = new StringBuilder();

            str.Append(WriteDocument(input.ComObj.Parent));
            str.Append(WriteLayer(input.ComObj));
            foreach (var path in paths)
            {



                str.AppendLine(path.ParsePath(input));

            }
            string script = str.ToString();

            input.ComObj.Application.DoJavaScript(script);


            return script;
            
        }

        /// <summary>
        /// Declares a fresh illPath appended to the pathItems of the layer bound in WriteLayer.
        /// </summary>
        public static string AddPath(this AiLayer layer)
        {
            var str = new StringBuilder();

            str.AppendLine("var illPath = illPaths.add();");

            return str.ToString();

        }

        public static string AddCompoundPath(this AiLayer layer)
        {
            var str = new StringBuilder();

            str.AppendLine("var illCompoundPath = illCompoundPaths.add();");

            return str.ToString();

        }

        /// <summary>
        /// Returns an unterminated statement for the caller to finish with a method call, e.g.
        /// NewPath("illPaths") + ".add();".
        /// </summary>
        public static string NewPath(string parent)
        {
            return "var illPath = " + parent;
        }

        /// <summary>
        /// Drops Z and rounds X and Y. With Illustrator.Digits of 2, (1.23456, 2, 5) gives "new
        /// Array(1.23,2)".
        /// </summary>
        public static string ToScriptCoord(this Point3d input)
        {
            var str = new StringBuilder("new Array(");
            str.Append(Math.Round(input.X, Illustrator.Digits).ToString(CultureInfo.InvariantCulture) + ",");
            str.Append(Math.Round(input.Y, Illustrator.Digits).ToString(CultureInfo.InvariantCulture) + ")");
            return str.ToString();

        }

        public static string ToScript(this List<Point3d> input)
        {

            return ToScript(input.ToArray());
        }

        /// <summary>
        /// Each point is followed by a comma, and the text ends with "));", which closes both the
        /// array and the setEntirePath( call every caller opens. Two points give "new Array(new
        /// Array(0,0),new Array(1,1),));".
        /// </summary>
        public static string ToScript(this Point3d[] input)
        {
            var str = new StringBuilder("new Array(");
            foreach (var pt in input)
            {
                str.Append(pt.ToScriptCoord() + ",");
            }
            str.Append("));");

            return str.ToString();
        }

        public static string ToScript(this Point3d input)
        {
            var str = new StringBuilder();

            str.Append("illPath.setEntirePath(");
            str.Append(ToAiScript.ToScript(new Point3d[] { input }));

            return str.ToString();
        }

        public static string ToScript(this Line input)
        {
            var str = new StringBuilder();

            str.Append("illPath.setEntirePath(");
            str.Append(ToAiScript.ToScript(new Point3d[] { input.From,input.To }));

            return str.ToString();
        }

        /// <summary>
        /// Illustrator's ellipse takes top, left, width and height with Y pointing up. A centre of
        /// (10,20) with radius 5 gives top 25, left 5, width 10 and height 10. parent selects the
        /// collection, so compound paths can pass illCompoundPathItems.
        /// </summary>
        public static string ToScript(this Circle input, string parent = "illPaths")
        {
            var str = new StringBuilder();

            str.AppendLine(NewPath( parent) + ".ellipse(");
            str.Append(Math.Round(input.Center.Y + input.Radius, Illustrator.Digits).ToString(CultureInfo.InvariantCulture) + ", ");
            str.Append(Math.Round(input.Center.X - input.Radius, Illustrator.Digits).ToString(CultureInfo.InvariantCulture) + ", ");
            str.Append(Math.Round(input.Radius * 2, Illustrator.Digits).ToString(CultureInfo.InvariantCulture) + ", ");
            str.Append(Math.Round(input.Radius * 2, Illustrator.Digits).ToString(CultureInfo.InvariantCulture) + ", ");
            str.Append("false, true);");



            return str.ToString();
        }

        /// <summary>
        /// The ellipse is first drawn with Radius1 vertical and Radius2 horizontal, then rotated so
        /// Radius1 follows the plane's X axis. It always goes into illPaths, whatever layer or
        /// compound is involved.
        /// </summary>
        public static string ToScript(this Ellipse input)
        {
            var str = new StringBuilder();

            str.AppendLine("var illPath = illPaths.ellipse(");
            
            str.Append(Math.Round(input.Plane.Origin.Y + input.Radius1, Illustrator.Digits).ToString(CultureInfo.InvariantCulture) + ", ");
            str.Append(Math.Round(input.Plane.Origin.X - input.Radius2, Illustrator.Digits).ToString(CultureInfo.InvariantCulture) + ", ");
            str.Append(Math.Round(input.Radius2 * 2, Illustrator.Digits).ToString(CultureInfo.InvariantCulture) + ", ");
            str.Append(Math.Round(input.Radius1 * 2, Illustrator.Digits).ToString(CultureInfo.InvariantCulture) + ", ");
            str.Append("false, true);");

            // The angle from the plane's X axis to world Y is measured in the world XY plane and
            // converted to degrees. If the X axis is world Y the angle is 0 and the ellipse stays
            // upright; if it is world X the angle is 90 and rotating by -90 lays Radius1
            // horizontally.
            double angle = (Vector3d.VectorAngle(input.Plane.XAxis, Vector3d.YAxis, Plane.WorldXY) / Math.PI) * 180;

            str.Append("illPath.rotate(" + (-angle).ToString(CultureInfo.InvariantCulture) + ", true, false, false, false);");

            return str.ToString();
        }

        public static string ToScript(this Polyline input)
        {
            var crv = new Polyline(input);
            // A closed polyline repeats its first point at the end. That copy is removed and
            // closed is set instead, so a square stored as 5 points becomes 4 anchors.
            if (input.IsClosed) crv.RemoveAt(crv.Count -1);

            var str = new StringBuilder();
            str.AppendLine("");
            str.Append("illPath.setEntirePath(");
            str.Append(ToAiScript.ToScript(crv.ToList<Point3d>()));
            if (input.IsClosed) str.AppendLine("illPath.closed = true;");
            // In ParsePath this name is written over afterwards by SetProperties.
            str.AppendLine("illPath.name = 'Polyline';");
            return str.ToString();
        }

        /// <summary>
        /// Converts the curve to Bezier spans of its own degree, so the control points run anchor,
        /// handles, anchor. Every degree-th point is an anchor, and its neighbours are its handles.
        /// Polylines get corner points and other curves smooth ones.
        /// </summary>
        public static string ToScript(this NurbsCurve input, string parent = "illPaths")
        {
            Illustrator.PointType type = Illustrator.PointType.Smooth;
            if (input.IsPolyline()) type = Illustrator.PointType.Corner;


            var degree = input.Degree;
            // Handles are scaled toward their anchor by degree/3. For degree 3 the factor is 1;
            // for degree 2 it is 2/3, which is how a quadratic span is raised to an equivalent
            // cubic one.
            var curveFactor = ((double)degree / 3);

            var curve = new NurbsCurve(input);
            curve.MakePiecewiseBezier(false);

            var str = new StringBuilder();
            str.AppendLine(NewPath(parent) + ".add();");
            // The first anchor takes its left handle from the point before the last anchor, which
            // is the incoming handle when the curve is closed.
            str.AppendLine(ToGripPoints(curve.Points[0].Location, curve.Points[curve.Points.Count - 2].Location, curve.Points[1].Location, curveFactor,type));
            // The loop stops before the last point. For degree 3 with 7 points, it emits only the
            // anchor at index 3, with handles 2 and 4.
            for (int i = degree; i < curve.Points.Count - 1; i += degree)
            {
                str.AppendLine(ToGripPoints(curve.Points[i].Location, curve.Points[i - 1].Location, curve.Points[i + 1].Location, curveFactor, type));

            }

            // On a closed curve the last anchor coincides with the first, so closing the path
            // replaces emitting it again.
            if (curve.IsClosed)
            {
                str.AppendLine("illPath.closed = true;");
            }
            else
            {
                str.AppendLine(ToGripPoints(curve.Points[curve.Points.Count - 1].Location, curve.Points[curve.Points.Count - 2].Location, curve.Points[1].Location, curveFactor, type));
            }






            return str.ToString();
        }

        /// <summary>
        /// Scales both handles about the anchor by factor, e.g. origin (0,0), left (3,0) and factor
        /// 2/3 give (2,0). Point3d is a struct, so the caller's points are not changed. The enum
        /// name is uppercased to match the script's PointType.SMOOTH and PointType.CORNER.
        /// </summary>
        public static string ToGripPoints(Point3d origin, Point3d left, Point3d right, double factor = 1, Illustrator.PointType type = Illustrator.PointType.Smooth)
        {
            left.Transform(Transform.Scale(origin, factor));
            right.Transform(Transform.Scale(origin, factor));

            var str = new StringBuilder();
            str.AppendLine("var illPoint = illPath.pathPoints.add();");
            str.AppendLine("illPoint.anchor = " + ToAiScript.ToScriptCoord(origin) + ";");
            str.AppendLine("illPoint.leftDirection = " + ToAiScript.ToScriptCoord(left) + ";");
            str.AppendLine("illPoint.rightDirection = " + ToAiScript.ToScriptCoord(right) + ";");
            str.AppendLine("illPoint.pointType = PointType." + type.ToString().ToUpper() + ";");

            return str.ToString();

        }







        public static string ToScript(this AiPathCompound path)
        {


            // The outer loop becomes the main shape and every other loop a hole. If there are
            // several outer loops the last one wins; with none, masterCurve stays null and the
            // TryGetCircle call throws.
            var brep = path.Geometry;

            var str = new StringBuilder();
            str.AppendLine("//Compound Path");
            str.AppendLine("var illCompound = illCompoundPaths.add();");
            str.AppendLine("var illCompoundPathItems = illCompound.pathItems");

            NurbsCurve masterCurve = null;
            var nurbsCollection = new List<NurbsCurve>();
            foreach (var loop in brep.Loops)
            {
                if (loop.LoopType == BrepLoopType.Outer)
                {
                    masterCurve = new NurbsCurve(loop.To3dCurve().ToNurbsCurve());
                    continue;
                }
                else
                {
                    nurbsCollection.Add(new NurbsCurve(loop.To3dCurve().ToNurbsCurve()));
                }
            }
            //Buidling the majour shape.
            Circle circle = new Circle();

            // A circular boundary is emitted as an exact ellipse item and any other boundary as
            // Bezier points, both inside illCompoundPathItems. Each one gets the compound path's
            // own fill and stroke.
            if (masterCurve.TryGetCircle(out circle))
            {
                str.AppendLine(ToAiScript.ToScript(circle, "illCompoundPathItems"));
                str.AppendLine(ToAiScript.SetPathGraphics(path));


            }
            else
            {
                str.AppendLine(ToAiScript.ToScript(masterCurve, "illCompoundPathItems"));
                str.AppendLine(ToAiScript.SetPathGraphics(path));


            }
            // This applies to the illPath just created for the outer boundary, before any hole has
            // been added.
            str.AppendLine("illPath.evenodd = true;");



            //Building and adding holes.
            foreach (var crv in nurbsCollection)
            {

                
                // Holes follow the same circle-or-curve choice, and each hole is a new illPath
                // inside the same compound item.
                if (crv.TryGetCircle(out circle))
                {
                    str.AppendLine(ToAiScript.ToScript(circle, "illCompoundPathItems"));
                    str.AppendLine(ToAiScript.SetPathGraphics(path));

                }
                else
                {
                    str.AppendLine(ToAiScript.ToScript(crv, "illCompoundPathItems"));
                    str.AppendLine(ToAiScript.SetPathGraphics(path));

                }

            }

            return str.ToString();
        }


    }
}
