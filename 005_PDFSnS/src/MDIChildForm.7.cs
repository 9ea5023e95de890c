using System.ComponentModel;
using System.Windows.Forms;
using PDFSnSLib;

namespace PDFSnS
{
    /// <summary>
    /// The edit operations that run through PSSOperationsWorker: watermark, rotation and form
    /// submission, each on the document's file.
    /// </summary>
    public partial class MDIChildForm
    {
        /// <summary>
        /// Runs an edit operation on the worker thread; false for the other operations.
        /// </summary>
        private bool DoEditOperation(PSSOperationsParam param)
        {
            switch (param.Operation)
            {
                case PSSOperation.Watermark:
                    PDFWatermarkManager.AddWatermark(param.InputPath, param.WatermarkInfo);
                    return true;
                case PSSOperation.Rotation:
                    PDFSnSManager.RotatePDF(param.InputPath, param.Policy.RotationInfo);
                    return true;
                case PSSOperation.SubmitForm:
                    PDFFormFieldsManager.SubmitForm(param.InputPath, param.Policy);
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps the outcome in bOperationSuccess, shows an error, and closes the progress dialog
        /// that the caller waits on.
        /// </summary>
        private void EditOperationCompleted(RunWorkerCompletedEventArgs e)
        {
            bOperationSuccess = e.Error == null;
            if (_progressBar != null)
                _progressBar.Close();
            if (e.Error != null)
            {
                _logger.DebugException("Exception occurred in an edit operation", e.Error);
                MessageBox.Show(e.Error.Message, PDFSnSUtils.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
