using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace JovialNotepad.util
{
    /*
     * This class is responsible for generating the LBS (Language Selection) sub menu & then internationalising the whole GUI menu
     */
    public class LanguageMenuLoader
    {

        #region "File paths"

        // [EXE current directory]\lang\
        private readonly string LANG_DIR = Path.GetDirectoryName(Application.ExecutablePath) + "\\lang\\";
        // [EXE current directory]\lang\UserLanguage.lang
        private readonly string USER_LANG_FILE = Path.GetDirectoryName(Application.ExecutablePath) + "\\lang\\UserLanguage.lang";

        #endregion

        #region "Declarations"

        /**
         * The LBS TSMI object to generate all the languages from
         */
        private ToolStripMenuItem tsiLanguage;

        /**
         * The main MenuStrip object that we want to internationalise
         */
        private MenuStrip menuStrip;

        /**
         * Contains <key> -> <value> pairs where <key> is the menu item's Tag and <value> is the text to show from the language resource
         */
        private Dictionary<string, string> dictMenuLang;

        #endregion
        /**
         * Called from the constructor and before each change of language
         */
        private void initDictMenuLang()
        {
            // Set each <key> to a placeholder value
            dictMenuLang = new Dictionary<string, string> {
                {"File", "[File]"},
                {"New", "[New]"},
                {"Open", "[Open]"},
                {"RecentlyOpened", "[RecentlyOpened]"},
                {"Save", "[Save]"},
                
                {"Insert", "[Insert]"},
                {"SelectDateTimeFormat", "[SelectDateTimeFormat]"},
                {"DateTime", "[DateTime]"},
                {"OpenedFilePath", "[OpenedFilePath]"},
                
                {"Edit", "[Edit]"},
                {"TextSelection", "[TextSelection]"},
                {"TextSelectionUpperCase", "[TextSelectionUpperCase]"},
                {"TextSelectionLowerCase", "[TextSelectionLowerCase]"},
                {"TextSelectionTitleCase", "[TextSelectionTitleCase]"},
                {"Find", "[Find]"},
                
                {"PassPhraseTooltipText", "[PassPhraseTooltipText]"},        
                {"Encrypt", "[Encrypt]"},
                {"Decrypt", "[Decrypt]"},
                {"Extensions", "[Extensions]"},
                
                {"Bookmarks", "[Bookmarks]"},
                {"QuickText", "[QuickText]"},
                
                {"View", "[View]"},
                {"Font", "[Font]"},
                {"Colour", "[Colour]"},
                {"SourceFolder", "[SourceFolder]"},
                {"Favourites", "[Favourites]"},
                {"Themes", "[Themes]"},
                {"SyntaxHighlight", "[SyntaxHighlight]"},
                
                {"Settings", "[Settings]"},
          
                {"WordWrap", "[WordWrap]"},
                {"UrlDetection", "[UrlDetection]"}, 
                {"DisplayFileSpec", "[DisplayFileSpec]"},
                {"LineNumber", "[LineNumber]"},
                
                {"BackupFile", "[BackupFile]"},
                {"UseOldFileDialog", "[UseOldFileDialog]"},
                {"Language", "[Language]"},
                
                {"Help", "[Help]"},
                {"TextEditShortcutKeys", "[TextEditShortcutKeys]"},
                
                {"About", "[About]"}         
            };
        }

        /**
         * Walk through the GUI menu, set all the TSMIs Texts using the UserLanguage.lang file
         */
        private void internationaliseMenu()
        {
            // Values from the file overwrite the placeholder entries, so any key the file lacks
            // keeps its "[Key]" text and keys the file adds beyond the placeholders are also
            // accepted.
            loadLanguageFileToDictionary(USER_LANG_FILE);

            // The outer catch ends the whole walk: a top-level item whose Tag is missing from the
            // dictionary stops translation of every top-level item after it.
            try
            {
                // go through the main menu items (the first level down)
                foreach (ToolStripItem tsi in menuStrip.Items)
                {
                    // set the current items its (internationalised) Text, this will fail for the TSMIs that are not defined in the UserLanguage.lang file
                    tsi.Text = dictMenuLang[((String)tsi.Tag)];
                    // Only menu items have drop-downs; other top-level items get their text and
                    // nothing more.
                    if (!(tsi is ToolStripMenuItem)) continue;

                    // One bad sub-item abandons the rest of this drop-down only, because the inner
                    // catch swallows the error and the walk moves on to the next top-level item.
                    var tsmi = (ToolStripMenuItem)tsi;
                    try
                    {
                        // apply translation to the sub TSs (the second level down)
                        foreach (ToolStripItem tsiSub in tsmi.DropDownItems)
                        {
                            // skip the TSs that are null and the separator lines
                            if (tsiSub == null || tsiSub is ToolStripSeparator)
                                continue;
                            
                            // A text box shows its label as a tooltip, so the translation goes
                            // there instead of replacing what the user typed.
                            if (tsiSub is ToolStripTextBox) 
                                tsiSub.ToolTipText = dictMenuLang[((String)tsiSub.Tag)];
                            else tsiSub.Text = dictMenuLang[((String)tsiSub.Tag)];
                        }
                    }
                    catch (Exception)
                    {
                        // failsafe, don't do anything if a sub TS cannot be translated
                    }                    
                }
            }
            catch (KeyNotFoundException) { /* no strings have been translated at all; just leave it in English */ }
        }

        /**
         * Load the language resources as <key>=<value>
         * where <key> is in English & <value> is the language resource from the lang file
         */
        private void loadLanguageFileToDictionary(string langFilePath)
        {
            // A missing or unreadable file leaves the dictionary as it was, so the menu keeps its
            // current or placeholder texts.
            try
            {
                string[] lineItem = File.ReadAllLines(langFilePath);

                // Lines are read in order, so for a repeated key the last line wins.
                foreach (string keyValPair in lineItem)
                {
                    // ignore lines commented with `#`
                    if (keyValPair.StartsWith("#", StringComparison.CurrentCulture) ||
                        keyValPair.Trim().Equals("")) continue;

                    // e.g. Save=Save......fichier
                    string[] keyValItem = keyValPair.Split(new[] { '=' }, 2);
                    // Split at the first '=' only; "A=b=c" stores "b=c" for key "A".
                    if (keyValItem.Length < 2) continue;
                    // Indexer assignment adds new keys and replaces existing ones without throwing
                    // on duplicates.
                    dictMenuLang[keyValItem[0]] = keyValItem[1];
                }
            }
            catch (FileNotFoundException)
            {
                // don't do anything if anything wrong, just set nothing
            } 
            catch (ArgumentException)
            {
                // if there is something weird with the contents then don't do anything either, just set nothing
            }
        }

        /**
         * Go through the /lang/ and create the LBS submenu from the * lang.txt file names
         */
        private void constructLangMenuItemsFromFileName()
        {
            // Only a missing folder is caught; other IO errors reach the caller.
            try
            {
                var di = new DirectoryInfo(LANG_DIR);                
                // Each "[name].txt" becomes an entry shown as "[name]"; the click handler rebuilds
                // the path from that text, so the two must stay in step.
                foreach (FileInfo file in di.GetFiles("*.txt"))
                {
                    var tsmi = new ToolStripMenuItem(
                            file.Name.Substring(0, file.Name.IndexOf(".txt")),
                            (Image)null, (EventHandler)null,
                            "mniLang"
                        )
                    ;
                    // open the language menu to the right
                    tsiLanguage.DropDownDirection = ToolStripDropDownDirection.Right;
                    // Entries are appended, never cleared, so calling this twice would list every
                    // language twice.
                    tsiLanguage.DropDown.Items.Add(tsmi);
                    // MouseUp is used instead of Click so the right button can be told apart.
                    if (tsmi != null) tsmi.MouseUp += new MouseEventHandler(langFromFile_MouseClick);
                }
            }
            catch (DirectoryNotFoundException)
            {
                // if the /lang/ dir is missing when we try to construct the language menu based on the lang.txt file names, then 
                // make the LBS TSMI disappear from the GUI
                tsiLanguage.Visible = false;
            }
        }

        /**
         * Left button click:
         *      set the user language based on the filename of the language file (as the filenames will be [language].txt where the language will be shown onto the GUI one by one)
         * Right button click:
         *      opens the source folder of the internationalisation resource file in the Jovial Notepad /lang/ dir
         */
        private void langFromFile_MouseClick(object sender, MouseEventArgs e)
        {
            // Right button click -> Open source folder & select the file
            if (e.Button == MouseButtons.Right)
            {
                // The path is rebuilt from the shown text plus ".txt", e.g. "French" becomes
                // "...\lang\French.txt".
                FileUtil.openSourceFolder(LANG_DIR + ((ToolStripMenuItem)sender).Text + ".txt");
            }
            else
            {
                // Left button click -> Do the change language!
                File.Copy(LANG_DIR + ((ToolStripMenuItem)sender).Text + ".txt", USER_LANG_FILE, true);

                // reset the menu internationalisation
                initDictMenuLang();
                internationaliseMenu();
            }
        }

        #region "Constructors"
        /**
         * For the external program to set the language menu & the GUI language
         * @param menuStrip         '<code>MenuStrip</code>' object can always be parsed from GUI
         * @param tsiLanguage       '<code>ToolStripMenuItem</code>' object can always be parsed from GUI
         */
        public LanguageMenuLoader(MenuStrip menuStrip, ToolStripMenuItem tsiLanguage)
        {
            // Both fields must be set before translating or building the language submenu, which
            // read them.
            this.menuStrip = menuStrip;
            // The language items are added after translation and are named from file names, so
            // they are never translated themselves.
            this.tsiLanguage = tsiLanguage;

            // initialise the dictionary for storing the language values
            initDictMenuLang();

            // internationalisation of the GUI if there is already a saved user langauge
            if (File.Exists(USER_LANG_FILE)) this.internationaliseMenu();

            // go through the LBS and sort out the TSMIs there
            constructLangMenuItemsFromFileName();
        }
        #endregion        

        /**
         * Run: 
         *    string valueForKey = lmm.getValue(key);
         * to get a value for the key
         */
        public string getValue(string key)
        {
            // Throws KeyNotFoundException for a key absent from both the placeholders and the
            // loaded file.
            return dictMenuLang[key];
        }
    }


}
