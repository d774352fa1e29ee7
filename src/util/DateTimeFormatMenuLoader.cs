/*
 * Fills a toolbar combo box with one DateTimeFormatMenuItem for each standard .NET date and time
 * format specifier. Every entry previews the same moment, captured once when the loader is
 * constructed. The combo box receives the items as soon as the constructor runs, and the list is
 * never rebuilt, so the previews keep showing that moment rather than the current time.
 */
using System;
using System.Windows.Forms;

namespace JovialNotepad.util
{
    public class DateTimeFormatMenuLoader
    {
        private readonly ToolStripComboBox tscb;

        public DateTimeFormatMenuLoader(ToolStripComboBox tscb)
        {
            this.tscb = tscb;
            loadMenuItems();
        }

        private void loadMenuItems()
        {
            // Capturing the time once keeps all entries consistent. Calling DateTime.Now for each
            // entry could put different seconds or minutes on neighbouring items.
            DateTime dt = DateTime.Now;

            // The first ten specifiers follow the current culture's patterns, so the example
            // outputs in these comments are for an en-US culture.
            tscb.Items.Add(new DateTimeFormatMenuItem(dt, "t")); // Short time 9:45 PM
            tscb.Items.Add(new DateTimeFormatMenuItem(dt, "d")); // Short date 10/12/2002
            tscb.Items.Add(new DateTimeFormatMenuItem(dt, "T")); // Long time 9:45:07 PM
            tscb.Items.Add(new DateTimeFormatMenuItem(dt, "D")); // Long date Saturday, December 12, 2002 
            tscb.Items.Add(new DateTimeFormatMenuItem(dt, "f")); // Full date and short time Saturday, December 12, 2002 9:45 PM
            tscb.Items.Add(new DateTimeFormatMenuItem(dt, "F")); // Full date and long time Saturday, December 12, 2002 9:45:07 PM
            tscb.Items.Add(new DateTimeFormatMenuItem(dt, "g")); // Default date and short time 10/12/2002 9:45 PM
            tscb.Items.Add(new DateTimeFormatMenuItem(dt, "G")); // Default date and long time 10/12/2002 9:45:07 PM
            tscb.Items.Add(new DateTimeFormatMenuItem(dt, "m")); // December 12
            tscb.Items.Add(new DateTimeFormatMenuItem(dt, "y")); // December, 2002
            // "r", "s" and "u" produce culture-invariant patterns. The value is still local time,
            // because dt is not converted to UTC first.
            tscb.Items.Add(new DateTimeFormatMenuItem(dt, "r")); // Thu, 12 Dec 2002 21:36:16 GMT
            tscb.Items.Add(new DateTimeFormatMenuItem(dt, "s")); // 2002-12-12T21:45:07
            tscb.Items.Add(new DateTimeFormatMenuItem(dt, "u")); // 2002-12-12 21:45:07Z
        }
    }
}
