/*
 * Converts Rhino geometry and System.Drawing colors into Illustrator objects through late-bound
 * COM calls on an AiLayer's ComObj collections. Most AddPath overloads create an empty item and
 * pass it to a matching SetPath, which writes anchor coordinates built by ToCoord and ToCoords.
 * General curves, meshes and breps all end up on the NurbsCurve route, which splits the curve into
 * Bezier spans and emits anchors with handles through AddGripPoint. Text and image helpers build
 * on those paths or rectangles, and the compound-path setters apply one color, width or dash
 * pattern to every member path.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Rhino.Geometry;
using Rhino;
using static CORE.Toolkit.Adobe.Ai.Illustrator;
using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai
{
    public static class ToIllustrator
    {
        /// <summary>
        /// Creates an Illustrator RGBColor COM object by its ProgID through the Visual Basic
        /// interop helper, so each call makes a separate object; only R, G and B are copied and
        /// alpha is left to ToIllOpacity.
        /// </summary>
        public static dynamic ToIllRGB(this Color input)
        {
            dynamic rgb = Microsoft.VisualBasic.Interaction.CreateObject("Illustrator.RGBColor");
            rgb.Red = input.R;
            rgb.Green = input.G;
            rgb.Blue = input.B;
            return rgb;
        }
        public static string GetIllColorSpace(int input)
        {
            // Casts the integer to the DocumentColorSpace enum and returns its member name; a
            // value with no named member comes back as its number in text, as Enum.ToString does.
            return ((Illustrator.DocumentColorSpace)input).ToString();
        }
        public static double ToIllOpacity(this Color input)
        {
            // Maps alpha 0–255 onto a 0–100 percentage; the d suffix makes the division floating
            // point, so A = 128 gives 128 / 255 * 100 ≈ 50.2 rather than 0.
            return input.A / 255d * 100;
        }
        public static dynamic SetCompoundPathStroke(dynamic compoundPath, Color color)
        {
            // One RGB object is assigned to every member path, and stroking is switched off only
            // when alpha is exactly 0.
            dynamic strokeColor = color.ToIllRGB();
            foreach (dynamic path in compoundPath.PathItems)
            {
                path.StrokeColor = strokeColor;
                path.Stroked = color.A != 0;
            }
            return compoundPath;
        }
        public static dynamic SetCompoundPathFill(dynamic compoundPath, Color color)
        {
            // Same shape as the stroke setter: one shared color for all member paths, with filling
            // off only for alpha 0.
            dynamic fillColor = color.ToIllRGB();
            foreach (dynamic path in compoundPath.PathItems)
            {
                path.FillColor = fillColor;
                path.Filled = color.A != 0;
            }
            return compoundPath;
        }
        public static dynamic SetCompoundStrokeWidths(dynamic compoundPath, double weight)
        {
            foreach (dynamic path in compoundPath.PathItems)
            {
                path.StrokeWidth = weight;
            }
            return compoundPath;
        }
        public static dynamic SetCompoundStrokePatterns(dynamic compoundPath, List<Double> pattern)
        {
            // Copies the doubles into a list of dynamic so the array handed to StrokeDashes is an
            // object array; an empty pattern yields an empty array.
            List<dynamic> dashes = new List<dynamic>();
            foreach (Double number in pattern)
            {
                dashes.Add(number);
            }
            foreach (dynamic path in compoundPath.PathItems)
            {
                // ToArray runs once per path, so each path receives its own array built from the
                // same list.
                path.StrokeDashes = dashes.ToArray();
            }
            return compoundPath;
        }
        public static dynamic ToIllRectArray(this Rectangle3d input)
        {
            // Gives left, top, right, bottom. Corners 3 and 1 are opposite, and Max and Min pick
            // the top and bottom whichever is higher; for a world rectangle from (0,0) to (10,5)
            // this yields {0, 5, 10, 0}.
            return new object[]{
            input.Corner(3).X,
            Math.Max(input.Corner(3).Y,input.Corner(1).Y),
            input.Corner(1).X,
            Math.Min(input.Corner(3).Y,input.Corner(1).Y)
            };
        }
        public static dynamic[] ToCoord(this Point3d input)
        {
            // Only X and Y are kept; Z is dropped for every point sent to Illustrator.
            return new dynamic[] { input.X, input.Y };
        }
        public static dynamic[] ToCoords(this Point3d[] input)
        {
            // Builds an array of two-element coordinate arrays, the shape SetEntirePath is given
            // throughout this class.
            List<dynamic> output = new List<dynamic>();
            foreach (Point3d point in input)
            {
                output.Add(point.ToCoord());
            }
            return output.ToArray();
        }
        public static dynamic[] ToCoords(this List<Point3d> input)
        {
            List<dynamic> output = new List<dynamic>();
            foreach (Point3d point in input)
            {
                output.Add(point.ToCoord());
            }
            return output.ToArray();
        }
        public static dynamic AddPath(this AiLayer layer, Point3d input)
        {
            dynamic path = layer.ComObj.PathItems.Add();
            return ToIllustrator.SetPath(path, input);
        }
        public static dynamic SetPath(dynamic path, Point3d input)
        {
            // A single point becomes a path with one anchor.
            path.SetEntirePath(new dynamic[] { input.ToCoord() });
            return path;
        }
        /// <summary>
        /// Left and right are copies of Point3d structs, so scaling them toward the anchor by
        /// `handleFactor` does not change the caller's points. A factor of 1 keeps each handle where it
        /// is.
        /// </summary>
        public static dynamic AddGripPoint(dynamic input, Point3d origin, Point3d left, Point3d right, Double handleFactor, PointType type)
        {
            // PathPoints.Add appends after the existing anchors, so the order of calls sets the
            // order of anchors along the path.
            dynamic pathPoint = input.PathPoints.Add();
            left.Transform(Transform.Scale(origin, handleFactor));
            right.Transform(Transform.Scale(origin, handleFactor));
            pathPoint.Anchor = origin.ToCoord();
            pathPoint.LeftDirection = left.ToCoord();
            pathPoint.RightDirection = right.ToCoord();
            pathPoint.PointType = type;
            return input;
        }
        public static dynamic AddPath(this AiLayer layer, NurbsCurve nurbsCurve)
        {
            dynamic path = layer.ComObj.PathItems.Add();
            path = ToIllustrator.SetPath(path, nurbsCurve);
            return path;
        }
        public static dynamic SetPath(dynamic path, NurbsCurve nurbsCurve)
        {
            // A polyline gets corner anchors throughout; any other curve gets smooth anchors
            // throughout.
            Illustrator.PointType pointType = PointType.Smooth;
            if (nurbsCurve.IsPolyline()) pointType = PointType.Corner;
            int degree = nurbsCurve.Degree;
            // Scales Bezier control points into cubic handles: degree 3 gives 1, so handles stay
            // put; degree 2 gives 2/3, the quadratic-to-cubic rule; degree 1 gives 1/3.
            double handleFactor = degree / 3.0;
            // Works on a copy so MakePiecewiseBezier does not change the caller's curve;
            // afterwards the control points come in runs of degree per span, with anchors at
            // indices 0, degree, 2·degree and so on.
            NurbsCurve nurbs = new NurbsCurve(nurbsCurve);
            nurbs.MakePiecewiseBezier(false);
            // First anchor: its outgoing handle is control point 1, and its incoming handle is the
            // point before the last one, which on a closed curve is the control point just before
            // the seam.
            path = ToIllustrator.AddGripPoint(
                    path,
                    nurbs.Points[0].Location,
                    nurbs.Points[nurbs.Points.Count - 2].Location,
                    nurbs.Points[1].Location,
                    handleFactor,
                    pointType);
            // Visits each interior anchor with its neighbours as handles; for a cubic with two
            // spans there are 7 points, so only i = 3 runs, since 6 is not below 6.
            for (int i = degree; i < nurbs.Points.Count - 1; i += degree)
            {
                path = ToIllustrator.AddGripPoint(
                        path,
                        nurbs.Points[i].Location,
                        nurbs.Points[i - 1].Location,
                        nurbs.Points[i + 1].Location,
                        handleFactor,
                        pointType);
            }
            // On a closed curve the last control point repeats the first, so no anchor is added
            // for it and the Closed flag joins the path back to the first anchor instead.
            if (!nurbsCurve.IsClosed)
            {
                path = ToIllustrator.AddGripPoint(
                    path,
                    nurbs.Points[nurbs.Points.Count - 1].Location,
                    nurbs.Points[nurbs.Points.Count - 2].Location,
                    nurbs.Points[1].Location,
                    handleFactor,
                    pointType);
            }
            path.Closed = nurbsCurve.IsClosed;
            return path;
        }
        public static dynamic AddPath(this AiLayer layer, Line line)
        {
            dynamic path = layer.ComObj.PathItems.Add();
            path = ToIllustrator.SetPath(path, line);
            return path;
        }
        public static dynamic SetPath(dynamic path, Line line)
        {
            // Two corner-free anchors with no handles give a straight segment.
            path.SetEntirePath(new dynamic[] { line.From.ToCoord(), line.To.ToCoord() });
            return path;
        }
        public static dynamic AddPath(this AiLayer layer, Rectangle3d rect)
        {
            // The arguments are top, left, width, height; the top-left corner 3 gives the top edge
            // and the left edge in world coordinates.
            dynamic path = layer.ComObj.PathItems.Rectangle(
                rect.Corner(3).Y,
                rect.Corner(3).X,
                rect.Width,
                rect.Height
                );
            // Rectangle builds the whole path itself, so no SetPath step is needed.
            return path;
        }
        public static dynamic AddPath(this AiLayer layer, Polyline polyline)
        {
            dynamic path = layer.ComObj.PathItems.Add();
            path = ToIllustrator.SetPath(path, polyline);
            return path;
        }
        public static dynamic SetPath(dynamic path, Polyline polyline)
        {
            // A closed Polyline has its first point repeated as its last, and every point,
            // including that repeat, is passed as an anchor.
            path.SetEntirePath(polyline.ToList().ToCoords());
            if (polyline.IsClosed)
            {
                path.Closed = true;
            }
            return path;
        }
        public static dynamic AddPath(this AiLayer layer, Curve curve)
        {
            // Every other curve type is converted to NURBS and takes the Bezier route above.
            return layer.AddPath(curve.ToNurbsCurve());
        }
        public static dynamic AddPath(this AiLayer layer, Circle circle)
        {
            // Top is center Y plus radius and left is center X minus radius; center (10,20) with
            // radius 5 gives top 25, left 5 and width and height 10.
            dynamic path = layer.ComObj.PathItems.Ellipse(
                circle.Center.Y + circle.Radius,
                circle.Center.X - circle.Radius,
                circle.Radius * 2,
                circle.Radius * 2,
                false,
                true
                );
            return path;
        }
        public static dynamic AddPath(this AiLayer layer, Ellipse ellipse)
        {
            // Signed angle in degrees from world Y to the plane's X axis, measured in WorldXY.
            // When the X axis lies along world Y the angle is 0, and the unrotated shape, with
            // Radius1 vertical and Radius2 horizontal, already matches.
            double angle = Vector3d.VectorAngle(ellipse.Plane.XAxis, Vector3d.YAxis, Plane.WorldXY) / Math.PI * 180;
            dynamic path = layer.ComObj.PathItems.Ellipse(
                ellipse.Plane.Origin.Y + ellipse.Radius1,
                ellipse.Plane.Origin.X - ellipse.Radius2,
                ellipse.Radius2 * 2,
                ellipse.Radius1 * 2,
                false,
                true
                );
            // Only the first flag is true, so the object is rotated while fills, gradients and
            // patterns are not; it turns about its own center, which keeps the ellipse's center
            // fixed.
            path.Rotate(
                -angle,
                true,
                false,
                false,
                false,
                Illustrator.Tranformation.TransformCenter
                );
            return path;
        }
        public static dynamic AddPath(this AiLayer layer, Brep brep)
        {
            // Every loop becomes a member of one compound path, the outer loop first and then the
            // inner ones; with several faces the outer curve kept is the last outer loop met.
            dynamic compoundPath = layer.ComObj.CompoundPathItems.Add();
            NurbsCurve outerCurve = null;
            List<NurbsCurve> innerCurves = new List<NurbsCurve>();
            foreach (BrepLoop brepLoop in brep.Loops)
            {
                if (brepLoop.LoopType == BrepLoopType.Outer)
                {
                    outerCurve = new NurbsCurve(brepLoop.To3dCurve().ToNurbsCurve());
                }
                else
                {
                    innerCurves.Add(new NurbsCurve(brepLoop.To3dCurve().ToNurbsCurve()));
                }
            }
            Circle outerCircle;
            // A loop that is a circle within default tolerance is drawn with Ellipse, giving an
            // exact circle instead of Bezier spans.
            if (outerCurve.TryGetCircle(out outerCircle))
            {
                var circle = compoundPath.PathItems.Ellipse(
                    outerCircle.Center.Y + outerCircle.Radius,
                    outerCircle.Center.X - outerCircle.Radius,
                    outerCircle.Radius * 2,
                    outerCircle.Radius * 2,
                    false,
                    true
                    );
                // Even-odd filling is set on each member so the inner loops show as holes in the
                // outer region.
                circle.Evenodd = true;
            }
            else
            {
                dynamic path = compoundPath.PathItems.Add();
                path = ToIllustrator.SetPath(path, outerCurve);
                path.Evenodd = true;
            }
            foreach (NurbsCurve innerCurve in innerCurves)
            {
                Circle innerCircle;
                if (innerCurve.TryGetCircle(out innerCircle))
                {
                    var circle = compoundPath.PathItems.Ellipse(
                        innerCircle.Center.Y + innerCircle.Radius,
                        innerCircle.Center.X - innerCircle.Radius,
                        innerCircle.Radius * 2,
                        innerCircle.Radius * 2,
                        false,
                        true
                        );
                    circle.Evenodd = true;
                }
                else
                {
                    dynamic path = compoundPath.PathItems.Add();
                    path = ToIllustrator.SetPath(path, innerCurve);
                    path.Evenodd = true;
                }
            }
            return compoundPath;
        }
        public static dynamic AddPath(this AiLayer layer, Mesh mesh)
        {
            // The mesh is turned into a planar brep, so it is drawn through its boundary loops.
            return layer.AddPath(mesh.ToPlanarBrep());
        }
        public static dynamic AddText(this AiLayer layer, Point3d point, string contents, Double angle = 0)
        {
            // Point text: the frame is placed at the point's X and Y, with no rotation by default.
            dynamic textFrame = layer.ComObj.TextFrames.Add();
            textFrame.Position = point.ToCoord();
            textFrame.Contents = contents;
            // Rotates by `angle` degrees, with the flags asking for objects, fills, gradients and
            // patterns all to change, about the top left corner.
            textFrame.Rotate(angle, true, true, true, true, Illustrator.Tranformation.TransformTopLeft);
            return textFrame;
        }
        public static dynamic AddText(this AiLayer layer, Curve curve, string contents)
        {
            // The curve is drawn on the layer first, and PathText then turns that path into the
            // baseline for the text.
            dynamic path = layer.AddPath(curve.ToNurbsCurve());
            dynamic textFrame = layer.ComObj.TextFrames.PathText(path);
            textFrame.Contents = contents;
            return textFrame;
        }
        public static dynamic AddText(this AiLayer layer, Rectangle3d rect, string contents)
        {
            dynamic path = layer.AddPath(rect);
            // Area text fills the rectangle path created just before.
            dynamic textFrame = layer.ComObj.TextFrames.AreaText(path);
            textFrame.Contents = contents;
            return textFrame;
        }
        public static dynamic AddTextArea(this AiLayer layer, Curve curve, string contents)
        {
            // Like the rectangle version, but any curve can bound the text; it is drawn through
            // the NURBS route.
            dynamic path = layer.AddPath(curve);
            dynamic textFrame = layer.ComObj.TextFrames.AreaText(path);
            textFrame.Contents = contents;
            return textFrame;
        }
        public static dynamic AddImage(this AiLayer layer, Rectangle3d rect, string filepath, double angle, bool stretch)
        {
            // An image made from a bitmap carries "base64:" and its PNG bytes, which are placed from a temporary file.
            if (filepath.StartsWith("base64:"))
            {
                // Substring(7) skips the seven characters of the "base64:" prefix before decoding.
                byte[] png = Convert.FromBase64String(filepath.Substring(7));
                // filepath is reassigned inside the call, so the rest of the method places the
                // written PNG, which sits at the temporary name with ".png" appended.
                System.IO.File.WriteAllBytes(filepath = System.IO.Path.GetTempFileName() + ".png", png);
            }
            dynamic placedItem = layer.ComObj.PlacedItems.Add();
            placedItem.File = filepath;
            // Top and left are set before resizing, and every later transform uses the top-left
            // anchor, so that corner stays on the rectangle's top-left.
            placedItem.Top = rect.Corner(3).Y;
            placedItem.Left = rect.Corner(3).X;
            if (stretch)
            {
                // Stretching scales each axis on its own: an image of 400×400 placed in a 200×100
                // rectangle gets 50% across and 25% down.
                placedItem.Resize(
                    rect.Width / placedItem.Width * 100,
                    rect.Height / placedItem.Height * 100,
                    true,
                    true,
                    true,
                    true,
                    100,
                    Illustrator.Tranformation.TransformTopLeft);
            }
            else
            {
                // Fitting takes the smaller percentage for both axes, so the same 400×400 image
                // becomes 25% each way and fits inside the rectangle with its aspect ratio kept.
                double scale = Math.Min(
                    rect.Width / placedItem.Width * 100,
                    rect.Height / placedItem.Height * 100
                    );
                placedItem.Resize(scale, scale, true, true, true, true, 100, Illustrator.Tranformation.TransformTopLeft);
            }

            // Rotation comes after resizing and turns about the top-left corner, so the size is
            // fitted to the unrotated rectangle.
            placedItem.Rotate(
                angle,
                true,
                true,
                true,
                true,
                Illustrator.Tranformation.TransformTopLeft
                );
            placedItem.Embed();

            // COM collections are 1-based and run from front to back; the embedded image takes the
            // placed item's place in front, so index 1 is returned.
            return layer.ComObj.RasterItems[1];
        }
    }
}
