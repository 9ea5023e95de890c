/*
 * Validates the product license and exposes the outcome as static flags. It first points the NLog
 * target named "file" at a logs folder under the app data path. If that target is missing or not a
 * FileTarget, the assignment throws and the method returns false without checking the license. Any
 * later exception also shows a message box and returns false.
 */
using System;
using PDFSnSBizRules;
using System.Windows.Forms;
using NLog.Config;
using NLog.Targets;


namespace PSSManager.Model.Operations
{
	class LicenseManagerWrapper
	{
		#region private fields

		static bool _bLicenseExpired = false;
		static bool _bEvaluationLicense = false;

		#endregion

		#region public properties

		public static bool LicenseExpired
		{
			get
			{
				return _bLicenseExpired;
			}
		}

		public static bool EvaluationLicense
		{
			get
			{
				return _bEvaluationLicense;
			}
		}

		#endregion

		#region public methods
		public static bool ValidateLicense()
		{
			try
			{
				NLog.Config.LoggingConfiguration thisloggingConfig;
				FileTarget target;
				try
				{
					thisloggingConfig = NLog.LogManager.Configuration;
					target = (FileTarget)thisloggingConfig.FindTargetByName("file");
					target.FileName = PDFUtils.PDFSnSAppDataPath + @"logs\logfile.txt";
				}
				catch (Exception exp)
				{
					MessageBox.Show(exp.Message, "PDF SnS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}

				PDFSnSLicenseManager _licenseManager = new PDFSnSLicenseManager(thisloggingConfig);

				bool bValidLicense = _licenseManager.ValidateLicense();
				if (bValidLicense)
				{
					// Both flags change only on a valid license, so after a failed call they keep
					// their earlier values, false by default.
					_bLicenseExpired = !_licenseManager.RevalidateLicense();
					_bEvaluationLicense = _licenseManager.IsEvaluation;
				}

				return bValidLicense;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "PDF SnS Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		#endregion
	}

}
