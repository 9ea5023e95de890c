/*
 * Keeps the main window's ribbon and status bar in step with the active MDI child and routes
 * document commands to it. Mainfrm_MdiChildActivate does the full refresh on activation. It works
 * through page labels, navigation and zoom controls, then encryption permissions and certification
 * level, then license state, and later blocks override earlier ones. The page-change, thumbnail
 * and next/back handlers redo only the page label and navigation part. The zoom, sign, seal, field
 * and panel handlers act on the active child; each returns quietly when it is absent or of another
 * type. Zoom values are offsets from 100%, so a zoomFactor of 50 shows as 150% and sets the slider
 * to 150.
 */
using System;
using Microsoft.Win32;
using System.ComponentModel;
using System.Windows.Forms;
using System.Management;
using NLog;
using System.Drawing;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Drawing.Imaging;
using System.Xml.XPath;
using System.Security.Cryptography.Xml;
using System.Security;
using System.Security.Permissions;
using System.Drawing.Drawing2D;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Metro;
using DevComponents.Editors.DateTimeAdv;
using DevComponents.DotNetBar.Controls;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.Ribbon;
using System.Net.Sockets;
using PdfDocument = PDFSnSLib.PdfDocument;
using System.Drawing.Text;
using System.Resources;
using System.ComponentModel.Design;
using System.IO.Compression;
using PDFSnSBizRules;

namespace PDFSnS
{
  public partial class MainForm : DevComponents.DotNetBar.Office2007RibbonForm
  {
    public void Mainfrm_MdiChildActivate(Object sender, EventArgs e)
    {
      // The browser form is left out because the explicit cast to MDIChildForm below would fail
      // for it. Any other active child has its stored zoom applied again before the controls are
      // refreshed.
      if (this.ActiveMdiChild != null && !(this.ActiveMdiChild is PDFSnS.MelvoraIntegration.MelvoraBrowserForm))
        Zoom(((MDIChildForm)this.ActiveMdiChild).GetZoomFactor());

      if (this.ActiveMdiChild is PDFSnS.MelvoraIntegration.MDIMelvoraChildForm)
      {
        // Melvora children have their own activation logic; returning stops the PDF rules below from
        // overriding it.
        Mainfrm_MdiMelvoraChildActivate(sender, e);
        return;
      }

      // The browser form gets a disabled menu and a "0/0" page label. The as-cast below gives null
      // for it unless its type derives from MDIChildForm, and then the method stops there.
      if (this.ActiveMdiChild is PDFSnS.MelvoraIntegration.MelvoraBrowserForm)
      {
        SetMenuStatus(false);
        sbTextPageStatus.Text = lblPage.Text = " " + PLM["MF_RB_BTN_PAGE"] + " 0/0";
        btnDocProperties.Visible = false;
        btnRefreshMelvora.Enabled = true;
      }

      // From here on the child is a PDF view. Every later control update reads its state.
      MDIChildForm p2PdfView = this.ActiveMdiChild as MDIChildForm;
      if (p2PdfView == null)
        return;

      //update mdi child settings
      btnDocProperties.Visible = true;
      btnRefreshMelvora.Enabled = false;
      btnApplySavedBlankField.Visible = true;

      // Disable Menu Item Buttons
      SetMenuStatus(false);

      // Update form title and page label with current page
      int pageCount = p2PdfView.PDFRenderer.PageCount;
      // CurrentPage is zero-based, so page index 0 of a 5-page file shows as "1/5".
      lblPage.Text = PLM["MF_RB_BTN_PAGE"] + " " + (p2PdfView.CurrentPage + 1) + "/" + pageCount;

      sbTextPageStatus.TextBox.TextAlign = HorizontalAlignment.Center;
      sbTextPageStatus.TextBox.ForeColor = System.Drawing.Color.Black;
      sbTextPageStatus.TextBox.ReadOnly = true;
      sbTextPageStatus.TextBox.Enabled = true;
      sbTextPageStatus.TextBox.Text = PLM["MF_RB_BTN_PAGE"] + " " + (p2PdfView.CurrentPage + 1) + "/" + pageCount;

      // A view with no loaded document keeps the menu disabled from the step above but still shows
      // its page label.
      if (p2PdfView.PdfDocument == null)
        return;

      // Enable Menu Item Button
      SetMenuStatus(true);

      // Enable next/back page button if it is so
      sbBtnNext.Enabled = btnNext.Enabled = (p2PdfView.CurrentPage + 1 == pageCount) ? false : true;
      sbBtnBack.Enabled = btnBack.Enabled = (p2PdfView.CurrentPage + 1 == 1) ? false : true;

      // Enable or disable zoom buttons based on zoom factor

      // If zoom level reaches 1600% then the button should be disabled
      btnZoomIn.Enabled = ((p2PdfView.zoomFactor < 1500) ? true : false);

      // If zoom level is 10% then the button should be disabled
      btnZoomOut.Enabled = ((p2PdfView.zoomFactor == -90) ? false : true);

      // Update slider scrolling while when the user use a zoom in/out buttons
      if (sbZoomSlider.Value != (int)p2PdfView.zoomFactor + 100)
        sbZoomSlider.Value = (int)p2PdfView.zoomFactor + 100;

      sbZoomSlider.Enabled = true;
      
      // Encrypted files take the permission-bit branch. Unencrypted files that carry signatures
      // take the certification-level branch. Other files keep whatever SetMenuStatus(true)
      // enabled.
      bool bEncrytped = p2PdfView.PdfDocument.EncryptionType != PdfDocument.EncryptType.NotEncrypted;

      if (bEncrytped)
      {
        // && binds tighter than ||, so this reads as (no fill-in AND no modify AND no annotate) OR
        // password encryption OR a no-changes certification. Any one of the last two disables
        // signing, whatever the permission bits say.
        if ((p2PdfView.PdfDocument.Permissions & PdfDocument.AllowFillIn) == 0   // fill in forms
          && (p2PdfView.PdfDocument.Permissions & PdfDocument.AllowModifyContents) == 0    // modify contents
          && (p2PdfView.PdfDocument.Permissions & PdfDocument.AllowModifyAnnotations) == 0 || // add annotations
          (p2PdfView.PdfDocument.EncryptionType == PdfDocument.EncryptType.PasswordEncrypted ||
          p2PdfView.PdfDocument.CertificationLevel == PdfDocument.CertifyLevel.NoChangesAllowed))
        {
          btnSigField.Enabled = btnAddSigField.Enabled = false;
          btnSign.Enabled = false;
          btnOneClickSign.Enabled = false;
        }

        // Disabled rotation and seal tools 
        btnRotateLeft.Enabled = btnRotateRight.Enabled = btnSignSeal.Enabled = btnSeal.Enabled = !bEncrytped;
        
        // High quality print (2048) and print (4)
        if ((p2PdfView.PdfDocument.Permissions & PdfDocument.AllowPrinting) == PdfDocument.AllowPrinting ||
          (p2PdfView.PdfDocument.Permissions & PdfDocument.AllowDegradedPrinting) == PdfDocument.AllowDegradedPrinting)
        {
          btnPrint.Enabled = true;
          btnMnuPrint.Enabled = true;
        }
        else
        {
          btnPrint.Enabled = false;
          btnMnuPrint.Enabled = false;
        }

        // Add annotations
        if ((p2PdfView.PdfDocument.Permissions & PdfDocument.AllowModifyAnnotations) != PdfDocument.AllowModifyAnnotations)
        {          
          btnStickyNote.Enabled = false;
          btnStamp.Enabled = false;
          btnAddInkStamp.Enabled = false;
          btnAttachFile.Enabled = false;
          btnWatermark.Enabled = false;

          // Handle Form Creation Buttons

          btnTextField.Enabled = false;
          btnRadiobox.Enabled = false;
          btnCheckBox.Enabled = false;
          btnListBox.Enabled = false;
          btnComboBox.Enabled = false;
          btnSubmitButton.Enabled = false;
        }

        // Extract contents
        if ((p2PdfView.PdfDocument.Permissions & PdfDocument.AllowCopy) != PdfDocument.AllowCopy)
        {
          btnExportPdfAsImages.Enabled = false;
        }
      }
      else if (p2PdfView.PdfDocument.HasSignatures)
      {
        PdfDocument.CertifyLevel level = p2PdfView.PdfDocument.CertificationLevel;
        // Each level turns off its own set of tools. NoChangesAllowed also disables every save
        // command, and the two form-filling levels keep Save and Save As enabled.
        switch (level)
        {
          case PdfDocument.CertifyLevel.NoChangesAllowed:
            btnSign.Enabled = false;
            btnSeal.Enabled = false;
            btnOneClickSign.Enabled = false;
            btnSignSeal.Enabled = false;
            btnSigField.Enabled = btnAddSigField.Enabled = false;
            btnMnuSave.Enabled = false;
            buttonSave.Enabled = false;
            btnSave.Enabled = false;
            btnSaveAs.Enabled = false;
            btnStickyNote.Enabled = false;
            btnStamp.Enabled = false;
            btnAddInkStamp.Enabled = false;
            btnTextField.Enabled = false;
            btnRadiobox.Enabled = false;
            btnCheckBox.Enabled = false;
            btnListBox.Enabled = false;
            btnComboBox.Enabled = false;
            btnSubmitButton.Enabled = false;
            btnRadiobox.Enabled = false;
            btnCheckBox.Enabled = false;
            btnListBox.Enabled = false;
            btnComboBox.Enabled = false;
            btnSubmitButton.Enabled = false;
            btnAttachFile.Enabled = false;
            btnWatermark.Enabled = false;
            btnRotateLeft.Enabled = false;
            btnRotateRight.Enabled = false;
            break;
          case PdfDocument.CertifyLevel.FormFilling:
            // Signing stays possible only while the document still has an unsigned signature field
            // to fill.
            btnSign.Enabled = p2PdfView.PdfDocument.HasBlankSignatureFields;
            btnOneClickSign.Enabled = false;
            btnSeal.Enabled = false;
            btnSignSeal.Enabled = false;
            btnSigField.Enabled = btnAddSigField.Enabled = false;
            btnSave.Enabled = true;
            btnSaveAs.Enabled = true;
            btnStickyNote.Enabled = false;
            btnStamp.Enabled = false;
            btnAddInkStamp.Enabled = false;
            btnTextField.Enabled = false;
            btnRadiobox.Enabled = false;
            btnCheckBox.Enabled = false;
            btnListBox.Enabled = false;
            btnComboBox.Enabled = false;
            btnSubmitButton.Enabled = false;
            btnRadiobox.Enabled = false;
            btnCheckBox.Enabled = false;
            btnListBox.Enabled = false;
            btnComboBox.Enabled = false;
            btnSubmitButton.Enabled = false;
            btnAttachFile.Enabled = false;
            btnWatermark.Enabled = false;
            btnRotateLeft.Enabled = false;
            btnRotateRight.Enabled = false;
            break;
          case PdfDocument.CertifyLevel.FormFillingAndAnnotations:
            btnSign.Enabled = p2PdfView.PdfDocument.HasBlankSignatureFields;
            btnOneClickSign.Enabled = false;
            btnSeal.Enabled = false;
            btnSignSeal.Enabled = false;
            btnSigField.Enabled = btnAddSigField.Enabled = false;
            btnSave.Enabled = true;
            btnSaveAs.Enabled = true;
            btnWatermark.Enabled = false;
            btnRotateLeft.Enabled = false;
            btnRotateRight.Enabled = false;
            break;
          default:
            break;
        }

        // HasSignatures is true inside this branch, so for the enum's default level this sets
        // rotation and both seal tools to false.
        if (level == default(PdfDocument.CertifyLevel))
        {
          // Disable rotation if the document contains digital signature
          btnRotateLeft.Enabled = btnRotateRight.Enabled = btnSignSeal.Enabled = btnSeal.Enabled = !p2PdfView.PdfDocument.HasSignatures;
        }
      }

      // Verify Signature Button
      btnVerifySig.Enabled = p2PdfView.PdfDocument.HasSignatures;

      // Update Checkbox of the Tool Bar options
      btnCustomZoom.Text = (p2PdfView.zoomFactor + 100).ToString() + "%";
      // The panel check boxes show the shared application settings, not values stored per
      // document.
      chkSignature.Checked = ApplicationSettings.Signatures;
      chkThumbnails.Checked = ApplicationSettings.Thumbnails;
      chkBookmarks.Checked = ApplicationSettings.Bookmarks;

      // Update Check Button when user selected another form using the tab
      SetCheckZoomButtons(false);
      CheckZoomButton((int)(p2PdfView.zoomFactor + 100));

      // Check License to turn off some annot / Tools

      bool bLicValid = MDIChildForm.LicenseValidated;
      // This block runs after the permission and certification rules, so an unvalidated license
      // turns these tools off whatever those rules set.
      if (!bLicValid)
      {
        btnSeal.Enabled = bLicValid;
        btnSignSeal.Enabled = bLicValid;
        btnSign.Enabled = bLicValid;
        btnSeal.Enabled = bLicValid;
        btnSave.Enabled = btnSaveAs.Enabled = btnMnuSave.Enabled = bLicValid;
        btnSigField.Enabled = btnAddSigField.Enabled = bLicValid;
        btnPreferences.Enabled = bLicValid;
        btnEmail.Enabled = bLicValid;
        btnPrint.Enabled = bLicValid;
        btnMnuPrint.Enabled = bLicValid;

        btnWatermark.Enabled = bLicValid;

        btnRotateLeft.Enabled = bLicValid;
        btnRotateRight.Enabled = bLicValid;

        btnRadiobox.Enabled = bLicValid;
        btnCheckBox.Enabled = bLicValid;
        btnSubmitButton.Enabled = bLicValid;
        btnListBox.Enabled = bLicValid;
        btnComboBox.Enabled = bLicValid;
        btnTextField.Enabled = bLicValid;
      }

      // Reposition ribbon bars.
      RecalcLayoutRibbonsBars();

    }
    private void mdiChildfrm_AutoHideChanged()
    {
      MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
    }//end mdiChildfrm_AutoHideChanged()

    /// <summary>
    /// The page count here comes from PdfDocument.NumberOfPages, while activation and next/back use
    /// PDFRenderer.PageCount.
    /// </summary>
    private void MyPDFSnSChildfrm_ThumbnailSelectionChanged()
    {
      MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
      if (activeDoc == null || activeDoc.PdfDocument == null)
        return;


      // Enable next/back page button if it is so
      btnNext.Enabled = (activeDoc.CurrentPage + 1 == activeDoc.PdfDocument.NumberOfPages) ? false : true;
      sbBtnNext.Enabled = (activeDoc.CurrentPage + 1 == activeDoc.PdfDocument.NumberOfPages) ? false : true;
      btnBack.Enabled = (activeDoc.CurrentPage + 1 == 1) ? false : true;
      sbBtnBack.Enabled = (activeDoc.CurrentPage + 1 == 1) ? false : true;

      // Update status bar
      lblPage.Text = PLM["MF_RB_BTN_PAGE"] + " " + (activeDoc.CurrentPage + 1) + "/" + activeDoc.PdfDocument.NumberOfPages;

      sbTextPageStatus.TextBox.TextAlign = HorizontalAlignment.Center;
      sbTextPageStatus.TextBox.Text = PLM["MF_RB_BTN_PAGE"] + " " + (activeDoc.CurrentPage + 1) + "/" + activeDoc.PdfDocument.NumberOfPages;

      RecalcLayoutRibbonsBars();
    }

    /// <summary>
    /// pageNumber is zero-based. With pageNumber 4 in a 5-page document the label reads "5/5" and
    /// Next is disabled.
    /// </summary>
    internal void childFrm_PageChangedEventHandler(int pageNumber)
    {
      MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
      if (activeDoc == null || activeDoc.PdfDocument == null)
        return;


      // Update status bar
      lblPage.Text = PLM["MF_RB_BTN_PAGE"] + " " + (pageNumber + 1) + "/" + activeDoc.PdfDocument.NumberOfPages;

      sbTextPageStatus.TextBox.TextAlign = HorizontalAlignment.Center;
      sbTextPageStatus.TextBox.Text = PLM["MF_RB_BTN_PAGE"] + " " + (pageNumber + 1) + "/" + activeDoc.PdfDocument.NumberOfPages;

      RecalcLayoutRibbonsBars();

      // To enable back button if this is not the first page
      btnBack.Enabled = ((pageNumber + 1 > 1) ? true : false);
      sbBtnBack.Enabled = ((pageNumber + 1 > 1) ? true : false);
      btnNext.Enabled = (pageNumber + 1 == activeDoc.PdfDocument.NumberOfPages) ? false : true;
      sbBtnNext.Enabled = (pageNumber + 1 == activeDoc.PdfDocument.NumberOfPages) ? false : true;
    }

    /// <summary>
    ///   This will focus or load the file being requested.
    /// </summary>
    /// <param name="TagName">string: The Tag Name of the Tab</param>
    /// <returns>bool: The status of the call</returns>
    public bool IsPDFLoaded(string TagName)
    {
      // Variable for return value
      bool bStatus = false;

      // Loop thru the renamed tabs
      foreach (Form tabContentChildForm in this.MdiChildren)
      {
        // object.Equals calls the Tag's own Equals, so a string tag is compared case-sensitively
        // by content. Two nulls also count as equal.
        if (object.Equals(tabContentChildForm.Tag, TagName))
        {          
          // Only the first matching child is activated. The method returns false without opening
          // anything when no tag matches.
          this.ActivateMdiChild(tabContentChildForm);
          bStatus = true;
          break;
        }
      }

      return bStatus;
    }

    private void btnSign_Click(Object sender, EventArgs e)
    {
      MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
      if (activeDoc == null)
        return;

      // The cursor goes back to the hand tool before signing starts, so an active drawing tool is
      // dropped.
      activeDoc.SetHandToolCursor();

      string serverURI;
      string modelToUse;
      PDFSnSBizRules.HistoryItem history;

      // This handler has no ValidateLicense gate, unlike the seal handlers below; the evaluation
      // flag is passed into Sign instead. When Sign returns false, no post-operation settings or
      // history entry are written.
      if (!activeDoc.Sign(out serverURI, out modelToUse, out history, this._license_mgr.IsEvaluation))
        return;

      // The server address and model chosen during signing are handed on before the history entry
      // is saved.
      PostOperationSettings(serverURI, modelToUse, activeDoc);

      this.SaveHistoryItem(history);
    }//end btnSign_Click()

    private void btnSeal_Click(System.Object sender, EventArgs e)
    {
      // Sealing needs a validated license before the active document is even looked at.
      if (!ValidateLicense())
        return;

      MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
      if (activeDoc == null)
        return;

      activeDoc.SetHandToolCursor();

      string serverURI;
      string modelToUse;
      PDFSnSBizRules.HistoryItem history;

      if (!activeDoc.Seal(out serverURI, out modelToUse, out history))
        return;

      PostOperationSettings(serverURI, modelToUse, activeDoc);

      this.SaveHistoryItem(history);
    }//end btnSeal_Click()

    private void btnSignSeal_Click(System.Object sender, EventArgs e)
    {
      if (!ValidateLicense())
        return;

      MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
      if (activeDoc == null)
        return;

      activeDoc.SetHandToolCursor();

      string serverURI;
      string modelToUse;
      PDFSnSBizRules.HistoryItem history;

      // Combined sign-and-seal takes the license gate above and also passes the evaluation flag.
      if (!activeDoc.SigNSeal(out serverURI, out modelToUse, out history, this._license_mgr.IsEvaluation))
        return;

      PostOperationSettings(serverURI, modelToUse, activeDoc);
      this.SaveHistoryItem(history);
    }//end btnSignSeal_Click()

    internal void btnZoomIn_Click(System.Object sender, EventArgs e)
    {
      if (this.ActiveMdiChild is MelvoraIntegration.MDIMelvoraChildForm)
      {
        MelvoraIntegration.MDIMelvoraChildForm activeDoc = this.ActiveMdiChild as MelvoraIntegration.MDIMelvoraChildForm;
        if (activeDoc == null)
          return;

        // Each click adds 25 with no upper clamp here; the ribbon button is disabled from 1500
        // during activation. A factor of 25 gives the text "125 %" and slider value 125.
        activeDoc.zoomFactor += 25;
        sbZoomSlider.Text = activeDoc.zoomFactor + 100 + " %";
        sbZoomSlider.Value = (int)activeDoc.zoomFactor + 100;
      }
      else
      {
        MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
        if (activeDoc == null)
          return;

        activeDoc.zoomFactor += 25;
        sbZoomSlider.Text = activeDoc.zoomFactor + 100 + " %";
        sbZoomSlider.Value = (int)activeDoc.zoomFactor + 100;
      }
    }//end btnZoomIn_Click()

    internal void btnZoomOut_Click(System.Object sender, EventArgs e)
    {
      if (this.ActiveMdiChild is MelvoraIntegration.MDIMelvoraChildForm)
      {
        MelvoraIntegration.MDIMelvoraChildForm activeDoc = this.ActiveMdiChild as MelvoraIntegration.MDIMelvoraChildForm;
        if (activeDoc == null)
          return;

        // Math.Max keeps the factor at -90 or above. From -80 the step gives -105, which is raised
        // to -90 (10%).
        activeDoc.zoomFactor = Math.Max(activeDoc.zoomFactor - 25, -90);
        sbZoomSlider.Text = activeDoc.zoomFactor + 100 + " %";
        sbZoomSlider.Value = (int)activeDoc.zoomFactor + 100;
      }
      else
      {
        MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
        if (activeDoc == null)
          return;

        activeDoc.zoomFactor = Math.Max(activeDoc.zoomFactor - 25, -90);
        sbZoomSlider.Text = activeDoc.zoomFactor + 100 + " %";
        sbZoomSlider.Value = (int)activeDoc.zoomFactor + 100;
      }
    }//end btnZoomOut_Click()

    /// <summary>
    /// Next is only enabled when a following page exists, so SelectForwardPage is called with room
    /// to move.
    /// </summary>
    private void btnNext_Click(System.Object sender, EventArgs e)
    {
      MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
      if (activeDoc == null)
        return;

      // Move to the next page
      activeDoc.SelectForwardPage();

      // Enable back button
      if (!btnBack.Enabled)
      {
        btnBack.Enabled = true;
        sbBtnBack.Enabled = true;
      }

      // Update the current page label
      int pageCount = activeDoc.PDFRenderer.PageCount;

      // Next is recomputed from the new page. Reaching the last page turns it off.
      btnNext.Enabled = (activeDoc.CurrentPage + 1 == pageCount) ? false : true;
      sbBtnNext.Enabled = (activeDoc.CurrentPage + 1 == pageCount) ? false : true;

      lblPage.Text = PLM["MF_RB_BTN_PAGE"] + " " + (activeDoc.CurrentPage + 1) + "/" + pageCount;

      sbTextPageStatus.TextBox.TextAlign = HorizontalAlignment.Center;
      sbTextPageStatus.TextBox.Text = PLM["MF_RB_BTN_PAGE"] + " " + (activeDoc.CurrentPage + 1) + "/" + pageCount;

      RecalcLayoutRibbonsBars();
    }//end btnNext_Click()

    private void btnBack_Click(System.Object sender, EventArgs e)
    {
      MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
      if (activeDoc == null)
        return;

      // move to the previous page
      activeDoc.SelectPreviousPage();

      // Enable next button
      if (!btnNext.Enabled)
      {
        btnNext.Enabled = true;
        sbBtnNext.Enabled = true;
      }

      // Update the current page label
      int pageCount = activeDoc.PDFRenderer.PageCount;

      // Back turns off once the first page, index 0, is reached.
      btnBack.Enabled = (activeDoc.CurrentPage + 1 == 1) ? false : true;
      sbBtnBack.Enabled = (activeDoc.CurrentPage + 1 == 1) ? false : true;

      lblPage.Text = PLM["MF_RB_BTN_PAGE"] + " " + (activeDoc.CurrentPage + 1) + "/" + pageCount;

      sbTextPageStatus.TextBox.TextAlign = HorizontalAlignment.Center;
      sbTextPageStatus.TextBox.Text = PLM["MF_RB_BTN_PAGE"] + " " + (activeDoc.CurrentPage + 1) + "/" + pageCount;

      RecalcLayoutRibbonsBars();
    }//end btnBack_Click()

    /// <summary>
    /// Handles the zoom when the user select the header directly
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">EventArgs</param>
    private void btnZoomPer_Click(System.Object sender, EventArgs e)
    {

      // The preset buttons keep their target percentage in Tag. int.Parse throws if a tag is not a
      // whole number.
      DevComponents.DotNetBar.ButtonItem buttonItem = sender as DevComponents.DotNetBar.ButtonItem;

      // Get the value from buttonitem tag
      int zoomNum = int.Parse(buttonItem.Tag.ToString());

      // Set the slider value
      sbZoomSlider.Value = zoomNum;

    }

    /// <summary>
    /// Both child types store the offset and also a scale of zoomFactor / 100. An offset of 50
    /// gives Zoom 0.5.
    /// </summary>
    private void Zoom(float zoomFactor)
    {
      if (this.ActiveMdiChild is MelvoraIntegration.MDIMelvoraChildForm)
      {
        MelvoraIntegration.MDIMelvoraChildForm activeDoc = this.ActiveMdiChild as MelvoraIntegration.MDIMelvoraChildForm;
        if (activeDoc == null)
          return;

        activeDoc.zoomFactor = zoomFactor;
        activeDoc.Zoom = zoomFactor / 100;

        // ZoomIn is called after both values are set, so it works with the new factor.
        activeDoc.ZoomIn();
      }
      else
      {
        MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
        if (activeDoc == null)
          return;

        activeDoc.zoomFactor = zoomFactor;
        activeDoc.Zoom = zoomFactor / 100;

        // The same order holds for PDF views: set the offset, set the scale, then call ZoomIn.
        activeDoc.ZoomIn();
      }
    }

    private void btnSigField_Click(System.Object sender, EventArgs e)
    {
      MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
      if (activeDoc == null)
        return;

      // Change the mouse cursor image
      activeDoc.DrawFormField(FormFieldType.SigField);
    }//end btnSigField_Click()

    private void InsertSignatureField(Object sender, EventArgs e)
    {
      MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
      if (activeDoc == null)
        return;

      // Change the mouse cursor image
      activeDoc.DrawBlankSigField();
    }//end InsertSignatureField();

    private void btnVerifySig_Click(Object sender, EventArgs e)
    {
      MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
      if (activeDoc == null)
        return;

      // The button stays off until the next activation sets it from HasSignatures again.
      btnVerifySig.Enabled = false;
      activeDoc.VerifySignatures();
    }//end btnVerifySig_Click()

    // Display/hide the bar of signature in a document.
    private void chkSignature_CheckedChanged(Object sender, DevComponents.DotNetBar.CheckBoxChangeEventArgs e)
    {
      MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
      if (activeDoc == null)
        return;

      // Dock or Remove bar of signatures
      activeDoc.DockSignaturesBar(e.NewChecked.Checked);

      // Set Settings
      ApplicationSettings.Signatures = !ApplicationSettings.Signatures;
    }//end chkSignature_CheckedChanged()

    // Display/hide the Thumbnails and Bookmarks bar
    private void chkThumbnails_CheckedChanged(Object sender, DevComponents.DotNetBar.CheckBoxChangeEventArgs e)
    {
      // When no PDF view is active the method returns before the setting is toggled.
      MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
      if (activeDoc == null)
        return;

      // Set Settings
      ApplicationSettings.Thumbnails = !ApplicationSettings.Thumbnails;

      // Thumbnails only shows thumbnails. Bookmarks only, or both, shows bookmarks. Neither
      // undocks the bar.
      if (ApplicationSettings.Thumbnails || ApplicationSettings.Bookmarks)
      {
        activeDoc.DockThumbnailsBar(true);

        if (ApplicationSettings.Thumbnails && !ApplicationSettings.Bookmarks)
          activeDoc.ActivateThumbs();
        else if (!ApplicationSettings.Thumbnails && ApplicationSettings.Bookmarks)
          activeDoc.ActivateBookMarks();
        else if (ApplicationSettings.Thumbnails && ApplicationSettings.Bookmarks)
          activeDoc.ActivateBookMarks();
      }
      else
        activeDoc.DockThumbnailsBar(false);
    }//end chkThumbnails_CheckedChanged()

    private void btnHandTool_Click(System.Object sender, EventArgs e)
    {
      // Switching to the hand tool ends any form-field or drawing mode set by the field buttons.
      MDIChildForm activeDoc = this.ActiveMdiChild as MDIChildForm;
      if (activeDoc == null)
        return;

      // Change the mouse cursor image
      activeDoc.SetHandToolCursor();

    }//end btnHandTool_Click() 

  }//end partial class MainForm
}//end namespace PDFSnS
