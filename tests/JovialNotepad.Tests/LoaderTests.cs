/*
 * Checks the menus that FormMain builds from files beside the executable: quick texts, extensions,
 * quick colours, themes, syntax definitions, languages, symbols and text lookups. It also checks
 * the date-format combo box. Each test writes its input files with writeBeside and then calls
 * start, because the menus are built when the form starts. Scripts written with writeScript record
 * the arguments of the programs the form starts, and answer captures the error messages.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace JovialNotepad.Tests
{
    public class LoaderTests : FormTest
    {
        /// <summary>
        /// Writes an executable script that saves its arguments to a file; returns that file.
        /// </summary>
        private string script(string path)
        {
            // The output file sits in the temporary folder, so Dispose removes it along with
            // everything else.
            var output = Path.Combine(tempDir, "args.txt");
            // printf writes each argument followed by "|", so the test can see where each argument
            // begins and ends. One argument "a b" gives "a b|", and two arguments give "a|b|".
            writeScript(beside(path), "printf '%s|' \"$@\" > " + output);
            return output;
        }

        [Fact]
        public void QuickTextEntryInsertsItsTextAtTheCaret()
        {
            // The "#" line is a comment and "--" is a separator. "Hi,Hello there" gives the
            // caption Hi with the text to insert, so the file's submenu holds three items.
            writeBeside("qtext/greetings.txt", "# greetings", "Hi,Hello there", "--", "Bye");
            start();
            var menu = item("mniQuickText");
            Assert.True(menu.Available);
            var file = (ToolStripMenuItem)entry(menu, "greetings.txt");
            Assert.Equal(3, file.DropDownItems.Count);
            rtb.Text = "AB";
            rtb.Select(1, 0);
            entry(file, "Hi").PerformClick();
            // Trace: the caret sits at 1 in "AB", so the text is inserted between A and B.
            Assert.Equal("AHello thereB", rtb.Text);
        }

        [Fact]
        public void ExtensionRunsWithTheSelectionOrElseTheCurrentLineAsOneArgument()
        {
            var output = script("extensions/shout.sh");
            start();
            Assert.True(item("mniExtensions").Available);
            rtb.Text = "first line\nsay \"hi\" there";
            // The 8 characters say "hi" become the single argument, with the quotes kept.
            rtb.Select(rtb.Text.IndexOf("say"), 8);
            entry(item("mniExtensions"), "shout.sh").PerformClick();
            Assert.Equal("say \"hi\"|", waitForFile(output));
            File.Delete(output);
            // With no selection, the caret at 2 falls in the first line, so that whole line is
            // passed.
            rtb.Select(2, 0);
            entry(item("mniExtensions"), "shout.sh").PerformClick();
            Assert.Equal("first line|", waitForFile(output));
            File.Delete(beside("extensions/shout.sh"));
            // Once the script is deleted, clicking its entry shows a message that names the
            // script.
            Assert.Contains("shout.sh", answer(() => entry(item("mniExtensions"), "shout.sh").PerformClick()));
        }

        [Fact]
        public void ColourEntrySetsTheSelectionColours()
        {
            // The ";" line is a comment. In "-,LightGreen" the dash leaves the text colour as it
            // is, and an entry may carry an optional third field as its caption.
            writeBeside("quickcolours.txt", "; fore,back[,caption]", "Red,Yellow,Warning", "-,LightGreen", "-,Yellow,Highlight");
            start();
            rtb.Text = "one two";
            rtb.Select(0, 3);
            entry(item("mniColour"), "Warning").PerformClick();
            Assert.Equal(Color.Red.ToArgb(), rtb.SelectionColor.ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), rtb.SelectionBackColor.ToArgb());
            rtb.Select(4, 3);
            item("mniColour").DropDownItems[1].PerformClick();
            Assert.Equal(Color.LightGreen.ToArgb(), rtb.SelectionBackColor.ToArgb());
            // The text colour of "two" stays unchanged under the "-" entry, while its background
            // becomes LightGreen.
            Assert.NotEqual(Color.Red.ToArgb(), rtb.SelectionColor.ToArgb());
            Assert.Equal("Highlight", item("mniColour").DropDownItems[2].Text);
        }

        [Fact]
        public void ThemeRestylesTheBarsAndIsReappliedAtTheNextStart()
        {
            // Each line gives a colour, a font name, a size and a style for the menus, the context
            // menu or the status bar.
            writeBeside("thm/Night.thm", "menu=Blue,Arial,10,Bold", "contextmenu=Green,Arial,9,Italic", "statusbar=Red,Arial,8,Regular");
            start();
            mouseUp(entry(item("mniThemes"), "Night.thm"), MouseButtons.Left);
            Assert.Equal(Color.Blue.ToArgb(), item("mniFile").ForeColor.ToArgb());
            Assert.True(item("mniFile").Font.Bold);
            Assert.Equal(Color.Green.ToArgb(), field<ContextMenuStrip>("contextMenuStrip").ForeColor.ToArgb());
            Assert.Equal(Color.Red.ToArgb(), field<StatusStrip>("statusStrip").ForeColor.ToArgb());
            // Applying a theme also saves it as SavedTheme.theme, which the next start applies
            // again.
            Assert.True(File.Exists(beside("thm/SavedTheme.theme")));
            start();
            Assert.Equal(Color.Blue.ToArgb(), item("mniFile").ForeColor.ToArgb());
        }

        [Fact]
        public void SyntaxEntryColoursTheTextAndDisableTurnsItOff()
        {
            // The keyword line lists the words, a colour and two flags. Bad.syntax has an
            // unbalanced "(" in its pattern.
            writeBeside("syn/C.syntax", "keyword1=int return;Blue;true;false", "number=\\d+;Red;false;false");
            writeBeside("syn/Bad.syntax", "number=\\d+(;Red;false;false");
            start();
            var status = field<ToolStripStatusLabel>("stbSyntax");
            Assert.Equal("Syntax: OFF", status.Text);
            rtb.Text = "INT x = 42;";
            mouseUp(entry(item("mniSyntaxHighlight"), "C.syntax"), MouseButtons.Left);
            Assert.Equal("Syntax: C.syntax", status.Text);
            // Uppercase INT is still taken as the keyword and shown in blue bold, "42" at 8–9 is
            // red, and x at 4 keeps its colour.
            rtb.Select(0, 3);
            Assert.Equal(Color.Blue.ToArgb(), rtb.SelectionColor.ToArgb());
            Assert.True(rtb.SelectionFont.Bold);
            rtb.Select(8, 2);
            Assert.Equal(Color.Red.ToArgb(), rtb.SelectionColor.ToArgb());
            rtb.Select(4, 1);
            Assert.NotEqual(Color.Blue.ToArgb(), rtb.SelectionColor.ToArgb());
            rtb.Select(rtb.TextLength, 0);
            rtb.SelectedText = " 7;";
            // The text is now "INT x = 42; 7;", so position 12 holds the 7 that was just typed.
            // New text is coloured as it is entered.
            rtb.Select(rtb.TextLength - 2, 1);
            Assert.Equal(Color.Red.ToArgb(), rtb.SelectionColor.ToArgb());

            entry(item("mniSyntaxHighlight"), "Disable Highlight").PerformClick();
            Assert.Equal("Syntax: OFF", status.Text);
            rtb.Text = "return 9;";
            rtb.Select(0, 6);
            Assert.NotEqual(Color.Blue.ToArgb(), rtb.SelectionColor.ToArgb());

            mouseUp(entry(item("mniSyntaxHighlight"), "C.syntax"), MouseButtons.Left);
            // The broken pattern shows a message, and highlighting turns off even though C.syntax
            // was active just before.
            Assert.NotNull(answer(() => mouseUp(entry(item("mniSyntaxHighlight"), "Bad.syntax"), MouseButtons.Left)));
            Assert.Equal("Syntax: OFF", status.Text);
        }

        [Fact]
        public void LanguageEntrySwitchesTheMenusAndIsKeptForTheNextStart()
        {
            // The French file is English.txt with only the File and Save captions changed, so
            // every other text, such as the pass phrase tooltip, stays in English.
            writeBeside("lang/French.txt", File.ReadAllLines(beside("lang/English.txt"))
                .Select(l => l.Replace("File=File", "File=Fichier").Replace("Save=Save", "Save=Enregistrer")).ToArray());
            start();
            mouseUp(entry(item("mniLanguage"), "French"), MouseButtons.Left);
            Assert.Equal("Fichier", item("mniFile").Text);
            Assert.Equal("Enregistrer", item("mniSave").Text);
            Assert.Equal("Pass phrase", field<ToolStripTextBox>("tstbPassPhrase").ToolTipText);
            // The chosen language is kept, so the second start shows the French captions again.
            // Choosing English then restores them.
            start();
            Assert.Equal("Fichier", item("mniFile").Text);
            mouseUp(entry(item("mniLanguage"), "English"), MouseButtons.Left);
            Assert.Equal("File", item("mniFile").Text);
            Assert.Equal("Save", item("mniSave").Text);
        }

        [Fact]
        public void DateTimeComboListsTodayInEachFormat()
        {
            start();
            var combo = field<ToolStripComboBox>("tscbDateTimeFormat");
            Assert.Equal(13, combo.Items.Count);
            // Items 1 and 3 show today's date in the short and long formats.
            Assert.Equal(DateTime.Today.ToString("d"), combo.Items[1].ToString());
            Assert.Equal(DateTime.Today.ToString("D"), combo.Items[3].ToString());
        }

        [Fact]
        public void SymbolEntryInsertsItsText()
        {
            writeBeside("quicksymbols.txt", "# symbols", "Copyright,©", "--", "Degree,°");
            start();
            var symbols = item("cmiSymbols");
            // The "#" comment line is skipped, and "--" becomes a separator whose text is empty.
            Assert.Equal(new[] { "Copyright", "", "Degree" }, symbols.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
            rtb.Text = "20C";
            rtb.Select(2, 0);
            entry(symbols, "Degree").PerformClick();
            Assert.Equal("20°C", rtb.Text);
        }

        [Fact]
        public void TextLookupStartsTheProgramWithTheSelection()
        {
            var output = script("lookup.sh");
            // In the arguments "@" stands for the selection, and the space splits "--word @" into
            // two arguments. Missing points to a program that does not exist.
            writeBeside("textlookup.txt", "; caption,program[,arguments]", "Look up," + beside("lookup.sh") + ",--word @", "Missing,/no/such/program,@");
            start();
            Assert.True(item("cmiTextLookup").Available);
            rtb.Text = "find this";
            rtb.Select(5, 4);
            entry(item("cmiTextLookup"), "Look up").PerformClick();
            Assert.Equal("--word|this|", waitForFile(output));
            // Starting a program that cannot be found shows a message that names its path.
            Assert.Contains("/no/such/program", answer(() => entry(item("cmiTextLookup"), "Missing").PerformClick()));
        }

        [Fact]
        public void RightClickOnAnEntryShowsItsFileInTheFolder()
        {
            writeBeside("qtext/notes.txt", "a");
            writeBeside("thm/Night.thm", "menu=Blue,Arial,10,Bold");
            writeBeside("syn/C.syntax", "number=\\d+;Red;false;false");
            writeBeside("textlookup.txt", "Echo,echo,@");
            var log = recordExplorer();
            start();
            // Each case pairs an entry with the file beside the executable that it was loaded
            // from.
            var cases = new[] {
                Tuple.Create(entry(item("mniQuickText"), "notes.txt"), "qtext/notes.txt"),
                Tuple.Create(entry(item("mniThemes"), "Night.thm"), "thm/Night.thm"),
                Tuple.Create(entry(item("mniSyntaxHighlight"), "C.syntax"), "syn/C.syntax"),
                Tuple.Create(entry(item("mniLanguage"), "English"), "lang/English.txt") };
            foreach (var c in cases)
            {
                File.Delete(log);
                mouseUp(c.Item1, MouseButtons.Right);
                // The path may be built with backslashes or doubled separators, so both are folded
                // into single slashes before the comparison.
                Assert.Equal("/select," + beside(c.Item2), waitForFile(log).Replace('\\', '/').Replace("//", "/"));
            }
            File.Delete(log);
            // A plain click on the text lookup menu itself shows textlookup.txt in its folder.
            item("cmiTextLookup").PerformClick();
            Assert.Equal("/select," + beside("textlookup.txt"), waitForFile(log).Replace('\\', '/'));
        }
    }
}
