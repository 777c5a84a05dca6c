/*
 * Holds a text item's settings (contents, font family, size, color, opacity, justification, name)
 * in fields and keeps them in step with a dynamic COM text object once one is attached through
 * ComObj. While attached, most getters first reload their field from the COM object and setters
 * store the field and then push the value to it. With no COM object the fields act as a plain
 * detached store. Subclasses supply SetText and ApplyFont.
 */
#pragma warning disable 1591

using System;
using System.Drawing;
using Rhino.Geometry;
using CORE.Toolkit;

namespace CORE.Toolkit.Adobe.Ai
{
    public abstract class AiText
    {
        #region Enumerations

        public enum TextTypes
        {
            None,
            Point,
            Box,
            Curve
        }

        public enum Justifications
        {
            Left,
            Right,
            Center,
            /// <summary>
            /// The Justification getter casts the COM paragraph value straight into this enum, so
            /// numeric values matter; FullJustify is pinned to 6 rather than following Center's 2.
            /// </summary>
            FullJustify = 6,
        }

        #endregion

        #region Fields

        protected TextTypes textType = TextTypes.None;
        /// <summary>
        /// Public field, so writing it directly skips the COM push done by the Justification
        /// setter.
        /// </summary>
        public Justifications justification = Justifications.Left;

        protected string name = "unnamed";
        protected string contents = String.Empty;
        protected double angle = 0.0;
        protected double size = 12.0;
        protected double opacity = 1.0;
        protected string family = String.Empty;
        protected Color color = Color.Black;
        protected dynamic comObj = null; // Backing field for ComObj.

        #endregion

        #region Constructors

        public AiText()
        {
        }
        /// <summary>
        /// Copies fields directly, not through getters, so values on an attached source may be
        /// stale; name, justification and comObj are not copied, leaving the copy detached, named
        /// "unnamed" and Left-justified.
        /// </summary>
        public AiText(AiText IllustratorText)
        {
            textType = IllustratorText.textType;
            contents = IllustratorText.contents;
            angle = IllustratorText.angle;
            size = IllustratorText.size;
            family = IllustratorText.family;
            color = IllustratorText.color;
            opacity = IllustratorText.opacity;
        }
        public AiText(TextTypes textType)
        {
            this.textType = textType;
        }

        #endregion

        #region Properties

        public virtual dynamic ComObj
        {
            get { return comObj; }
            set { comObj = value; }
        }
        /// <summary>
        /// Only the setter touches the COM object; the getter always returns the local field.
        /// </summary>
        public virtual string Name
        {
            get { return name; }
            set
            {
                if (comObj != null)
                    comObj.Name = value;
                name = value;
            }
        }
        public TextTypes TextType
        {
            get { return textType; }
        }
        public virtual double Opacity
        {
            // The field uses a 0 to 1 scale and the COM object 0 to 100, so a COM value of 50
            // reads as 0.5 and setting 0.25 writes 25.
            get
            {
                if (comObj != null)
                    opacity = comObj.Opacity / 100.0;
                return opacity;
            }
            set
            {
                opacity = value;
                if (comObj != null)
                    comObj.Opacity = opacity * 100;
            }
        }
        public virtual string Contents
        {
            get
            {
                if (comObj != null)
                    contents = comObj.Contents;
                return contents;
            }
            set
            {
                contents = value;
                if (comObj != null)
                    comObj.Contents = contents;
            }
        }
        public virtual Color TextColor
        {
            get
            {
                // Assigns through the TextColor setter, so a read both stores the color and writes
                // its converted form back to the COM fill color.
                if (comObj != null)
                    TextColor = Illustrator.GetAiRGBColor(comObj.TextRange.CharacterAttributes.FillColor, comObj.Opacity);
                return color;
            }
            set
            {
                color = value;
                if (comObj != null)
                    comObj.TextRange.CharacterAttributes.FillColor = ToIllustrator.ToIllRGB(color);
            }
        }
        public virtual string Family
        {
            get
            {
                if (comObj != null)
                    family = comObj.TextRange.CharacterAttributes.TextFont.Name;
                return family;
            }
            set
            {
                family = value;
                // The font is looked up by name through the COM object's Application, while the
                // field keeps the raw string that was passed in.
                if (comObj != null)
                    comObj.TextRange.CharacterAttributes.TextFont = Illustrator.GetFamily(comObj.Application, value);
            }
        }
        public virtual double Size
        {
            get
            {
                if (comObj != null)
                    size = comObj.TextRange.CharacterAttributes.Size;
                return size;
            }
            set
            {
                size = value;
                if (comObj != null)
                    comObj.TextRange.CharacterAttributes.Size = size;
            }
        }
        public virtual Justifications Justification
        {
            get
            {
                // Reads the paragraph attribute as a number and casts it; a value outside the
                // declared members still casts and is returned.
                if (comObj != null)
                    justification = (Justifications)comObj.TextRange.ParagraphAttributes.Justification;
                return justification;
            }
            set
            {
                justification = value;
                if (comObj != null)
                    comObj.TextRange.ParagraphAttributes.Justification = justification;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Copies only size, family and color fields from the other item, without refreshing them
        /// from its COM object and without pushing them to this one's.
        /// </summary>
        public void MatchAppearance(AiText IllustratorText)
        {
            size = IllustratorText.size;
            family = IllustratorText.family;
            color = IllustratorText.color;
        }
        public abstract void SetText(AiLayer layer);
        public abstract void ApplyFont();

        #endregion

    }

}

#pragma warning restore 1591
