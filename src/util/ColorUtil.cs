/*
 * Turns a colour written as text into a Color, parsing strings that start with '#' as HTML hex
 * codes and looking up everything else as a colour name.
 */
using System.Drawing;

namespace JovialNotepad.util
{
    public static class ColorUtil
    {
        public static Color translateColor(string colorString)
        {
            // Any failure, including a null input (Trim throws) or a malformed hex string, returns
            // the system text colour instead of throwing.
            try
            {
                colorString = colorString.Trim();
                return colorString.StartsWith("#") ? ColorTranslator.FromHtml(colorString) : Color.FromName(colorString.Trim());
            }
            catch
            {
                return SystemColors.ControlText;
            }
        }
    }
}
