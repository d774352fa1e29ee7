/*
 * Base class for the UI tests. For each test it clears the settings and loader folders beside the
 * executable, empties the recents and favourites lists and creates a fresh temporary folder. Tests
 * then start FormMain with start, reach its private controls by reflection through field, item and
 * rtb, and fire menu entries with PerformClick or mouseUp. answer runs an action that opens modal
 * dialogs and closes those dialogs from a timer, and recordExplorer with waitForFile captures the
 * arguments passed to explorer. Tests run one at a time because they share the files beside the
 * executable and the PATH variable.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JovialNotepad.Tests
{
    /// <summary>
    /// Lays out the user's files beside the executable (the test runner's folder), as a test
    /// asks, and starts FormMain as Program does.
    /// </summary>
    public abstract class FormTest : IDisposable
    {
        /// <summary>
        /// Points to the test runner's folder, which FormMain also treats as the executable's
        /// folder for its settings and loader files.
        /// </summary>
        protected static readonly string exeDir = Path.GetDirectoryName(Application.ExecutablePath);
        /// <summary>
        /// A new folder name for each test instance, made unique with a GUID. Dispose deletes it
        /// again.
        /// </summary>
        protected readonly string tempDir = Path.Combine(Path.GetTempPath(), "jovial-" + Guid.NewGuid().ToString("N"));
        private FormMain form;

        protected FormTest()
        {
            // The removals below make every test start from default settings with no themes,
            // syntax files, quick texts, extensions or extra languages. lang/English.txt is kept
            // because the language tests read it.
            Directory.CreateDirectory(tempDir);
            foreach (var dir in new[] { "thm", "syn", "qtext", "extensions" })
                if (Directory.Exists(beside(dir))) Directory.Delete(beside(dir), true);
            foreach (var file in new[] { "Settings.ini", "quickcolours.txt", "quicksymbols.txt", "textlookup.txt", "lang/UserLanguage.lang", "lang/French.txt" })
                File.Delete(beside(file));
            File.WriteAllText(beside("recents.txt"), "");
            File.WriteAllText(beside("favourites.txt"), "");
        }

        protected static string beside(string path)
        {
            return Path.Combine(exeDir, path);
        }

        protected static void writeBeside(string path, params string[] lines)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(beside(path)));
            File.WriteAllLines(beside(path), lines);
        }

        protected FormMain start()
        {
            // Only one FormMain lives at a time: a second start disposes the first form, so field
            // and item always read the newest one.
            form?.Dispose();
            form = new FormMain();
            form.Show();
            // Lets the messages queued by Show run, so the form has finished loading its menus and
            // settings before the test looks at it.
            Application.DoEvents();
            return form;
        }

        protected T field<T>(string name)
        {
            // Reads a private instance field of the current form, so a test can reach controls
            // that are not public.
            return (T)typeof(FormMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        protected RichTextBox rtb => field<RichTextBox>("rtb");

        protected ToolStripMenuItem item(string name)
        {
            return field<ToolStripMenuItem>(name);
        }

        protected static ToolStripItem entry(ToolStripMenuItem menu, string text)
        {
            // Matches on the exact caption and throws when no entry has it, so a missing entry
            // fails the test at once.
            foreach (ToolStripItem sub in menu.DropDownItems)
                if (sub.Text == text) return sub;
            throw new ArgumentException("no entry " + text + " in " + menu.Text);
        }

        protected static void mouseUp(ToolStripItem item, MouseButtons button)
        {
            // Calls the item's MouseUp handlers directly: it reads the handler list that Component
            // keeps and looks up the entry under ToolStripItem's MouseUpEvent key. This is how a
            // left or right button press is passed to entries that react on mouse up rather than
            // Click.
            var events = (System.ComponentModel.EventHandlerList)typeof(System.ComponentModel.Component)
                .GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);
            var key = typeof(ToolStripItem).GetField("MouseUpEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            ((MouseEventHandler)events[key])(item, new MouseEventArgs(button, 1, 0, 0, 0));
        }

        /// <summary>
        /// Runs act; each modal dialog it opens is handed to answer, which should close it, and
        /// is closed if it stays open. Returns the text of the last message box shown, or null.
        /// </summary>
        protected static string answer(Action act, Action<Form> answer = null)
        {
            string message = null;
            Form answered = null;
            // A WinForms timer ticks on the UI thread, so it keeps firing inside the message loop
            // of the modal dialog while act is blocked.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (!f.Modal) continue;
                    // The message text is read from the private msgbox_text field, which only
                    // message-box forms have, so other dialogs leave message unchanged.
                    var text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null) message = (string)text.GetValue(f);
                    // On the first tick a dialog goes to the answer callback. If the dialog is
                    // still open on a later tick (f equals answered), it is closed instead, so a
                    // test never hangs on it.
                    if (answer != null && f != answered) answer(f);
                    else f.Close();
                    answered = f;
                    return;
                }
            };
            timer.Start();
            try { act(); }
            finally { timer.Dispose(); }
            return message;
        }

        /// <summary>
        /// Puts an explorer.exe first on PATH that writes its arguments to a file, and returns
        /// that file's path.
        /// </summary>
        protected string recordExplorer()
        {
            var log = Path.Combine(tempDir, "explorer.log");
            // The script writes all its arguments to a .tmp file and moves that file to the log
            // name, so waitForFile never sees a log that is only half written.
            writeScript(Path.Combine(tempDir, "explorer.exe"), "printf '%s' \"$*\" > " + log + ".tmp && mv " + log + ".tmp " + log);
            // The entries are joined with a colon, as on Unix, so this fake explorer is found
            // before any other program of that name.
            Environment.SetEnvironmentVariable("PATH", tempDir + ":" + Environment.GetEnvironmentVariable("PATH"));
            return log;
        }

        protected static void writeScript(string path, string command)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "#!/bin/sh\n" + command + "\n");
            // The shebang line and the executable bit let the file be started directly as a
            // program.
            System.Diagnostics.Process.Start("chmod", "+x " + path).WaitForExit();
        }

        protected static string waitForFile(string path)
        {
            // Polls up to 100 times, 100 ms apart, which gives about ten seconds. If the file
            // never appears, ReadAllText throws and the test fails.
            for (int i = 0; i < 100 && !File.Exists(path); i++) System.Threading.Thread.Sleep(100);
            return File.ReadAllText(path);
        }

        public void Dispose()
        {
            form?.Dispose();
            Directory.Delete(tempDir, true);
        }
    }
}
