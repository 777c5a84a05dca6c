using Rhino.Geometry;

namespace CORE.Toolkit.Adobe.Ai
{
    /// <summary>
    /// Text anchored at a single point, optionally rotated by an angle taken from a plane.
    /// </summary>
    public class AiTextPoint : AiText
    {
        /// <summary>
        /// Defaults to the zero point, so text set without a point is anchored at the origin.
        /// </summary>
        private Point3d geometry = default(Point3d);

        public AiTextPoint()
            : base(TextTypes.Point) { }

        public AiTextPoint(AiTextPoint IllustratorTextPoint)
            : base(IllustratorTextPoint)
        {
            geometry = IllustratorTextPoint.geometry;
            comObj = IllustratorTextPoint.comObj;
        }

        /// <summary>
        /// The angle has to be set before SetText, because drawing reads it. Only the plane's
        /// origin is kept as the anchor.
        /// </summary>
        public AiTextPoint(AiLayer layer, string contents, Plane frame)
            : base(TextTypes.Point)
        {
            angle = Illustrator.GetAngle(frame);
            SetText(layer, contents, frame.Origin);
        }

        public AiTextPoint(string contents, Plane frame)
            : base(TextTypes.Point)
        {
            geometry = frame.Origin;
            this.contents = contents;
            angle = Illustrator.GetAngle(frame);
        }

        /// <summary>
        /// Point constructors leave the angle at its base value, so the text is not rotated by a
        /// plane.
        /// </summary>
        public AiTextPoint(AiLayer layer, string contents, Point3d point)
            : base(TextTypes.Point)
        {
            SetText(layer, contents, point);
        }

        public AiTextPoint(string contents, Point3d point)
            : base(TextTypes.Point)
        {
            geometry = point;
            this.contents = contents;
        }

        #region properties

        /// <summary>
        /// This is the Illustrator Anchor point
        /// </summary>
        public virtual Point3d Origin => comObj != null ? Illustrator.CoordToPoint((object[])comObj.Position) : geometry;

        #endregion

        #region methods

        /// <summary>
        /// Sets text on an Illustrator layer
        /// </summary>
        /// <param name="layer">Illustrator layer to draw on</param>
        public override void SetText(AiLayer layer)
        {
            // Deletes the previous Illustrator text so that a repeated SetText replaces it instead
            // of adding a duplicate.
            if (comObj != null)
            {
                comObj.Delete();
            }
            comObj = ToIllustrator.AddText(layer, geometry, contents, angle);
        }

        /// <summary>
        /// Sets text on an Illustrator layer
        /// </summary>
        /// <param name="layer">Illustrator layer to draw on</param>
        /// <param name="contents">Text to apply</param>
        /// <param name="point">Text Anchor</param>
        public void SetText(AiLayer layer, string contents, Point3d point)
        {
            // The angle is left unchanged, so a rotation taken earlier from a plane still applies
            // to the new point.
            geometry = point;
            this.contents = contents;
            SetText(layer);
        }

        /// <summary>
        /// This doesn't do anything as of yet.
        /// </summary>
        public override void ApplyFont()
        {
        }

        /// <summary>
        /// Converts the Text to string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "Ai Text Point | " + Name;
        }

        #endregion
    }
}
