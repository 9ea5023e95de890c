using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar;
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
        /// Lists the document's comments (its annotations other than links) under a node per group:
        /// per page, date, author or type.
        /// </summary>
        protected virtual void PopulateCommentsPane(CommentsGrouper.GroupingStyle groupingStyle)
        {
            advtreeComments.Nodes.Clear();
            tsbtnDelete.Enabled = false;
            if (PdfDocument.Annotations == null)
                return;
            foreach (IGrouping<string, PdfAnnotation> group in CommentsGrouper.Group(PdfDocument.Annotations.Where(a => !(a is LinkAnnotation)), groupingStyle))
            {
                Node groupNode = new Node(group.Key);
                foreach (PdfAnnotation annotation in group)
                    groupNode.Nodes.Add(new Node(annotation.Contents ?? annotation.SubType) { Tag = annotation });
                advtreeComments.Nodes.Add(groupNode);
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

        /// <summary>
        /// The grouping that the pane's Group By menu chose last.
        /// </summary>
        private CommentsGrouper.GroupingStyle _commentsGrouping = CommentsGrouper.GroupingStyle.ByPage;

        /// <summary>
        /// A comment picked in the pane can be deleted; its page is shown.
        /// </summary>
        protected virtual void advtreeComments_AfterNodeSelect(object sender, AdvTreeNodeEventArgs e)
        {
            PdfAnnotation annotation = e.Node == null ? null : e.Node.Tag as PdfAnnotation;
            tsbtnDelete.Enabled = annotation != null;
            if (annotation != null && annotation.PageNo - 1 != CurrentPage)
            {
                CurrentPage = annotation.PageNo - 1;
                pnlPDFViewer.ShowPage(CurrentPage);
                r();
            }
        }

        protected virtual void advtreeComments_AfterNodeDeselect(object sender, AdvTreeNodeEventArgs e)
        {
            tsbtnDelete.Enabled = false;
        }

        /// <summary>
        /// A click on a comment opens its popup note on the page.
        /// </summary>
        protected virtual void advtreeComments_NodeClick(object sender, TreeNodeMouseEventArgs e)
        {
            PdfAnnotation annotation = e.Node == null ? null : e.Node.Tag as PdfAnnotation;
            MarkupAnnotationControl control = annotation == null ? null : pnlPDFViewer.GetAnnotationControl(annotation) as MarkupAnnotationControl;
            if (control == null || control.PopupNote == null)
                return;
            control.PopupNote.Location = new System.Drawing.Point(control.Location.X, control.Location.Y + control.Size.Height);
            control.PopupNote.Show();
            control.PopupNote.BringToFront();
        }

        protected virtual void tsbtnExpandAll_Click(object sender, EventArgs e)
        {
            advtreeComments.ExpandAll();
        }

        protected virtual void tsbtnCollapseAll_Click(object sender, EventArgs e)
        {
            foreach (Node node in advtreeComments.Nodes)
                node.Expanded = false;
        }

        protected virtual void tsmiDate_Click(object sender, EventArgs e)
        {
            GroupComments(CommentsGrouper.GroupingStyle.ByDate);
        }

        protected virtual void tsmiAuthor_Click(object sender, EventArgs e)
        {
            GroupComments(CommentsGrouper.GroupingStyle.ByAuthor);
        }

        protected virtual void tsmiPage_Click(object sender, EventArgs e)
        {
            GroupComments(CommentsGrouper.GroupingStyle.ByPage);
        }

        protected virtual void tsmiType_Click(object sender, EventArgs e)
        {
            GroupComments(CommentsGrouper.GroupingStyle.ByType);
        }

        private void GroupComments(CommentsGrouper.GroupingStyle groupingStyle)
        {
            _commentsGrouping = groupingStyle;
            tsmiDate.Checked = groupingStyle == CommentsGrouper.GroupingStyle.ByDate;
            tsmiAuthor.Checked = groupingStyle == CommentsGrouper.GroupingStyle.ByAuthor;
            tsmiPage.Checked = groupingStyle == CommentsGrouper.GroupingStyle.ByPage;
            tsmiType.Checked = groupingStyle == CommentsGrouper.GroupingStyle.ByType;
            PopulateCommentsPane(groupingStyle);
            advtreeComments.ExpandAll();
        }

        /// <summary>
        /// A click on a page while a sticky note, a stamp or a file attachment is chosen puts it
        /// there: the annotation joins the document (written when it is saved) and the comments
        /// pane; then the hand tool is back. A file attachment first asks for the file.
        /// </summary>
        internal virtual void PnlPDFViewer_PageClicked(PanelEx page, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !(pnlPDFViewer.StickyNoteClicked || pnlPDFViewer.StampClicked || pnlPDFViewer.FileAttachmentClicked))
                return;
            int pageIndex = (int)page.Tag;
            RectangleF defaultRect = pnlPDFViewer._defaultRectPages[pageIndex];
            MarkupAnnotationControl control;
            if (pnlPDFViewer.StampClicked)
            {
                Stamp stamp = pnlPDFViewer.ClickedStamp;
                control = new StampControl(stamp, pageIndex + 1);
                control.Location = e.Location;
                // At the zoom's size of its image, as the stamp cursor previews it.
                using (System.Drawing.Image image = string.IsNullOrEmpty(stamp.ImageFile) ? StandardStampFactory.GetImage(stamp.Name) : System.Drawing.Image.FromFile(stamp.ImageFile))
                    control.Size = pnlPDFViewer.GetSizeAccordingToZoomFactor(new RectangleF(0, 0, image.Width, image.Height), defaultRect, page).Size;
            }
            else
            {
                MarkupAnnotation annotation;
                System.Drawing.Image icon;
                if (pnlPDFViewer.StickyNoteClicked)
                {
                    annotation = new MarkupAnnotation("Text");
                    annotation.Subject = LanguageMgr["MF_RB_BTN_STICKY_NOTE"];
                    annotation.Contents = string.Empty;
                    icon = Properties.Resources.note;
                }
                else
                {
                    string file;
                    using (OpenFileDialog dialog = new OpenFileDialog())
                    {
                        if (dialog.ShowDialog(this) != DialogResult.OK)
                        {
                            SetHandToolCursor();
                            return;
                        }
                        file = dialog.FileName;
                    }
                    FileAttachmentAnnotation attachment = new FileAttachmentAnnotation("FileAttachment");
                    attachment.Filename = System.IO.Path.GetFileName(file);
                    attachment.FileBytes = System.IO.File.ReadAllBytes(file);
                    attachment.Subject = LanguageMgr["MF_RB_BTN_ATTACH_FILE"];
                    attachment.Contents = attachment.Filename;
                    annotation = attachment;
                    icon = Properties.Resources.attachment_32x32;
                }
                annotation.Author = SystemInformation.UserName;
                annotation.ModificationDate = DateTime.Now;
                annotation.PageNo = pageIndex + 1;
                Rectangle at = PDFSnSUtils.GetBoundsAccordingToZoomFactor(new Rectangle(e.Location, System.Drawing.Size.Empty), defaultRect, page);
                annotation.Bounds = new RectangleF(at.X, at.Y, 32, 32);
                control = new MarkupAnnotationControl(annotation, icon);
                control.Bounds = pnlPDFViewer.GetSizeAccordingToZoomFactor(annotation.Bounds, defaultRect, page);
            }
            page.Controls.Add(control);
            control.BringToFront();
            // The control's bounds on the zoomed page, in the page's own coordinates.
            control.Annotation.Bounds = PDFSnSUtils.GetBoundsAccordingToZoomFactor(control.Bounds, defaultRect, page);
            control.Tag = control.Annotation;
            PdfDocument.Annotations.Add(control.Annotation);
            PdfDocument.IsDocumentEdited = true;
            SetHandToolCursor();
            PopulateCommentsPane(_commentsGrouping);
        }

        #endregion
    }
}
