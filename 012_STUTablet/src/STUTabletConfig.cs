/*
 * Holds process-wide logging settings read by the control's Log method. Logging is off by default,
 * and the log file defaults to STUTablet.log in the executing assembly's directory.
 */
using System.IO;
using System.Reflection;

namespace STUTablet
{
	public class STUTabletConfig
	{
		static bool logging = false;
		static string _logfileName = DefaultLog;

		public static bool Logging { get { return logging; } set { logging = value; } }
		public static string LogFileName { get { return _logfileName; } set { _logfileName = value; } }

		private static string DefaultLog
		{
			get
			{
				FileInfo fi = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
				return fi.DirectoryName + "\\STUTablet.log";
			}
		}
	}
}
