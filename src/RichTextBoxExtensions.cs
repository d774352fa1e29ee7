/*
 * Adds a Print extension method to RichTextBox that wraps the control in a RichTextBoxPrintHelper
 * and calls its PrintRTF.
 */
using System.Windows.Forms;

namespace JovialNotepad
{
    public static class RichTextBoxExtensions
    {
        public static void Print(this RichTextBox control)
        {
            RichTextBoxPrintHelper helper = new RichTextBoxPrintHelper(control);
            helper.PrintRTF();
        }
    }
}
