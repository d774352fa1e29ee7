/*
 * Attaches a WinForms syntax highlighter to a RichTextBox and builds a submenu from the definition
 * files in the syn folder beside the executable. Highlighting starts off. A left click on a file
 * item parses that file into regex patterns with colour and font styles, turns highlighting on and
 * rehighlights. A right click opens the file through FileUtil, and the disable item switches
 * highlighting off again. The status label always shows either the loaded file name or OFF.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using WinFormsSyntaxHighlighter;

namespace JovialNotepad.util
{
    public class SyntaxHighlighter
    {
        /** directory contains the syntax definition files */
        private string SYNTAX_HIGHLIGHTER_DIR = Path.GetDirectoryName(Application.ExecutablePath) + "\\syn\\";

        /// <summary>
        /// Owns the pattern set used for the RichTextBox; loadSyntaxDefinitionFile replaces its
        /// patterns each time a file is chosen.
        /// </summary>
        private readonly WinFormsSyntaxHighlighter.SyntaxHighlighter synHighlighter;
        private RichTextBox rtb;
        private ToolStripStatusLabel stbSyntax;

        public SyntaxHighlighter(ToolStripMenuItem tsmi, RichTextBox rtb, ToolStripStatusLabel stbSyntax)
        {
            this.rtb = rtb;          // RTB to highlight
            this.stbSyntax = stbSyntax; // Status bar label to show the syntax currnetly being used
            try
            {
                synHighlighter = new WinFormsSyntaxHighlighter.SyntaxHighlighter(rtb);
                // Items must be added before the next line, because visibility is decided by
                // whether any drop-down items exist.
                loadMenuItems(tsmi);
                tsmi.Visible = tsmi.HasDropDownItems;
                // Stays off until the user picks a definition file.
                synHighlighter.DisableHighlighting = true;
                stbSyntax.Text = "Syntax: OFF";
            }
            catch (Exception)
            {
                // Do nothing and dont enable menu.
            }
        }

        private void loadMenuItems(ToolStripDropDownItem subMenu)
        {
            try
            {
                // Every file in the folder is listed, whatever its extension; if the folder is
                // missing, the catch below leaves the menu empty and so hidden.
                String[] files = Directory.GetFiles(SYNTAX_HIGHLIGHTER_DIR);

                ToolStripMenuItem toolStripSubItem;

                foreach (string file in files)
                {
                    // Any name ending in Default.syntax is skipped, including longer names such as
                    // MyDefault.syntax.
                    if (!file.EndsWith("Default.syntax", StringComparison.CurrentCulture))
                    {
                        // The item text is just the file name; the click handlers rebuild the full
                        // path by prefixing SYNTAX_HIGHLIGHTER_DIR to it.
                        toolStripSubItem = new ToolStripMenuItem(Path.GetFileName(file), null, null, "menuItem");
                        toolStripSubItem.ToolTipText = file;
                        subMenu.DropDown.Items.Add(toolStripSubItem);
                        // MouseUp is used rather than Click so that the handler can tell the right
                        // button from the left.
                        toolStripSubItem.MouseUp += menuItems_MouseClick;
                    }
                }

                // Added even when no definition files were found, so the menu shows whenever the
                // folder exists.
                ToolStripMenuItem toolStripSubItemDisable = new ToolStripMenuItem("Disable Highlight", null, null, "disableHighlight");
                toolStripSubItemDisable.ToolTipText = "Turn off Syntax Highlight";
                subMenu.DropDown.Items.Add(toolStripSubItemDisable);
                toolStripSubItemDisable.Click += menuItemDisableHighlight_Click;
            }
            catch (DirectoryNotFoundException)
            {
                //Do nothing
            }
        }
        private void menuItemDisableHighlight_Click(object sender, EventArgs e)
        {
            synHighlighter.DisableHighlighting = true;
            stbSyntax.Text = "Syntax: OFF";
        }

        private void menuItems_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right click opens the definition file for editing instead of loading it.
                FileUtil.openSourceFolder(SYNTAX_HIGHLIGHTER_DIR + ((ToolStripMenuItem)sender).Text);
            }
            else
            {
                // Patterns are loaded before highlighting is switched back on, so the ReHighlight
                // call uses the new set; a file that does not load turns highlighting off.
                try
                {
                    loadSyntaxDefinitionFile(SYNTAX_HIGHLIGHTER_DIR + ((ToolStripMenuItem)sender).Text);
                    synHighlighter.DisableHighlighting = false;
                    synHighlighter.ReHighlight();
                }
                catch (Exception ex)
                {
                    menuItemDisableHighlight_Click(sender, e);
                    MessageBox.Show("Cannot load " + ((ToolStripMenuItem)sender).Text + ":\n\n" + ex.Message, Constants.APP_TITLE);
                }
            }
        }

        private void loadSyntaxDefinitionFile(String filePath)
        {
            // Old patterns are cleared first, so styles from a previously chosen file do not pile
            // up with the new ones.
            synHighlighter.ClearPatternStyles();
            String[] allLines = System.IO.File.ReadAllLines(filePath);
            foreach (String line in allLines)
            {
                // A line with no '=' gives a single element and is ignored.
                String[] kv = line.Split(new[] { '=' }, 2);
                String[] values = null;
                // Only the first '=' splits, so kv[1] keeps any '=' of the pattern.
                if (kv != null && kv.Length > 1)
                {
                    // The value holds regex;colour;bold;italic. For example,
                    // "number=\d+;Blue;true;false" gives pattern \d+, Blue, bold true, italic
                    // false. A pattern cannot contain ';', and values with fewer than four fields
                    // are skipped.
                    values = kv[1].Trim().Split(';');
                    String regexp = "";
                    String foreColor = "Black";
                    String fontBold = "false";
                    String fontItalic = "false";
                    if (values != null && values.Length > 3)
                    {
                        regexp = values[0].Trim();
                        foreColor = values[1].Trim();
                        fontBold = values[2].Trim();
                        fontItalic = values[3].Trim();

                        // The line's start picks the kind, case-insensitively; comment patterns
                        // are compiled with Multiline so ^ and $ match at each line break.
                        if (line.StartsWith("multiLineComment", StringComparison.CurrentCultureIgnoreCase)
                                || line.StartsWith("singleLineComment", StringComparison.CurrentCultureIgnoreCase))
                        {

                            // Convert.ToBoolean throws on anything but true or false;
                            // menuItems_MouseClick catches that and turns highlighting off.
                            synHighlighter.AddPattern(new PatternDefinition(new System.Text.RegularExpressions.Regex(regexp, System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Compiled)),
                                new SyntaxStyle(Color.FromName(foreColor), Convert.ToBoolean(fontBold), Convert.ToBoolean(fontItalic)));
                        }
                        else if (line.StartsWith("doubleQuote", StringComparison.CurrentCultureIgnoreCase)
                                || line.StartsWith("singleQuote", StringComparison.CurrentCultureIgnoreCase)
                                || line.StartsWith("number", StringComparison.CurrentCultureIgnoreCase)
                                )
                        {

                            synHighlighter.AddPattern(new PatternDefinition(regexp),
                                new SyntaxStyle(Color.FromName(foreColor), Convert.ToBoolean(fontBold), Convert.ToBoolean(fontItalic)));
                        }
                        else if (line.StartsWith("keyword1", StringComparison.CurrentCultureIgnoreCase)
                                || line.StartsWith("keyword2", StringComparison.CurrentCultureIgnoreCase)
                                || line.StartsWith("keyword3", StringComparison.CurrentCultureIgnoreCase)
                                || line.StartsWith("operator", StringComparison.CurrentCultureIgnoreCase)
                                )
                        {
                            // Keywords are space-separated; "keyword1=if else;Blue;true;false"
                            // gives the keys {"if", "else"}, matched without regard to case.
                            String[] keys = regexp.Split(' ');
                            synHighlighter.AddPattern(new CaseInsensitivePatternDefinition(keys),
                                new SyntaxStyle(Color.FromName(foreColor), Convert.ToBoolean(fontBold), Convert.ToBoolean(fontItalic)));
                        }
                    }
                }
            }
            // Shows the text after the last backslash; for example, ...\syn\CSharp.syntax becomes
            // "Syntax: CSharp.syntax".
            stbSyntax.Text = "Syntax: " + filePath.Substring(filePath.LastIndexOf("\\", StringComparison.CurrentCulture) + 1);
        }

    }
}
