using System.IO;
using System.Windows.Forms;

namespace TALLENEX.Shared.StruCad
{
	public static class PathValidator
	{
		/// <summary>
		/// True when the file name is valid and its folder exists; otherwise the user is told why.
		/// </summary>
		public static bool ValidateSavePath(string path)
		{
			string message = null;
			if (string.IsNullOrWhiteSpace(path) || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0
				|| Path.GetFileName(path).Length == 0 || Path.GetFileName(path).IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
			{
				message = StruCadErrorStrings.InvalidFileNameError;
			}
			else if (!Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(path))))
			{
				message = StruCadErrorStrings.FolderNotFoundError;
			}
			if (message != null)
			{
				MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}
	}
}
