using System;
using System.Windows.Forms;

namespace TALLENEX.Shared.StruCad
{
	/// <summary>
	/// Shows errors to the user.
	/// </summary>
	public class ErrorHandler
	{
		public enum ErrorLevel
		{
			Info,
			Warning,
			Medium,
			high,
			eHigh = high,
			Critical
		}

		private static readonly ErrorHandler mInstance = new ErrorHandler();

		private ErrorHandler()
		{
		}

		public static ErrorHandler Instance
		{
			get { return mInstance; }
		}

		/// <summary>
		/// Shows the message (a string key of StruCadSystemStrings is looked up) in a message box,
		/// with the exception's message below it, without writing to the log.
		/// </summary>
		public void ReportErrorMessageBoxNoLog(string message, Exception exception = null, ErrorLevel level = ErrorLevel.Medium)
		{
			string text = SystemStringHandler.StringExists(message) ? SystemStringHandler.GetString(message) : message;
			if (exception != null)
			{
				text += Environment.NewLine + Environment.NewLine + exception.Message;
			}
			MessageBoxIcon icon = level == ErrorLevel.Info ? MessageBoxIcon.Information
				: level == ErrorLevel.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Error;
			MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, icon);
		}
	}
}
