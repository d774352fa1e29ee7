/*
 * Fills the given submenu from quicksymbols.txt beside the executable, each line becoming an entry
 * that inserts its text into the rich text box. The line format is the same one
 * QuickTextMenuLoader reads per file: # comments and blank lines are skipped, lines starting with
 * "--" become separators, and "label,text" pairs become entries.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace JovialNotepad.util
{
    /**
     * This class is responsible for generating the quick symbol insertion sub menu: file loader
     */
    public class SymbolsFileLoader
    {
        public SymbolsFileLoader(ToolStripMenuItem tsmi, RichTextBox rtb)
        {
            this.rtb = rtb;
            // A missing file is ignored and leaves the submenu unchanged.
            loadMenuItems(Path.GetDirectoryName(Application.ExecutablePath) + "\\quicksymbols.txt", tsmi);
        }

        private readonly RichTextBox rtb;

        private void loadMenuItems(string filePath, ToolStripDropDownItem subMenu)
        {
            string[] lineItem = null;
            try
            {
                lineItem = File.ReadAllLines(filePath);
                // Items are cleared only after the read succeeds, so a missing file keeps the
                // existing entries.
                subMenu.DropDown.Items.Clear();

                foreach (string item in lineItem)
                {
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
                            // The line is split at every comma. For example, "deg,°" shows "deg"
                            // and inserts "°", and a line without a comma inserts its own trimmed
                            // label.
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

                    // Separators, comments and blank lines leave tsmi null and get no handler.
                    if (tsmi != null) tsmi.Click += new EventHandler(menuItems_Click);
                }
            }
            catch (FileNotFoundException) { /* don't to take any action if the file can't be found */ }
        }
        private void menuItems_Click(object sender, EventArgs e)
        {
            // The selection is collapsed first, so the text is inserted at the caret and does not
            // replace selected text.
            rtb.SelectionLength = 0;
            rtb.SelectedText = ((ToolStripMenuItem)sender).ToolTipText;
        }
    }
}
