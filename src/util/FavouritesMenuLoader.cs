/*
 * Keeps a favourites submenu in sync with favourites.txt beside the executable, holding one file
 * path per line with the newest first. The first entry always adds the current file through
 * FormMain. Left-clicking a path opens it through FormMain, and right-clicking offers to remove
 * it. Every change rewrites the whole file and then rebuilds the menu from scratch, so the menu
 * always mirrors the file. If the file cannot be read, the whole submenu is hidden.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace JovialNotepad.util
{
    public class FavouritesMenuLoader
    {
        private const short maxFiles = 15;
        private FormMain frmMain;
        private ToolStripMenuItem tsmi;

        private readonly string favouritesFilePath = Path.GetDirectoryName(Application.ExecutablePath) +
                                                     "\\favourites.txt";

        public FavouritesMenuLoader(FormMain frmMain, ToolStripMenuItem tsmi)
        {
            this.frmMain = frmMain;
            this.tsmi = tsmi;
            loadMenuItems(this.tsmi);
        }

        /// <summary>
        /// The add entry and the separator are added before the file is read. A missing file
        /// therefore leaves them in a hidden menu.
        /// </summary>
        private void loadMenuItems(ToolStripDropDownItem subMenu)
        {
            try
            {
                var tsmi = new ToolStripMenuItem("☆☆☆");
                subMenu.DropDown.Items.Add(tsmi);
                tsmi.Click += miFavouriteCurrentFile_Click;
                subMenu.DropDown.Items.Add((new ToolStripSeparator()));

                var file = new StreamReader(favouritesFilePath);
                string line;
                while ((line = file.ReadLine()) != null)
                {
                    var temp = new ToolStripMenuItem(line);
                    subMenu.DropDown.Items.Add(temp);
                    temp.MouseUp += menuItems_MouseUp;
                }

                file.Close();
            }
            catch (Exception)
            {
                // Hiding the submenu is the only signal that the file is missing or unreadable. It
                // becomes visible again only through whatever else sets its visibility.
                subMenu.Visible = false;
            }
        }

        private void miFavouriteCurrentFile_Click(object sender, EventArgs e)
        {
            frmMain.favouriteCurrentFile();
        }

        private void menuItems_MouseUp(object sender, MouseEventArgs e)
        {
            // A right-click only deletes the entry and does not open it, because of the early
            // return.
            if (e.Button == MouseButtons.Right)
            {
                // Delete line from file

                deleteLineFromFavouritesFile(((ToolStripMenuItem)sender).Text);
                return;
            }

            frmMain.openFile(((ToolStripMenuItem)sender).Text);
        }

        private void deleteLineFromFavouritesFile(string line)
        {
            // A throwaway topmost form is used as the message box owner so that the confirmation
            // appears above the open dropdown and the main window.
            Form frmTopMost = new Form();
            frmTopMost.TopMost = true;
            DialogResult dialogResult = MessageBox.Show(frmTopMost,
                "Are you sure to remove this item?" + "\n\n" + line, "Confirm Remove!", MessageBoxButtons.YesNo);
            frmTopMost.Dispose();
            if (dialogResult == DialogResult.Yes)
            {
                var list = new System.Collections.Generic.List<string>();
                var fileLines = File.ReadAllLines(favouritesFilePath);
                if (fileLines.Length > 0)
                {
                    foreach (string f in fileLines)
                    {
                        // Every line equal to the chosen text is removed, so duplicates are
                        // removed together.
                        if (f != line)
                        {
                            list.Add(f);
                        }
                    }

                    var writer = new StreamWriter(favouritesFilePath);
                    // Because i starts at 1 and must stay below maxFiles, at most 14 lines are
                    // written back here, and any lines beyond that are dropped.
                    short i = 1;
                    foreach (string l in list.ToArray())
                    {
                        if (i < maxFiles)
                        {
                            writer.WriteLine(l);
                        }

                        i++;
                    }

                    writer.Flush();
                    writer.Close();

                    // The whole dropdown is cleared and rebuilt, including the add entry and the
                    // separator, so the menu matches the rewritten file.
                    tsmi.DropDownItems.Clear();
                    loadMenuItems(tsmi);
                }
            }
        }

        /// <summary>
        /// Puts a path at the top of the favourites file unless it is already listed.
        /// File.ReadAllLines throws if the file is missing, and that exception reaches the caller.
        /// </summary>
        public void SaveFavouritesFile(string filePathToAdd)
        {
            bool saveFile = false;
            var fileLines = File.ReadAllLines(favouritesFilePath);
            foreach (string s in fileLines)
            {
                if (s == filePathToAdd)
                {
                    saveFile = true;
                    break;
                }
            }

            // The new path is written first, followed by at most 14 old lines, for 15 in total.
            // With 15 paths already listed, the oldest one is dropped.
            if (!saveFile)
            {
                var writer = new StreamWriter(favouritesFilePath);

                writer.WriteLine(filePathToAdd);

                short i = 1;
                foreach (string l in fileLines)
                {
                    if (i < maxFiles)
                    {
                        writer.WriteLine(l);
                    }

                    i++;
                }

                writer.Flush();
                writer.Close();

                tsmi.DropDownItems.Clear();
                loadMenuItems(tsmi);
            }
        }
    }
}
