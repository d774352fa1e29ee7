using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace JovialNotepad
{
    /// <summary>
    /// Prints a RichTextBox's text in its font, page after page, to the default printer with no
    /// dialog.
    /// </summary>
    public class RichTextBoxPrintHelper
    {
        private readonly RichTextBox rtb;
        private string textToPrint;

        public RichTextBoxPrintHelper(RichTextBox rtb)
        {
            this.rtb = rtb;
        }

        public void PrintRTF()
        {
            textToPrint = rtb.Text;
            var printDocument = new PrintDocument();
            printDocument.PrintController = new StandardPrintController();
            printDocument.PrintPage += printDocument_PrintPage;
            printDocument.Print();
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            int charsFitted, linesFilled;
            e.Graphics.MeasureString(textToPrint, rtb.Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out charsFitted, out linesFilled);
            e.Graphics.DrawString(textToPrint.Substring(0, charsFitted), rtb.Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
            textToPrint = textToPrint.Substring(charsFitted);
            e.HasMorePages = textToPrint.Length > 0;
        }
    }
}
