/*
 * Keeps a list of recently opened file paths in recents.txt beside the executable and mirrors it
 * as the entries of one submenu. The constructor stores the main form and the menu item, then
 * fills the submenu from the file. SaveRecentsFile puts a new path at the top of the file, and
 * right-clicking an entry can remove that line. After either rewrite the submenu is cleared and
 * rebuilt from the file, so the file decides what the menu shows. Left-clicking an entry hands its
 * path to the main form to open.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace JovialNotepad.util
{
    /**
     * To handle the setting up and work on the recently opened file list
     */
    public class MRUMenuLoader
    {
        /// <summary>
        /// The fields must be set before loading, because the handlers attached to each entry later
        /// use frmMain and tsmi.
        /// </summary>
        public MRUMenuLoader(FormMain frmMain, ToolStripMenuItem tsmi)
        {
            this.frmMain = frmMain;
            this.tsmi = tsmi;
            loadMenuItems(this.tsmi);
        }

        /***
         * Private
         */
        private FormMain frmMain;
        private ToolStripMenuItem tsmi;
        private readonly string recentsFilePath = Path.GetDirectoryName(Application.ExecutablePath) + "\\recents.txt";
        /// <summary>
        /// The counter starts at 1 and the test is num &lt; maxFiles, so at most 14 earlier lines
        /// are copied. SaveRecentsFile therefore keeps at most 15 lines, the new path plus 14 older
        /// ones.
        /// </summary>
        private const short maxFiles = 15;

        private void loadMenuItems(ToolStripDropDownItem subMenu)
        {
            // display last X no of file paths
            try
            {
                // Any failure, including a missing file, hides the whole submenu; a load that
                // succeeds shows it again. The reader is only closed on success.
                var file = new StreamReader(recentsFilePath);
                string line;
                // Each line becomes one entry whose text is the full path, taken as it stands with
                // no trimming or duplicate check. A blank line gives an entry with empty text.
                while ((line = file.ReadLine()) != null)
                {
                    var tsmi = new ToolStripMenuItem(line);
                    subMenu.DropDown.Items.Add(tsmi);
                    tsmi.MouseUp += new MouseEventHandler(menuItems_MouseUp);
                }
                file.Close();
                subMenu.Visible = true;
            }
            catch (Exception)
            {
                subMenu.Visible = false;
            }
        }

        private void menuItems_MouseUp(object sender, MouseEventArgs e)
        {
            // A right button click asks to delete the entry. Any other button opens the path
            // through the main form.
            if (e.Button == MouseButtons.Right)
                deleteLineFromRecentsFile(((ToolStripMenuItem)sender).Text);
            else
                frmMain.openFile(((ToolStripMenuItem)sender).Text);
        }

        private void deleteLineFromRecentsFile(string line)
        {
            // The message box gets a throwaway topmost form as its owner so it shows above other
            // windows. That form is disposed once the answer is known.
            var form = new Form();
            form.TopMost = true;
            var result = MessageBox.Show(form, "Are you sure to remove this item?\n\n" + line, "Confirm Remove!", MessageBoxButtons.YesNo);
            form.Dispose();
            if (result == DialogResult.Yes)
            {
                var arr = new List<string>();
                // Matching is exact and case-sensitive, and every line equal to the path is
                // dropped, duplicates included.
                string[] lineItem = File.ReadAllLines(recentsFilePath);

                // If the file is empty, nothing is written and the menu is not rebuilt.
                if (lineItem.Length != 0)
                {
                    foreach (var item in lineItem)
                    {
                        if (item != line)
                        {
                            arr.Add(item);
                        }
                    }

                    // This StreamWriter replaces the file's contents.
                    var file = new StreamWriter(recentsFilePath);

                    short num = 1;
                    foreach (var item in arr.ToArray())
                    {
                        if (num < maxFiles)
                        {
                            file.WriteLine(item);
                        }
                        num++;
                    }
                    file.Flush();
                    file.Close();
                    // The clear is needed because loadMenuItems only appends. Without it every
                    // entry would appear twice after a rebuild.
                    tsmi.DropDownItems.Clear();
                    loadMenuItems(tsmi);
                }
            }
        }

        public void SaveRecentsFile(string filePathToAdd)
        {
            // The duplicate check is an exact string match. A path already in the list is not
            // moved to the top, and neither the file nor the menu changes.
            bool isAlreadyThere = false;
            // A missing recents file counts as an empty one, so the first path creates it.
            var arr = File.Exists(recentsFilePath) ? File.ReadAllLines(recentsFilePath) : new string[0];
            foreach (var item in arr)
            {
                if (item == filePathToAdd)
                {
                    isAlreadyThere = true;
                    break;
                }
            }

            if (!isAlreadyThere)
            {
                // The new path is written first and older lines follow. For example, with 15 lines
                // already stored, the new path plus the first 14 are kept and the last old line is
                // dropped.
                var file = new StreamWriter(recentsFilePath);
                file.WriteLine(filePathToAdd);

                //Write only the last X no of lines in file
                short num = 1;
                foreach (var item in arr)
                {
                    if (num < maxFiles)
                    {
                        file.WriteLine(item);
                    }
                    num++;
                }

                file.Flush();
                file.Close();
                tsmi.DropDownItems.Clear();
                loadMenuItems(tsmi);
            }
        }
    }
}
