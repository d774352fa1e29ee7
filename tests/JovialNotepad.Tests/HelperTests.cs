/*
 * Tests the helpers apart from the main window. It checks that RichTextBox printing spreads a long
 * text over several pages, that INIUtil keeps values under their sections, that MD5Util hashes and
 * verifies, and that GZipUtil round-trips both strings and files. The printing test reads the new
 * PDF with the pdfinfo and pdftotext tools through run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using JovialNotepad.util;
using Xunit;

namespace JovialNotepad.Tests
{
    public class HelperTests : FormTest
    {
        /// <summary>
        /// Reads all standard output before waiting for the process, so a program that writes more
        /// than the pipe can buffer cannot block while the test waits for it to exit.
        /// </summary>
        private static string run(string program, string arguments)
        {
            var process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output;
        }

        [Fact]
        public void PrintSendsEveryPageOfTheTextToTheDefaultPrinter()
        {
            var pdfDir = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "PDF");
            // PDFs that already exist are set aside, so only a file created by this print job
            // counts.
            var before = Directory.Exists(pdfDir) ? Directory.GetFiles(pdfDir, "*.pdf") : new string[0];
            // 150 short lines followed by one line of 60 "long" words. This is too much for one
            // page, and the last line has to wrap.
            var rtb = new RichTextBox { Text = string.Join("\n", Enumerable.Range(1, 150).Select(i => "line " + i)) + "\n" + string.Join(" ", Enumerable.Repeat("long", 60)) };
            rtb.Print();
            string pdf = null;
            // Waits up to 600 × 100 ms, or one minute, for the print job to produce a PDF. The
            // extra second afterwards lets the file finish writing.
            for (int i = 0; i < 600 && pdf == null; i++)
            {
                System.Threading.Thread.Sleep(100);
                pdf = Directory.Exists(pdfDir) ? Directory.GetFiles(pdfDir, "*.pdf").Except(before).FirstOrDefault() : null;
            }
            Assert.NotNull(pdf);
            System.Threading.Thread.Sleep(1000);
            // Substring(6) drops the "Pages:" label from pdfinfo's output and leaves the page
            // count.
            var pages = int.Parse(run("pdfinfo", "\"" + pdf + "\"").Split('\n').First(l => l.StartsWith("Pages:")).Substring(6).Trim());
            Assert.True(pages > 1);
            Assert.StartsWith("line 1\n", run("pdftotext", "-l 1 \"" + pdf + "\" -"));
            Assert.DoesNotContain("line 150", run("pdftotext", "-l 1 \"" + pdf + "\" -"));
            var last = run("pdftotext", "-f " + pages + " \"" + pdf + "\" -");
            Assert.Contains("line 150", last);
            // All 60 words are found on the last page, which shows that wrapping the long line
            // lost none of them.
            Assert.Equal(60, last.Split(' ', '\n').Count(w => w == "long"));
        }

        [Fact]
        public void IniValuesLandUnderTheirSectionAndReadBack()
        {
            var path = Path.Combine(tempDir, "test.ini");
            var ini = new INIUtil(path);
            ini.IniWriteValue("Window", "width", "640");
            ini.IniWriteValue("Font", "name", "Arial");
            ini.IniWriteValue("Window", "height", "480");
            ini.IniWriteValue("Window", "width", "800");
            // Writing width a second time replaces the value in place, and height is added under
            // [Window] ahead of the [Font] section.
            Assert.Equal(new[] { "[Window]", "width=800", "height=480", "[Font]", "name=Arial" }, File.ReadAllLines(path));
            Assert.Equal("800", ini.IniReadValue("Window", "width"));
            Assert.Equal("Arial", ini.IniReadValue("Font", "name"));
            // A key that is missing from a section, or a section that does not exist, both read
            // back as an empty string.
            Assert.Equal("", ini.IniReadValue("Font", "width"));
            Assert.Equal("", ini.IniReadValue("Missing", "name"));
        }

        [Fact]
        public void Md5HashIsLowercaseHexAndVerifiesInAnyCase()
        {
            using (var md5 = MD5.Create())
            {
                Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Util.GetMD5Hash(md5, "abc"));
                // Verification ignores case, so an uppercase hash still matches, while a different
                // input does not.
                Assert.True(MD5Util.VerifyMD5Hash(md5, "abc", "900150983CD24FB0D6963F7D28E17F72"));
                Assert.False(MD5Util.VerifyMD5Hash(md5, "abd", "900150983cd24fb0d6963f7d28e17f72"));
            }
        }

        [Fact]
        public void GZipStringsAndFilesComeBackAsTheyWere()
        {
            // The non-ASCII characters check that the text round-trips unchanged, and the run of
            // 1000 x characters compresses to fewer than 200 characters.
            var text = "Grüße, ☆☆☆ " + new string('x', 1000);
            var compressed = GZipUtil.CompressString(text);
            Assert.True(compressed.Length < 200);
            Assert.Equal(text, GZipUtil.DecompressString(compressed));

            var path = Path.Combine(tempDir, "a.txt");
            File.WriteAllText(path, text);
            // Compress writes path + ".rtfc", and Decompress of that file brings back the original
            // name. Deleting the source first proves the content comes from the archive.
            GZipUtil.Compress(path);
            File.Delete(path);
            GZipUtil.Decompress(path + ".rtfc");
            Assert.Equal(text, File.ReadAllText(path));
        }
    }
}
