/*
 * Reads values from an Illustrator scripting object model through late-bound dynamic calls and
 * turns them into System.Drawing colors and Rhino geometry. Color helpers choose a conversion by
 * the color object's Typename string, and CMYK input goes through CMYKtoRGB. Geometry helpers
 * unbox coordinate arrays (object[] of boxed doubles) into points, rectangles and centers.
 * PathToCurve rebuilds a path item as a NURBS curve, and PathToBrep runs it on every sub-path and
 * needs an active Rhino document for its tolerance. The enums give names to integer codes, and
 * only PointType is read by the code here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Rhino;
using Rhino.Geometry;

namespace CORE.Toolkit.Adobe.Ai
{
    /// <summary>
    /// Illustrator Comobject plugin
    /// PIA: not used
    /// </summary>
    public static class Illustrator
    {
        /// <summary>
        /// Logging digit
        /// </summary>
        public static int Digits => 4;

        /// <summary>
        /// Looks the font up by name in the application's TextFonts collection and returns the
        /// late-bound result unconverted.
        /// </summary>
        public static object GetFamily(dynamic app, string name)
        {
            return app.TextFonts.GetByName(name);
        }

        public enum ExportType
        {
            JPEG = 1,
            Photoshop = 2,
            SVG = 3,
            PNG8 = 4,
            PNG24 = 5,
            GIF = 6,
            Flash = 7,
            AutoCAD = 8,
            TIFF = 9,
            WOSVG = 10
        };

        public enum DocumentColorSpace
        {
            RGB = 1,
            CMYK = 2,
        }

        public enum AutoCADExportFileFormat
        {
            DXF, DWG
        }

        public enum AutoCADExportOption
        {
            MaintainAppearance, MaximumEditability
        }

        public enum AutoCADRasterFormat
        {
            RasterPNG, RasterJPEG
        }

        public enum AutoCADUnit
        {
            Points, Picas, Inches, Millimeters, Centimeters, Pixels
        }

        public enum AntiAliasingMethod
        {
            NoAntiAliasing = 0,
            ArtOptimized = 1,
            TypeOptimized = 2
        }

        public enum SaveOptions
        {
            SaveChanges = 1,
            DoNotSaveChanges = 2,
            PromptToSaveChanges = 3
        }

        /// <summary>
        /// RGB colors take alpha from an opacity in percent: 100 gives 255 and 50 gives
        /// Math.Round(127.5) = 128. CMYK colors ignore opacity and come back opaque. Any other
        /// Typename returns Color.Transparent. An opacity above 100 makes alpha exceed 255, and
        /// Color.FromArgb then throws ArgumentException.
        /// </summary>
        public static System.Drawing.Color GetAiRGBColor(dynamic color, double opacity = 100)
        {
            string type = color.Typename;
            Color colorOut = Color.Transparent;
            switch (type)
            {
                case "RGBColor":
                    {
                        int a = (int)Math.Round(opacity * 2.55);
                        // The channel values are cast straight to int, so they must already lie in
                        // 0..255 for Color.FromArgb to accept them.
                        int r = (int)color.Red;
                        int g = (int)color.Green;
                        int b = (int)color.Blue;
                        colorOut = Color.FromArgb(a, r, g, b);
                    }
                    break;
                case "CMYKColor":
                    colorOut = CMYKtoRGB(color);
                    break;
            }
            return colorOut;
        }

        /// <summary>
        /// Plain conversion with no color profile: each percentage is scaled to 0..1 and each
        /// channel is 255*(1-ink)*(1-k). For C=0, M=50, Y=100, K=20 this gives r=204, g=102, b=0.
        /// Convert.ToInt32 rounds to the nearest integer, and alpha is always 255.
        /// </summary>
        public static Color CMYKtoRGB(dynamic cmyk)
        {
            double c = cmyk.Cyan / 100d;
            double m = cmyk.Magenta / 100d;
            double y = cmyk.Yellow / 100d;
            double k = cmyk.Black / 100d;
            int r = Convert.ToInt32(255 * (1 - c) * (1 - k));
            int g = Convert.ToInt32(255 * (1 - m) * (1 - k));
            int b = Convert.ToInt32(255 * (1 - y) * (1 - k));
            return Color.FromArgb(r, g, b);
        }

        /// <summary>
        /// The body matches GetAiRGBColor: one color object is converted by its Typename with the
        /// same opacity rule.
        /// </summary>
        public static Color GetAiGradientColor(dynamic color, double opacity = 100)
        {
            string type = color.Typename;
            Color colorOut = Color.Transparent;
            switch (type)
            {
                case "RGBColor":
                    {
                        int a = (int)Math.Round(opacity * 2.55);
                        int r = (int)color.Red;
                        int g = (int)color.Green;
                        int b = (int)color.Blue;
                        colorOut = Color.FromArgb(a, r, g, b);
                    }
                    break;
                case "CMYKColor":
                    colorOut = CMYKtoRGB(color);
                    break;
            }
            return colorOut;
        }

        /// <summary>
        /// Same conversion again, so CMYK input is accepted here too despite the name.
        /// </summary>
        public static Color RGBToDrawingColor(dynamic color, double opacity = 100)
        {
            string type = color.Typename;
            Color colorOut = Color.Transparent;
            switch (type)
            {
                case "RGBColor":
                    {
                        int a = (int)Math.Round(opacity * 2.55);
                        int r = (int)color.Red;
                        int g = (int)color.Green;
                        int b = (int)color.Blue;
                        colorOut = Color.FromArgb(a, r, g, b);
                    }
                    break;
                case "CMYKColor":
                    colorOut = CMYKtoRGB(color);
                    break;
            }
            return colorOut;
        }

        /// <summary>
        /// Each element is unboxed as double, so an element boxed as another numeric type, such as
        /// int, throws InvalidCastException. An empty array gives an empty list.
        /// </summary>
        public static List<double> ConvertFromObjectArray(this object[] objects)
        {
            List<double> output = new List<double>();

            foreach (object coord in objects)
            {
                output.Add((double)coord);
            }

            return output;
        }

        /// <summary>
        /// The four ArtboardRect values are used as two opposite corners (elements 0,1 and 2,3) on
        /// WorldXY, with no change of sign. Fewer than four values throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static Rectangle3d GetArtboardBoundary(dynamic artboard)
        {
            List<double> output = new List<double>();
            foreach (object coord in (object[])artboard.ArtboardRect)
            {
                output.Add((double)coord);
            }
            return new Rectangle3d(Plane.WorldXY, new Point3d(output[0], output[1], 0), new Point3d(output[2], output[3], 0));
        }

        /// <summary>
        /// Elements 0 and 1 become x and y, and z is always zero.
        /// </summary>
        public static Point3d CoordToPoint(object[] input)
        {
            return new Point3d((double)input[0], (double)input[1], 0);
        }

        /// <summary>
        /// Like CoordToPoint but with y negated: [10, 20] becomes (10, -20, 0).
        /// </summary>
        public static Point3d IllCoordToPoint3d(object[] input)
        {
            return new Point3d((double)input[0], -(double)input[1], 0);
        }

        /// <summary>
        /// Measures the plane's X axis from world X around the WorldXY normal and converts radians
        /// to degrees. An X axis of (0,1,0) gives 90.
        /// </summary>
        public static double GetAngle(this Plane input)
        {
            return Vector3d.VectorAngle(Vector3d.XAxis, input.XAxis, Plane.WorldXY) / Math.PI * 180;
        }

        /// <summary>
        /// The Interval is used as a pair of scale factors in model units per pixel: T0 for width
        /// and T1 for height. A 200-wide rectangle over a 100-pixel-wide bitmap gives T0 = 2.
        /// </summary>
        public static Interval GetRatios(this Rectangle3d input, System.Drawing.Bitmap bitmap)
        {
            return new Interval(input.Width / bitmap.Width, input.Height / bitmap.Height);
        }

        public static Point3d PathCenter(dynamic input)
        {
            object[] geoBoundary = (object[])input.GeometricBounds;
            return IllBoundsToCenterPoint3d(geoBoundary);
        }

        /// <summary>
        /// The center is the midpoint of elements 0 and 2 and of elements 1 and 3: [0, 100, 50, 20]
        /// gives (25, 60, 0).
        /// </summary>
        public static Point3d IllBoundsToCenterPoint3d(object[] input)
        {
            List<double> output = new List<double>();
            foreach (object coord in input)
            {
                output.Add((double)coord);
            }
            return new Point3d((output[0] + output[2]) / 2, ((output[1] + output[3]) / 2), 0);
        }

        public static Rectangle3d ToRectangle3d(this object[] input, Plane plane = new Plane())
        {
            List<double> output = new List<double>();
            foreach (object coord in input)
            {
                output.Add((double)coord);
            }
            // The corners are taken in the order left, top, right, bottom of the bounds array; the
            // default plane (all zero) stands for WorldXY.
            if (!plane.IsValid) plane = Plane.WorldXY;
            return new Rectangle3d(plane, new Point3d(output[0], output[1], 0), new Point3d(output[2], output[3], 0));
        }

        public static Brep PathToBrep(dynamic input)
        {
            var crvs = new List<Curve>();
            foreach (dynamic path in input.PathItems)
            {
                Curve c = PathToCurve(path);
                crvs.Add(c);
            }
            // Every sub-path of the compound path goes in as a boundary, so inner paths can become
            // holes. Only the first resulting brep is returned, or null when none forms.
            return Brep.CreatePlanarBreps(crvs, RhinoDoc.ActiveDoc.ModelAbsoluteTolerance)?[0];
        }

        /// <summary>
        /// Reads each path point's type, anchor and two direction handles, then builds a line, a
        /// polyline or a piecewise cubic Bezier NURBS curve. The result is in Illustrator
        /// coordinates because CoordToPoint keeps y as given.
        /// </summary>
        public static NurbsCurve PathToCurve(dynamic input)
        {
            bool isClosed = input.Closed;

            List<Point3d> anchors = new List<Point3d>();
            List<Point3d> inHandles = new List<Point3d>();
            List<Point3d> outHandles = new List<Point3d>();
            List<PointType> pointTypes = new List<PointType>();

            NurbsCurve curveOut;

            // pts and knotValues are filled only in the Bezier branch.
            List<Point3d> pts = new List<Point3d>();
            List<int> knotValues = new List<int>();
            int lastAnchor = 0;
            bool allCorners = true;

            foreach (dynamic pathpt in input.PathPoints)
            {
                // Any Smooth point sends the path to the Bezier branch. allCorners stays true only
                // when every point is a Corner, and then the handles are dropped.
                if (pathpt.PointType == (int)PointType.Smooth) allCorners = false;
                pointTypes.Add((PointType)pathpt.PointType);
                anchors.Add(CoordToPoint((object[])pathpt.Anchor));
                inHandles.Add(CoordToPoint((object[])pathpt.LeftDirection));
                outHandles.Add(CoordToPoint((object[])pathpt.RightDirection));
            };

            lastAnchor = anchors.Count - 1;
            curveOut = null;

            // An open two-anchor path is a single segment. It becomes a straight line when both ends
            // are corners, otherwise a cubic Bezier built from both anchors and their inner handles.
            if (lastAnchor == 1 && !isClosed)
            {
                // The control order is start anchor, its out handle, the end's in handle and the
                // end anchor, which is the standard cubic Bezier order.
                Point3d[] ptSet = { anchors[0], outHandles[0], inHandles[lastAnchor], anchors[lastAnchor] };
                bool corner1 = pointTypes[0] == PointType.Corner;
                bool corner2 = pointTypes[lastAnchor] == PointType.Corner;
                if (corner1 && corner2)
                {
                    curveOut = new Line(ptSet[0], ptSet[3]).ToNurbsCurve();
                }
                else
                {
                    curveOut = new BezierCurve(ptSet).ToNurbsCurve();
                }
            }
            else if (allCorners == true)
            {
                // Handles are ignored here. For a closed path the first anchor is appended when
                // the ends differ, so a four-corner square yields five polyline points.
                Polyline plyln = new Polyline(anchors);

                if (isClosed)
                {
                    if (plyln[0] != plyln[plyln.Count - 1]) plyln.Add(anchors[0]);
                }
                curveOut = plyln.ToNurbsCurve();
            }
            else
            {
                List<Point3d> ctrlPts = new List<Point3d>();
                // The knots are set by hand for a degree-3 curve. Every value is tripled, so
                // segments join exactly at anchors, and the domain runs from 0 to the number of
                // segments. The first segment needs six knots for its four points, and each later
                // segment adds three points and three knots.
                knotValues.AddRange(new int[] { 0, 0, 0, 1, 1, 1 });

                //Making Control Point Structures:
                //[anchor][outPt][inPt][inPt][outPt][anchor][outPt][inPt][inPt][outPt][anchor][outPt][inPt][inPt][outPt][anchor]
                ctrlPts.Add(anchors[0]);
                ctrlPts.Add(outHandles[0]);

                // Interior anchors carry both handles, giving in, anchor, out for each one.
                for (int i = 1; i < lastAnchor; i++)
                {
                    ctrlPts.Add(inHandles[i]);
                    ctrlPts.Add(anchors[i]);
                    ctrlPts.Add(outHandles[i]);
                }

                ctrlPts.Add(inHandles[lastAnchor]);
                ctrlPts.Add(anchors[lastAnchor]);

                // A closed path gets one more segment, from the last anchor back to the first
                // through the last anchor's out handle and the first anchor's in handle.
                if (isClosed)
                {
                    ctrlPts.Add(outHandles[lastAnchor]);
                    ctrlPts.Add(inHandles[0]);
                    ctrlPts.Add(anchors[0]);
                }

                pts.Add(ctrlPts[0]);
                pts.Add(ctrlPts[1]);
                pts.Add(ctrlPts[2]);
                pts.Add(ctrlPts[3]);

                int j = 2;

                // Each step of three adds one segment. Trace for an open path of three anchors:
                // ctrlPts has 7 points, pts starts with 4, and i=3 adds ctrlPts[4..6] with knots
                // 2,2,2. That gives 7 points and 9 knots, matching Rhino's rule of points + degree
                // - 1.
                for (int i = 3; i < ctrlPts.Count - 3; i += 3)
                {
                    pts.Add(ctrlPts[i + 1]);
                    pts.Add(ctrlPts[i + 2]);
                    pts.Add(ctrlPts[i + 3]);
                    knotValues.AddRange(new int[] { j, j, j });
                    j++;
                }

                // Create assigns its own uniform knots, which the loop below overwrites one by one
                // with the tripled values.
                curveOut = NurbsCurve.Create(false, 3, pts);

                for (int i = 0; i < knotValues.Count; i++)
                {
                    curveOut.Knots[i] = knotValues[i];
                }
            }
            return curveOut;
        }

        /// <summary>
        /// The explicit values let the integer PointType read from each path point be compared and
        /// cast directly: Smooth is 1 and Corner is 2.
        /// </summary>
        public enum PointType
        {
            Corner = 2, Smooth = 1
        };

        public enum TextType
        {
            PointText = 0,
            AreaText,
            PathText
        }

        /// <summary>
        /// Values start at 1 and increase by one through TransformBottomRight at 10.
        /// </summary>
        public enum Tranformation
        {
            TransformDocumentOrigin = 1,
            TransformTopLeft,
            TransformLeft,
            TransformBottomLeft,
            TransformTop,
            TransformCenter,
            TransformBottom,
            TransformTopRight,
            TransformRight,
            TransformBottomRight
        }
    }
}
