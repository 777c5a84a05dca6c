using Rhino.Geometry;

namespace CORE.Toolkit.Adobe.Ai
{
    /// <summary>
    /// Text that flows inside a closed outline. The outline is stored as a NURBS copy of the curve
    /// it was given.
    /// </summary>
    public class AiTextArea : AiText
    {
        private Curve geometry = null;

        public AiTextArea()
            : base(TextTypes.Box) { }

        /// <summary>
        /// Copy constructor. The copy shares the same Illustrator object, so calling SetText on
        /// either one deletes the object the other still refers to.
        /// </summary>
        public AiTextArea(AiTextArea IllustratorTextBox)
            : base(IllustratorTextBox)
        {
            geometry = IllustratorTextBox.geometry;
            comObj = IllustratorTextBox.comObj;
        }

        public AiTextArea(AiLayer layer, string contents, Curve curve)
            : base(TextTypes.Box)
        {
            SetText(layer, contents, curve);
        }

        /// <summary>
        /// Stores the text and outline without drawing anything. Call SetText(layer) to place it.
        /// </summary>
        public AiTextArea(string contents, Curve curve)
            : base(TextTypes.Box)
        {
            this.contents = contents;
            geometry = curve.ToNurbsCurve();
        }

        #region properties

        /// <summary>
        /// This is the Illustrator Tetx Frame 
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
            // Removes the earlier Illustrator copy first, so each SetText leaves only one text
            // area on the layer.
            if (comObj != null)
            {
                comObj.Delete();
            }
            // The geometry is not checked for null here, so an object made with the default
            // constructor reaches AddTextArea with no outline.
            comObj = ToIllustrator.AddTextArea(layer, geometry, contents);
        }

        /// <summary>
        /// Sets text on an Illustrator layer
        /// </summary>
        /// <param name="layer">Illustrator layer to draw on</param>
        /// <param name="contents">Text to apply</param>
        /// <param name="curve">Text Frame as a curve (closed planar curves with 4 sides)</param>
        public void SetText(AiLayer layer, string contents, Curve curve)
        {
            // Contents and outline have to be set before SetText(layer) runs, because that call
            // reads both fields.
            this.contents = contents;
            geometry = curve.ToNurbsCurve();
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
            return "Ai Text Box | " + Name;
        }

        #endregion
    }
}
