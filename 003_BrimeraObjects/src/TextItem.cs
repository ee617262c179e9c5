/*
 * Describes one piece of formatted text: alignment, font size, weight, style, underline flag, the
 * text itself and a line-break flag. Pad widens the text to a fixed width according to that
 * alignment.
 */
using System.Runtime.Serialization;

namespace Brimera.Objects
{
    [DataContract]
    public class TextItem
    {
        public TextItem()
        {
        }

        /// <summary>
        /// Copy constructor taking the alignment, font settings, text and line-break flag from the
        /// source; a null source leaves every property at its default.
        /// </summary>
        public TextItem(TextItem textItem)
        {
            if (textItem != null)
            {
                this.TextAlignment = textItem.TextAlignment;
                this.FontSize = textItem.FontSize;
                this.FontStyle = textItem.FontStyle;
                this.FontWeight = textItem.FontWeight;
                this.Text = textItem.Text;
                this.CrLf = textItem.CrLf;
            }
        }

        [DataMember]
        public ETextAlignment TextAlignment
        {
            get;
            set;
        }
        [DataMember]
        public EFontSize FontSize
        {
            get;
            set;
        }

        [DataMember]
        public EFontWeight FontWeight
        {
            get;
            set;
        }

        [DataMember]
        public EFontStyle FontStyle
        {
            get;
            set;
        }

        [DataMember]
        public bool Underline
        {
            get;
            set;
        }

        [DataMember]
        public string Text
        {
            get;
            set;
        }

        [DataMember]
        public bool CrLf
        {
            get;
            set;
        }

        /// <summary>
        /// Right alignment pads on the left, Left alignment on the right, and any other alignment
        /// centres the text. Text must not be null, and text already at least totalWidth long comes
        /// back unchanged.
        /// </summary>
        public string Pad(int totalWidth, char paddindChar)
        {
            if (this.TextAlignment == ETextAlignment.Right)
                return this.Text.PadLeft(totalWidth, paddindChar);
            else if (this.TextAlignment == ETextAlignment.Left)
                return this.Text.PadRight(totalWidth, paddindChar);
            else
            {
                string text = this.Text;
                bool left = true;
                // Alternates sides starting on the left, so an odd surplus lands on the left: "ab"
                // to width 5 with '-' becomes "-ab", then "-ab-", then "--ab-".
                while (text.Length < totalWidth)
                {
                    if (left)
                        text = paddindChar.ToString() + text;
                    else
                        text = text + paddindChar.ToString();
                    left = !left;
                }
                return text;
            }
        }
    }
}
