/*
 * Builds a submenu of external lookups from textlookup.txt beside the executable. Each entry
 * starts a program or opens a target, with every '@' replaced by the RichTextBox's selected text.
 * Clicking the top menu item opens the file itself through FileUtil.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;

namespace JovialNotepad.util
{
    public class TextLookupMenuLoader
    {
        /** file that contains the text lookup menu entries */
        public static readonly string MENU_COLOURS_FILE = Path.GetDirectoryName(Application.ExecutablePath) + "\\textlookup.txt";
        private readonly RichTextBox rtb;

        public TextLookupMenuLoader(ToolStripMenuItem tsmi, RichTextBox rtb)
        {
            // Wired even when the file is missing.
            tsmi.Click += mainTextLookupmenu_Click;
            if (File.Exists(MENU_COLOURS_FILE))
            {
                // The RichTextBox is kept only when the file exists; entries, and so the handler
                // that reads it, exist only then too.
                this.rtb = rtb;
                tsmi.Visible = true;
                loadMenuItems(tsmi);
            }
        }

        private void loadMenuItems(ToolStripDropDownItem subMenu)
        {
            String[] lines = null;
            try
            {
                lines = File.ReadAllLines(MENU_COLOURS_FILE);
                // Existing items are removed so that reloading does not duplicate entries.
                subMenu.DropDown.Items.Clear();
                foreach (String line in lines)
                {
                    // Blank lines and lines starting with ';' are comments; lines with no comma
                    // are skipped below.
                    if (!line.Trim().Equals("") && !line.StartsWith(";"))
                    {
                        String[] thl = line.Split(',');
                        ToolStripMenuItem toolStripSubItem;
                        if (thl.Length > 1)
                        {
                            toolStripSubItem = new ToolStripMenuItem(thl[0]);
                            if (thl.Length > 2)
                            {
                                // The line "Name,prog,arg @" becomes the item "Name" with the Tag
                                // "prog,arg @"; any fields after the third are dropped.
                                toolStripSubItem.Tag = thl[1] + "," + thl[2];
                            }
                            else
                            {
                                toolStripSubItem.Tag = thl[1];
                            }
                            toolStripSubItem.Click += menuItems_Click;
                            subMenu.DropDown.Items.Add(toolStripSubItem);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        private void mainTextLookupmenu_Click(object sender, EventArgs e)
        {
            FileUtil.openSourceFolder(MENU_COLOURS_FILE);
        }

        private void menuItems_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem toolstripItem = (ToolStripMenuItem)sender;
            String url = toolstripItem.Tag.ToString();
            // With two parts, the first is the program and the second its arguments; with one
            // part, the whole string is handed to Process.Start.
            String[] sa = url.Split(',');
            try
            {
                if (sa.Length > 1)
                {
                    Process.Start(sa[0].Trim(), sa[1].Trim().Replace("@", rtb.SelectedText));
                }
                else
                {
                    Process.Start(sa[0].Trim().Replace("@", rtb.SelectedText));
                }
            }
            catch (Win32Exception ex)
            {
                // A program that is not installed or cannot be started is reported, not thrown.
                MessageBox.Show("Cannot start " + sa[0].Trim() + ":\n\n" + ex.Message, Constants.APP_TITLE);
            }
        }

    }
}
