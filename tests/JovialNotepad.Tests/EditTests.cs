/*
 * Test FormMain's editing features by clicking its menu items and reading the text box, private
 * fields and message boxes, using the start, item, field, answer, rtb and tempDir helpers of
 * FormTest. As these tests use it, answer runs an action that opens a modal window and either
 * returns the shown text or hands the window to a callback. Find and replace go through the
 * non-modal find dialog, whose private controls are reached by reflection.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace JovialNotepad.Tests
{
    public class EditTests : FormTest
    {
        /// <summary>
        /// Reads a private instance field by name; a name that does not match gives null from
        /// GetField, and the GetValue call then throws.
        /// </summary>
        private static T dialogField<T>(Form dialog, string name)
        {
            return (T)dialog.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
        }

        private static Control control(Form dialog, string text)
        {
            // Gives the first control whose Text matches exactly; First throws when there is none.
            return dialog.Controls.Cast<Control>().First(c => c.Text == text);
        }

        [Fact]
        public void FindNextSelectsEachMatchThenSaysSoAndStartsAgain()
        {
            var form = start();
            rtb.Text = "Cat cat CAT cat";
            item("mniFind").PerformClick();
            var dialog = Application.OpenForms.OfType<FormFindDialog>().Single();
            // The dialog is shown with Show rather than ShowDialog, so the test can keep driving
            // it.
            Assert.False(dialog.Modal);
            dialogField<TextBox>(dialog, "txbFindText").Text = "cat";
            dialogField<CheckBox>(dialog, "chbMatchCase").Checked = true;
            var findNext = dialogField<Button>(dialog, "butFindNext");
            findNext.PerformClick();
            // With match case, "Cat" at 0 and "CAT" at 8 are skipped: matches are at 4 and 12, and
            // the third click starts at 15, the end, so the message shows and the search goes back
            // to 4.
            Assert.Equal(4, rtb.SelectionStart);
            findNext.PerformClick();
            Assert.Equal(12, rtb.SelectionStart);
            Assert.Contains("cat", answer(findNext.PerformClick));
            findNext.PerformClick();
            Assert.Equal(4, rtb.SelectionStart);

            dialogField<TextBox>(dialog, "txbReplaceText").Text = "dog";
            // Replace swaps only the selected "cat" at 4.
            dialogField<Button>(dialog, "butReplace").PerformClick();
            Assert.Equal("Cat dog CAT cat", rtb.Text);
            dialog.Close();
        }

        [Fact]
        public void FindWithoutMatchCaseFindsAnyCase()
        {
            var form = start();
            rtb.Text = "one TWO";
            // RichTextBoxFinds.None ignores case, so "TWO" at 4 matches and the next start is 4 +
            // 3 = 7.
            Assert.Equal(7, form.findTextInRichTextBox("two", 0, RichTextBoxFinds.None));
            Assert.Equal(4, rtb.SelectionStart);
            Assert.Equal(3, rtb.SelectionLength);
        }

        [Fact]
        public void ReplaceAllReplacesEveryCaseSensitiveMatch()
        {
            var form = start();
            rtb.Text = "aXa Ax aa";
            // "Ax" keeps its capital A because replace all always matches case.
            Assert.Equal(4, form.replaceAllTextInRichTextBox("a", "ab"));
            Assert.Equal("abXab Ax abab", rtb.Text);
        }

        [Fact]
        public void TextSelectionChangesTheCaseOfTheSelection()
        {
            start();
            rtb.Text = "hello wORLD again";
            // Selects "hello wORLD"; each conversion reselects the same 11 characters, so the next
            // item acts on them.
            rtb.Select(0, 11);
            item("mniTextSelectionUpperCase").PerformClick();
            Assert.Equal("HELLO WORLD again", rtb.Text);
            item("mniTextSelectionLowerCase").PerformClick();
            Assert.Equal("hello world again", rtb.Text);
            item("mniTextSelectionTitleCase").PerformClick();
            Assert.Equal("Hello World again", rtb.Text);
        }

        [Fact]
        public void EncryptThenDecryptWithThePassPhraseGivesTheTextBack()
        {
            start();
            field<ToolStripTextBox>("tstbPassPhrase").Text = "secret";
            rtb.Text = "keep this private";
            item("mniEncrypt").PerformClick();
            Assert.DoesNotContain("private", rtb.Text);
            item("mniDecrypt").PerformClick();
            Assert.Equal("keep this private", rtb.Text);

            // Selects only "this", so only those 4 characters are encrypted.
            rtb.Select(5, 4);
            item("mniEncrypt").PerformClick();
            Assert.StartsWith("keep ", rtb.Text);
            Assert.EndsWith(" private", rtb.Text);
            Assert.NotEqual("keep this private", rtb.Text);
        }

        [Fact]
        public void EmptyPassPhraseIsAskedForAndCancelLeavesTheText()
        {
            start();
            rtb.Text = "plain";
            // Cancel on the pass-phrase prompt must leave the text untouched.
            answer(() => item("mniEncrypt").PerformClick(), dialog => ((Button)control(dialog, "Cancel")).PerformClick());
            Assert.Equal("plain", rtb.Text);
            answer(() => item("mniEncrypt").PerformClick(), dialog =>
            {
                dialog.Controls.OfType<TextBox>().Single().Text = "typed";
                ((Button)control(dialog, "OK")).PerformClick();
            });
            // The typed phrase is stored in the box, so the decrypt below runs without asking
            // again.
            Assert.Equal("typed", field<ToolStripTextBox>("tstbPassPhrase").Text);
            item("mniDecrypt").PerformClick();
            Assert.Equal("plain", rtb.Text);
        }

        [Fact]
        public void DecryptOfTextThatIsNotCipherTextGivesAMessage()
        {
            start();
            field<ToolStripTextBox>("tstbPassPhrase").Text = "secret";
            rtb.Text = "not cipher text!";
            // The failing decrypt must show a message and leave the text as it was.
            Assert.NotNull(answer(() => item("mniDecrypt").PerformClick()));
            Assert.Equal("not cipher text!", rtb.Text);
        }

        [Fact]
        public void InsertPutsTheDateInTheChosenFormatAndTheFilePathAtTheCaret()
        {
            var form = start();
            var path = System.IO.Path.Combine(tempDir, "a.txt");
            System.IO.File.WriteAllText(path, "[]");
            form.openFile(path);
            // The caret sits between the brackets of the "[]" file, so the inserted text lands
            // inside them.
            rtb.Select(1, 0);
            field<ToolStripComboBox>("tscbDateTimeFormat").SelectedIndex = 1;
            item("mniDateTime").PerformClick();
            // Format item 1 is expected to give the short date pattern "d".
            Assert.Equal("[" + DateTime.Now.ToString("d") + "]", rtb.Text);
            rtb.Select(1, 0);
            item("mniOpenedFilePath").PerformClick();
            Assert.StartsWith("[" + path, rtb.Text);
        }

        [Fact]
        public void FontDialogChoiceBecomesTheTextFont()
        {
            start();
            answer(() => item("mniFont").PerformClick(), dialog =>
            {
                var sizes = dialog.Controls.OfType<ListBox>().First();
                // Chooses size 20 from the first list box of the dialog, then confirms with OK.
                sizes.SelectedItem = sizes.Items.Cast<object>().First(i => i.ToString() == "20");
                ((Button)control(dialog, "OK")).PerformClick();
            });
            Assert.Equal(20, rtb.Font.Size);
        }

        [Fact]
        public void WordWrapAndUrlDetectionFollowTheirItems()
        {
            start();
            // Both items start checked, so one click each turns the feature off.
            item("mniWordWrap").PerformClick();
            item("mniUrlDetection").PerformClick();
            Assert.False(rtb.WordWrap);
            Assert.False(rtb.DetectUrls);
            item("mniWordWrap").PerformClick();
            Assert.True(rtb.WordWrap);
        }

        [Fact]
        public void LineNumberShowsAPanelNumberingTheLines()
        {
            start();
            var panel = field<Panel>("pnlLineNumber");
            rtb.Text = "one\ntwo\nthree";
            item("mniLineNumber").PerformClick();
            Assert.True(panel.Visible);
            var bitmap = new Bitmap(panel.Width, panel.Height);
            panel.DrawToBitmap(bitmap, new Rectangle(Point.Empty, panel.Size));
            // Looks in the top 40 rows for a pixel with brightness below 0.6; the gray digits, at
            // about 0.5, give one.
            Assert.Contains(Enumerable.Range(0, 40).SelectMany(y => Enumerable.Range(0, panel.Width).Select(x => bitmap.GetPixel(x, y))),
                pixel => pixel.GetBrightness() < 0.6);
            item("mniLineNumber").PerformClick();
            Assert.False(panel.Visible);
        }

        [Fact]
        public void HelpShowsTheShortcutKeysAndTheAboutText()
        {
            start();
            var keys = answer(() => item("mniTextEditShortcutKeys").PerformClick());
            Assert.Contains("Ctrl+C", keys);
            Assert.Contains("Ctrl+F", keys);
            var about = answer(() => item("mniAbout").PerformClick());
            Assert.Contains(Constants.APP_TITLE_ABOUT_BOX, about);
            Assert.Contains(Constants.APP_VERSION_ABOUT_BOX, about);
            Assert.Contains(Constants.APP_DATE, about);
        }
    }
}
