/*
 * Lists the .thm and .txt files in the thm folder as a theme submenu. It applies theme lines to
 * the menu strip, context menu and status strip through ThemeUtil. Choosing a theme copies it over
 * SavedTheme.theme and applies that copy, so the constructor reapplies the last choice the next
 * time it runs. A right click opens the theme file instead.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace JovialNotepad.util
{
    public class ThemeMenuLoader
    {
        /** theme in use and directory that contains the themes */
        private readonly String SAVED_THEME_FILE = Path.GetDirectoryName(Application.ExecutablePath) + "\\thm\\SavedTheme.theme";
        private readonly String THEME_DIR = Path.GetDirectoryName(Application.ExecutablePath) + "\\thm\\";

        private readonly ThemeUtil themeUtil;
        private MenuStrip menuStrip;
        private readonly ContextMenuStrip contextMenuStrip;
        private readonly StatusStrip statusStrip;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="tsmi"></param>
        /// <param name="menuStrip"></param>
        /// <param name="contextMenuStrip"></param>
        /// <param name="statusStrip"></param>
        public ThemeMenuLoader(ToolStripMenuItem tsmi, MenuStrip menuStrip, ContextMenuStrip contextMenuStrip, StatusStrip statusStrip)
        {
            this.themeUtil = new ThemeUtil();
            this.menuStrip = menuStrip;
            this.contextMenuStrip = contextMenuStrip;
            this.statusStrip = statusStrip;

            // The count decides both whether the menu shows and whether the saved theme is
            // reapplied; with no theme files, neither happens.
            int count = loadMenuItems(tsmi);

            if (count > 0)
            {
                tsmi.Visible = true;
                if (File.Exists(SAVED_THEME_FILE))
                {
                    applyTheme(SAVED_THEME_FILE);
                }
            }
        }

        private int loadMenuItems(ToolStripDropDownItem subMenu)
        {
            int count = 0;
            try
            {
                String[] files = Directory.GetFiles(THEME_DIR);

                ToolStripMenuItem toolStripSubItem;

                foreach (string file in files)
                {
                    if (file.EndsWith(".thm", StringComparison.CurrentCulture) || file.EndsWith(".txt", StringComparison.CurrentCulture))
                    {
                        toolStripSubItem = new ToolStripMenuItem(Path.GetFileName(file), null, null, "menuItem");
                        toolStripSubItem.ToolTipText = file;
                        subMenu.DropDown.Items.Add(toolStripSubItem);
                        toolStripSubItem.MouseUp += menuItems_MouseClick;
                        count++;
                    }
                }
            }
            catch (DirectoryNotFoundException)
            {
                // A missing folder counts as no themes.
                count = 0;
            }
            return count;
        }
        private void menuItems_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                FileUtil.openSourceFolder(THEME_DIR + ((ToolStripMenuItem)sender).Text);
            }
            else
            {
                string source = THEME_DIR + ((ToolStripMenuItem)sender).Text;
                // Overwrites the saved theme before applying it, so the applied file and the
                // remembered one are always the same.
                File.Copy(source, SAVED_THEME_FILE, true);
                // Load here
                applyTheme(SAVED_THEME_FILE);
            }
        }
        /// <summary>
        /// Parse the .theme file and applies program controls
        /// </summary>
        /// <param name="fileName"></param>
        private void applyTheme(string fileName)
        {
            try
            {
                // Load theme file
                String[] allLines = File.ReadAllLines(fileName);
                foreach (String line in allLines)
                {
                    // Each line has the form key=colour,family,size,style. For example,
                    // "statusbar=Red,Arial,10,Bold" applies red 10-point bold Arial.
                    if (line.Trim().StartsWith("menu", StringComparison.CurrentCulture))
                    {
                        String[] kv = line.Split('=');
                        String[] values = kv[1].Split(',');
                        // The MenuStrip overload themes each menu item and its drop-downs.
                        // Convert.ToInt16 accepts only whole sizes, so "10.5" throws.
                        themeUtil.ApplyTheme(menuStrip, values[0], values[1], Convert.ToInt16(values[2]), values[3]);
                    }
                    else if (line.Trim().StartsWith("contextmenu", StringComparison.CurrentCulture))
                    {
                        String[] kv = line.Split('=');
                        String[] values = kv[1].Split(',');
                        // A ContextMenuStrip uses the Control overload, which sets the strip's own
                        // colour and font and then recurses into child controls.
                        themeUtil.ApplyTheme(contextMenuStrip, values[0], values[1], Convert.ToInt16(values[2]), values[3]);
                    }
                    else if (line.Trim().StartsWith("statusbar", StringComparison.CurrentCulture))
                    {
                        String[] kv = line.Split('=');
                        String[] values = kv[1].Split(',');
                        // Any failing line ends the loop through the empty catch; lines before it
                        // stay applied, and the lines after it are skipped.
                        themeUtil.ApplyTheme(statusStrip, values[0], values[1], Convert.ToInt16(values[2]), values[3]);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
