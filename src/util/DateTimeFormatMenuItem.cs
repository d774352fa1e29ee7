/*
 * A menu item whose text is the given date and time rendered with one format specifier, and whose
 * tooltip shows the composite pattern used, for example "{0:t}".
 */
using System;
using System.Windows.Forms;

namespace JovialNotepad.util
{
    public sealed class DateTimeFormatMenuItem : ToolStripMenuItem
    {
        public DateTimeFormatMenuItem(DateTime dt, string formatString)
            : base(string.Format("{0:" + formatString + "}", dt))
        {
            ToolTipText = "{0:" + formatString + "}";
        }
    }
}
