using System.Drawing;

namespace CORE.Toolkit.Adobe.Ai
{
    /// <summary> Adobe Illustrator .COM GradientStop wrapper </summary>
    public class AiGradientStop
    {
        private dynamic comObj = null;

        /// <summary> Creates a new AiGradientStop comObj </summary>
        public AiGradientStop() { }

        /// <summary> Returns a new AiGradientStop comObj that wraps the specified comObj </summary>
        /// <param name="gradientStopObject"> Adobe Illustrator .COM API comObj </param>
        /// <returns> AiGradientStop comObj that tracks the same Illustrator comObj </returns>
        public AiGradientStop(AiGradientStop gradientStopObject)
        {
            // The copy shares the same COM object, so a colour set through either wrapper changes
            // the same Illustrator stop.
            this.comObj = gradientStopObject.comObj;
        }

        /// <summary> Adobe Illustrator .COM API GradientStop comObj </summary>
        public virtual object ComObj { get => this.comObj; set => this.comObj = value; }
        
        /// <summary> The color of this gradient stop. </summary>
        public virtual System.Drawing.Color StopColor
        {
            // The colour is read from Illustrator on every get and nothing is cached, so it is
            // always current.
            get => Illustrator.RGBToDrawingColor(this.comObj.Color);
            set => this.comObj.Color = ToIllustrator.ToIllRGB(value);
        }

        /// <summary>
        /// The method body is empty, so calling it has no effect.
        /// </summary>
        public void ApplyToPath(AiPath path)
        {

        }

        public override string ToString()
        {
            return "Ai GradientStop";
        }
    }
}
