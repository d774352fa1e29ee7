/*
 * A find-and-replace dialog that sends each button action to the FormMain passed to its
 * constructor. Find Next passes the search text, the match-case choice and the index returned by
 * the previous search, then stores the newly returned index for the next click. Replace and
 * Replace All hand the dialog's text to FormMain's replace methods.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace JovialNotepad
{
	public class FormFindDialog : Form
	{
		private FormMain frmMain;
		/// <summary>
		/// Starts at 0 and is fed back into each search so that repeated Find Next clicks continue
		/// from the previous result.
		/// </summary>
		private int lastSearchedIndex;
		
		private System.ComponentModel.IContainer components;
		private Label lblFindWhat;
		private TextBox txbFindText;
		private Button butFindNext;
		private Button butCancel;
		private CheckBox chbMatchCase;
		private Button butReplace;
		private Label lblReplaceWith;
		private TextBox txbReplaceText;
		private Button butReplaceAll;
		private Label label1;
		
		public FormFindDialog()
		{
			InitializeComponent();
			CenterToParent();
		}
		
		public FormFindDialog(FormMain frmMain)
		{
			this.frmMain = frmMain;
			InitializeComponent();
			CenterToParent();
		}
		
		void butFindNext_Click(object sender, EventArgs e)
		{
			RichTextBoxFinds finds = RichTextBoxFinds.None;
			finds = chbMatchCase.Checked == true ? RichTextBoxFinds.MatchCase : RichTextBoxFinds.None;
			lastSearchedIndex = frmMain.findTextInRichTextBox(txbFindText.Text, lastSearchedIndex, finds);
			Focus();	//set focus to itself
		}

		void butReplace_Click(object sender, EventArgs e)
		{
			// Only the replacement text is sent; the find text is not passed here.
			frmMain.replaceTextInRichTextBox(txbReplaceText.Text);
			Focus();	//set focus to itself
		}
		
		void butCancel_Click(object sender, EventArgs e)
		{
			Close();
		}
		
		void ButReplaceAllClick(object sender, EventArgs e)
		{
			// Shows the count that FormMain returns for the replacements.
			MessageBox.Show("Number of items replaced: " + frmMain.replaceAllTextInRichTextBox( txbFindText.Text, txbReplaceText.Text));
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.lblFindWhat = new Label();
			this.txbFindText = new TextBox();
			this.butFindNext = new Button();
			this.butCancel = new Button();
			this.chbMatchCase = new CheckBox();
			this.butReplace = new Button();
			this.lblReplaceWith = new Label();
			this.txbReplaceText = new TextBox();
			this.butReplaceAll = new Button();
			this.label1 = new Label();
			this.SuspendLayout();
			// 
			// lblFindWhat
			// 
			this.lblFindWhat.AutoSize = true;
			this.lblFindWhat.Location = new Point(9, 12);
			this.lblFindWhat.Name = "lblFindWhat";
			this.lblFindWhat.Size = new Size(59, 13);
			this.lblFindWhat.TabIndex = 0;
			this.lblFindWhat.Text = "Find What:";
			// 
			// txbFindText
			// 
			this.txbFindText.Location = new Point(90, 9);
			this.txbFindText.Name = "txbFindText";
			this.txbFindText.Size = new Size(254, 20);
			this.txbFindText.TabIndex = 1;
			// 
			// butFindNext
			// 
			this.butFindNext.Location = new Point(350, 7);
			this.butFindNext.Name = "butFindNext";
			this.butFindNext.Size = new Size(75, 23);
			this.butFindNext.TabIndex = 4;
			this.butFindNext.Text = "Find Next";
			this.butFindNext.UseVisualStyleBackColor = true;
			this.butFindNext.Click += new EventHandler(this.butFindNext_Click);
			// 
			// butCancel
			// 
			this.butCancel.Location = new Point(350, 75);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new Size(75, 23);
			this.butCancel.TabIndex = 7;
			this.butCancel.Text = "Cancel";
			this.butCancel.UseVisualStyleBackColor = true;
			this.butCancel.Click += new EventHandler(this.butCancel_Click);
			// 
			// chbMatchCase
			// 
			this.chbMatchCase.AutoSize = true;
			this.chbMatchCase.Location = new Point(90, 70);
			this.chbMatchCase.Name = "chbMatchCase";
			this.chbMatchCase.Size = new Size(199, 17);
			this.chbMatchCase.TabIndex = 3;
			this.chbMatchCase.Text = "Match case (applicable for Find only)";
			this.chbMatchCase.UseVisualStyleBackColor = true;
			// 
			// butReplace
			// 
			this.butReplace.Location = new Point(351, 36);
			this.butReplace.Name = "butReplace";
			this.butReplace.Size = new Size(74, 25);
			this.butReplace.TabIndex = 5;
			this.butReplace.Text = "Replace";
			this.butReplace.UseVisualStyleBackColor = true;
			this.butReplace.Click += new EventHandler(this.butReplace_Click);
			// 
			// lblReplaceWith
			// 
			this.lblReplaceWith.AutoSize = true;
			this.lblReplaceWith.Location = new Point(9, 42);
			this.lblReplaceWith.Name = "lblReplaceWith";
			this.lblReplaceWith.Size = new Size(75, 13);
			this.lblReplaceWith.TabIndex = 8;
			this.lblReplaceWith.Text = "Replace With:";
			// 
			// txbReplaceText
			// 
			this.txbReplaceText.Location = new Point(89, 39);
			this.txbReplaceText.Name = "txbReplaceText";
			this.txbReplaceText.Size = new Size(255, 20);
			this.txbReplaceText.TabIndex = 2;
			// 
			// butReplaceAll
			// 
			this.butReplaceAll.Location = new Point(9, 64);
			this.butReplaceAll.Name = "butReplaceAll";
			this.butReplaceAll.Size = new Size(75, 23);
			this.butReplaceAll.TabIndex = 6;
			this.butReplaceAll.Text = "Replace All";
			this.butReplaceAll.UseVisualStyleBackColor = true;
			this.butReplaceAll.Visible = false;
			this.butReplaceAll.Click += new EventHandler(this.ButReplaceAllClick);
			// 
			// label1
			// 
			this.label1.Location = new Point(106, 86);
			this.label1.Name = "label1";
			this.label1.Size = new Size(181, 23);
			this.label1.TabIndex = 9;
			this.label1.Text = "Replace is always case-sensitive.";
			// 
			// FormFindDialog
			// 
			this.AcceptButton = this.butFindNext;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(443, 110);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.butReplaceAll);
			this.Controls.Add(this.txbReplaceText);
			this.Controls.Add(this.lblReplaceWith);
			this.Controls.Add(this.butReplace);
			this.Controls.Add(this.chbMatchCase);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butFindNext);
			this.Controls.Add(this.txbFindText);
			this.Controls.Add(this.lblFindWhat);
			this.Name = "FormFindDialog";
			this.Text = "Find / Replace";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
