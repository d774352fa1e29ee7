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
            // Under Mono, text is measured as it is drawn only when the page unit is points.
            e.Graphics.PageUnit = GraphicsUnit.Point;
            var bounds = new RectangleF(e.MarginBounds.X * 0.72f, e.MarginBounds.Y * 0.72f, e.MarginBounds.Width * 0.72f, e.MarginBounds.Height * 0.72f);
            int charsFitted, linesFilled;
            e.Graphics.MeasureString(textToPrint, rtb.Font, bounds.Size, StringFormat.GenericTypographic, out charsFitted, out linesFilled);
            e.Graphics.DrawString(textToPrint.Substring(0, charsFitted), rtb.Font, Brushes.Black, bounds, StringFormat.GenericTypographic);
            textToPrint = textToPrint.Substring(charsFitted);
            e.HasMorePages = textToPrint.Length > 0;
        }
    }
}
