namespace CORE.Toolkit.Adobe.Ai
{
    /// <summary>
    /// Placeholder text with no geometry. SetText and ApplyFont do nothing, so nothing is ever
    /// drawn for it.
    /// </summary>
    public class AiTextEmpty : AiText
    {
        public AiTextEmpty()
            : base(TextTypes.None) { }

        /// <summary>
        /// Carries over the Illustrator object reference, so the copy shares it with the source.
        /// </summary>
        public AiTextEmpty(AiTextEmpty IllustratorTextEmpty)
            : base(IllustratorTextEmpty)
        {
            comObj = IllustratorTextEmpty.comObj;
        }

        /// <summary>
        /// This doesn't do anything as of yet.
        /// </summary>
        public override void ApplyFont()
        {
        }

        /// <summary>
        /// This doesn't do anything as of yet.
        /// </summary>
        public override void SetText(AiLayer layer)
        {
        }

        /// <summary>
        /// Converts the Text to string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "Ai Text Empty";
        }
    }
}
