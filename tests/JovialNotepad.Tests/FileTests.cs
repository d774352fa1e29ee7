/*
 * Drives FormMain's file handling through its menu items and checks the results in the editor, in
 * the title bar and in the recents, favourites and settings files kept beside the executable. Each
 * test starts the form through FormTest and writes its documents into the per-test temporary
 * folder with file. Dialogs are answered through answer, and chooseFile fills in the open and save
 * dialogs. Plain menu actions run as PerformClick, and entries that tell the left button from the
 * right are fired through mouseUp.
 */
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace JovialNotepad.Tests
{
    public class FileTests : FormTest
    {
        /// <summary>
        /// Writes a document into this test's temporary folder and returns its full path, so
        /// opening and saving never touch files outside that folder.
        /// </summary>
        private string file(string name, string text)
        {
            var path = Path.Combine(tempDir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Answers Mono's file dialog: types the path as the file name and presses the button.
        /// </summary>
        private static void chooseFile(Form dialog, string path, string button)
        {
            // Relies on the dialog's control order: the second combo box takes the path, and the
            // button is found by its caption, such as "Open" or "Save".
            var controls = dialog.Controls.Cast<Control>();
            controls.OfType<ComboBox>().ElementAt(1).Text = path;
            controls.OfType<Button>().First(c => c.Text == button).PerformClick();
        }

        /// <summary>
        /// Reads one of the list files kept beside the executable, one path per line, such as
        /// recents.txt or favourites.txt.
        /// </summary>
        private static string[] lines(string path)
        {
            return File.ReadAllLines(beside(path));
        }

        [Fact]
        public void NewEmptiesTheTextAndClosesTheFile()
        {
            var form = start();
            form.openFile(file("a.txt", "some text"));
            item("mniNew").PerformClick();
            Assert.Equal("", rtb.Text);
            Assert.Equal("Jovial Notepad 2.7", form.Text);
            // The box stays empty after this item is clicked, which shows that New also dropped
            // the file that had been open.
            item("mniOpenedFilePath").PerformClick();
            Assert.Equal("", rtb.Text);
        }

        [Fact]
        public void OpenLoadsRtfAsRichTextAndOtherFilesAsPlainText()
        {
            // With recents.txt deleted, the final check also shows that opening a file creates the
            // list again.
            File.Delete(beside("recents.txt"));
            var form = start();
            // The \b and \b0 control words make only "bold" bold, so the plain text reads "plain
            // bold end" and the font check below can find that word.
            var rtf = file("doc.rtf", @"{\rtf1\ansi{\fonttbl\f0 Arial;}\f0 plain \b bold\b0  end\par}");
            form.openFile(rtf);
            Assert.StartsWith("plain bold end", rtb.Text);
            rtb.Select(rtb.Text.IndexOf("bold"), 4);
            Assert.True(rtb.SelectionFont.Bold);
            Assert.Equal("Jovial Notepad 2.7 - doc.rtf", form.Text);

            // The .txt file holds RTF markup but is shown as raw text, which shows that the file's
            // extension, not its content, decides how it is loaded.
            var txt = file("notes.txt", @"{\rtf1 not rich}");
            answer(() => item("mniOpen").PerformClick(), dialog => chooseFile(dialog, txt, "Open"));
            Assert.Equal(@"{\rtf1 not rich}", rtb.Text);
            // The newest file comes first: notes.txt was opened after doc.rtf, so it heads the
            // list.
            Assert.Equal(new[] { txt, rtf }, lines("recents.txt"));
            Assert.True(item("mniRecentlyOpened").Available);
        }

        [Fact]
        public void OpeningAFileThatIsGoneGivesAMessage()
        {
            // The recents list names a file that does not exist, so a left click on its only entry
            // has to fail without closing the window.
            writeBeside("recents.txt", "/tmp/gone-for-good.txt");
            var form = start();
            rtb.Text = "kept";
            var message = answer(() => mouseUp(item("mniRecentlyOpened").DropDownItems[0], MouseButtons.Left));
            Assert.Contains("/tmp/gone-for-good.txt", message);
            Assert.Equal("kept", rtb.Text);
            Assert.False(form.IsDisposed);
        }

        [Fact]
        public void RecentlyOpenedEntryOpensItsFileAndRightClickRemovesIt()
        {
            var a = file("a.txt", "text of a");
            var b = file("b.txt", "text of b");
            writeBeside("recents.txt", a, b);
            var form = start();
            mouseUp(entry(item("mniRecentlyOpened"), b), MouseButtons.Left);
            Assert.Equal("text of b", rtb.Text);
            Assert.Equal("Jovial Notepad 2.7 - b.txt", form.Text);

            // A right click asks before removing the entry: answering No leaves both paths, and
            // answering Yes removes the entry from both the file and the menu.
            answer(() => mouseUp(entry(item("mniRecentlyOpened"), a), MouseButtons.Right), f => f.DialogResult = DialogResult.No);
            Assert.Equal(new[] { a, b }, lines("recents.txt"));
            answer(() => mouseUp(entry(item("mniRecentlyOpened"), a), MouseButtons.Right), f => f.DialogResult = DialogResult.Yes);
            Assert.Equal(new[] { b }, lines("recents.txt"));
            Assert.Equal(new[] { b }, item("mniRecentlyOpened").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
        }

        [Fact]
        public void SaveWritesTheOpenFileKeepingRtfFormatting()
        {
            var form = start();
            var rtf = file("doc.rtf", @"{\rtf1\ansi{\fonttbl\f0 Arial;}\f0 plain \b bold\b0\par}");
            form.openFile(rtf);
            rtb.Select(0, 0);
            rtb.SelectedText = "new ";
            // Opening another file and then opening the RTF file again makes the next checks read
            // what was saved to disk rather than what is still in the box.
            item("mniSave").PerformClick();
            form.openFile(file("other.txt", ""));
            form.openFile(rtf);
            Assert.StartsWith("new plain bold", rtb.Text);
            rtb.Select(rtb.Text.IndexOf("bold"), 4);
            Assert.True(rtb.SelectionFont.Bold);

            var txt = file("plain.txt", "old");
            form.openFile(txt);
            // A .txt file is saved as bare text, with no RTF markup around it.
            rtb.Text = "plain text";
            item("mniSave").PerformClick();
            Assert.Equal("plain text", File.ReadAllText(txt));
        }

        [Fact]
        public void SaveAsksForANameForANewTextAndTheFileJoinsRecentlyOpened()
        {
            var form = start();
            rtb.Text = "fresh text";
            var path = Path.Combine(tempDir, "fresh.txt");
            // No file is open, so Save has to ask for a name. The new path then becomes the title
            // and the only recents entry.
            answer(() => item("mniSave").PerformClick(), dialog => chooseFile(dialog, path, "Save"));
            Assert.Equal("fresh text", File.ReadAllText(path));
            Assert.Equal("Jovial Notepad 2.7 - fresh.txt", form.Text);
            Assert.Equal(new[] { path }, lines("recents.txt"));
        }

        [Fact]
        public void SaveKeepsTheOldVersionAsRtfcOnlyWithBackupFileChecked()
        {
            var form = start();
            var txt = file("a.txt", "version 1");
            form.openFile(txt);
            rtb.Text = "version 2";
            // The backup option is off here, so no .rtfc file may appear next to the document.
            item("mniSave").PerformClick();
            Assert.False(File.Exists(txt + ".rtfc"));

            item("mniBackupFile").PerformClick();
            rtb.Text = "version 3";
            // Trace: after the first save the disk holds "version 2". With the backup option on,
            // this save gzips that content into a.txt.rtfc and then writes "version 3".
            item("mniSave").PerformClick();
            Assert.Equal("version 3", File.ReadAllText(txt));
            using (var gzip = new GZipStream(File.OpenRead(txt + ".rtfc"), CompressionMode.Decompress))
                Assert.Equal("version 2", new StreamReader(gzip).ReadToEnd());
        }

        [Fact]
        public void FavouritesAddOpenAndRemoveOnlyTheChosenFile()
        {
            var a = file("a.txt", "text of a");
            var bak = file("a.txt.bak", "backup");
            // The favourite a.txt.bak starts with a.txt's path, so removing a.txt must not also
            // remove this backup.
            writeBeside("favourites.txt", bak);
            var form = start();
            var favourites = item("mniFavourites");
            form.openFile(a);
            // The star entry adds the open file at the top, ahead of the favourite that was
            // already there.
            entry(favourites, "☆☆☆").PerformClick();
            Assert.Equal(new[] { a, bak }, lines("favourites.txt"));

            mouseUp(entry(favourites, bak), MouseButtons.Left);
            Assert.Equal("backup", rtb.Text);
            answer(() => mouseUp(entry(favourites, a), MouseButtons.Right), f => f.DialogResult = DialogResult.Yes);
            Assert.Equal(new[] { bak }, lines("favourites.txt"));
            // The menu keeps the star entry and a separator (whose text is empty) above the file
            // entries.
            Assert.Equal(new[] { "☆☆☆", "", bak }, favourites.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
        }

        [Fact]
        public void SourceFolderShowsTheOpenFile()
        {
            var log = recordExplorer();
            var form = start();
            var a = file("a.txt", "a");
            form.openFile(a);
            item("mniSourceFolder").PerformClick();
            // The recorded arguments show that explorer is asked to select the open file.
            Assert.Equal("/select," + a, waitForFile(log));
        }

        [Fact]
        public void DisplayFileSpecShowsTheFullPathInTheTitle()
        {
            var form = start();
            var a = file("a.txt", "a");
            form.openFile(a);
            // This item toggles between the full path and the bare file name in the title, and a
            // second click restores the short form.
            item("mniDisplayFileSpec").PerformClick();
            Assert.Equal("Jovial Notepad 2.7 - " + a, form.Text);
            item("mniDisplayFileSpec").PerformClick();
            Assert.Equal("Jovial Notepad 2.7 - a.txt", form.Text);
        }

        [Fact]
        public void SettingsAreSavedOnCloseAndBroughtBackAtTheNextStart()
        {
            var form = start();
            Assert.Equal(new FontFamily(Constants.DEFAULT_FONT_FAMILY).Name, rtb.Font.FontFamily.Name);
            Assert.Equal(Constants.DEFAULT_FONT_SIZE, rtb.Font.Size);
            var a = file("a.txt", "last file");
            form.openFile(a);
            form.Location = new Point(30, 40);
            form.Size = new Size(640, 480);
            rtb.Font = new Font(FontFamily.GenericSansSerif, 15, FontStyle.Italic);
            item("mniLineNumber").PerformClick();
            item("mniBackupFile").PerformClick();
            item("mniUseOldFileDialog").PerformClick();
            // Closing the form saves the settings. The next start must bring back the window's
            // place, its font, the three checked options and the last open file.
            form.Close();

            form = start();
            Assert.Equal(new Point(30, 40), form.Location);
            Assert.Equal(new Size(640, 480), form.Size);
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            Assert.Equal("last file", rtb.Text);
            Assert.Equal(FontFamily.GenericSansSerif.Name, rtb.Font.FontFamily.Name);
            Assert.Equal(15, rtb.Font.Size);
            Assert.True(rtb.Font.Italic);
            Assert.True(item("mniLineNumber").Checked);
            Assert.True(item("mniBackupFile").Checked);
            Assert.True(item("mniUseOldFileDialog").Checked);
        }

        [Fact]
        public void MalformedSettingsFileStillOpensTheWindowWithDefaults()
        {
            // The x value is not a number, and both lines sit outside any section. The window must
            // still show, and the font must stay at its default.
            writeBeside("Settings.ini", "form.location.x=abc", "defaultFont.family=Arial");
            var form = start();
            Assert.True(form.Visible);
            Assert.Equal(new FontFamily(Constants.DEFAULT_FONT_FAMILY).Name, rtb.Font.FontFamily.Name);
        }
    }
}
