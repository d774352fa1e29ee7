/*
 * Starts FormMain with two paths already in the recents list and checks the window title, the
 * order of the top-level menus and that the recents menu lists both paths in file order.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace JovialNotepad.Tests
{
    public class FormMainTests : FormTest
    {
        [Fact]
        public void StartBuildsTheWindowWithItsMenusAndLoaders()
        {
            writeBeside("recents.txt", "/tmp/one.txt", "/tmp/two.txt");
            var form = start();
            Assert.Equal("Jovial Notepad 2.7", form.Text);
            Assert.Equal(new[] { "File", "Insert", "Edit", "View", "Settings", "Help" },
                field<MenuStrip>("menuStrip").Items.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.Equal(new[] { "/tmp/one.txt", "/tmp/two.txt" },
                item("mniRecentlyOpened").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
        }
    }
}
