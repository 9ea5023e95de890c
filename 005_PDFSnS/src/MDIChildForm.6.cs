using System;
using System.ComponentModel;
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
            throw new NotImplementedException("issue 8");
        }

        protected virtual void PopulateSignatureNames()
        {
            throw new NotImplementedException("issue 8");
        }

        protected virtual void PopulateBlankSignatureFields()
        {
            throw new NotImplementedException("issue 8");
        }

        protected virtual void PopulateCommentsPane(CommentsGrouper.GroupingStyle groupingStyle)
        {
            throw new NotImplementedException("issue 8");
        }

        protected virtual void bars_DockChanged(object sender, EventArgs e)
        {
            throw new NotImplementedException("issue 8");
        }

        protected virtual void MDIChildfrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            throw new NotImplementedException("issue 8");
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
            throw new NotImplementedException("issue 9");
        }

        /// <summary>
        /// The output file that the "if the same output file is found" setting gives for the
        /// document.
        /// </summary>
        protected virtual string ApplyOverWriteFileSetting()
        {
            throw new NotImplementedException("issue 9");
        }

        protected virtual bool FileInUse(string fileName)
        {
            throw new NotImplementedException("issue 9");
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

        protected virtual void UpdateList()
        {
            throw new NotImplementedException("issue 9");
        }

        protected virtual void PSSOperationsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            throw new NotImplementedException("issue 9");
        }

        protected virtual void PSSOperationsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            throw new NotImplementedException("issue 9");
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
