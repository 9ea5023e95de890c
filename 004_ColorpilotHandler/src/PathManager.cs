/*
 * Finds the manager executable under the install path, trying the Bin folder first and otherwise
 * returning the PDFManager folder path without checking that it exists.
 */
using System.IO;
using System.Windows.Forms;
using PDFSnSBizRules;

namespace ColorpilotHandler
{
	public class PathManager
	{
		public static string GetPSSManagerPath()
		{
			string pssManagerPath = Path.Combine(PDFUtils.InstallPath, "Bin", "PDFSnSManager.exe");
			string mgrPath = null;
			if(!File.Exists(pssManagerPath)) {
				mgrPath = Path.Combine(PDFUtils.InstallPath, "PDFManager", "PDFSnSManager.exe");	
			}
			else {
				mgrPath = pssManagerPath;
			}
			return mgrPath;
		}
	}
}
