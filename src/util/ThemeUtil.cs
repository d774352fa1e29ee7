using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace JovialNotepad.util
{
    /// <summary>
    /// Sets fore colour and font on controls, menu strips and menu items from names read out of
    /// theme files.
    /// </summary>
    public class ThemeUtil
    {
        private Color foreColor = SystemColors.ControlText;
        private Color backColor = SystemColors.Control;
        private readonly Dictionary<string, Font> fonts = new Dictionary<string, Font>();

        /// <summary>
        /// Standard constructor
        /// </summary>
        public ThemeUtil() { }

        /// <summary>
        /// Applies a color and font to a control
        /// </summary>
        /// <param name="control">Control that is changing</param>
        /// <param name="foreColor">string color name</param>
        /// <param name="fontFamily">string font name</param>
        /// <param name="fontSize">string font size</param>
        /// <param name="fontStyle">string of [Regular, Bold, Italic, Underline, Strikeout]</param>
        public void ApplyTheme(Control control, string foreColor = "Black", string fontFamily = "Arial", float fontSize = 12f, string fontStyle = "Regular")
        {
            control.ForeColor = ColorUtil.translateColor(foreColor);
            // Mono's ToolStrip hides ForeColor behind a property of its own.
            if (control is ToolStrip) ((ToolStrip)control).ForeColor = control.ForeColor;
            control.Font = translateFont(fontFamily, fontSize, fontStyle);

            if (control.HasChildren)
            {
                // The same colour and font are pushed down to every child control recursively.
                foreach (Control childControl in control.Controls)
                {
                    ApplyTheme(childControl, foreColor, fontFamily, fontSize, fontStyle);
                }
            }
        }

        /// <summary>
        /// Applies a color and font to a MenuStrip control
        /// </summary>
        /// <param name="menuStrip">MenuStrip is colour changing</param>
        /// <param name="foreColor">string color name</param>
        /// <param name="fontFamily">string font name</param>
        /// <param name="fontSize">string font size</param>
        /// <param name="fontStyle">string of [Regular, Bold, Italic, Underline, Strikeout]</param>
        public void ApplyTheme(MenuStrip menuStrip, string foreColor = "Black", string fontFamily = "Arial", float fontSize = 12f, string fontStyle = "Regular")
        {
            foreach (ToolStripItem toolStripItem in menuStrip.Items)
            {
                // Separators and other non menu items keep their own look.
                if (toolStripItem is ToolStripMenuItem)
                {
                    ApplyTheme(toolStripItem, foreColor, fontFamily, fontSize, fontStyle);
                }
            }
        }

        /// <summary>
        /// Applies a color and font to a toolstrip
        /// </summary>
        /// <param name="tsi">tool strip item is colour changing</param>
        /// <param name="foreColor">string color name</param>
        /// <param name="fontFamily">string font name</param>
        /// <param name="fontSize">string font size</param>
        /// <param name="fontStyle">string of [Regular, Bold, Italic, Underline, Strikeout]</param>
        public void ApplyTheme(ToolStripItem tsi, string foreColor = "Black", string fontFamily = "Arial", float fontSize = 12f, string fontStyle = "Regular")
        {
            if (tsi is ToolStripMenuItem)
            {
                ToolStripMenuItem tsMi = (ToolStripMenuItem)tsi;
                tsMi.ForeColor = ColorUtil.translateColor(foreColor);
                tsMi.Font = translateFont(fontFamily, fontSize, fontStyle);
                if (tsMi.HasDropDownItems)
                {
                    foreach (ToolStripItem subToolStripItem in tsMi.DropDownItems)
                    {
                        if (subToolStripItem is ToolStripMenuItem)
                        {
                            subToolStripItem.ForeColor = ColorUtil.translateColor(foreColor);
                            subToolStripItem.Font = translateFont(fontFamily, fontSize, fontStyle);
                            // Recursing on each submenu item reaches dropdowns at any depth.
                            ApplyTheme(subToolStripItem, foreColor, fontFamily, fontSize, fontStyle);
                        }
                    }
                }
            }
        }

        private Font translateFont(string fontFamily, float fontSize, string fontStyle)
        {
            Font font = null;
            FontStyle style;
            // Only one style is chosen; an unknown name falls back to Regular.
            switch (fontStyle.Trim())
            {
                case "Bold": style = FontStyle.Bold; break;
                case "Italic": style = FontStyle.Italic; break;
                case "Regular": style = FontStyle.Regular; break;
                case "Strikeout": style = FontStyle.Strikeout; break;
                case "Underline": style = FontStyle.Underline; break;
                default: style = FontStyle.Regular; break;
            }
            // One font for each family, size and style, shared by every item and every apply.
            string key = fontFamily.Trim() + "," + fontSize + "," + style;
            if (fonts.TryGetValue(key, out font)) return font;
            try
            {
                font = new Font(new FontFamily(fontFamily.Trim()), fontSize, style);
            }
            catch (Exception)
            {
                font = new Font(new FontFamily("Arial"), fontSize, FontStyle.Regular);
            }
            fonts[key] = font;
            return font;
        }
    }
}
