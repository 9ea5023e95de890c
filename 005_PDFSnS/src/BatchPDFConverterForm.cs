/*
 * Collects files to turn into PDFs, lets the user choose post-processing and output naming
 * options, and hands the batch to an external manager process. A file enters the list only if it
 * exists and its registered file type has a printto shell verb; the Add handlers also skip .pdf
 * files. The constructor fills the option controls from AscConverterSettings, and the Load event
 * then applies localized control texts. On Convert, the options are written back to the settings,
 * the listed paths are written to FileStore.dat, and the manager executable is started with an
 * operation code built from the checkboxes. The static last-visited path is shared by every
 * instance of the form in the process.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Microsoft.Win32;
using PDFSnS.Properties;
using PDFSnSBizRules;

#endregion

namespace PDFSnS
{
	public class BatchPDFConverterForm : Form
	{
		private IContainer components;
		private ColumnHeader ListColPath;
		private TableLayoutPanel tableLayoutPanel1;
		private ButtonX btnAddFilesX;
		private ButtonItem btnAddFiles;
		private ButtonItem btnAddFolder;
		private ColumnHeader ListColModified;
		private ColumnHeader ListColSize;
		private ColumnHeader ListColName;
		private ListView lstFiles;
		private TableLayoutPanel tableLayoutPanel3;
		private TableLayoutPanel tableLayoutPanel2;
		private GroupBox grpFilesToConvert;
		private TableLayoutPanel tableLayoutPanel5;
		private Button btnConvert;
		private Button btnCancel;
		private CheckBox chkCustomizedLocation;
		private TextBox txtCustomizedLocation;
		private Button btnBrowseCustomLocation;
		private ComboBox cboFilenameOption;
		private TextBox txtCustomPostfix;
		private ComboBox cboPostfixOption;
		private TableLayoutPanel tableLayoutPanel4;
		private TableLayoutPanel tableLayoutPanel12;
		private TableLayoutPanel tableLayoutPanel13;
		private GroupBox grpPostProcessing;
		private TableLayoutPanel tableLayoutPanel11;
		private CheckBox chkAddBlankFields;
		private CheckBox chkEmailPDF;
		private CheckBox chkSealPDF;
		private CheckBox chkOpenPDF;
		private CheckBox chkSignPDF;
		private GroupBox grpOutputFilename;
		private GroupBox grpOutputFolder;
		private TableLayoutPanel tableLayoutPanel9;
		private Label lblCustomPostfix;
		private Label lblPostfix;
		private Label lblFileName;
		private Button btnRemoveItem;
		private ErrorProvider errorProvider1;
		/// <summary>
		/// Localized text lookup used throughout the form, indexed by resource key.
		/// </summary>
		private static PSSLanguageManager PLM = PSSLanguageManager.Instance;
		/// <summary>
		/// Static, so it outlives a single dialog: the next Add dialog opens in the folder of the
		/// last file handed to AddListViewItem, whether or not that file was accepted.
		/// </summary>
		private static string _lastVisitedPath;

		public BatchPDFConverterForm()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			this.InitializeComponent();

			// Runs while the list is still empty, so Convert and Remove start disabled; option
			// values are then read from the saved settings.
			this.updateGUI();
			this.LoadPDFSaveTabValues();
		}

		public BatchPDFConverterForm(string[] fileNames)
			: this()
		{
			// Each path goes through the same checks as a dialog pick (exists, has a printto
			// verb), but no .pdf extension check is made here.
			foreach (string f in fileNames)
			{
				this.AddListViewItem(f);
			}
		}

		/// <summary>
		/// Win32 spooler call; bufferSize is a character count that, per the Win32 contract, is set
		/// to the required size when the buffer is too small.
		/// </summary>
		[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool GetDefaultPrinter(StringBuilder szPrinter, ref int bufferSize); 

		[DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool SetDefaultPrinter(String szPrinter); 

		///<summary>Entry point for combine or convert to pdf </summary>
		public void ConvertToPdf()
		{
			//first write the list of input files into FileStore.dat
			if (this.PopulateFileStoreForPDFManager())
			{
				//pop up PDF manager
				string cmd = PDFSnSUtils.PSSManagerPath();

				// Only reached when FileStore.dat was written; if that write fails, no process is
				// started and the caller is not told.
				ProcessStartInfo procStart = new ProcessStartInfo();
				procStart.FileName = cmd;
				int opCode = 0;
				// Packs the five checkbox states into one integer passed on the command line.
				opCode = PSSOperationCodeManager.combinePSSOperations(this.chkSignPDF.Checked, this.chkSealPDF.Checked, this.chkOpenPDF.Checked, this.chkEmailPDF.Checked, chkAddBlankFields.Checked);
				procStart.Arguments = string.Format("FALSE {0} TRUE other", opCode); //show prefs = false, operation code, TRUE, start from other
				Process.Start(procStart);
			}
		}

		///<summary>Create a file containing the path of file names passed in for PDF Manager </summary>
		private bool PopulateFileStoreForPDFManager()
		{
			// An empty list returns false without touching the file, so ConvertToPdf starts
			// nothing.
			if (this.lstFiles.Items.Count > 0)
			{
				try
				{
					string destPath = PDFSnSBizRules.PDFUtils.PDFSnSAppDataPath + @"Temp\FileStore.dat";
					Directory.CreateDirectory(PDFSnSBizRules.PDFUtils.PDFSnSAppDataPath + "Temp");
					// FileMode.Create truncates any FileStore.dat left by an earlier batch.
					FileStream fs = new FileStream(destPath, FileMode.Create, FileAccess.Write, FileShare.Read);
					StreamWriter m_streamWriter = new StreamWriter(fs);
					try
					{
						// File format: first line is the item count, then one full path per line,
						// in current list view order (top to bottom).
						m_streamWriter.WriteLine(this.lstFiles.Items.Count);
						for (int iter = 0; iter < this.lstFiles.Items.Count; iter++)
						{
							// SubItems[3] is the directory column and SubItems[0] the file name,
							// matching the column order set in InitializeComponent and the order
							// AddListViewItem appends subitems.
							string fileNamesConcat = Path.Combine(this.lstFiles.Items[iter].SubItems[3].Text, this.lstFiles.Items[iter].SubItems[0].Text);
							m_streamWriter.WriteLine(fileNamesConcat);
						}
					}
					finally
					{
						m_streamWriter.Close();
						fs.Close();
					}
				}
				catch (Exception)
				{
					// Any I/O failure (directory creation, open, write) is reported only as false.
					return false;
				}
				return true;
			}

			return false;
		}

		private void btnAddFiles_Click(object sender, EventArgs e)
		{
			OpenFileDialog flOpen = new OpenFileDialog();
			flOpen.Multiselect = true;
			flOpen.Filter = @"All files (*.*)|*.*";

			// Folder priority: the preference's default source directory, then the folder of the
			// last added file, then the user's Documents folder.
			if (PreferencesSingleton.Instance.Preferences.FileSettings.DefaultSourceDir.Enabled)
			{
				flOpen.InitialDirectory = PreferencesSingleton.Instance.Preferences.FileSettings.DefaultSourceDir.Value;
			}
			else
				if (!string.IsNullOrEmpty(_lastVisitedPath))
				{
					// get the its folder path
					flOpen.InitialDirectory = Path.GetDirectoryName(_lastVisitedPath);
				}
				else
				{
					flOpen.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				}

			flOpen.Title = @"Add files";

			if (flOpen.ShowDialog() == DialogResult.OK)
			{
				foreach (string fileName in flOpen.FileNames)
				{
					// PDFs are skipped since they need no conversion; every other pick still goes
					// through the printto check in AddListViewItem.
					if (Path.GetExtension(fileName).ToLower() != ".pdf")
					{
						this.AddListViewItem(fileName);
						_lastVisitedPath = fileName;
					}
				}
			}

			this.updateGUI();
		}

		public void AddListViewItem(string fileName)
		{
			// Null, empty or missing paths are silently ignored.
			if (string.IsNullOrEmpty(fileName)
				|| !File.Exists(fileName))
			{
				return;
			}

			// Only file types whose registry entry lists a printto verb can be printed to the PDF
			// printer, so others are dropped without a message.
			if (!DoesFileSupportPrinttoVerb(fileName))
			{
				return;
			}

			FileInfo fl_info = new FileInfo(fileName);

			// Filename
			ListViewItem itm = new ListViewItem(Path.GetFileName(fileName), 0);

			// Size
			long nbytes = fl_info.Length;
			// Integer kilobytes, truncated: 1,536 bytes gives 1.5, stored as 1. With the "0,0"
			// format 2,560,000 bytes shows as "2,500 KB" and 1 shows as "01 KB".
			nbytes = (long)(nbytes / 1024.0);
			string size = string.Format("{0:0,0} KB", nbytes);
			itm.SubItems.Add(size);

			// Last Modification
			itm.SubItems.Add(fl_info.LastWriteTime.ToString(Thread.CurrentThread.CurrentCulture));

			//Path
			itm.SubItems.Add(Path.GetDirectoryName(fileName));

			// Inserting at index 0 puts the newest file on top, so the list (and FileStore.dat)
			// ends up in reverse order of addition.
			this.lstFiles.Items.Insert(0, itm);

			this.updateGUI();
		}

		/// <summary>
		/// Update GUI whenever there is a change in the GUI.
		/// </summary>
		private void updateGUI()
		{
			//If there is at least one item, enable Convert to PDF
			if (this.lstFiles.Items.Count > 0)
			{
				this.btnConvert.Enabled = true;
				// Remove needs at least one selected row.
				if (this.lstFiles.SelectedIndices.Count > 0)
				{
					this.btnRemoveItem.Enabled = true;
				}
				else
				{
					this.btnRemoveItem.Enabled = false;
				}
			}
			else
			{
				this.btnConvert.Enabled = false;
				// Convert stays visible but disabled when the list is empty.
				this.btnConvert.Visible = true; 
				this.btnRemoveItem.Enabled = false;
			}

			this.Invalidate();
		}

		private void btnAddFolder_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog flBrowse = new FolderBrowserDialog();

			if (PreferencesSingleton.Instance.Preferences.FileSettings.DefaultSourceDir.Enabled)
			{
				flBrowse.SelectedPath = PreferencesSingleton.Instance.Preferences.FileSettings.DefaultSourceDir.Value;
			}
			else
				if (!string.IsNullOrEmpty(_lastVisitedPath))
				{
					// get the its folder path
					flBrowse.SelectedPath = Path.GetDirectoryName(_lastVisitedPath);
				}
				else
				{
					flBrowse.RootFolder = Environment.SpecialFolder.Desktop;
				}

			if (flBrowse.ShowDialog() == DialogResult.OK)
			{
				string selectedPath = flBrowse.SelectedPath;
				if (!string.IsNullOrEmpty(selectedPath))
				{
					// Lists only the top level of the chosen folder; subfolders are not searched.
					string[] imageFiles = Directory.GetFiles(selectedPath);
					foreach (string fileName in imageFiles)
					{
						if (!Path.GetExtension(fileName).Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
						{
							this.AddListViewItem(fileName);
							_lastVisitedPath = fileName;
						}
					}
				}
			}

			this.updateGUI();
		}

		private void btnMoveUp_Click(object sender, EventArgs e)
		{
			// Move up the selected item
			if (this.lstFiles.SelectedItems.Count <= 0)
				return;

			// Swaps only the first selected row with its neighbour.
			this.MoveListViewItem(ref this.lstFiles, true);
		}

		private void btnMoveDown_Click(object sender, EventArgs e)
		{
			// Move down the selected item
			if (this.lstFiles.SelectedItems.Count <= 0)
				return;
			this.MoveListViewItem(ref this.lstFiles, false);
		}

		private void btnRemoveItem_Click(object sender, EventArgs e)
		{
			// Removal runs from the last selected item back to the first so the SelectedItems
			// indices still to be used do not shift.
			int selectedItemCnt = this.lstFiles.SelectedItems.Count;
			if (selectedItemCnt > 0)
			{
				int firstSelIndex = this.lstFiles.SelectedIndices[0];
				for (int i = selectedItemCnt - 1; i >= 0; i--)
				{
					this.lstFiles.Items.Remove(this.lstFiles.SelectedItems[i]);
				}

				// select one.
				if (this.lstFiles.Items.Count > 0)
				{
					// Keeps a selection near where the removed rows were: e.g. rows 2 and 3 of 4
					// removed leaves 2 items, index 2 is out of range, so item 1 is selected.
					if (firstSelIndex < this.lstFiles.Items.Count)
					{
						this.lstFiles.Items[firstSelIndex].Selected = true;
					}
					else
					{
						if (firstSelIndex > 0)
						{
							this.lstFiles.Items[firstSelIndex - 1].Selected = true;
						}
						else
						{
							this.lstFiles.Items[0].Selected = true;
						}
					}

					this.lstFiles.Focus();
				}
			}

			this.updateGUI();
		}

		/// <summary>
		/// Move one item (selected one) up or down.
		/// </summary>
		/// <param name="lv">ListView to move item.</param>
		/// <param name="moveUp">Move up (true) or down (false)</param>
		private void MoveListViewItem(ref ListView lv, bool moveUp)
		{
			// Requires a selection; both callers return early when none exists.
			int currentIndex = lv.SelectedItems[0].Index;
			string s;

			// Items are not reordered; instead the texts of all subitems (SubItems[0] is the
			// item's own text) are swapped with the neighbour, then the selection follows the
			// moved text.
			if (moveUp == true)
			{
				// Already at the top: nothing to do.
				if (currentIndex == 0)
					return;
				//loop through the items in the list
				for (int i = 0; i < lv.Items[currentIndex].SubItems.Count; i++)
				{
					s = lv.Items[currentIndex - 1].SubItems[i].Text;
					lv.Items[currentIndex - 1].SubItems[i].Text = 
						lv.Items[currentIndex].SubItems[i].Text;
					lv.Items[currentIndex].SubItems[i].Text = s;
				}
				lv.Items[currentIndex - 1].Selected = true;
				lv.Items[currentIndex].Selected = false;
				lv.Refresh();
				lv.Focus();
			}
			else
			{
				// Already at the bottom: nothing to do.
				if (currentIndex == (lv.Items.Count-1))
					return;
				//loop through the items in the list
				for (int i = 0; i < lv.Items[currentIndex].SubItems.Count; i++)
				{
					s = lv.Items[currentIndex + 1].SubItems[i].Text;
					lv.Items[currentIndex + 1].SubItems[i].Text = 
						lv.Items[currentIndex].SubItems[i].Text;
					lv.Items[currentIndex].SubItems[i].Text = s;
				}
				lv.Items[currentIndex + 1].Selected = true;
				lv.Items[currentIndex].Selected = false;
				lv.Refresh();
				lv.Focus();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		internal void btnConvert_Click(object sender, EventArgs e)
		{
			// A custom postfix (postfix index 0) must not be blank when the postfix combo is
			// active; the error icon stays until the text changes.
			if (this.cboPostfixOption.Enabled 
				&& this.cboPostfixOption.SelectedIndex == 0 
				&& this.txtCustomPostfix.Text.Trim().Length <= 0)
			{
				this.errorProvider1.SetIconAlignment(this.txtCustomPostfix, ErrorIconAlignment.MiddleLeft);
				this.errorProvider1.SetError(this.txtCustomPostfix, PLM["BATCH_CONVERT_PDF_MSG_CUSTOM_POSTFIX"]);
				return;
			}
				
			// Options are persisted before the manager starts, and the dialog closes with OK even
			// if no manager process was started.
			SavePDFSaveValues();
			this.ConvertToPdf();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private bool IsValidImage(string filename)
		{
			Stream stream = null;
			try
			{
				// Returns false for empty or unreadable files; any exception, including a file
				// shorter than four bytes during the second check, yields false.
				stream = new FileStream(filename, FileMode.Open);
				if (stream.Length > 0)
				{
					// Up to 30 leading bytes are decoded as ASCII and compared with StartsWith
					// against each signature string.
					byte[] buffer = new byte[30];
					string[] imgdef = new string[] {"BM", "GIF", Encoding.ASCII.GetString(new byte[]{137, 80, 78, 71}),
													 "MM\x00\x2a", "II\x2a\x00"};					
					stream.Read (buffer, 0, buffer.Length);
					bool bmpImage = false;
					foreach(string item in imgdef)
					{
						if (Encoding.ASCII.GetString(buffer).StartsWith (item))
						{
							bmpImage = true;
							break;
						}
					}
					// The first stream is closed before the file is opened again for the second
					// check.
					if (stream != null)
					{
						stream.Close ();
						stream.Dispose ();
						stream = null;
					}
					if (bmpImage == false)
					{
						// lets check for jpeg file
						using (BinaryReader br = new BinaryReader (File.Open (filename, FileMode.Open)))
						{
							// BinaryReader reads little-endian, so these two values hold the first
							// four bytes with each byte pair reversed.
							ushort s1 = br.ReadUInt16 ();
							ushort s2 = br.ReadUInt16 ();
							return (s1 == 0xd8ff && (s2 == 0xe0ff || s2 == 0xe1ff));
						}
					}

					return bmpImage;
				}

				return false;
			}
			catch
			{
				return false;
			}
			finally
			{
				if (stream != null)
				{
					stream.Close ();
					stream.Dispose ();
				}
			}
		}

		private bool IsImageFile(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				return false;
			}

			// Decides only by extension: "Photo.JPG" becomes "jpg" and matches; a name with no
			// extension becomes "" and returns false.
			string fileExt = Path.GetExtension(fileName).Replace(".", "").ToLower();
			switch (fileExt)
			{
				case "jpg":
				case "jpeg":
				case "gif":
				case "giff":
				case "bmp":
				case "png":
				case "tiff":
				case "tif":
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// ShellVerbs lists the shell verbs registered for the file's type. A missing file returns
		/// false.
		/// </summary>
		public static bool DoesFileSupportPrinttoVerb(string filePath)
		{
			// Verb names are compared case-insensitively, so "PrintTo" and "printto" both match.
			if (File.Exists(filePath))
			{
				foreach (string verb in ShellVerbs(Path.GetExtension(filePath)))
				{
					if (verb.Equals("printto", StringComparison.InvariantCultureIgnoreCase))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// The verbs under HKCR\&lt;type&gt;\shell, the type being the default value of HKCR\&lt;extension&gt;:
		/// what ProcessStartInfo.Verbs reads on Windows (Mono lists none).
		/// </summary>
		private static string[] ShellVerbs(string extension)
		{
			// The extension key's default value names the file type; a missing key or an empty
			// value yields an empty verb list, so such files are rejected.
			using (RegistryKey ext = Registry.ClassesRoot.OpenSubKey(extension))
			{
				string fileType = ext == null ? null : ext.GetValue("") as string;
				using (RegistryKey shell = string.IsNullOrEmpty(fileType) ? null : Registry.ClassesRoot.OpenSubKey(fileType + @"\shell"))
					return shell == null ? new string[0] : shell.GetSubKeyNames();
			}
		}

		#region MUIStd
		private void BatchPDFConverterForm_Load(object sender, EventArgs e)
		{
			// Runs after the constructor, so localized texts replace the designer's defaults
			// before the form is shown.
			this.LoadLanguageText();
		}

		private void LoadLanguageText()
		{
			//Form Titles
			this.Text = PLM["BATCH_CONVERT_PDF_DLG_TTL"];

			//Control Texts
			this.btnAddFilesX.Text = PLM["MERGE_DLG_BTN_ADDFILS"];
			// The drop-down button and its first menu item share one label and one click handler.
			this.btnAddFiles.Text = PLM["MERGE_DLG_BTN_ADDFILS"];
			this.btnAddFolder.Text = PLM["MERGE_DLG_BTN_ADDFOLDER"];
			this.grpFilesToConvert.Text = PLM["CONVERT_PDF_DLG_GRP_FILS2CONVERT"];

			this.ListColName.Text = PLM["MERGE_DLG_LSTCOL_NAME"];
			this.ListColSize.Text = PLM["MERGE_DLG_LSTCOL_SIZE"];
			this.ListColModified.Text = PLM["MERGE_DLG_LSTCOL_MODFD"];
			this.ListColPath.Text = PLM["MERGE_DLG_LSTCOL_PATH"];

			this.btnConvert.Text = PLM["CONVERT_PDF_DLG_BTN_CONVERT"];
			this.btnCancel.Text = PLM["MERGE_DLG_BTN_CANCEL"];

			this.chkCustomizedLocation.Text = PLM["PRNTR_PROP_CTRL_TAB_PDF_SAVE_OPT_CHK_CUST_LOCATION"];
			this.btnBrowseCustomLocation.Text = @"...";
			this.btnRemoveItem.Text = PLM["PREF_SPA_BTN_REMOVE"];
		}
		#endregion

		#region PDFSave
		private void LoadPDFSaveTabValues()
		{
			AscConverterSettings settings = AscConverterSettings.Instance;
			// Reloads so the controls reflect the latest saved values, not a cached copy.
			settings.ReloadSettings();

			//Control Texts
			this.grpPostProcessing.Text = PLM["PRNTR_PROP_CTRL_TAB_PDF_CREATION_RDO_PSS_PROC_OPT"];
			// The shared resource string ends with a colon, which is removed for use as a group
			// box heading.
			this.grpPostProcessing.Text = this.grpPostProcessing.Text.Replace(":", "");
			this.grpOutputFilename.Text = PLM["PRNTR_PROP_CTRL_TAB_PDF_SAVE_OPT_GRP_OUTPUT_FILENAME"];
			this.grpOutputFolder.Text = PLM["PRNTR_PROP_CTRL_TAB_PDF_SAVE_OPT_GRP_OUTPUT_FOLDER"];

			this.chkSignPDF.Text = PLM["PRNTR_PROP_CTRL_TAB_PDF_CREATION_CHK_SIGN_PDF"];
			this.chkSealPDF.Text = PLM["PRNTR_PROP_CTRL_TAB_PDF_CREATION_CHK_SEAL_PDF"];
			this.chkOpenPDF.Text = PLM["PRNTR_PROP_CTRL_TAB_PDF_CREATION_CHK_OPEN_PDF"];
			this.chkEmailPDF.Text = PLM["PRNTR_PROP_CTRL_TAB_PDF_CREATION_CHK_EMAIL_PDF"];
			this.chkAddBlankFields.Text = PLM["ADD_BLANK_FIELDS"];
			this.lblFileName.Text = PLM["PSM_LIST_COL_FILENAME"] + @":";
			this.lblCustomPostfix.Text = PLM["PRNTR_PROP_CTRL_TAB_PDF_SAVE_OPT_LBL_CUSTOM_POSTFIX"];
			this.lblPostfix.Text = PLM["PRNTR_PROP_CTRL_TAB_PDF_SAVE_OPT_LBL_POSTFIX"];
			
			// Read but not used by this form; SavePDFSaveValues always writes it as "1".
			int postProcessorSettings = this._stringToInt(settings["PostProcessorPSS"]);
			this.chkSignPDF.Checked = (this._stringToInt(settings["SignPDF"]) > 0);
			this.chkSealPDF.Checked = (this._stringToInt(settings["SealPDF"]) > 0);
			this.chkOpenPDF.Checked = (this._stringToInt(settings["OpenInPSS"]) > 0);
			this.chkEmailPDF.Checked = (this._stringToInt(settings["EmailPDF"]) > 0);
			chkAddBlankFields.Checked = (_stringToInt(settings["AddBlankFields"]) > 0);

			// The designer's English items are replaced with localized ones; their index order is
			// the contract with the stored OutPutFileAction and PostSettings values.
			this.cboFilenameOption.Items.Clear();
			this.cboFilenameOption.Items.Add(PLM["PRNTR_PROP_CTRL_TAB_PDF_SAVE_OPT_RDO_ASK_FOR_FILENAME"]);
			this.cboFilenameOption.Items.Add(PLM["PRNTR_PROP_CTRL_TAB_PDF_SAVE_OPT_RDO_SAME_AS_INPUT_FILE"]);
			this.cboFilenameOption.Items.Add(PLM["PRNTR_PROP_CTRL_TAB_PDF_SAVE_OPT_RDO_APPLY_POSTFIX"]);

			this.cboPostfixOption.Items.Clear();
			this.cboPostfixOption.Items.Add(PLM["PPD_TAB_SAVE_CMB_POSTFIX_CUSTOM"]);
			this.cboPostfixOption.Items.Add(PLM["PPD_TAB_SAVE_CMB_POSTFIX_AUTHOR"]);
			this.cboPostfixOption.Items.Add(PLM["PPD_TAB_SAVE_CMB_POSTFIX_TIME"]);
			this.cboPostfixOption.Items.Add(PLM["PPD_TAB_SAVE_CMB_POSTFIX_NUMBER"]);

			int intFilenameOption = this._stringToInt(settings["OutPutFileAction"]);
			int intPostfixOption = this._stringToInt(settings["PostSettings"]);
			string customPostfix = settings["CustPostFix"];
			int intPostIden = this._stringToInt(settings["SaveIndenticalSettings"]);
			bool customLoc = (this._stringToInt(settings["DirectoryAction"]) != 0);
			string customLocation = settings["OutPutDir"];

			// Setting SelectedIndex fires the SelectedIndexChanged handlers, which already toggle
			// Enabled; the switch below then sets the final state. A stored -1 (unparsable value)
			// clears the selection.
			this.cboPostfixOption.SelectedIndex = intPostfixOption;
			this.cboFilenameOption.SelectedIndex = intFilenameOption;
			switch (intFilenameOption)
			{
				case 0: //ask for filename
					this.cboPostfixOption.Enabled = false;
					this.txtCustomPostfix.Enabled = false;
					break;
				case 1: //same as input file name
					this.cboPostfixOption.Enabled = false;
					this.txtCustomPostfix.Enabled = false;
					break;
				case 2: //apply postfix
					this.cboPostfixOption.Enabled = true;
					if (intPostfixOption == 0) //custom postfix
					{
						this.txtCustomPostfix.Enabled = true;
					}
					else
					{
						this.txtCustomPostfix.Enabled = false;
					}
					break;
				default:
					break;
			}

			this.txtCustomPostfix.Text = customPostfix;

			this.chkCustomizedLocation.Checked = customLoc;
			// A saved folder that no longer exists is replaced by the Desktop and saved at once,
			// so the settings always hold an existing path after this runs.
			if (Directory.Exists(customLocation))
			{
				this.txtCustomizedLocation.Text = customLocation;
			}
			else
			{
				this.txtCustomizedLocation.Text = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				settings["OutPutDir"] = this.txtCustomizedLocation.Text;
				settings.SaveSettings();
			}
			this.txtCustomizedLocation.Enabled = customLoc;
			this.btnBrowseCustomLocation.Enabled =customLoc;
		}

		private void SavePDFSaveValues()
		{
			AscConverterSettings settings = AscConverterSettings.Instance;

			int intFilenameOption = 0;
			// An empty selection is stored as "-1", which the next load turns back into no
			// selection.
			intFilenameOption = this.cboFilenameOption.SelectedIndex;

			int intPostfixOption = this.cboPostfixOption.SelectedIndex;
			string customPostfix = this.txtCustomPostfix.Text;
			bool customLoc = this.chkCustomizedLocation.Checked;
			string customLocation = this.txtCustomizedLocation.Text;

			//Post processor has to be enabled in order to sign, seal, or open pdf
			//so this option is enabed if any of its child option (sub option) isd enabled
			settings["PostProcessorPSS"] = "1" ;

			settings["SignPDF"] = (this.chkSignPDF.Checked == true) ? "1" : "0";
			settings["SealPDF"] = (this.chkSealPDF.Checked == true) ? "1" : "0";
			settings["OpenInPSS"] = (this.chkOpenPDF.Checked == true) ? "1" : "0";
			settings["EmailPDF"] = (this.chkEmailPDF.Checked == true) ? "1" : "0";
			settings["AddBlankFields"] = (this.chkAddBlankFields.Checked == true) ? "1" : "0"; 

			// Stored as the combo index: 0 ask, 1 same as input, 2 apply postfix.
			string optionSet = string.Format("{0}", intFilenameOption);
			settings["OutPutFileAction"] = optionSet;

			optionSet = string.Format("{0}", intPostfixOption);
			settings["PostSettings"] = optionSet;

			settings["CustPostFix"] = customPostfix;

			// Folder text is saved even when the custom location is off, so it is kept for the
			// next time it is turned on.
			if (customLoc)
			{
				settings["DirectoryAction"] = "1";
			}
			else
			{
				settings["DirectoryAction"] = "0";
			}
			settings["OutPutDir"] = customLocation;

			settings.SaveSettings();
		}

		/// <summary>
		/// Settings values arrive as strings: "3" gives 3, null or "" gives 0, and "abc" gives -1.
		/// </summary>
		private int _stringToInt(string sValue)
		{
			if (string.IsNullOrEmpty(sValue))
			{
				return 0;
			}

			try
			{
				return int.Parse(sValue);
			}
			catch (Exception )
			{
				return -1;
			}
		}

		private void cboFilenameOption_SelectedIndexChanged(object sender, EventArgs e)
		{
			// for apply 'postfix to file name' only
			if (cboFilenameOption.SelectedIndex == 2)
			{
				// Choosing "apply postfix" enables only the postfix combo; the custom text box is
				// switched on by the postfix combo's own handler when index 0 is chosen.
				this.cboPostfixOption.Enabled = true;
			}
			else
			{
				// Any other filename option turns off both postfix controls.
				this.cboPostfixOption.Enabled = false;
				this.txtCustomPostfix.Enabled = false;
			}
		}

		private void cboPostfixOption_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only the custom postfix entry (index 0) needs typed text.
			if (this.cboPostfixOption.SelectedIndex == 0)
			{
				this.txtCustomPostfix.Enabled = true;
			}
			else
			{
				this.txtCustomPostfix.Enabled = false;
			}
		}

		private void chkCustomizedLocation_CheckedChanged(object sender, EventArgs e)
		{
			// The folder box and browse button follow the checkbox.
			bool isEnabled = this.chkCustomizedLocation.Checked;
			this.txtCustomizedLocation.Enabled = isEnabled;
			this.btnBrowseCustomLocation.Enabled = isEnabled;
		}

		private void btnBrowseCustomLocation_Click(object sender, EventArgs e)
		{
			FolderBrowserDialog folderDialog = new FolderBrowserDialog();
			folderDialog.Description = PLM["PRNTR_PROP_CTRL_TAB_PDF_SAVE_OPT_FOLDER_BROWSE_MSG"];

			// Starts in the preference's default destination folder if enabled, otherwise the
			// user's Documents folder; the text box changes only on OK.
			if (PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Enabled)
			{
				folderDialog.SelectedPath = PreferencesSingleton.Instance.Preferences.FileSettings.DefaultDestDir.Value;
			}
			else
			{
				folderDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}

			if (folderDialog.ShowDialog() == DialogResult.OK)
			{
				this.txtCustomizedLocation.Text = folderDialog.SelectedPath;
			}
		}

		#endregion PDFSave

		private void lstFiles_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Keeps the Remove button in step with the selection.
			this.updateGUI();
		}

		private void txtCustomPostfix_TextChanged(object sender, EventArgs e)
		{
			// Typing clears the blank-postfix error set in btnConvert_Click.
			this.errorProvider1.SetError(this.txtCustomPostfix, string.Empty);
		}

		protected override void Dispose(bool disposing)
		{
			// Disposes components such as the ErrorProvider created with this container.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The list view columns are added as Name, Size, Modified, Path; those positions fix the
		/// SubItems indices used when adding rows and writing FileStore.dat.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.ListColPath = new ColumnHeader();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.btnRemoveItem = new Button();
			this.btnAddFilesX = new ButtonX();
			this.btnAddFiles = new ButtonItem();
			this.btnAddFolder = new ButtonItem();
			this.ListColModified = new ColumnHeader();
			this.ListColSize = new ColumnHeader();
			this.ListColName = new ColumnHeader();
			this.lstFiles = new ListView();
			this.tableLayoutPanel3 = new TableLayoutPanel();
			this.tableLayoutPanel2 = new TableLayoutPanel();
			this.tableLayoutPanel4 = new TableLayoutPanel();
			this.tableLayoutPanel13 = new TableLayoutPanel();
			this.grpPostProcessing = new GroupBox();
			this.tableLayoutPanel11 = new TableLayoutPanel();
			this.chkEmailPDF = new CheckBox();
			this.chkSealPDF = new CheckBox();
			this.chkSignPDF = new CheckBox();
			this.chkAddBlankFields = new CheckBox();
			this.chkOpenPDF = new CheckBox();
			this.grpOutputFilename = new GroupBox();
			this.tableLayoutPanel12 = new TableLayoutPanel();
			this.lblFileName = new Label();
			this.txtCustomPostfix = new TextBox();
			this.cboPostfixOption = new ComboBox();
			this.cboFilenameOption = new ComboBox();
			this.lblCustomPostfix = new Label();
			this.lblPostfix = new Label();
			this.grpOutputFolder = new GroupBox();
			this.tableLayoutPanel9 = new TableLayoutPanel();
			this.btnBrowseCustomLocation = new Button();
			this.txtCustomizedLocation = new TextBox();
			this.chkCustomizedLocation = new CheckBox();
			this.tableLayoutPanel5 = new TableLayoutPanel();
			this.btnConvert = new Button();
			this.btnCancel = new Button();
			this.grpFilesToConvert = new GroupBox();
			this.errorProvider1 = new ErrorProvider(this.components);
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableLayoutPanel4.SuspendLayout();
			this.tableLayoutPanel13.SuspendLayout();
			this.grpPostProcessing.SuspendLayout();
			this.tableLayoutPanel11.SuspendLayout();
			this.grpOutputFilename.SuspendLayout();
			this.tableLayoutPanel12.SuspendLayout();
			this.grpOutputFolder.SuspendLayout();
			this.tableLayoutPanel9.SuspendLayout();
			this.tableLayoutPanel5.SuspendLayout();
			this.grpFilesToConvert.SuspendLayout();
			((ISupportInitialize)this.errorProvider1).BeginInit();
			this.SuspendLayout();
			//
			// ListColPath
			//
			this.ListColPath.Text = "Path";
			this.ListColPath.Width = 340;
			//
			// tableLayoutPanel1
			//
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 2;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 9.540636F));
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 621F));
			this.tableLayoutPanel1.Controls.Add(this.btnRemoveItem, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.btnAddFilesX, 0, 0);
			this.tableLayoutPanel1.Location = new Point(7, 9);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 4.958678F));
			this.tableLayoutPanel1.Size = new Size(728, 30);
			this.tableLayoutPanel1.TabIndex = 4;
			//
			// btnRemoveItem
			//
			this.btnRemoveItem.AutoSize = true;
			this.btnRemoveItem.Image = Resources.delete16x16;
			this.btnRemoveItem.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnRemoveItem.Location = new Point(110, 3);
			this.btnRemoveItem.Name = "btnRemoveItem";
			this.btnRemoveItem.Size = new Size(75, 23);
			this.btnRemoveItem.TabIndex = 10;
			this.btnRemoveItem.Text = "Remove";
			this.btnRemoveItem.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.btnRemoveItem.UseVisualStyleBackColor = true;
			this.btnRemoveItem.Click += new EventHandler(this.btnRemoveItem_Click);
			//
			// btnAddFilesX
			//
			this.btnAddFilesX.AccessibleRole = AccessibleRole.PushButton;
			this.btnAddFilesX.ColorTable = (eButtonColor)3;
			this.btnAddFilesX.Image = Resources.add_file_16x16;
			this.btnAddFilesX.Location = new Point(6, 3);
			this.btnAddFilesX.Margin = new Padding(6, 3, 3, 3);
			this.btnAddFilesX.Name = "btnAddFilesX";
			this.btnAddFilesX.Size = new Size(98, 23);
			this.btnAddFilesX.SubItems.AddRange(new BaseItem[] { this.btnAddFiles, this.btnAddFolder });
			this.btnAddFilesX.TabIndex = 1;
			this.btnAddFilesX.Text = "Add files...";
			this.btnAddFilesX.TextAlignment = eButtonTextAlignment.Left;
			this.btnAddFilesX.Click += new EventHandler(this.btnAddFiles_Click);
			//
			// btnAddFiles
			//
			this.btnAddFiles.Image = Resources.add_file_16x16;
			this.btnAddFiles.Name = "btnAddFiles";
			this.btnAddFiles.Text = "Add files";
			this.btnAddFiles.Click += new EventHandler(this.btnAddFiles_Click);
			//
			// btnAddFolder
			//
			this.btnAddFolder.Image = Resources.ad_folder_16x16;
			this.btnAddFolder.Name = "btnAddFolder";
			this.btnAddFolder.Text = "Add folder";
			this.btnAddFolder.Click += new EventHandler(this.btnAddFolder_Click);
			//
			// ListColModified
			//
			this.ListColModified.Text = "Modified";
			this.ListColModified.Width = 160;
			//
			// ListColSize
			//
			this.ListColSize.Text = "Size";
			this.ListColSize.TextAlign = HorizontalAlignment.Right;
			this.ListColSize.Width = 82;
			//
			// ListColName
			//
			this.ListColName.Text = "Name";
			this.ListColName.Width = 220;
			//
			// lstFiles
			//
			this.lstFiles.Columns.AddRange(new ColumnHeader[] { this.ListColName, this.ListColSize, this.ListColModified, this.ListColPath });
			this.lstFiles.Location = new Point(3, 3);
			this.lstFiles.Name = "lstFiles";
			this.lstFiles.Size = new Size(806, 193);
			this.lstFiles.TabIndex = 2;
			this.lstFiles.UseCompatibleStateImageBehavior = false;
			this.lstFiles.View = View.Details;
			this.lstFiles.SelectedIndexChanged += new EventHandler(this.lstFiles_SelectedIndexChanged);
			//
			// tableLayoutPanel3
			//
			this.tableLayoutPanel3.ColumnCount = 1;
			this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel3.Controls.Add(this.lstFiles, 0, 0);
			this.tableLayoutPanel3.Location = new Point(9, 13);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 1;
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 91.98473F));
			this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 199F));
			this.tableLayoutPanel3.Size = new Size(813, 199);
			this.tableLayoutPanel3.TabIndex = 0;
			//
			// tableLayoutPanel2
			//
			this.tableLayoutPanel2.ColumnCount = 1;
			this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel5, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.grpFilesToConvert, 0, 0);
			this.tableLayoutPanel2.Location = new Point(7, 41);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 3;
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 225F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 117F));
			this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
			this.tableLayoutPanel2.Size = new Size(842, 375);
			this.tableLayoutPanel2.TabIndex = 5;
			//
			// tableLayoutPanel4
			//
			this.tableLayoutPanel4.ColumnCount = 3;
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 268F));
			this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 331F));
			this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel13, 0, 0);
			this.tableLayoutPanel4.Controls.Add(this.grpOutputFilename, 1, 0);
			this.tableLayoutPanel4.Controls.Add(this.grpOutputFolder, 2, 0);
			this.tableLayoutPanel4.Location = new Point(3, 228);
			this.tableLayoutPanel4.Name = "tableLayoutPanel4";
			this.tableLayoutPanel4.RowCount = 1;
			this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel4.Size = new Size(836, 111);
			this.tableLayoutPanel4.TabIndex = 9;
			//
			// tableLayoutPanel13
			//
			this.tableLayoutPanel13.ColumnCount = 1;
			this.tableLayoutPanel13.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel13.Controls.Add(this.grpPostProcessing, 0, 0);
			this.tableLayoutPanel13.Dock = DockStyle.Fill;
			this.tableLayoutPanel13.Location = new Point(0, 0);
			this.tableLayoutPanel13.Margin = new Padding(0);
			this.tableLayoutPanel13.Name = "tableLayoutPanel13";
			this.tableLayoutPanel13.RowCount = 1;
			this.tableLayoutPanel13.RowStyles.Add(new RowStyle(SizeType.Percent, 21.84874F));
			this.tableLayoutPanel13.Size = new Size(237, 111);
			this.tableLayoutPanel13.TabIndex = 10;
			//
			// grpPostProcessing
			//
			this.grpPostProcessing.Controls.Add(this.tableLayoutPanel11);
			this.grpPostProcessing.Location = new Point(3, 3);
			this.grpPostProcessing.Name = "grpPostProcessing";
			this.grpPostProcessing.Size = new Size(231, 105);
			this.grpPostProcessing.TabIndex = 0;
			this.grpPostProcessing.TabStop = false;
			this.grpPostProcessing.Text = "After Converting...";
			//
			// tableLayoutPanel11
			//
			this.tableLayoutPanel11.ColumnCount = 2;
			this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel11.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel11.Controls.Add(this.chkEmailPDF, 1, 1);
			this.tableLayoutPanel11.Controls.Add(this.chkSealPDF, 0, 2);
			this.tableLayoutPanel11.Controls.Add(this.chkSignPDF, 0, 1);
			this.tableLayoutPanel11.Controls.Add(this.chkAddBlankFields, 0, 0);
			this.tableLayoutPanel11.Controls.Add(this.chkOpenPDF, 1, 0);
			this.tableLayoutPanel11.Location = new Point(9, 17);
			this.tableLayoutPanel11.Margin = new Padding(0);
			this.tableLayoutPanel11.Name = "tableLayoutPanel11";
			this.tableLayoutPanel11.RowCount = 3;
			this.tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Percent, 48.52941F));
			this.tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Percent, 51.47059F));
			this.tableLayoutPanel11.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
			this.tableLayoutPanel11.Size = new Size(219, 87);
			this.tableLayoutPanel11.TabIndex = 0;
			//
			// chkEmailPDF
			//
			this.chkEmailPDF.Anchor = AnchorStyles.Left;
			this.chkEmailPDF.AutoSize = true;
			this.chkEmailPDF.Location = new Point(112, 34);
			this.chkEmailPDF.Name = "chkEmailPDF";
			this.chkEmailPDF.Size = new Size(75, 17);
			this.chkEmailPDF.TabIndex = 3;
			this.chkEmailPDF.Text = "Email PDF";
			this.chkEmailPDF.UseVisualStyleBackColor = true;
			//
			// chkSealPDF
			//
			this.chkSealPDF.Anchor = AnchorStyles.Left;
			this.chkSealPDF.AutoSize = true;
			this.chkSealPDF.Location = new Point(3, 63);
			this.chkSealPDF.Name = "chkSealPDF";
			this.chkSealPDF.Size = new Size(71, 17);
			this.chkSealPDF.TabIndex = 7;
			this.chkSealPDF.Text = "Seal PDF";
			this.chkSealPDF.UseVisualStyleBackColor = true;
			//
			// chkSignPDF
			//
			this.chkSignPDF.Anchor = AnchorStyles.Left;
			this.chkSignPDF.AutoSize = true;
			this.chkSignPDF.Location = new Point(3, 34);
			this.chkSignPDF.Name = "chkSignPDF";
			this.chkSignPDF.Size = new Size(71, 17);
			this.chkSignPDF.TabIndex = 4;
			this.chkSignPDF.Text = "Sign PDF";
			this.chkSignPDF.UseVisualStyleBackColor = true;
			//
			// chkAddBlankFields
			//
			this.chkAddBlankFields.Anchor = AnchorStyles.Left;
			this.chkAddBlankFields.AutoSize = true;
			this.chkAddBlankFields.Location = new Point(3, 5);
			this.chkAddBlankFields.Name = "chkAddBlankFields";
			this.chkAddBlankFields.Size = new Size(101, 17);
			this.chkAddBlankFields.TabIndex = 6;
			this.chkAddBlankFields.Text = "Add blank fields";
			this.chkAddBlankFields.UseVisualStyleBackColor = true;
			//
			// chkOpenPDF
			//
			this.chkOpenPDF.Anchor = AnchorStyles.Left;
			this.chkOpenPDF.AutoSize = true;
			this.chkOpenPDF.Location = new Point(112, 5);
			this.chkOpenPDF.Name = "chkOpenPDF";
			this.chkOpenPDF.Size = new Size(76, 17);
			this.chkOpenPDF.TabIndex = 1;
			this.chkOpenPDF.Text = "Open PDF";
			this.chkOpenPDF.UseVisualStyleBackColor = true;
			//
			// grpOutputFilename
			//
			this.grpOutputFilename.Controls.Add(this.tableLayoutPanel12);
			this.grpOutputFilename.Location = new Point(240, 3);
			this.grpOutputFilename.Name = "grpOutputFilename";
			this.grpOutputFilename.Size = new Size(259, 105);
			this.grpOutputFilename.TabIndex = 11;
			this.grpOutputFilename.TabStop = false;
			this.grpOutputFilename.Text = "Output file name";
			//
			// tableLayoutPanel12
			//
			this.tableLayoutPanel12.ColumnCount = 2;
			this.tableLayoutPanel12.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 34.9835F));
			this.tableLayoutPanel12.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 65.0165F));
			this.tableLayoutPanel12.Controls.Add(this.lblFileName, 0, 0);
			this.tableLayoutPanel12.Controls.Add(this.txtCustomPostfix, 1, 2);
			this.tableLayoutPanel12.Controls.Add(this.cboPostfixOption, 1, 1);
			this.tableLayoutPanel12.Controls.Add(this.cboFilenameOption, 1, 0);
			this.tableLayoutPanel12.Controls.Add(this.lblCustomPostfix, 0, 2);
			this.tableLayoutPanel12.Controls.Add(this.lblPostfix, 0, 1);
			this.tableLayoutPanel12.Location = new Point(3, 17);
			this.tableLayoutPanel12.Margin = new Padding(0);
			this.tableLayoutPanel12.Name = "tableLayoutPanel12";
			this.tableLayoutPanel12.RowCount = 3;
			this.tableLayoutPanel12.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel12.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this.tableLayoutPanel12.RowStyles.Add(new RowStyle(SizeType.Absolute, 29F));
			this.tableLayoutPanel12.Size = new Size(251, 86);
			this.tableLayoutPanel12.TabIndex = 0;
			//
			// lblFileName
			//
			this.lblFileName.Anchor = AnchorStyles.Right;
			this.lblFileName.AutoSize = true;
			this.lblFileName.Location = new Point(32, 7);
			this.lblFileName.Name = "lblFileName";
			this.lblFileName.Size = new Size(52, 13);
			this.lblFileName.TabIndex = 14;
			this.lblFileName.Text = "File name";
			//
			// txtCustomPostfix
			//
			this.txtCustomPostfix.Anchor = AnchorStyles.Left;
			this.txtCustomPostfix.Enabled = false;
			this.txtCustomPostfix.Location = new Point(90, 61);
			this.txtCustomPostfix.Name = "txtCustomPostfix";
			this.txtCustomPostfix.Size = new Size(158, 20);
			this.txtCustomPostfix.TabIndex = 9;
			this.txtCustomPostfix.TextChanged += new EventHandler(this.txtCustomPostfix_TextChanged);
			//
			// cboPostfixOption
			//
			this.cboPostfixOption.Anchor = AnchorStyles.Left;
			this.cboPostfixOption.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboPostfixOption.Enabled = false;
			this.cboPostfixOption.FormattingEnabled = true;
			this.cboPostfixOption.Location = new Point(90, 31);
			this.cboPostfixOption.Name = "cboPostfixOption";
			this.cboPostfixOption.Size = new Size(158, 21);
			this.cboPostfixOption.TabIndex = 10;
			this.cboPostfixOption.SelectedIndexChanged += new EventHandler(this.cboPostfixOption_SelectedIndexChanged);
			//
			// cboFilenameOption
			//
			this.cboFilenameOption.Anchor = AnchorStyles.Left;
			this.cboFilenameOption.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboFilenameOption.FormattingEnabled = true;
			this.cboFilenameOption.Items.AddRange(new object[] { "Ask for file name", "Same as input", "Apply postfix to file name" });
			this.cboFilenameOption.Location = new Point(90, 3);
			this.cboFilenameOption.Name = "cboFilenameOption";
			this.cboFilenameOption.Size = new Size(158, 21);
			this.cboFilenameOption.TabIndex = 7;
			this.cboFilenameOption.SelectedIndexChanged += new EventHandler(this.cboFilenameOption_SelectedIndexChanged);
			//
			// lblCustomPostfix
			//
			this.lblCustomPostfix.Anchor = AnchorStyles.Right;
			this.lblCustomPostfix.AutoSize = true;
			this.lblCustomPostfix.Location = new Point(8, 64);
			this.lblCustomPostfix.Name = "lblCustomPostfix";
			this.lblCustomPostfix.Size = new Size(76, 13);
			this.lblCustomPostfix.TabIndex = 12;
			this.lblCustomPostfix.Text = "Custom Postfix";
			//
			// lblPostfix
			//
			this.lblPostfix.Anchor = AnchorStyles.Right;
			this.lblPostfix.AutoSize = true;
			this.lblPostfix.Location = new Point(46, 35);
			this.lblPostfix.Name = "lblPostfix";
			this.lblPostfix.Size = new Size(38, 13);
			this.lblPostfix.TabIndex = 11;
			this.lblPostfix.Text = "Postfix";
			//
			// grpOutputFolder
			//
			this.grpOutputFolder.Controls.Add(this.tableLayoutPanel9);
			this.grpOutputFolder.Location = new Point(508, 3);
			this.grpOutputFolder.Name = "grpOutputFolder";
			this.grpOutputFolder.Size = new Size(323, 105);
			this.grpOutputFolder.TabIndex = 12;
			this.grpOutputFolder.TabStop = false;
			this.grpOutputFolder.Text = "Output folder";
			//
			// tableLayoutPanel9
			//
			this.tableLayoutPanel9.Anchor = AnchorStyles.Left;
			this.tableLayoutPanel9.ColumnCount = 2;
			this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 89.06753F));
			this.tableLayoutPanel9.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10.93248F));
			this.tableLayoutPanel9.Controls.Add(this.btnBrowseCustomLocation, 1, 1);
			this.tableLayoutPanel9.Controls.Add(this.txtCustomizedLocation, 0, 1);
			this.tableLayoutPanel9.Controls.Add(this.chkCustomizedLocation, 0, 0);
			this.tableLayoutPanel9.Location = new Point(6, 17);
			this.tableLayoutPanel9.Name = "tableLayoutPanel9";
			this.tableLayoutPanel9.RowCount = 2;
			this.tableLayoutPanel9.RowStyles.Add(new RowStyle(SizeType.Percent, 45.3125F));
			this.tableLayoutPanel9.RowStyles.Add(new RowStyle(SizeType.Percent, 54.6875F));
			this.tableLayoutPanel9.Size = new Size(311, 56);
			this.tableLayoutPanel9.TabIndex = 0;
			//
			// btnBrowseCustomLocation
			//
			this.btnBrowseCustomLocation.Anchor = AnchorStyles.Left;
			this.btnBrowseCustomLocation.Location = new Point(279, 29);
			this.btnBrowseCustomLocation.Name = "btnBrowseCustomLocation";
			this.btnBrowseCustomLocation.Size = new Size(28, 23);
			this.btnBrowseCustomLocation.TabIndex = 2;
			this.btnBrowseCustomLocation.Text = "...";
			this.btnBrowseCustomLocation.UseVisualStyleBackColor = true;
			this.btnBrowseCustomLocation.Click += new EventHandler(this.btnBrowseCustomLocation_Click);
			//
			// txtCustomizedLocation
			//
			this.txtCustomizedLocation.Anchor = AnchorStyles.Left;
			this.txtCustomizedLocation.Location = new Point(3, 30);
			this.txtCustomizedLocation.Name = "txtCustomizedLocation";
			this.txtCustomizedLocation.Size = new Size(270, 20);
			this.txtCustomizedLocation.TabIndex = 1;
			//
			// chkCustomizedLocation
			//
			this.chkCustomizedLocation.Anchor = AnchorStyles.Left;
			this.chkCustomizedLocation.AutoSize = true;
			this.chkCustomizedLocation.Location = new Point(3, 4);
			this.chkCustomizedLocation.Name = "chkCustomizedLocation";
			this.chkCustomizedLocation.Size = new Size(114, 17);
			this.chkCustomizedLocation.TabIndex = 0;
			this.chkCustomizedLocation.Text = "Customize location";
			this.chkCustomizedLocation.UseVisualStyleBackColor = true;
			this.chkCustomizedLocation.CheckedChanged += new EventHandler(this.chkCustomizedLocation_CheckedChanged);
			//
			// tableLayoutPanel5
			//
			this.tableLayoutPanel5.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel5.ColumnCount = 3;
			this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 668F));
			this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 85F));
			this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 83F));
			this.tableLayoutPanel5.Controls.Add(this.btnConvert, 1, 0);
			this.tableLayoutPanel5.Controls.Add(this.btnCancel, 2, 0);
			this.tableLayoutPanel5.Location = new Point(3, 345);
			this.tableLayoutPanel5.Name = "tableLayoutPanel5";
			this.tableLayoutPanel5.RowCount = 1;
			this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tableLayoutPanel5.Size = new Size(836, 30);
			this.tableLayoutPanel5.TabIndex = 7;
			//
			// btnConvert
			//
			this.btnConvert.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnConvert.AutoSize = true;
			this.btnConvert.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.btnConvert.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnConvert.Location = new Point(675, 3);
			this.btnConvert.Name = "btnConvert";
			this.btnConvert.Size = new Size(75, 23);
			this.btnConvert.TabIndex = 6;
			this.btnConvert.Text = "Convert";
			this.btnConvert.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.btnConvert.UseVisualStyleBackColor = true;
			this.btnConvert.Click += new EventHandler(this.btnConvert_Click);
			//
			// btnCancel
			//
			this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.btnCancel.AutoSize = true;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnCancel.Location = new Point(758, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			//
			// grpFilesToConvert
			//
			this.grpFilesToConvert.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.grpFilesToConvert.Controls.Add(this.tableLayoutPanel3);
			this.grpFilesToConvert.Location = new Point(6, 3);
			this.grpFilesToConvert.Margin = new Padding(6, 3, 3, 3);
			this.grpFilesToConvert.Name = "grpFilesToConvert";
			this.grpFilesToConvert.Size = new Size(828, 218);
			this.grpFilesToConvert.TabIndex = 0;
			this.grpFilesToConvert.TabStop = false;
			this.grpFilesToConvert.Text = "Files to convert";
			//
			// errorProvider1
			//
			this.errorProvider1.ContainerControl = this;
			//
			// BatchPDFConverterForm
			//
			this.AcceptButton = this.btnConvert;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(854, 421);
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.tableLayoutPanel2);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "BatchPDFConverterForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "BatchPDFConverterForm";
			this.Load += new EventHandler(this.BatchPDFConverterForm_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel4.ResumeLayout(false);
			this.tableLayoutPanel13.ResumeLayout(false);
			this.grpPostProcessing.ResumeLayout(false);
			this.tableLayoutPanel11.ResumeLayout(false);
			this.tableLayoutPanel11.PerformLayout();
			this.grpOutputFilename.ResumeLayout(false);
			this.tableLayoutPanel12.ResumeLayout(false);
			this.tableLayoutPanel12.PerformLayout();
			this.grpOutputFolder.ResumeLayout(false);
			this.tableLayoutPanel9.ResumeLayout(false);
			this.tableLayoutPanel9.PerformLayout();
			this.tableLayoutPanel5.ResumeLayout(false);
			this.tableLayoutPanel5.PerformLayout();
			this.grpFilesToConvert.ResumeLayout(false);
			((ISupportInitialize)this.errorProvider1).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
