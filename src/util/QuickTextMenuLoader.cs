/*
 * Builds the Quick Text submenu from the files in the qtext folder beside the executable. Each
 * file becomes one entry, and each usable line in that file becomes a nested entry that inserts
 * text into the rich text box. Right-clicking a file entry opens its folder. The submenu is made
 * visible only when at least one file was loaded.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace JovialNotepad.util
{
    public class QuickTextMenuLoader
    {
        private readonly string SYMBOLS_DIR = Path.GetDirectoryName(Application.ExecutablePath) + "\\qtext\\";
        private readonly RichTextBox rtb;

        public QuickTextMenuLoader(ToolStripMenuItem tsmi, RichTextBox rtb)
        {
            this.rtb = rtb;
            // When nothing is loaded the menu item is not hidden here, so it keeps whatever
            // visibility it already had.
            int numOfFilesLoaded = loadMenuItems(tsmi);
            if (numOfFilesLoaded > 0) tsmi.Visible = true;
        }

        private int loadMenuItems(ToolStripDropDownItem subMenu)
        {
            int count = 0;
            try
            {
                var files = Directory.GetFiles(SYMBOLS_DIR);
                // Existing items are cleared only when the folder has files, so an empty folder
                // leaves the current submenu as it was.
                if (files.Length > 0) subMenu.DropDown.Items.Clear();

                foreach (var filePath in files)
                {
                    // The text is the file name with its extension; the right-click handler joins it
                    // back to the folder.
                    var tsmi = new ToolStripMenuItem(Path.GetFileName(filePath),
                            (Image)null, (EventHandler)null, "menuItem"
                        );
                    // The tooltip holds the full path, so hovering shows where the entry's file
                    // lives.
                    tsmi.ToolTipText = filePath;
                    subMenu.DropDown.Items.Add(tsmi);
                    // Each file's own lines fill that entry's nested menu.
                    createSubSubMenuItems(filePath, tsmi);
                    tsmi.MouseUp += new MouseEventHandler(menuItems_MouseClick);
                    count++;
                }
            }
            catch (DirectoryNotFoundException)
            {
                // A missing folder counts as zero files, which leaves the menu item's visibility
                // unchanged.
                count = 0;
            }
            return count;

        }

        private void menuItems_MouseClick(object sender, MouseEventArgs e)
        {
            // Right button click -> Open source folder & select the file
            if (e.Button == MouseButtons.Right)
            {
                FileUtil.openSourceFolder(SYMBOLS_DIR + ((ToolStripMenuItem)sender).Text);
            }
        }


        private void createSubSubMenuItems(string filePath, ToolStripDropDownItem subMenu)
        {
            string[] lineItem = null;
            try
            {
                lineItem = File.ReadAllLines(filePath);
                // The nested menu is cleared only after the file was read.
                subMenu.DropDown.Items.Clear();

                foreach (string item in lineItem)
                {
                    // tsmi stays null for comment lines, blank lines and separators, so only real
                    // entries get a click handler.
                    ToolStripMenuItem tsmi = null;
                    // ignore comments
                    if (!item.StartsWith("#", StringComparison.CurrentCulture) && !item.Trim().Equals(""))
                    {
                        // insert a separator like: --
                        if (item.StartsWith("--", StringComparison.CurrentCulture))
                        {
                            // a separator
                            var tss = new ToolStripSeparator();
                            subMenu.DropDown.Items.Add(tss);
                            continue;
                        }
                        else
                        {
                            // The line is split at every comma. For example, "x,y" shows "x" and
                            // inserts "y", and in "a,b,c" the "c" is dropped. With no comma, the
                            // trimmed label itself is inserted.
                            string[] keyPairItem = item.Split(new[] { ',' });

                            tsmi = new ToolStripMenuItem(keyPairItem[0],
                                (Image)null, (EventHandler)null,
                                "mniDynamicSymbols"
                            )
                            ;

                            if (keyPairItem.Length > 1)
                                tsmi.ToolTipText = keyPairItem[1].Trim();
                            else tsmi.ToolTipText = keyPairItem[0].Trim();

                            subMenu.DropDown.Items.Add(tsmi);
                        }

                    }

                    if (tsmi != null) tsmi.Click += new EventHandler(symbolItems_Click);
                }
            }
            catch (FileNotFoundException) {
                       
            }
        }

        private void symbolItems_Click(object sender, EventArgs e)
        {
            // Setting the length to zero keeps the caret where it is, so the text is inserted
            // there instead of replacing a selection.
            rtb.SelectionLength = 0;
            rtb.SelectedText = ((ToolStripMenuItem)sender).ToolTipText;
        }
    }
}
