/*
 * A dialog that collects a signature field name and the pages to place it on, checks the name
 * against fields already known, and can record a preferred signature location with an appearance.
 * The caller sets PdfPages, CurrentPage, FormFields, FormFieldsManager and SignatureAppearances
 * before showing it, because Load builds the page list from PdfPages and selects the CurrentPage
 * index. On OK, the name is validated and, if the preferred box is ticked, prefferedSigLocInfo is
 * filled from the list selection. The caller then reads SignatureName, SelectedPageNumber,
 * selectedIndex and IsPreffered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PDFSnS.XML;
using PDFSnSLib;
using SignatureAppearance = PDFSnS.XML.SignatureAppearance;

namespace PDFSnS {
  public partial class PDFSnSAddSignatureFieldfrm : Form {
    public PDFSnSAddSignatureFieldfrm() {
      InitializeComponent();
      this._SelectedPageNumber = new List<int>();
      _prefferedSigLocInfo = new PrefferedSigLocInfo();
      SetLanguageSpecificData();
    }
    public FormFieldsManager FormFieldsManager {
      get { return _formFieldManager; }
      set { _formFieldManager = value; }
    }

    private PSSLanguageManager _language_mgr = PSSLanguageManager.Instance;

    /// <summary>
    /// Edit mode for an existing blank field: the name is copied and locked, and the saved
    /// preferred info, appearance and list index are reused. Setting Checked here raises
    /// CheckedChanged, so the appearance button's enabled state matches the saved flag.
    /// </summary>
    public PDFSnSAddSignatureFieldfrm(ref BlankSignatureControl blankFiled) {
      InitializeComponent();
      this._SelectedPageNumber = new List<int>();
      SetLanguageSpecificData();
      this.txtSignatureFieldName.Text = blankFiled.Name;
      this.txtSignatureFieldName.Enabled = false;
      this.chkSavePrfSigLoc.Checked = blankFiled.IsPreffered;
      this._prefferedSigLocInfo = blankFiled.PrefferedSignatureInfo;
      this._sigAppearanceObject = blankFiled.PrefferedSignatureInfo.signatureAppearance;
      // CurrentPage is a list index, not a page number: 0 is First, 1 is Last, 2 is All, and 3
      // onward is page 1 onward.
      this.CurrentPage = blankFiled.PageOptionsIndex;
    }

    void SetLanguageSpecificData() {
      this.Text = _language_mgr["TTL_DLG_ADD_SIGNATURE_FIELD"];
      lblSigFieldName.Text = _language_mgr["ASF_LBL_SIG_FIELD_NAME"];
      lblSelectedPages.Text = _language_mgr["ASF_LBL_SELECTED_PAGES"];

      chkSavePrfSigLoc.Text = _language_mgr["ASF_CHK_SAVE_PREF_SIG_LOC"];

      btnPreSigApp.Text = _language_mgr["ASF_BTN_PREF_SIG_APPEARANCE"];
      btnOk.Text = _language_mgr["CSA_BTN_OK"];
      btnCancel.Text = _language_mgr["CSA_BTN_CANCEL"];
    }

    private void PDFSnSAddSignatureFieldfrm_Load(object sender, EventArgs e) {
      AddListItems();
      this.lstSelectedPages.SelectedIndex = this.CurrentPage;
    }

    /// <summary>
    /// Replaces the designer's fixed items with localized entries. For example, PdfPages = 3 gives
    /// six items: First, Last, All, Page 1, Page 2, Page 3. PdfPages must already be set, or only
    /// the three fixed entries appear.
    /// </summary>
    private void AddListItems() {
      //Add list box items
      lstSelectedPages.Items.Clear();
      lstSelectedPages.Items.Add(_language_mgr["RB_DLG_PDF_SIGNING_First"]);
      lstSelectedPages.Items.Add(_language_mgr["RB_DLG_PDF_SIGNING_Last"]);
      lstSelectedPages.Items.Add(_language_mgr["RB_DLG_PDF_SIGNING_All"]);
      for (long i = 1; i <= this.PdfPages; i++) {
        lstSelectedPages.Items.Add(_language_mgr["MF_RB_BTN_PAGE"] + " " + i.ToString());
      }
    }

    public SignatureAppearance SigAppearanceObject {
      get { return _sigAppearanceObject; }
      set { _sigAppearanceObject = value; }
    }

    public string SignatureName {
      get { return txtSignatureFieldName.Text.Trim(); }
      set { txtSignatureFieldName.Text = value; }
    }

    public int CurrentPage {
      get { return this._CurrentPage; }
      set { this._CurrentPage = value; }
    }

    public int SignatureNumber {
      get { return this._SignatureNumber; }
      // Setting the number overwrites whatever name is in the text box with "Signature - N".
      set {
        this._SignatureNumber = value;
        this.txtSignatureFieldName.Text = "Signature - " + _SignatureNumber.ToString();
      }
    }

    public int PdfPages {
      get { return this._pdfPages; }
      set { this._pdfPages = value; }
    }

    public List<int> SelectedPageNumber {
      // Each read rebuilds the list from the current list box selection, so a value given to the
      // setter is replaced on the next read.
      get {
        this.GetSelectedPage();
        return this._SelectedPageNumber;
      }
      set { this._SelectedPageNumber = value; }
    }

    public bool IsPreffered { get { return chkSavePrfSigLoc.Checked; } }

    internal PrefferedSigLocInfo prefferedSigLocInfo {
      get { return this._prefferedSigLocInfo; }
      set { this._prefferedSigLocInfo = value; }
    }

    public Dictionary<int, List<Control>> FormFields {
      get { return _formFields; }
      set { _formFields = value; }
    }

    public SignatureAppearances SignatureAppearances {
      get { return _signatureAppearances; }
      set { _signatureAppearances = value; }
    }

    /// <summary>
    /// Selected items arrive in list order, so First, Last or All is met before any page entry.
    /// Whichever of those comes first decides the result and stops the loop, and any page entries
    /// are ignored. With PdfPages = 4 and All selected, the result is 1,2,3,4.
    /// </summary>
    private void GetSelectedPage() {
      this._SelectedPageNumber = new List<int>();
      ListBox.SelectedObjectCollection objsColl = this.lstSelectedPages.SelectedItems;
      foreach (string obj in objsColl) {
        if (obj == _language_mgr["RB_DLG_PDF_SIGNING_First"]) {
          this._SelectedPageNumber.Add(1);
          break;
        } else if (obj == _language_mgr["RB_DLG_PDF_SIGNING_Last"]) {
          this._SelectedPageNumber.Add(this.PdfPages);
          break;
        } else if (obj == _language_mgr["RB_DLG_PDF_SIGNING_All"]) {
          for (int i = 1; i <= this.PdfPages; i++) {
            this._SelectedPageNumber.Add(i);
          }
          break;
        } else {
          // Removing only the prefix length leaves a leading space, for example " 12", which
          // Int32.Parse accepts.
          this._SelectedPageNumber.Add(Int32.Parse(obj.Remove(0, _language_mgr["MF_RB_BTN_PAGE"].Length)));
        }

      }
    }

    private void txtSignatureFieldName_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
      string ValidationMessage = null;
      // A blank or whitespace-only name fails at once, and the duplicate checks below are skipped.
      if (string.IsNullOrEmpty(txtSignatureFieldName.Text.Trim())) {
        ValidationMessage = _language_mgr["ASF_ERROR_LBL_SIG_NAME_NOT_EMPTY"];
        e.Cancel = true;
        errSignatureFieldName.SetError(txtSignatureFieldName, ValidationMessage);
      }


      if (!e.Cancel && this._formFields != null) {
        // Pages are looked up by keys 1 through Count. Each break leaves only the current page's
        // loop, so later pages are still scanned.
        for (int pageNo = 0; pageNo < this._formFields.Count; pageNo++) {
          foreach (var controlObject in this._formFields[pageNo + 1]) {
            SignatureAdapter adapter = controlObject as SignatureAdapter;
            if (adapter != null) {
              if (string.Compare(adapter.Name.Trim(), this.txtSignatureFieldName.Text.Trim()) == 0) {
                ValidationMessage = _language_mgr["ASF_ERROR_LBL_SIG_NAME_EXSISTS"];
                e.Cancel = true;
                errSignatureFieldName.SetError(txtSignatureFieldName, ValidationMessage);
                break;
              }
            } else {
              BlankSignatureControl blank = controlObject as BlankSignatureControl;
              if (blank != null) {
                if (string.Compare(blank.Name.Trim(), this.txtSignatureFieldName.Text.Trim()) == 0) {
                  ValidationMessage = _language_mgr["ASF_ERROR_LBL_SIG_NAME_EXSISTS"];
                  e.Cancel = true;
                  errSignatureFieldName.SetError(txtSignatureFieldName, ValidationMessage);
                  break;
                }
              }
            }
          }
        }

        // Also rejects names already present in the PDF's existing fields, using the manager's
        // FieldNames keys.
        if (_formFieldManager != null) {
          foreach (var name in _formFieldManager.FieldNames.Keys) {
            if (string.Compare(name.Trim(), this.txtSignatureFieldName.Text.Trim()) == 0) {
              ValidationMessage = _language_mgr["ASF_ERROR_LBL_SIG_NAME_EXSISTS"];
              e.Cancel = true;
              errSignatureFieldName.SetError(txtSignatureFieldName, ValidationMessage);
              break;
            }
          }
        }
      }

      // When the name passed, ValidationMessage is still null here, which clears any earlier error
      // icon.
      errSignatureFieldName.SetError(sender as Control, ValidationMessage);
    }

    private void btnOk_Click(object sender, EventArgs e) {
      // OK closes the dialog only when the name is valid (btnOk carries no DialogResult, as Mono
      // closes a modal dialog once it is set). The steps below still run.
      if (this.ValidateChildren(ValidationConstraints.TabStop) == false) {
        this.DialogResult = System.Windows.Forms.DialogResult.None;
      } else {
        this.DialogResult = System.Windows.Forms.DialogResult.OK;
      }

      // Preferred info is written whether or not validation passed. With no appearance chosen, the
      // one named as the default is used, and _signatureAppearances must be set for that lookup.
      if (this.IsPreffered) {
        if (this._sigAppearanceObject == null) {
          foreach (SignatureAppearance appearance in this._signatureAppearances.Appearances) {
            if (string.Compare(appearance.Name, this._signatureAppearances.Default) == 0) {
              this._sigAppearanceObject = appearance;
              break;
            }
          }
        }
        this._prefferedSigLocInfo.signatureAppearance = this._sigAppearanceObject;
        this._prefferedSigLocInfo.preferredSignature = new PreferredSignature();
        this._prefferedSigLocInfo.preferredSignature.Name = this.txtSignatureFieldName.Text.Trim();
        if (this._sigAppearanceObject != null)
          this._prefferedSigLocInfo.preferredSignature.SignatureAppearanceName = this._sigAppearanceObject.Name;
        this._prefferedSigLocInfo.preferredSignature.SignOnPages = new SignOnPages();
        ListBox.SelectedIndexCollection selected = lstSelectedPages.SelectedIndices;
        PageType pageType;
        string pageNumbers = string.Empty;
        // Fixed entries take precedence in index order 0, 1, 2. Page numbers are recorded only
        // when none of them is selected.
        if (selected.Contains(0)) {
          pageType = PageType.First;
        } else if (selected.Contains(1)) {
          pageType = PageType.Last;
        } else if (selected.Contains(2)) {
          pageType = PageType.AllPages;
        } else {
          pageType = PageType.Others;
          foreach (string obj in lstSelectedPages.SelectedItems) {
            // The extra 1 also strips the space after the prefix. For example, "Page 5" gives "5".
            string pageNo = obj.Remove(0, _language_mgr["MF_RB_BTN_PAGE"].Length + 1);
            pageNumbers = pageNumbers + pageNo + ",";
          }

          // Drops the trailing comma: "2,5," becomes "2,5", and a single "2," becomes "2". When
          // nothing is selected the string stays empty.
          if (pageNumbers.Length > 1) {
            pageNumbers = pageNumbers.Remove(pageNumbers.Length - 1, 1);
          }
        }

        this._prefferedSigLocInfo.preferredSignature.SignOnPages.PageType = pageType;
        this._prefferedSigLocInfo.preferredSignature.SignOnPages.PageNos = pageNumbers;
      }

      // SelectedIndex is the lowest selected index, or -1 when nothing is selected.
      selectedIndex = this.lstSelectedPages.SelectedIndex;
    }

    private void btnPreSigApp_Click(object sender, EventArgs e) {
      PDFSnSSignatureAppearancefrm appearancefrm = new PDFSnSSignatureAppearancefrm();
      appearancefrm.signatureAppearances = this._signatureAppearances;
      appearancefrm.SelectedAppearance = this._sigAppearanceObject;
      // Cancelling the appearance dialog keeps the current appearance unchanged.
      if (DialogResult.OK != appearancefrm.ShowDialog())
        return;
      // If the dialog returns no selection and no appearance matches the default name, this new
      // empty appearance is what remains.
      this._sigAppearanceObject = new SignatureAppearance();
      if (appearancefrm.SelectedAppearance == null) {
        foreach (SignatureAppearance appearance in this._signatureAppearances.Appearances) {
          if (string.Compare(appearance.Name, this._signatureAppearances.Default) == 0) {
            this._sigAppearanceObject = appearance;
            break;
          }
        }
      } else {
        this._sigAppearanceObject = appearancefrm.SelectedAppearance;
      }

    }

    /// <summary>
    /// An appearance can be chosen only while saving as preferred bounds, since only btnOk_Click's
    /// preferred branch uses it.
    /// </summary>
    private void chkSavePrfSigLoc_CheckedChanged(object sender, EventArgs e) {
      btnPreSigApp.Enabled = chkSavePrfSigLoc.Checked;
    }
  }
}
