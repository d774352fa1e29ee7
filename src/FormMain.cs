/*
 * Runs the main editor window: a RichTextBox holds the text, and the menus open, save, search,
 * convert, encrypt and insert into it. The currentFilePath field is the shared state: it sets the
 * window title, decides whether Save asks for a path, and is stored in the recent-files list and
 * the settings. The constructor must build the controls before it hands them to the menu loaders,
 * and it loads settings last, because a last-opened file reopened there needs the recent-files
 * loader. The find and replace methods are public so that the find dialog, which gets this form,
 * can drive the text box.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using JovialNotepad.util;

namespace JovialNotepad
{
	public class FormMain : Form
	{
		/// <summary>
		/// Filled from file in loadSettings at start-up and written back in FormMain_FormClosing,
		/// so both must list the same fields.
		/// </summary>
		private readonly Settings settings = new Settings();
		/// <summary>
		/// Kept in fields, unlike the other loaders, because openFile, mniSave_Click and
		/// favouriteCurrentFile call them after construction.
		/// </summary>
		private readonly MRUMenuLoader mruMenuLoader;
		private readonly FavouritesMenuLoader favouritesMenuLoader;
		/// <summary>
		/// Full path of the open file; null when no file is open.
		/// </summary>
		private string currentFilePath;
		
		private System.ComponentModel.IContainer components;
		private RichTextBox rtb;
		private Panel pnlLineNumber;
		private MenuStrip menuStrip;
		private ContextMenuStrip contextMenuStrip;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel stbSyntax;
		private ToolStripMenuItem mniFile;
		private ToolStripMenuItem mniNew;
		private ToolStripMenuItem mniOpen;
		private ToolStripMenuItem mniRecentlyOpened;
		private ToolStripMenuItem mniSave;
		private ToolStripMenuItem mniInsert;
		private ToolStripComboBox tscbDateTimeFormat;
		private ToolStripMenuItem mniDateTime;
		private ToolStripMenuItem mniOpenedFilePath;
		private ToolStripMenuItem mniEdit;
		private ToolStripMenuItem mniTextSelection;
		private ToolStripMenuItem mniTextSelectionUpperCase;
		private ToolStripMenuItem mniTextSelectionLowerCase;
		private ToolStripMenuItem mniTextSelectionTitleCase;
		private ToolStripMenuItem mniFind;
		private ToolStripSeparator mniEditSeparator1;
		private ToolStripTextBox tstbPassPhrase;
		private ToolStripMenuItem mniEncrypt;
		private ToolStripMenuItem mniDecrypt;
		private ToolStripMenuItem mniExtensions;
		private ToolStripSeparator mniEditSeparator2;
		private ToolStripMenuItem mniQuickText;
		private ToolStripMenuItem mniView;
		private ToolStripMenuItem mniFont;
		private ToolStripMenuItem mniColour;
		private ToolStripMenuItem mniSourceFolder;
		private ToolStripMenuItem mniFavourites;
		private ToolStripMenuItem mniThemes;
		private ToolStripMenuItem mniSyntaxHighlight;
		private ToolStripMenuItem mniSettings;
		private ToolStripMenuItem mniWordWrap;
		private ToolStripMenuItem mniUrlDetection;
		private ToolStripMenuItem mniDisplayFileSpec;
		private ToolStripMenuItem mniLineNumber;
		private ToolStripSeparator mniSettingsSeparator;
		private ToolStripMenuItem mniBackupFile;
		private ToolStripMenuItem mniUseOldFileDialog;
		private ToolStripMenuItem mniLanguage;
		private ToolStripMenuItem mniHelp;
		private ToolStripMenuItem mniTextEditShortcutKeys;
		private ToolStripSeparator mniHelpSeparator;
		private ToolStripMenuItem mniAbout;
		private ToolStripMenuItem cmiSymbols;
		private ToolStripMenuItem cmiTextLookup;
		
		public FormMain()
		{
			InitializeComponent();
			// Must follow InitializeComponent, since every loader is given controls that it
			// creates.
			mruMenuLoader = new MRUMenuLoader(this, mniRecentlyOpened);
			new DateTimeFormatMenuLoader(tscbDateTimeFormat);
			new ExtensionMenuLoader(mniExtensions, rtb);
			new QuickTextMenuLoader(mniQuickText, rtb);
			new ColourMenuLoader(mniColour, rtb);
			favouritesMenuLoader = new FavouritesMenuLoader(this, mniFavourites);
			new ThemeMenuLoader(mniThemes, menuStrip, contextMenuStrip, statusStrip);
			new util.SyntaxHighlighter(mniSyntaxHighlight, rtb, stbSyntax);
			new SymbolsFileLoader(cmiSymbols, rtb);
			new TextLookupMenuLoader(cmiTextLookup, rtb);
			new LanguageMenuLoader(menuStrip, mniLanguage);
			// Runs last: it may call openFile, which needs mruMenuLoader to be set already.
			loadSettings();
		}
		
		public void openFile(string filePath)
		{
			// A missing file only gives a message; the text, the title and currentFilePath stay as
			// they were.
			if (!File.Exists(filePath))
			{
				MessageBox.Show("The file does not exist:\n\n" + filePath, Constants.APP_TITLE);
				return;
			}
			if (isRichText(filePath))
				rtb.LoadFile(filePath, RichTextBoxStreamType.RichText);
			else rtb.Text = File.ReadAllText(filePath);
			// Set only after the text has loaded, so a read that throws leaves the previous path
			// in place.
			currentFilePath = filePath;
			setTitle();
			mruMenuLoader.SaveRecentsFile(filePath);
		}
		
		public void favouriteCurrentFile()
		{
			// Does nothing while no file is open or after New.
			if (currentFilePath != null) favouritesMenuLoader.SaveFavouritesFile(currentFilePath);
		}
		
		/// <summary>
		/// Selects the next match from start and returns where the next search starts; with no
		/// match it says so and returns 0, so the search starts again from the top.
		/// </summary>
		public int findTextInRichTextBox(string text, int start, RichTextBoxFinds finds)
		{
			// A start at or past the end counts as no match without calling Find. Example with
			// match case on "Cat cat CAT cat" for "cat": start 0 selects 4 and returns 7, start 7
			// selects 12 and returns 15, and start 15 equals TextLength, so the message shows and
			// 0 is returned.
			int index = start < rtb.TextLength ? rtb.Find(text, start, finds) : -1;
			if (index < 0)
			{
				MessageBox.Show("Cannot find \"" + text + "\"", Constants.APP_TITLE);
				return 0;
			}
			rtb.Select(index, text.Length);
			return index + text.Length;
		}
		
		public void replaceTextInRichTextBox(string replaceText)
		{
			// Replaces whatever is selected, without checking that it equals the find text; with
			// no selection nothing changes.
			if (rtb.SelectionLength > 0) rtb.SelectedText = replaceText;
		}
		
		public int replaceAllTextInRichTextBox(string findText, string replaceText)
		{
			int count = 0;
			int index = 0;
			// Always case-sensitive. An empty find text returns 0 without searching. The index
			// moves past the inserted text, so a replacement that contains the find text is not
			// matched again: "aXa Ax aa" with "a" to "ab" gives "abXab Ax abab" and a count of 4,
			// leaving "A" alone.
			while (findText != "" && index < rtb.TextLength && (index = rtb.Find(findText, index, RichTextBoxFinds.MatchCase)) >= 0)
			{
				rtb.Select(index, findText.Length);
				rtb.SelectedText = replaceText;
				index += replaceText.Length;
				count++;
			}
			return count;
		}
		
		private static bool isRichText(string filePath)
		{
			// The format follows only the extension, for both loading and saving: ".RTF" counts
			// too, and any other file is read and written as plain text.
			return filePath.EndsWith(".rtf", StringComparison.OrdinalIgnoreCase);
		}
		
		private void setTitle()
		{
			// Shows the full path when Display File Spec is checked, otherwise only the file name.
			if (currentFilePath == null) Text = Constants.APP_TITLE;
			else Text = Constants.APP_TITLE + " - " + (mniDisplayFileSpec.Checked ? currentFilePath : Path.GetFileName(currentFilePath));
		}
		
		private void insertText(string text)
		{
			// Collapses the selection so the text goes in at the caret instead of replacing the
			// selected text.
			rtb.SelectionLength = 0;
			rtb.SelectedText = text;
		}
		
		private void convertSelection(Func<string, string> convert)
		{
			// The start must be read first, because assigning SelectedText leaves the caret after
			// the new text; reselecting lets several conversions run on the same range.
			int start = rtb.SelectionStart;
			string text = convert(rtb.SelectedText);
			rtb.SelectedText = text;
			rtb.Select(start, text.Length);
		}
		
		/// <summary>
		/// Runs Crypto on the selection, or on all the text when nothing is selected.
		/// </summary>
		private void cryptText(Func<string, string, string> crypt)
		{
			string passPhrase = tstbPassPhrase.Text;
			if (passPhrase == "")
			{
				// Cancel returns before anything is selected or changed; an entered phrase is
				// written back to the box, so later calls reuse it without asking.
				if (MessageBoxUtil.Show(Constants.APP_TITLE, "Enter the pass phrase:", ref passPhrase) != DialogResult.OK) return;
				tstbPassPhrase.Text = passPhrase;
			}
			if (rtb.SelectionLength == 0) rtb.SelectAll();
			try
			{
				// SelectedText is assigned only after crypt returns, so when it throws the text
				// stays as it was and only the message shows.
				rtb.SelectedText = crypt(rtb.SelectedText, passPhrase);
			}
			catch (Exception ex)
			{
				MessageBox.Show("The text cannot be decrypted: " + ex.Message, Constants.APP_TITLE);
			}
		}
		
		private void loadSettings()
		{
			settings.loadSettingsFromFile();
			// On a load error only the default font is set; the size, position and check marks
			// keep their designer values.
			if (settings.loadFileError)
			{
				rtb.Font = new Font(Constants.DEFAULT_FONT_FAMILY, Constants.DEFAULT_FONT_SIZE);
				return;
			}
			// Manual start position is needed, or the form ignores the Location that is set next.
			StartPosition = FormStartPosition.Manual;
			Location = new Point(settings.formLocationX, settings.formLocationY);
			Size = new Size(settings.formSizeWidth, settings.formSizeHeight);
			FormWindowState windowState;
			// The state was saved as its enum name in FormMain_FormClosing; a value that does not
			// parse keeps the default state.
			if (Enum.TryParse(settings.formWindowState, out windowState)) WindowState = windowState;
			rtb.Font = new Font(settings.defaultFontFamily, settings.defaultFontSize, settings.defaultFontStyleObject);
			// Setting Checked raises CheckedChanged, so the line-number panel is shown or hidden
			// here too.
			mniLineNumber.Checked = settings.lineNumberPanel;
			mniBackupFile.Checked = settings.backupFile;
			mniUseOldFileDialog.Checked = settings.useOldFileDialog;
			// Checked first so that a last file that has since gone is skipped quietly, without
			// the message openFile would show.
			if (File.Exists(settings.fileLastOpen)) openFile(settings.fileLastOpen);
		}
		
		void FormMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// When the window is maximized or minimized, RestoreBounds gives the normal-window
			// rectangle, so the saved size is the one to restore to.
			Rectangle bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
			settings.formLocationX = bounds.X;
			settings.formLocationY = bounds.Y;
			settings.formSizeWidth = bounds.Width;
			settings.formSizeHeight = bounds.Height;
			settings.formWindowState = WindowState.ToString();
			// Null when no file is open; loadSettings then finds no such file and opens nothing.
			settings.fileLastOpen = currentFilePath;
			settings.defaultFontFamily = rtb.Font.FontFamily.Name;
			settings.defaultFontSize = rtb.Font.Size;
			settings.defaultFontStyleObject = rtb.Font.Style;
			settings.lineNumberPanel = mniLineNumber.Checked;
			settings.backupFile = mniBackupFile.Checked;
			settings.useOldFileDialog = mniUseOldFileDialog.Checked;
			settings.saveSettingsToFile();
		}
		
		void mniNew_Click(object sender, EventArgs e)
		{
			// Clears the text without offering to save it.
			rtb.Clear();
			currentFilePath = null;
			setTitle();
		}
		
		void mniOpen_Click(object sender, EventArgs e)
		{
			var dialog = new OpenFileDialog();
			// Turning off AutoUpgradeEnabled gives the older style of file dialog when Use Old
			// File Dialog is checked.
			dialog.AutoUpgradeEnabled = !mniUseOldFileDialog.Checked;
			if (dialog.ShowDialog(this) == DialogResult.OK) openFile(dialog.FileName);
		}
		
		void mniSave_Click(object sender, EventArgs e)
		{
			string filePath = currentFilePath;
			if (filePath == null)
			{
				var dialog = new SaveFileDialog();
				dialog.AutoUpgradeEnabled = !mniUseOldFileDialog.Checked;
				dialog.Filter = "Text files (*.txt)|*.txt|Rich text files (*.rtf)|*.rtf|All files (*.*)|*.*";
				// Cancel returns before anything is written.
				if (dialog.ShowDialog(this) != DialogResult.OK) return;
				filePath = dialog.FileName;
			}
			// The existing file is passed to GZipUtil.Compress before it is overwritten, and only
			// when Backup File is checked.
			if (mniBackupFile.Checked && File.Exists(filePath)) GZipUtil.Compress(filePath);
			if (isRichText(filePath))
				rtb.SaveFile(filePath, RichTextBoxStreamType.RichText);
			else File.WriteAllText(filePath, rtb.Text);
			// Only a save that needed a path becomes the open file and enters the recent list;
			// saving an open file again changes neither.
			if (currentFilePath == null)
			{
				currentFilePath = filePath;
				setTitle();
				mruMenuLoader.SaveRecentsFile(filePath);
			}
		}
		
		void mniDateTime_Click(object sender, EventArgs e)
		{
			// With nothing chosen the first item is used. The item's ToolTipText is the format
			// string, with DateTime.Now as argument 0.
			var item = (ToolStripItem)(tscbDateTimeFormat.SelectedItem ?? tscbDateTimeFormat.Items[0]);
			insertText(string.Format(item.ToolTipText, DateTime.Now));
		}
		
		void mniOpenedFilePath_Click(object sender, EventArgs e)
		{
			if (currentFilePath != null) insertText(currentFilePath);
		}
		
		void mniTextSelectionUpperCase_Click(object sender, EventArgs e)
		{
			convertSelection(text => text.ToUpper());
		}
		
		void mniTextSelectionLowerCase_Click(object sender, EventArgs e)
		{
			convertSelection(text => text.ToLower());
		}
		
		void mniTextSelectionTitleCase_Click(object sender, EventArgs e)
		{
			// The text is lowered first because ToTitleCase leaves all-uppercase words as they
			// are, so "wORLD" becomes "World".
			convertSelection(text => CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text.ToLower()));
		}
		
		void mniFind_Click(object sender, EventArgs e)
		{
			new FormFindDialog(this).Show(this);
		}
		
		void mniEncrypt_Click(object sender, EventArgs e)
		{
			cryptText(Crypto.Encrypt);
		}
		
		void mniDecrypt_Click(object sender, EventArgs e)
		{
			cryptText(Crypto.Decrypt);
		}
		
		void mniFont_Click(object sender, EventArgs e)
		{
			var dialog = new FontDialog();
			dialog.Font = rtb.Font;
			if (dialog.ShowDialog(this) == DialogResult.OK) rtb.Font = dialog.Font;
		}
		
		void mniSourceFolder_Click(object sender, EventArgs e)
		{
			FileUtil.openSourceFolder(currentFilePath);
		}
		
		void mniWordWrap_CheckedChanged(object sender, EventArgs e)
		{
			rtb.WordWrap = mniWordWrap.Checked;
		}
		
		void mniUrlDetection_CheckedChanged(object sender, EventArgs e)
		{
			rtb.DetectUrls = mniUrlDetection.Checked;
		}
		
		void mniDisplayFileSpec_CheckedChanged(object sender, EventArgs e)
		{
			setTitle();
		}
		
		void mniLineNumber_CheckedChanged(object sender, EventArgs e)
		{
			pnlLineNumber.Visible = mniLineNumber.Checked;
		}
		
		void mniTextEditShortcutKeys_Click(object sender, EventArgs e)
		{
			MessageBox.Show("Ctrl+Z\tUndo\nCtrl+Y\tRedo\nCtrl+X\tCut\nCtrl+C\tCopy\nCtrl+V\tPaste\nCtrl+A\tSelect all\n" +
				"Ctrl+Left / Right\tMove by word\nCtrl+Backspace / Delete\tDelete a word\nCtrl+Home / End\tGo to the start / end\n" +
				"Shift+arrow keys\tExtend the selection\n\nCtrl+N\tNew\nCtrl+O\tOpen\nCtrl+S\tSave\nCtrl+F\tFind",
				mniTextEditShortcutKeys.Text);
		}
		
		void mniAbout_Click(object sender, EventArgs e)
		{
			MessageBox.Show(Constants.APP_TITLE_ABOUT_BOX + "\n" + Constants.APP_VERSION_ABOUT_BOX + "\n" + Constants.APP_DATE, mniAbout.Text);
		}
		
		void rtb_ScrollOrTextChanged(object sender, EventArgs e)
		{
			// Repaints the numbers whenever the text scrolls or changes, since the paint handler
			// reads the current scroll position.
			pnlLineNumber.Invalidate();
		}
		
		void pnlLineNumber_Paint(object sender, PaintEventArgs e)
		{
			// Numbering starts at the line of the character at the top-left corner and stops at
			// the first line below the box, so only visible lines are drawn, 1-based.
			int lastLine = rtb.GetLineFromCharIndex(rtb.TextLength);
			for (int line = rtb.GetLineFromCharIndex(rtb.GetCharIndexFromPosition(new Point(0, 0))); line <= lastLine; line++)
			{
				int y = rtb.GetPositionFromCharIndex(rtb.GetFirstCharIndexFromLine(line)).Y;
				if (y > rtb.Height) break;
				e.Graphics.DrawString((line + 1).ToString(), rtb.Font, Brushes.Gray, 0, y);
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// The Fill-docked text box is added to Controls before the panel and strips, and WinForms
		/// docks later-added controls first, so the box gets only the space they leave.
		/// HideSelection is off so a found match stays highlighted while the find dialog has focus.
		/// Word Wrap and URL Detection start checked, to match the RichTextBox defaults.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.rtb = new RichTextBox();
			this.pnlLineNumber = new Panel();
			this.menuStrip = new MenuStrip();
			this.contextMenuStrip = new ContextMenuStrip(this.components);
			this.statusStrip = new StatusStrip();
			this.stbSyntax = new ToolStripStatusLabel();
			this.mniFile = new ToolStripMenuItem();
			this.mniNew = new ToolStripMenuItem();
			this.mniOpen = new ToolStripMenuItem();
			this.mniRecentlyOpened = new ToolStripMenuItem();
			this.mniSave = new ToolStripMenuItem();
			this.mniInsert = new ToolStripMenuItem();
			this.tscbDateTimeFormat = new ToolStripComboBox();
			this.mniDateTime = new ToolStripMenuItem();
			this.mniOpenedFilePath = new ToolStripMenuItem();
			this.mniEdit = new ToolStripMenuItem();
			this.mniTextSelection = new ToolStripMenuItem();
			this.mniTextSelectionUpperCase = new ToolStripMenuItem();
			this.mniTextSelectionLowerCase = new ToolStripMenuItem();
			this.mniTextSelectionTitleCase = new ToolStripMenuItem();
			this.mniFind = new ToolStripMenuItem();
			this.mniEditSeparator1 = new ToolStripSeparator();
			this.tstbPassPhrase = new ToolStripTextBox();
			this.mniEncrypt = new ToolStripMenuItem();
			this.mniDecrypt = new ToolStripMenuItem();
			this.mniExtensions = new ToolStripMenuItem();
			this.mniEditSeparator2 = new ToolStripSeparator();
			this.mniQuickText = new ToolStripMenuItem();
			this.mniView = new ToolStripMenuItem();
			this.mniFont = new ToolStripMenuItem();
			this.mniColour = new ToolStripMenuItem();
			this.mniSourceFolder = new ToolStripMenuItem();
			this.mniFavourites = new ToolStripMenuItem();
			this.mniThemes = new ToolStripMenuItem();
			this.mniSyntaxHighlight = new ToolStripMenuItem();
			this.mniSettings = new ToolStripMenuItem();
			this.mniWordWrap = new ToolStripMenuItem();
			this.mniUrlDetection = new ToolStripMenuItem();
			this.mniDisplayFileSpec = new ToolStripMenuItem();
			this.mniLineNumber = new ToolStripMenuItem();
			this.mniSettingsSeparator = new ToolStripSeparator();
			this.mniBackupFile = new ToolStripMenuItem();
			this.mniUseOldFileDialog = new ToolStripMenuItem();
			this.mniLanguage = new ToolStripMenuItem();
			this.mniHelp = new ToolStripMenuItem();
			this.mniTextEditShortcutKeys = new ToolStripMenuItem();
			this.mniHelpSeparator = new ToolStripSeparator();
			this.mniAbout = new ToolStripMenuItem();
			this.cmiSymbols = new ToolStripMenuItem();
			this.cmiTextLookup = new ToolStripMenuItem();
			this.menuStrip.SuspendLayout();
			this.contextMenuStrip.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// rtb
			// 
			this.rtb.AcceptsTab = true;
			this.rtb.ContextMenuStrip = this.contextMenuStrip;
			this.rtb.Dock = DockStyle.Fill;
			this.rtb.HideSelection = false;
			this.rtb.Name = "rtb";
			this.rtb.TabIndex = 0;
			this.rtb.VScroll += new EventHandler(this.rtb_ScrollOrTextChanged);
			this.rtb.TextChanged += new EventHandler(this.rtb_ScrollOrTextChanged);
			// 
			// pnlLineNumber
			// 
			this.pnlLineNumber.Dock = DockStyle.Left;
			this.pnlLineNumber.Name = "pnlLineNumber";
			this.pnlLineNumber.Size = new Size(40, 400);
			this.pnlLineNumber.Visible = false;
			this.pnlLineNumber.Paint += new PaintEventHandler(this.pnlLineNumber_Paint);
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new ToolStripItem[] {
				this.mniFile, this.mniInsert, this.mniEdit, this.mniView, this.mniSettings, this.mniHelp});
			this.menuStrip.Name = "menuStrip";
			// 
			// mniFile
			// 
			this.mniFile.DropDownItems.AddRange(new ToolStripItem[] {
				this.mniNew, this.mniOpen, this.mniRecentlyOpened, this.mniSave});
			this.mniFile.Name = "mniFile";
			this.mniFile.Tag = "File";
			this.mniFile.Text = "File";
			// 
			// mniNew
			// 
			this.mniNew.Name = "mniNew";
			this.mniNew.ShortcutKeys = Keys.Control | Keys.N;
			this.mniNew.Tag = "New";
			this.mniNew.Text = "New";
			this.mniNew.Click += new EventHandler(this.mniNew_Click);
			// 
			// mniOpen
			// 
			this.mniOpen.Name = "mniOpen";
			this.mniOpen.ShortcutKeys = Keys.Control | Keys.O;
			this.mniOpen.Tag = "Open";
			this.mniOpen.Text = "Open";
			this.mniOpen.Click += new EventHandler(this.mniOpen_Click);
			// 
			// mniRecentlyOpened
			// 
			this.mniRecentlyOpened.Name = "mniRecentlyOpened";
			this.mniRecentlyOpened.Tag = "RecentlyOpened";
			this.mniRecentlyOpened.Text = "Recently Opened";
			// 
			// mniSave
			// 
			this.mniSave.Name = "mniSave";
			this.mniSave.ShortcutKeys = Keys.Control | Keys.S;
			this.mniSave.Tag = "Save";
			this.mniSave.Text = "Save";
			this.mniSave.Click += new EventHandler(this.mniSave_Click);
			// 
			// mniInsert
			// 
			this.mniInsert.DropDownItems.AddRange(new ToolStripItem[] {
				this.tscbDateTimeFormat, this.mniDateTime, this.mniOpenedFilePath});
			this.mniInsert.Name = "mniInsert";
			this.mniInsert.Tag = "Insert";
			this.mniInsert.Text = "Insert";
			// 
			// tscbDateTimeFormat
			// 
			this.tscbDateTimeFormat.Name = "tscbDateTimeFormat";
			this.tscbDateTimeFormat.Size = new Size(250, 23);
			this.tscbDateTimeFormat.Tag = "SelectDateTimeFormat";
			this.tscbDateTimeFormat.Text = "Select Date/Time Format";
			// 
			// mniDateTime
			// 
			this.mniDateTime.Name = "mniDateTime";
			this.mniDateTime.Tag = "DateTime";
			this.mniDateTime.Text = "Date/Time";
			this.mniDateTime.Click += new EventHandler(this.mniDateTime_Click);
			// 
			// mniOpenedFilePath
			// 
			this.mniOpenedFilePath.Name = "mniOpenedFilePath";
			this.mniOpenedFilePath.Tag = "OpenedFilePath";
			this.mniOpenedFilePath.Text = "Opened File Path";
			this.mniOpenedFilePath.Click += new EventHandler(this.mniOpenedFilePath_Click);
			// 
			// mniEdit
			// 
			this.mniEdit.DropDownItems.AddRange(new ToolStripItem[] {
				this.mniTextSelection, this.mniFind, this.mniEditSeparator1, this.tstbPassPhrase, this.mniEncrypt,
				this.mniDecrypt, this.mniExtensions, this.mniEditSeparator2, this.mniQuickText});
			this.mniEdit.Name = "mniEdit";
			this.mniEdit.Tag = "Edit";
			this.mniEdit.Text = "Edit";
			// 
			// mniTextSelection
			// 
			this.mniTextSelection.DropDownItems.AddRange(new ToolStripItem[] {
				this.mniTextSelectionUpperCase, this.mniTextSelectionLowerCase, this.mniTextSelectionTitleCase});
			this.mniTextSelection.Name = "mniTextSelection";
			this.mniTextSelection.Tag = "TextSelection";
			this.mniTextSelection.Text = "Text Selection";
			// 
			// mniTextSelectionUpperCase
			// 
			this.mniTextSelectionUpperCase.Name = "mniTextSelectionUpperCase";
			this.mniTextSelectionUpperCase.Tag = "TextSelectionUpperCase";
			this.mniTextSelectionUpperCase.Text = "UPPER CASE";
			this.mniTextSelectionUpperCase.Click += new EventHandler(this.mniTextSelectionUpperCase_Click);
			// 
			// mniTextSelectionLowerCase
			// 
			this.mniTextSelectionLowerCase.Name = "mniTextSelectionLowerCase";
			this.mniTextSelectionLowerCase.Tag = "TextSelectionLowerCase";
			this.mniTextSelectionLowerCase.Text = "lower case";
			this.mniTextSelectionLowerCase.Click += new EventHandler(this.mniTextSelectionLowerCase_Click);
			// 
			// mniTextSelectionTitleCase
			// 
			this.mniTextSelectionTitleCase.Name = "mniTextSelectionTitleCase";
			this.mniTextSelectionTitleCase.Tag = "TextSelectionTitleCase";
			this.mniTextSelectionTitleCase.Text = "Title Case";
			this.mniTextSelectionTitleCase.Click += new EventHandler(this.mniTextSelectionTitleCase_Click);
			// 
			// mniFind
			// 
			this.mniFind.Name = "mniFind";
			this.mniFind.ShortcutKeys = Keys.Control | Keys.F;
			this.mniFind.Tag = "Find";
			this.mniFind.Text = "Find";
			this.mniFind.Click += new EventHandler(this.mniFind_Click);
			// 
			// tstbPassPhrase
			// 
			this.tstbPassPhrase.Name = "tstbPassPhrase";
			this.tstbPassPhrase.Tag = "PassPhraseTooltipText";
			this.tstbPassPhrase.ToolTipText = "Pass phrase";
			// 
			// mniEncrypt
			// 
			this.mniEncrypt.Name = "mniEncrypt";
			this.mniEncrypt.Tag = "Encrypt";
			this.mniEncrypt.Text = "Encrypt";
			this.mniEncrypt.Click += new EventHandler(this.mniEncrypt_Click);
			// 
			// mniDecrypt
			// 
			this.mniDecrypt.Name = "mniDecrypt";
			this.mniDecrypt.Tag = "Decrypt";
			this.mniDecrypt.Text = "Decrypt";
			this.mniDecrypt.Click += new EventHandler(this.mniDecrypt_Click);
			// 
			// mniExtensions
			// 
			this.mniExtensions.Name = "mniExtensions";
			this.mniExtensions.Tag = "Extensions";
			this.mniExtensions.Text = "Extensions";
			this.mniExtensions.Visible = false;
			// 
			// mniQuickText
			// 
			this.mniQuickText.Name = "mniQuickText";
			this.mniQuickText.Tag = "QuickText";
			this.mniQuickText.Text = "Quick Text";
			this.mniQuickText.Visible = false;
			// 
			// mniView
			// 
			this.mniView.DropDownItems.AddRange(new ToolStripItem[] {
				this.mniFont, this.mniColour, this.mniSourceFolder, this.mniFavourites, this.mniThemes, this.mniSyntaxHighlight});
			this.mniView.Name = "mniView";
			this.mniView.Tag = "View";
			this.mniView.Text = "View";
			// 
			// mniFont
			// 
			this.mniFont.Name = "mniFont";
			this.mniFont.Tag = "Font";
			this.mniFont.Text = "Font";
			this.mniFont.Click += new EventHandler(this.mniFont_Click);
			// 
			// mniColour
			// 
			this.mniColour.Name = "mniColour";
			this.mniColour.Tag = "Colour";
			this.mniColour.Text = "Colour";
			this.mniColour.Visible = false;
			// 
			// mniSourceFolder
			// 
			this.mniSourceFolder.Name = "mniSourceFolder";
			this.mniSourceFolder.Tag = "SourceFolder";
			this.mniSourceFolder.Text = "Source Folder";
			this.mniSourceFolder.Click += new EventHandler(this.mniSourceFolder_Click);
			// 
			// mniFavourites
			// 
			this.mniFavourites.Name = "mniFavourites";
			this.mniFavourites.Tag = "Favourites";
			this.mniFavourites.Text = "Favourites";
			// 
			// mniThemes
			// 
			this.mniThemes.Name = "mniThemes";
			this.mniThemes.Tag = "Themes";
			this.mniThemes.Text = "Themes";
			this.mniThemes.Visible = false;
			// 
			// mniSyntaxHighlight
			// 
			this.mniSyntaxHighlight.Name = "mniSyntaxHighlight";
			this.mniSyntaxHighlight.Tag = "SyntaxHighlight";
			this.mniSyntaxHighlight.Text = "Syntax Highlight";
			this.mniSyntaxHighlight.Visible = false;
			// 
			// mniSettings
			// 
			this.mniSettings.DropDownItems.AddRange(new ToolStripItem[] {
				this.mniWordWrap, this.mniUrlDetection, this.mniDisplayFileSpec, this.mniLineNumber,
				this.mniSettingsSeparator, this.mniBackupFile, this.mniUseOldFileDialog, this.mniLanguage});
			this.mniSettings.Name = "mniSettings";
			this.mniSettings.Tag = "Settings";
			this.mniSettings.Text = "Settings";
			// 
			// mniWordWrap
			// 
			this.mniWordWrap.Checked = true;
			this.mniWordWrap.CheckOnClick = true;
			this.mniWordWrap.Name = "mniWordWrap";
			this.mniWordWrap.Tag = "WordWrap";
			this.mniWordWrap.Text = "Word Wrap";
			this.mniWordWrap.CheckedChanged += new EventHandler(this.mniWordWrap_CheckedChanged);
			// 
			// mniUrlDetection
			// 
			this.mniUrlDetection.Checked = true;
			this.mniUrlDetection.CheckOnClick = true;
			this.mniUrlDetection.Name = "mniUrlDetection";
			this.mniUrlDetection.Tag = "UrlDetection";
			this.mniUrlDetection.Text = "URL Detection";
			this.mniUrlDetection.CheckedChanged += new EventHandler(this.mniUrlDetection_CheckedChanged);
			// 
			// mniDisplayFileSpec
			// 
			this.mniDisplayFileSpec.CheckOnClick = true;
			this.mniDisplayFileSpec.Name = "mniDisplayFileSpec";
			this.mniDisplayFileSpec.Tag = "DisplayFileSpec";
			this.mniDisplayFileSpec.Text = "Display File Spec";
			this.mniDisplayFileSpec.CheckedChanged += new EventHandler(this.mniDisplayFileSpec_CheckedChanged);
			// 
			// mniLineNumber
			// 
			this.mniLineNumber.CheckOnClick = true;
			this.mniLineNumber.Name = "mniLineNumber";
			this.mniLineNumber.Tag = "LineNumber";
			this.mniLineNumber.Text = "Line Number";
			this.mniLineNumber.CheckedChanged += new EventHandler(this.mniLineNumber_CheckedChanged);
			// 
			// mniBackupFile
			// 
			this.mniBackupFile.CheckOnClick = true;
			this.mniBackupFile.Name = "mniBackupFile";
			this.mniBackupFile.Tag = "BackupFile";
			this.mniBackupFile.Text = "Backup File";
			// 
			// mniUseOldFileDialog
			// 
			this.mniUseOldFileDialog.CheckOnClick = true;
			this.mniUseOldFileDialog.Name = "mniUseOldFileDialog";
			this.mniUseOldFileDialog.Tag = "UseOldFileDialog";
			this.mniUseOldFileDialog.Text = "Use Old File Dialog";
			// 
			// mniLanguage
			// 
			this.mniLanguage.Name = "mniLanguage";
			this.mniLanguage.Tag = "Language";
			this.mniLanguage.Text = "Language";
			// 
			// mniHelp
			// 
			this.mniHelp.DropDownItems.AddRange(new ToolStripItem[] {
				this.mniTextEditShortcutKeys, this.mniHelpSeparator, this.mniAbout});
			this.mniHelp.Name = "mniHelp";
			this.mniHelp.Tag = "Help";
			this.mniHelp.Text = "Help";
			// 
			// mniTextEditShortcutKeys
			// 
			this.mniTextEditShortcutKeys.Name = "mniTextEditShortcutKeys";
			this.mniTextEditShortcutKeys.Tag = "TextEditShortcutKeys";
			this.mniTextEditShortcutKeys.Text = "Text Edit Shortcut Keys";
			this.mniTextEditShortcutKeys.Click += new EventHandler(this.mniTextEditShortcutKeys_Click);
			// 
			// mniAbout
			// 
			this.mniAbout.Name = "mniAbout";
			this.mniAbout.Tag = "About";
			this.mniAbout.Text = "About";
			this.mniAbout.Click += new EventHandler(this.mniAbout_Click);
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
				this.cmiSymbols, this.cmiTextLookup});
			this.contextMenuStrip.Name = "contextMenuStrip";
			// 
			// cmiSymbols
			// 
			this.cmiSymbols.Name = "cmiSymbols";
			this.cmiSymbols.Text = "Symbols";
			// 
			// cmiTextLookup
			// 
			this.cmiTextLookup.Name = "cmiTextLookup";
			this.cmiTextLookup.Text = "Text Lookup";
			this.cmiTextLookup.Visible = false;
			// 
			// statusStrip
			// 
			this.statusStrip.Items.AddRange(new ToolStripItem[] {
				this.stbSyntax});
			this.statusStrip.Name = "statusStrip";
			// 
			// stbSyntax
			// 
			this.stbSyntax.Name = "stbSyntax";
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(800, 500);
			this.Controls.Add(this.rtb);
			this.Controls.Add(this.pnlLineNumber);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.menuStrip);
			this.MainMenuStrip = this.menuStrip;
			this.Name = "FormMain";
			this.Text = Constants.APP_TITLE;
			this.FormClosing += new FormClosingEventHandler(this.FormMain_FormClosing);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			this.contextMenuStrip.ResumeLayout(false);
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
