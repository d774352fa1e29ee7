/*
 * Loads and saves window, font and option settings as key=value lines in Settings.ini beside the
 * executable. loadSettingsFromFile fills the public properties from the lines it recognises, and
 * any property without a matching line keeps its current value. When reading or parsing fails it
 * sets loadFileError. saveSettingsToFile writes every property back in the same format that the
 * loader reads.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Text;

namespace JovialNotepad.util
{
    public class Settings
    {
        private readonly string settingsFilePath = Path.GetDirectoryName(Application.ExecutablePath) + "\\Settings.ini";

        public int formLocationX { get; set; }
        public int formLocationY { get; set; }
        public int formSizeWidth { get; set; }
        public int formSizeHeight { get; set; }
        public string formWindowState { get; set; }

        public string fileLastOpen { get; set; }

        public string defaultFontFamily { get; set; }
        public float defaultFontSize { get; set; }
        public string defaultFontStyle { get; set; }
        /// <summary>
        /// This parsed style is the value that gets saved. defaultFontStyle only holds the text
        /// that was read.
        /// </summary>
        public FontStyle defaultFontStyleObject { get; set; }

        public bool lineNumberPanel { get; set; }
        public bool backupFile { get; set; }
        public bool useOldFileDialog { get; set; }
        
        /// <summary>
        /// The constructor sets this to false and a failed load sets it to true. Nothing in this
        /// class clears it again.
        /// </summary>
        public bool loadFileError { get; set; }

        public Settings()
        {
            this.loadFileError = false;
        }

        public void loadSettingsFromFile()
        {
            string[] lineItem = null;
            try
            {
                lineItem = File.ReadAllLines(settingsFilePath);

                // parse
                foreach (String keyValPair in lineItem)
                {
                    // Keys are matched by prefix, and the value is whatever follows the key plus
                    // one character. For example, "form.location.x=120" gives Substring(16), which
                    // is "120". A key with nothing after it makes Substring throw
                    // ArgumentOutOfRangeException, which the ArgumentException handler catches.
                    // Parsing stops at the first failing line, and values already read are kept.
                    if (keyValPair.StartsWith("form.location.x", StringComparison.CurrentCulture))
                        formLocationX = Convert.ToInt32(keyValPair.Substring("form.location.x".Length + 1));
                    else if (keyValPair.StartsWith("form.location.y", StringComparison.CurrentCulture))
                        formLocationY = Convert.ToInt32(keyValPair.Substring("form.location.y".Length + 1));
                    else if (keyValPair.StartsWith("form.size.width", StringComparison.CurrentCulture))
                        formSizeWidth = Convert.ToInt32(keyValPair.Substring("form.size.width".Length + 1));
                    else if (keyValPair.StartsWith("form.size.height", StringComparison.CurrentCulture))
                        formSizeHeight = Convert.ToInt32(keyValPair.Substring("form.size.height".Length + 1));
                    else if (keyValPair.StartsWith("form.windowState", StringComparison.CurrentCulture))
                        formWindowState = keyValPair.Substring("form.windowState".Length + 1);

                    else if (keyValPair.StartsWith("file.lastOpen", StringComparison.CurrentCulture))
                        fileLastOpen = keyValPair.Substring("file.lastOpen".Length + 1);

                    else if (keyValPair.StartsWith("defaultFont.family", StringComparison.CurrentCulture))
                        defaultFontFamily = keyValPair.Substring("defaultFont.family".Length + 1);
                    else if (keyValPair.StartsWith("defaultFont.size", StringComparison.CurrentCulture))
                        defaultFontSize = Convert.ToSingle(keyValPair.Substring("defaultFont.size".Length + 1));
                    else if (keyValPair.StartsWith("defaultFont.style", StringComparison.CurrentCulture))
                    {
                        defaultFontStyle = keyValPair.Substring("defaultFont.style".Length + 1);
                        // Text that is not a known style name becomes Regular.
                        defaultFontStyleObject = convertStringToFontStyleObject(defaultFontStyle);
                    }

                    else if (keyValPair.StartsWith("lineNumber.panel", StringComparison.CurrentCulture))
                        lineNumberPanel = keyValPair.Substring("lineNumber.panel".Length + 1) == "true";
                    else if (keyValPair.StartsWith("backupFile", StringComparison.CurrentCulture))
                        backupFile = keyValPair.Substring("backupFile".Length + 1) == "true";
                    else if (keyValPair.StartsWith("useOldFileDialog", StringComparison.CurrentCulture))
                        useOldFileDialog = keyValPair.Substring("useOldFileDialog".Length + 1) == "true";
                }
            }
            catch (FileNotFoundException)
            {
                loadFileError = true;
            }
            catch (ArgumentException)
            {
                loadFileError = true;
            }
            catch (FormatException)
            {
                loadFileError = true;
            }
        }
        /// <summary>
        /// Only single style names are recognised. A combined style such as Bold plus Italic is
        /// saved by its enum text "Bold, Italic", which matches none of these and reloads as
        /// Regular.
        /// </summary>
        private FontStyle convertStringToFontStyleObject(String fontString)
        {
            FontStyle result = FontStyle.Regular;
            if (fontString.Equals("Regular"))
            {
                result = FontStyle.Regular;
            }
            else if (fontString.Equals("Bold"))
            {
                result = FontStyle.Bold;
            }
            else if (fontString.Equals("Italic"))
            {
                result = FontStyle.Italic;
            }
            else if (fontString.Equals("Underline"))
            {
                result = FontStyle.Underline;
            }
            else if (fontString.Equals("Strikeout"))
            {
                result = FontStyle.Strikeout;
            }
            return result;
        }

        public void saveSettingsToFile()
        {
            var arr = new StringBuilder();
            // The keys and the "=" written here must stay identical to the prefixes the loader
            // tests for.
            arr.Append("form.location.x=").Append(formLocationX).Append(Environment.NewLine);
            arr.Append("form.location.y=").Append(formLocationY).Append(Environment.NewLine);
            arr.Append("form.size.width=").Append(formSizeWidth).Append(Environment.NewLine);
            arr.Append("form.size.height=").Append(formSizeHeight).Append(Environment.NewLine);
            arr.Append("form.windowState=").Append(formWindowState).Append(Environment.NewLine);
            arr.Append("file.lastOpen=").Append(fileLastOpen).Append(Environment.NewLine);

            arr.Append("defaultFont.family=").Append(defaultFontFamily).Append(Environment.NewLine);
            // Both this write and Convert.ToSingle use the current culture's number format. For
            // example, 10.5 may be written as "10,5" under some cultures.
            arr.Append("defaultFont.size=").Append(defaultFontSize).Append(Environment.NewLine);
            // The style text comes from the FontStyle value, not from defaultFontStyle.
            arr.Append("defaultFont.style=").Append(defaultFontStyleObject.ToString()).Append(Environment.NewLine);

            arr.Append("lineNumber.panel=").Append(lineNumberPanel.ToString().ToLower()).Append(Environment.NewLine);
            arr.Append("backupFile=").Append(backupFile.ToString().ToLower()).Append(Environment.NewLine);
            arr.Append("useOldFileDialog=").Append(useOldFileDialog.ToString().ToLower()).Append(Environment.NewLine);

            var file = new StreamWriter(settingsFilePath);
            // StreamWriter replaces the file, and WriteLine adds a trailing blank line, which the
            // loader skips because no key matches it.
            file.WriteLine(arr);
            file.Close();
        }
    }
}
