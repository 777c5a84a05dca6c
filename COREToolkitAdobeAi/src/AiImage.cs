using System;
using Rhino.Geometry;
using Rhino;
using System.Drawing;
using System.Linq;

namespace CORE.Toolkit.Adobe.Ai
{
    /// <summary>
    /// Represents an image in an Adobe Illustrator document
    /// </summary>
    public class AiImage
    {
        /// <summary>
        /// Represents the type of image fit for adding raster object to Illustrator
        /// </summary>
        public enum FittingMode { Fit, Strech };

        private dynamic comObj = null;
        private string name = "Illustrator Image";
        private string filePath = string.Empty;
        private string base64String = string.Empty;
        private Bitmap bitmap = new Bitmap(10, 10);
        private Plane geometry = Plane.WorldXY;
        private Rectangle3d boundary = new Rectangle3d();
        private double angle = 0;
        private double scaleX = 1;
        private double scaleY = 1;
        private bool isStretched = false;
        private bool isPath = false;

        /// <summary>
        /// Places the image on the given layer, replacing any existing Illustrator object
        /// </summary>
        /// <param name="layer">Target layer</param>
        public void SetImage(AiLayer layer)
        {
            if (geometry != null)
            {
                // Any previously placed object is deleted first so repeated calls leave one
                // Illustrator object per AiImage rather than duplicates.
                if (comObj != null)
                    comObj.Delete();
                comObj = ToIllustrator.AddImage(layer, boundary, filePath, angle, isStretched);
            }
        }

        /// <summary>
        /// Constructor, takes existing placed raster object in Illustrator
        /// </summary>
        /// <param name="comObj">Illustrator placed raster object</param>
        public AiImage(dynamic comObj)
        {
            this.comObj = comObj;
            // Name and boundary are read from the live Illustrator object, so comObj must expose
            // Name, Position, Width and Height.
            name = comObj.Name;
            boundary = GetBoundary();
            geometry = new Plane(boundary.Plane);
        }

        /// <summary>
        /// Constructor, takes Bitmap object to create the image, must be applied to an AiLayer
        /// </summary>
        /// <param name="bitmap">Bitmap</param>
        public AiImage(Bitmap bitmap)
        {
            this.bitmap = new Bitmap(bitmap);
            // The rectangle spans y from -Height to 0, so the plane origin is the top-left corner
            // and the image extends down; a 200x100 bitmap gives X [0,200], Y [-100,0].
            boundary = new Rectangle3d(geometry, new Interval(0, bitmap.Width), new Interval(-bitmap.Height, 0));
            stringifyBitmap();
        }

        /// <summary>
        /// Constructor, takes file path to create the image, must be applied to existing or new AiLayer
        /// </summary>
        /// <param name="filePath">File path to supported image format (png, jpg, gif, bmp)</param>
        public AiImage(string filePath)
        {
            this.filePath = filePath;
            // The file is read into a copy and released, so it is not kept locked.
            using (Bitmap file = new Bitmap(filePath)) bitmap = new Bitmap(file);
            boundary = new Rectangle3d(geometry, new Interval(0, bitmap.Width), new Interval(-bitmap.Height, 0));
            isPath = true;
        }

        /// <summary>
        /// Constructor, takes file path to create the image, must be applied to existing or new AiLayer
        /// </summary>
        /// <param name="filePath">File path to supported image format (png, jpg, gif, bmp)</param>
        /// <param name="frame">Image frame, bottom left corner</param>
        /// <param name="scale">Scale factor</param>
        public AiImage(string filePath, Plane frame, double scale)
        {
            this.filePath = filePath;
            // The file is read into a copy and released, so it is not kept locked.
            using (Bitmap file = new Bitmap(filePath)) bitmap = new Bitmap(file);
            geometry = new Plane(frame);
            // Size is the bitmap pixel size times scale; a 200x100 bitmap at scale 0.5 gives a 100
            // by 50 boundary hanging below the frame origin.
            boundary = new Rectangle3d(geometry, new Interval(0, bitmap.Width * scale), new Interval(-bitmap.Height * scale, 0));
            angle = Illustrator.GetAngle(frame);
            scaleX = scale;
            scaleY = scale;
            isPath = true;
        }

        /// <summary>
        /// Constructor, takes file path to create the image, must be applied to existing or new AiLayer
        /// </summary>
        /// <param name="filePath">File path to supported image format (png, jpg, gif, bmp)</param>
        /// <param name="rectangle">Image boundary</param>
        /// <param name="mode">Image scaling mode</param>
        public AiImage(string filePath, Rectangle3d rectangle, FittingMode mode)
        {
            this.filePath = filePath;
            // The file is read into a copy and released, so it is not kept locked.
            using (Bitmap file = new Bitmap(filePath)) bitmap = new Bitmap(file);
            // The plane is rebuilt from corners 0, 1 and 3 so its X axis runs along the first edge
            // and its Y axis along the adjacent edge, giving the rotation that GetAngle reads.
            geometry = new Plane(new Plane(rectangle.Corner(0), rectangle.Corner(1), rectangle.Corner(3)));
            boundary = new Rectangle3d(rectangle.Plane, rectangle.X, rectangle.Y);
            angle = Illustrator.GetAngle(geometry);
            // Ratios relate the target rectangle to the bitmap size; Stretch keeps each axis ratio
            // separately, while Fit uses the smaller one for both axes so the image keeps its
            // proportions inside the rectangle.
            var ratio = Illustrator.GetRatios(boundary, bitmap);
            if (mode == FittingMode.Strech)
                isStretched = true;
            switch (mode)
            {
                case FittingMode.Strech:
                    scaleX = ratio.T0;
                    scaleY = ratio.T1;
                    break;
                default:
                    scaleX = ratio.Min;
                    scaleY = ratio.Min;
                    break;
            }
            isPath = true;
        }

        /// <summary>
        /// Constructor, creates a copy of an existing AiImage object
        /// </summary>
        /// <param name="imageObject">Base background object</param>
        public AiImage(AiImage imageObject)
        {
            // The Illustrator object reference is shared, not duplicated, so calling SetImage on
            // the copy deletes the object the original also points to.
            comObj = imageObject.comObj;
            name = imageObject.name;
            filePath = imageObject.filePath;
            base64String = imageObject.base64String;
            // Bitmap, plane and rectangle are copied so later changes to one instance do not alter
            // the other's geometry or image.
            bitmap = new Bitmap(imageObject.bitmap);
            geometry = new Plane(imageObject.geometry);
            boundary = new Rectangle3d(imageObject.boundary.Plane, imageObject.boundary.X, imageObject.boundary.Y);
            angle = imageObject.angle;
            scaleX = imageObject.scaleX;
            scaleY = imageObject.scaleY;
            isStretched = imageObject.isStretched;
            isPath = imageObject.isPath;
        }

        /// <summary>
        /// Illustrator object
        /// </summary>
        public virtual dynamic ComObj
        {
            get { return comObj; }
            set
            {
                comObj = value;
                // Assigning a new object also refreshes the cached name; the boundary is not
                // recomputed here.
                name = comObj.Name;
            }
        }

        /// <summary>
        /// Bounding rectangle
        /// </summary> 
        public virtual Rectangle3d Boundary
        {
            // Returns a new rectangle so callers cannot modify the stored boundary.
            get { return new Rectangle3d(boundary.Plane, boundary.X, boundary.Y); }
        }

        /// <summary>
        /// Get the string of the image as base64
        /// </summary>
        private void stringifyBitmap()
        {
            System.IO.MemoryStream ms = new System.IO.MemoryStream();
            bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            // ToArray copies the whole buffer regardless of Position.
            ms.Position = 0;
            byte[] imageBytes = ms.ToArray();
            ms.Close();
            // The encoded image is stored in filePath with a "base64:" prefix, so SetImage passes
            // the same field whether the source was a file or a bitmap.
            filePath = "base64:" + System.Convert.ToBase64String(imageBytes);
            imageBytes = null;
        }

        /// <summary>
        /// Formatted description of the object
        /// </summary>
        public override string ToString()
        {
            return "Ai Image | " + name;
        }

        /// <summary>
        /// Get the bounding box of the image
        /// </summary>
        public Rectangle3d GetBoundary()
        {
            dynamic position = comObj.Position;
            dynamic width = comObj.Width;
            dynamic height = comObj.Height;
            // Illustrator Position is taken as the top-left corner, so the negative height extends
            // the box downward from it; width 50 and height 20 at (10, 30) give a box from y 30
            // down to y 10.
            Rectangle3d box = new Rectangle3d(new Plane(new Point3d(position[0], position[1], 0), Vector3d.XAxis, Vector3d.YAxis), width, -height);
            return box;
        }

        /// <summary>
        /// Crops the placed image with a closed planar curve: the image and a path made from the
        /// curve go into a clipping group on the image's layer, the path on top as the clip.
        /// </summary>
        /// <param name="curve">Closed planar curve</param>
        public void Crop(Curve curve)
        {
            AiLayer layer = new AiLayer { ComObj = comObj.Layer };
            dynamic clip = layer.AddPath(curve);
            dynamic group = layer.ComObj.GroupItems.Add();
            // Element placement 2 puts the image at the end of the group, 1 puts the path first.
            comObj.Move(group, 2);
            clip.Move(group, 1);
            group.Clipped = true;
        }

        /// <summary>
        /// Apply an affine transformation
        /// </summary>
        /// <param name="x">Point x coordinate</param>
        /// <param name="y">Point y coordinate</param>
        /// <returns>Transformed x and y coordinates</returns>
        private static double[] TransformPoint(double x, double y, double a, double b, double c, double d, double e, double f)
        {
            // Standard 2D affine matrix [a c e; b d f] applied to the point; with a=d=1, b=c=0 it
            // is a translation by (e, f).
            double resultX = (a * x) + (c * y) + e;
            double resultY = (b * x) + (d * y) + f;
            return new double[] { resultX, resultY };
        }
    }
}
