using Rhino.Geometry;

namespace CORE.Toolkit.Adobe.Ai
{
    /// <summary>
    /// Text that runs along a curve. The curve is kept as given, not converted to NURBS.
    /// </summary>
    public class AiTextCurve : AiText
    {
        private Curve geometry = null;

        public AiTextCurve()
            : base(TextTypes.Curve) { }

        /// <summary>
        /// Copies contents explicitly and shares the same Illustrator object, so calling SetText on
        /// one deletes the object the other refers to.
        /// </summary>
        public AiTextCurve(AiTextCurve IllustratorTextCurve)
            : base(IllustratorTextCurve)
        {
            geometry = IllustratorTextCurve.geometry;
            contents = IllustratorTextCurve.contents;
            comObj = IllustratorTextCurve.comObj;
        }

        public AiTextCurve(AiLayer layer, string contents, Curve curve)
            : base(TextTypes.Curve)
        {
            SetText(layer, contents, curve);
        }

        public AiTextCurve(string contents, Curve curve)
            : base(TextTypes.Curve)
        {
            this.contents = contents;
            geometry = curve;
        }

        #region properties

        /// <summary>
        /// This is the Illustrator Text Frame 
        /// </summary>
        public virtual Curve Curve => comObj != null ? Illustrator.PathToCurve(comObj.TextPath) : geometry;

        #endregion

        #region methods

        /// <summary>
        /// Sets text on an Illustrator layer
        /// </summary>
        /// <param name="layer">Illustrator layer to draw on</param>
        public override void SetText(AiLayer layer)
        {
            // With no curve set, nothing is drawn and any earlier Illustrator object stays in
            // place.
            if (geometry != null)
            {
                // Deletes the previous copy before adding the new one, so the layer keeps a single
                // instance of this text.
                if (comObj != null)
                {
                    comObj.Delete();
                }
                comObj = ToIllustrator.AddText(layer, geometry, contents);
            }
        }

        /// <summary>
        /// Sets text on an Illustrator layer
        /// </summary>
        /// <param name="layer">Illustrator layer to draw on</param>
        /// <param name="contents">Text to apply</param>
        /// <param name="curve">Curve to place the text on</param>
        public void SetText(AiLayer layer, string contents, Curve curve)
        {
            // Sets contents and curve before drawing, because SetText(layer) reads both fields.
            this.contents = contents;
            geometry = curve;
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
            return "Ai Text Curve | " + Name;
        }

        #endregion
    }
}
