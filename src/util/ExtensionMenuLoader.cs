/*
 * Turns each file in the "extensions" folder beside the executable into a menu item that launches
 * that file, passing the editor's current text as one quoted command-line argument. The file's
 * full path is kept in the item's ToolTipText, and the click handler reads it back from there to
 * start the process. The menu is made visible only when at least one file was found.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;

namespace JovialNotepad.util
{
    public class ExtensionMenuLoader
    {
        private RichTextBox rtb;

        public ExtensionMenuLoader(ToolStripMenuItem tsmi, RichTextBox rtb)
        {
            this.rtb = rtb;
            int items = loadMenuItems(
                Path.GetDirectoryName(Application.ExecutablePath) + "\\extensions", tsmi);
            if (items > 0)
            {
                // Make menu visible
                tsmi.Visible = true;
            }
        }

        /// <summary>
        /// Returns how many items were added. A missing folder gives 0, while other errors, such as
        /// denied access, propagate to the constructor.
        /// </summary>
        private int loadMenuItems(string directory, ToolStripDropDownItem subMenu)
        {
            int count = 0;
            try
            {
                string[] files = Directory.GetFiles(directory);

                for (int i = 0; i < files.Length; i++)
                {
                    ToolStripMenuItem tsmi = new ToolStripMenuItem(Path.GetFileName(files[i]),
                        null, null, "menuItem");
                    tsmi.ToolTipText = files[i];
                    // Add item to menu
                    subMenu.DropDown.Items.Add(tsmi);
                    // Assign events
                    tsmi.Click += menuItems_Click;
                    count++;
                }
            }
            catch (DirectoryNotFoundException)
            {
                count = 0;
            }

            return count;
        }

        private void menuItems_Click(object sender, EventArgs e)
        {
            string selectionToPass = "";

            // With no selection, the whole line containing the caret is sent. With a selection, or
            // with an empty document, the selected text is sent, which is "" in the empty case.
            if (rtb.SelectionLength == 0 && rtb.Text.Length > 0)
            {
                int selectionStart = rtb.SelectionStart;
                int currentLine = rtb.GetLineFromCharIndex(selectionStart);

                selectionToPass = rtb.Lines[currentLine];
            }
            else
            {
                selectionToPass = rtb.SelectedText;
            }

            try
            {
                Process.Start(((ToolStripMenuItem)sender).ToolTipText, quoteArgument(selectionToPass));
            }
            catch (Win32Exception ex)
            {
                // An extension that is gone or cannot be started is reported, not thrown.
                MessageBox.Show("Cannot start " + ((ToolStripMenuItem)sender).ToolTipText + ":\n\n" + ex.Message, Constants.APP_TITLE);
            }
        }

        /// <summary>
        /// Quotes a string as a single argument for the usual Windows command-line parsing.
        /// Backslashes only need doubling where they come before a quote, so they are counted and
        /// emitted only when the next character is known.
        /// </summary>
        private static string quoteArgument(string value)
        {
            var sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char ch in value ?? "")
            {
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }

                // Before a quote, each pending backslash is doubled and one more escapes the quote
                // itself. For example, a\"b has one backslash before the quote and becomes a\\\"b.
                // Before any other character the backslashes stay as they are.
                sb.Append('\\', ch == '"' ? backslashes * 2 + 1 : backslashes);
                sb.Append(ch);
                backslashes = 0;
            }

            // Trailing backslashes are doubled so that they do not escape the closing quote. For
            // example, C:\dir\ becomes "C:\dir\\".
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }
    }
}
