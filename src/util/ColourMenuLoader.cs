/*
 * Builds a quick-colour submenu from quickcolours.txt beside the executable and applies the chosen
 * colours to the selected text of a RichTextBox. Each line of the file holds a foreground colour,
 * a background colour and an optional label, separated by commas. The constructor loads the menu
 * only if the file exists. Each menu item keeps its raw line in Tag, so the click handler parses
 * the colours again from that text instead of reading them from the item.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace JovialNotepad.util
{
    public class ColourMenuLoader
    {
        public static readonly string MENU_COLOURS_FILE =
            Path.GetDirectoryName(Application.ExecutablePath) + "\\quickcolours.txt";

        private readonly RichTextBox rtb;

        /// <summary>
        /// If the file is missing, the menu keeps its existing visibility and rtb is never
        /// assigned, but no items exist that could need it.
        /// </summary>
        public ColourMenuLoader(ToolStripMenuItem tsmi, RichTextBox rtb)
        {
            if (File.Exists(MENU_COLOURS_FILE))
            {
                this.rtb = rtb;
                // Make menu visible
                tsmi.Visible = true;
                loadMenuItems(tsmi);
            }
        }

        private void loadMenuItems(ToolStripDropDownItem subMenu)
        {
            string[] results = null;

            // Read file lines

            try
            {
                results = File.ReadAllLines(MENU_COLOURS_FILE);

                // Clear items in menu if any

                subMenu.DropDown.Items.Clear();

                foreach (string r in results)
                {
                    // Blank lines and lines that start with ';' are skipped. A line indented
                    // before its ';' is still parsed, and a line with only one field is ignored by
                    // the length check below.
                    if (r.Trim() != "" && !r.StartsWith(";")) {
                        string[] splitter = r.Split(',');

                        if (splitter.Length > 1)
                        {
                            ToolStripMenuItem temp = null;
                            // The label is the third field only when there are exactly three
                            // fields. Otherwise it is the first field, and a '-' there gives an
                            // empty label. For example, "Red,Yellow,Warning" shows "Warning" in
                            // red on yellow, and "-,#FFFF00" shows an empty item with a yellow
                            // background.
                            if (splitter.Length == 3)
                                temp = new ToolStripMenuItem(splitter[2].Trim());
                            else
                                temp = new ToolStripMenuItem(splitter[0].Trim() == "-" ? "" : splitter[0].Trim());

                            // set ForeColor
                            if (splitter[0].Trim() != "-")
                            {
                                temp.ForeColor = ColorUtil.translateColor(splitter[0].Trim());
                            }

                            // set BackColor
                            if (splitter[1].Trim() != "-")
                            {
                                temp.BackColor = ColorUtil.translateColor(splitter[1].Trim());
                            }

                            // The whole untrimmed line is stored so that menuItems_Click can split
                            // it again.
                            temp.Tag = r;

                            // Assign events
                            temp.Click += menuItems_Click;

                            // Add item to menu
                            subMenu.DropDown.Items.Add(temp);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Applies the same colours as the item's own look. A '-' field leaves that colour of the
        /// selection unchanged. Item text is never used, so the label does not affect the result.
        /// </summary>
        private void menuItems_Click(object sender, EventArgs e)
        {
            var tempClick = (ToolStripMenuItem)sender;
            var tag = tempClick.Tag;

            var temp = tag.ToString();
            string[] sp = temp.Split(',');

            // set ForeColor
            if (sp[0].Trim() != "-")
            {
                rtb.SelectionColor = ColorUtil.translateColor(sp[0].Trim());
            }

            // set BackColor
            if (sp[1].Trim() != "-")
            {
                rtb.SelectionBackColor = ColorUtil.translateColor(sp[1].Trim());
            }
        }
    }
}
