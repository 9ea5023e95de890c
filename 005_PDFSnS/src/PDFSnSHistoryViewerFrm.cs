/*
 * Shows a read-only dialog listing history items. The caller fills historyItems before the form
 * loads, the constructor sets the localized captions, and the Load handler copies the items into
 * the list view with the last item at the top. The Status column is owner-drawn: each row's Tag,
 * set during loading, picks a success or failure icon, and every other cell keeps its default
 * drawing. The close button or the Escape key closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NLog;
using PDFSnSBizRules;

namespace PDFSnS
{
    public partial class PDFSnSHistoryViewerFrm : Form
    {
        #region "Class level variables"
        private static Logger _logger = LogManager.GetCurrentClassLogger();
        #endregion

        #region "Init"
        /// <summary>
        /// The Load handler reads this list once, so assign it through historyItems before showing
        /// the form; later changes won't appear until the form is loaded again. Load reads Count
        /// with no null check.
        /// </summary>
        private List<HistoryItem> _historyItems;
        public List<HistoryItem> historyItems
        {
            get { return _historyItems; }
            set { _historyItems = value; }
        }

        /// <summary>
        /// Shared language manager that returns localized text for a key. Those keys are used for
        /// captions here and again when matching the Status column during drawing.
        /// </summary>
        PSSLanguageManager PLM = PSSLanguageManager.Instance;

        public PDFSnSHistoryViewerFrm()
        {
            _logger.Info("Initializing the history viewer dialog.");
            InitializeComponent();
            _logger.Info("Populating the GUI controls with the language specific text.");
            // Must run after InitializeComponent, because it writes into the columns and button
            // created there.
            SetLanguageSpecificData();
            _historyItems = new List<HistoryItem>();
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Populates the controls with language specific text.
        /// </summary>
        private void SetLanguageSpecificData()
        {
            this.Text = PLM["TTL_HISTORY_VIEWER"];
            // Column indexes follow the designer order: serial, status, date, time, signer, file
            // name, path, action.
            _lstHistory.Columns[0].Text = PLM["HV_LBL_LST_COL_SERIAL_NO"];
            _lstHistory.Columns[1].Text = PLM["HV_LBL_LST_COL_STATUS"];
            _lstHistory.Columns[2].Text = PLM["HV_LBL_LST_COL_DATE"];
            _lstHistory.Columns[3].Text = PLM["HV_LBL_LST_COL_TIME"];
            _lstHistory.Columns[4].Text = PLM["HV_LBL_LST_COL_SIGNER"];
            _lstHistory.Columns[5].Text = PLM["HV_LBL_LST_COL_FILENAME"];
            _lstHistory.Columns[6].Text = PLM["HV_LBL_LST_COL_PATH"];
            _lstHistory.Columns[7].Text = PLM["HV_LBL_LST_COL_ACTION"];
            btnClose.Text = PLM["HV_BTN_CLOSE"];
        }

        /// <summary>
        /// Event hanlder to code path to be executed when user clicks close button.
        /// </summary>
        /// <param name="sender">The object which originated this event.</param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            _logger.Info("Closing history viewer dialog.");
            this.Close();
        }

        /// <summary>
        /// Event handler which runs the code path when history viewer window is loaded.
        /// </summary>
        /// <param name="sender">Object that orginated the event.</param>
        /// <param name="e"></param>
        private void PDFSnSHistoryViewerFrm_Load(object sender, EventArgs e)
        {
            _logger.Info("Populating history viewer with history items.");
            // serialNo counts the rows added so far, so serialNo - 1 is the row being filled. The
            // number shown in the first cell is the item's own position (index + 1). For three
            // items, rows 0, 1 and 2 show "3", "2" and "1".
            int serialNo = 1;
            _lstHistory.Items.Clear();
            for (int index = _historyItems.Count - 1; index >= 0; serialNo++, index--)
            {
                HistoryItem item = _historyItems[index];
                _lstHistory.Items.Add((index + 1).ToString());
                // Tag 1 means success and 0 means failure; _lstHistory_DrawSubItem reads it to
                // choose the icon. Any other status adds no cell and leaves Tag null, so later
                // values shift one column left.
                switch (item.Status)
                {
                    case (HistoryItem.PDFSnSActionStatus.Success):
                        _lstHistory.Items[serialNo - 1].SubItems.Add(PLM["HV_LBL_LST_SUCCESS"]);
                        _lstHistory.Items[serialNo - 1].Tag = 1;
                        break;
                    case (HistoryItem.PDFSnSActionStatus.Failure):
                        _lstHistory.Items[serialNo - 1].SubItems.Add(PLM["HV_LBL_LST_FAILURE"]);
                        _lstHistory.Items[serialNo - 1].Tag = 0;
                        break;
                }
                // Date is written day-first and time in 24-hour form, e.g. 5 March 2024 14:07:09
                // gives "05/03/2024" and "14:07:09".
                _lstHistory.Items[serialNo - 1].SubItems.Add(item.OperationTime.ToString("dd/MM/yyyy"));
                _lstHistory.Items[serialNo - 1].SubItems.Add(item.OperationTime.ToString("HH:mm:ss"));
                _lstHistory.Items[serialNo - 1].SubItems.Add(item.SignerName);
                _lstHistory.Items[serialNo - 1].SubItems.Add(item.FileName);
                _lstHistory.Items[serialNo - 1].SubItems.Add(item.FilePath);
                switch (item.Action)
                {
                    case (HistoryItem.PDFSnSAction.Sign):
                        _lstHistory.Items[serialNo - 1].SubItems.Add(PLM["HV_LBL_LST_SIGN"]);
                        break;
                    case (HistoryItem.PDFSnSAction.Seal):
                        _lstHistory.Items[serialNo - 1].SubItems.Add(PLM["HV_LBL_LST_SEAL"]);
                        break;
                    case (HistoryItem.PDFSnSAction.SignAndSeal):
                        _lstHistory.Items[serialNo - 1].SubItems.Add(PLM["HV_LBL_LST_SIGN_N_SEAL"]);
                        break;
                }
            }
        }

        private void _lstHistory_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Finds the Status column by its localized caption, which SetLanguageSpecificData set
            // from this same key.
            if (e.Header.Text == PLM["HV_LBL_LST_COL_STATUS"])
            {
                // OwnerDraw turns off the built-in selection highlight for this column, so it is
                // painted by hand.
                if ((e.ItemState & ListViewItemStates.Selected) != 0)
                {
                    // Selected: Fill the rectangle with the highlight colour.
                    e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight, e.Bounds);
                }

                // Centers text vertically in the cell: Y=20, height 18, font height 13 gives 20 +
                // 9 - 6 = 23.
                int yLoc = e.Bounds.Y + e.Bounds.Height / 2 - e.SubItem.Font.Height / 2;
                int xLoc = e.Bounds.X + 2;

                // With no Tag, no icon is drawn for the row.
                if (e.Item.Tag != null)
                {
                    int status = (int)e.Item.Tag;
                    if (status == 1)
                    {
                        System.Drawing.Bitmap okBitMap = PDFSnS.Properties.Resources.Success;
                        int imageYLoc = e.Bounds.Y + e.Bounds.Height / 2 - okBitMap.Height / 2;
                        e.Graphics.DrawImage(okBitMap, xLoc, imageYLoc, okBitMap.Width, okBitMap.Height);
                        // Moves the text start past the icon plus a 2-pixel gap.
                        xLoc += okBitMap.Width + 2;
                    }
                    else
                    {
                        System.Drawing.Bitmap notOkBitMap = PDFSnS.Properties.Resources.Faulire;
                        int imageYLoc = e.Bounds.Y + e.Bounds.Height / 2 - notOkBitMap.Height / 2;
                        e.Graphics.DrawImage(notOkBitMap, xLoc, imageYLoc, notOkBitMap.Width, notOkBitMap.Height);
                        xLoc += notOkBitMap.Width + 2;
                    }
                }
                e.Graphics.DrawString("", e.SubItem.Font, new System.Drawing.SolidBrush(e.SubItem.ForeColor), xLoc, yLoc);
            }
            else
            {
                // Every other column is drawn by the list view itself.
                e.DrawDefault = true;
            }
        }

        private void _lstHistory_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // Draw every header using the default method. 
            // This preserves the default look of the header.
            e.DrawDefault = true;
        }

        /// <summary>
        /// Closes the dialog when Escape is pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PDFSnSHistoryViewerFrm_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Character 27 is Escape. The designer's KeyPreview lets the form see this key even
            // when the list view has focus.
            if (e.KeyChar == (char)27)
            {
                Close();
            }
        }

        #endregion
    }
}
