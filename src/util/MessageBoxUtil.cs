/*
 * Builds a small modal dialog in code with a prompt label, an optional text box, OK and Cancel
 * buttons and an optional third button, then shows it and returns how it was closed. The text box
 * appears only when value is not null, and the third button only when button3 is not null. The
 * text box content is passed back to the caller through value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace JovialNotepad.util
{
    /**
     * This class is for showing a messagebox for prompting the user to input password
     */
    public class MessageBoxUtil
    {
        #region Constructor

        /*
         * This class doesn't require any instantiation 
         */
        public MessageBoxUtil()
        {
        }

        #endregion

        #region Code

        /**
         * Shows the message box for entering the password... 
         * (fields = Title, Caption, Input-box="" button1="OK", button2="Cancel"
         */
        public static DialogResult Show(string title, string promptText, ref string value, string button1 = "OK", string button2 = "Cancel", string button3 = null)
        {
            var form = new Form();
            var label = new Label();
            TextBox textBox = new TextBox();
            var buttonOk = new Button();
            var buttonCancel = new Button();
            var button3_ = new Button();
            // With two buttons, OK sits at x 228 and Cancel at 309, ending at 384 inside the
            // 396-wide client area. A third button shifts them left by 81, so the buttons sit at
            // 147, 228 and 309.
            int btnPos = 228;

            if (button3 != null) 
            { 
                btnPos = 147;
            }
            else
            {
                button3_.Visible = false;
                button3_.Enabled = false;
            }

            form.Text = title;
            label.Text = promptText;

            if (value != null)
            {
                textBox.Text = value;
            }

            buttonOk.Text = button1;
            buttonCancel.Text = button2;
            button3_.Text = button3 ?? string.Empty;

            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;
            // The third button closes the dialog with Yes, so callers can tell it apart from OK
            // and Cancel.
            button3_.DialogResult = DialogResult.Yes;

            label.SetBounds(9, 20, 372, 13);
            label.Font = new Font("Microsoft Tai Le", 10f, FontStyle.Regular);
            textBox.SetBounds(12, 36, 372, 20);

            // x-pos          y-pos   x-length   bar-height
            buttonOk.SetBounds(btnPos, 72, 75, 23);
            buttonCancel.SetBounds(btnPos + 81, 72, 75, 23);
            button3_.SetBounds(btnPos + 162, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor |= AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button3_.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new Size(396, 107);
            // The text box and the third button are created every time but are added to the form
            // only when they were asked for.
            form.Controls.AddRange(new Control[] { label, buttonOk, buttonCancel });

            // if button3 is specified, show it
            if (button3 != null) form.Controls.Add(button3_);
            if (value != null) form.Controls.Add(textBox);

            // The width becomes the label's right edge plus 10, but never less than 300.
            form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            // Enter acts as OK and Esc as Cancel.
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;
            
            DialogResult dialogResult = form.ShowDialog();

            // value is overwritten on every close, Cancel included. When value was null the text
            // box was never shown, so value comes back as its empty text.
            value = textBox.Text;
            form.Dispose();
            // This releases the font created for the label above.
            label.Font.Dispose();


            return dialogResult;
        }

        #endregion
    }
}
