using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;
using PDFSnS.XML;
using PDFSnSBizRules;
using PDFSnSLib;
using SignatureAppearance = PDFSnS.XML.SignatureAppearance;

namespace PDFSnS
{
    /// <summary>
    /// The members of the document window that its other parts and its designer name: the event
    /// fields, and the declarations that later issues complete (8 viewing, 9 signing, sealing
    /// and verifying, 10 editing and comments).
    /// </summary>
    public partial class MDIChildForm
    {
        /// <summary>
        /// The handlers of PageChangedEventHandler, VisiblePageChanged and AutoHideChanged.
        /// </summary>
        private PageChanged q;
        private VisiblePageChangedEventHandler r;
        private AutoHideChangedEventHandler t;

        #region Viewing (issue 8)

        public void SetLanguageSpecificData()
        {
            dockConBookMarks.Text = LanguageMgr["CF_DOCK_PANEL_BOOKMARKS"];
            dockConSignatures.Text = LanguageMgr["CF_DOCK_PANEL_SIGNATURES"] + " (" + lstSignatures.Items.Count + ")";
        }

        /// <summary>
        /// Lists the document's filled signature fields by name, before they are verified.
        /// </summary>
        protected virtual void PopulateSignatureNames()
        {
            lstSignatures.BeginUpdate();
            lstSignatures.Items.Clear();
            foreach (FilledSignatureField field in PdfDocument.SignatureFields.OfType<FilledSignatureField>())
            {
                ListViewItem item = new ListViewItem(string.Empty);
                item.Name = field.Name;
                item.SubItems.Add(field.SignedBy);
                item.SubItems.Add(field.Time.ToString());
                lstSignatures.Items.Add(item);
            }
            lstSignatures.EndUpdate();
            UpdateList();
        }

        /// <summary>
        /// Lists the document's blank signature fields by name.
        /// </summary>
        protected virtual void PopulateBlankSignatureFields()
        {
            tvBlankSigFields.Nodes.Clear();
            foreach (SignatureField field in PdfDocument.SignatureFields)
                if (!(field is FilledSignatureField))
                    tvBlankSigFields.Nodes.Add(new TreeNode(field.Name) { Name = field.Name, Tag = field.Name });
        }

        /// <summary>
        /// Lists the document's comments (its annotations other than links) under a node per page.
        /// </summary>
        protected virtual void PopulateCommentsPane(CommentsGrouper.GroupingStyle groupingStyle)
        {
            advtreeComments.Nodes.Clear();
            if (PdfDocument.Annotations == null)
                return;
            foreach (IGrouping<int, PdfAnnotation> page in PdfDocument.Annotations.Where(a => !(a is LinkAnnotation)).GroupBy(a => a.PageNo).OrderBy(g => g.Key))
            {
                Node pageNode = new Node(LanguageMgr["MF_RB_BTN_PAGE"] + " " + page.Key);
                foreach (PdfAnnotation annotation in page)
                    pageNode.Nodes.Add(new Node(annotation.Contents ?? annotation.SubType) { Tag = annotation });
                advtreeComments.Nodes.Add(pageNode);
            }
        }

        protected virtual void bars_DockChanged(object sender, EventArgs e)
        {
            DockThumbnails = !barThumbnails.AutoHide;
            DockSignatures = !barSignatures.AutoHide;
        }

        /// <summary>
        /// Releases the document's renderers when the window closes.
        /// </summary>
        protected virtual void MDIChildfrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            FormClosingCanceled = false;
            if (_pdf_renderer != null)
                _pdf_renderer.Dispose();
            if (lstThumbnails.PDFRenderer != null)
                lstThumbnails.PDFRenderer.Dispose();
        }

        #endregion

        #region Signing, sealing and verifying (issue 9)

        /// <summary>
        /// Whether this version of the program may sign and seal.
        /// </summary>
        protected virtual bool VersionCheck()
        {
            throw new NotImplementedException("issue 9");
        }

        /// <summary>
        /// The credentials that open the document (its password), or null.
        /// </summary>
        protected virtual PDFCredentials GetCredentials()
        {
            return string.IsNullOrEmpty(PdfDocument.Password) ? null : new PasswordCredentials(PdfDocument.Password);
        }

        /// <summary>
        /// The output file that the "if the same output file is found" setting gives for the
        /// document.
        /// </summary>
        protected virtual string ApplyOverWriteFileSetting()
        {
            throw new NotImplementedException("issue 9");
        }

        /// <summary>
        /// Whether another program holds the file open (it can't be opened for writing alone).
        /// </summary>
        protected virtual bool FileInUse(string fileName)
        {
            if (!System.IO.File.Exists(fileName))
                return false;
            try
            {
                using (new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.None))
                    return false;
            }
            catch (System.IO.IOException)
            {
                return true;
            }
        }

        public bool OneClickSign(out string outPDFName, out string outPDFVersionedName, out HistoryItem historyItem, bool isTrial, SignatureAppearance appearance)
        {
            throw new NotImplementedException("issue 9");
        }

        public void DoOnlinePdfVerification()
        {
            throw new NotImplementedException("issue 9");
        }

        protected virtual void PopulateSignatures()
        {
            throw new NotImplementedException("issue 9");
        }

        protected virtual ListViewItem PopulateSigatureListItem(SignatureFieldProperties signatureFieldProperties)
        {
            throw new NotImplementedException("issue 9");
        }

        /// <summary>
        /// Shows the number of listed signatures in the pane's caption.
        /// </summary>
        protected virtual void UpdateList()
        {
            dockConSignatures.Text = LanguageMgr["CF_DOCK_PANEL_SIGNATURES"] + " (" + lstSignatures.Items.Count + ")";
        }

        protected virtual void PSSOperationsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (DoEditOperation((PSSOperationsParam)e.Argument))
                return;
            throw new NotImplementedException("issue 9");
        }

        protected virtual void PSSOperationsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            EditOperationCompleted(e);
        }

        protected virtual void verifyPdfOnlineWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            throw new NotImplementedException("issue 9");
        }

        protected virtual void verifyPdfOnlineWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            throw new NotImplementedException("issue 9");
        }

        protected virtual void lstSignatures_MouseClick(object sender, MouseEventArgs e)
        {
            throw new NotImplementedException("issue 9");
        }

        protected virtual void lstSignatures_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            throw new NotImplementedException("issue 9");
        }

        protected virtual void lstSignatures_ColumnReordered(object sender, ColumnReorderedEventArgs e)
        {
            throw new NotImplementedException("issue 9");
        }

        protected virtual void lstSignatures_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            throw new NotImplementedException("issue 9");
        }

        protected virtual void lstSignatures_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            throw new NotImplementedException("issue 9");
        }

        protected virtual void cxtMenuSignatures_Opening(object sender, CancelEventArgs e)
        {
            throw new NotImplementedException("issue 9");
        }

        protected virtual void miSigningReason_CheckedChanged(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 9");
        }

        protected virtual void tvBlankSigFields_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
        {
            throw new NotImplementedException("issue 9");
        }

        protected virtual void tvBlankSigFields_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            throw new NotImplementedException("issue 9");
        }

        #endregion

        #region Comments pane (issue 10)

        protected virtual void advtreeComments_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            throw new NotImplementedException("issue 10");
        }

        protected virtual void advtreeComments_AfterNodeDeselect(object sender, AdvTreeNodeEventArgs e)
        {
            throw new NotImplementedException("issue 10");
        }

        protected virtual void advtreeComments_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            throw new NotImplementedException("issue 10");
        }

        protected virtual void tsbtnExpandAll_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 10");
        }

        protected virtual void tsbtnCollapseAll_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 10");
        }

        protected virtual void tsmiDate_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 10");
        }

        protected virtual void tsmiAuthor_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 10");
        }

        protected virtual void tsmiPage_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 10");
        }

        protected virtual void tsmiType_Click(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 10");
        }

        #endregion
    }
}
