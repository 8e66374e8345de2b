using System;
using System.IO;

namespace TALLENEX.Shared.StruCad
{
	/// <summary>
	/// Folders the applications write to.
	/// </summary>
	public static class ApplicationFolders
	{
		/// <summary>
		/// The applications' own folder below the user's temporary folder, created if missing.
		/// </summary>
		public static string GetTemporaryFolder()
		{
			string folder = Path.Combine(Path.GetTempPath(), "TALLENEX");
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// A new file name with that extension in the temporary folder.
		/// </summary>
		public static string GetTemporaryFilename(string extension)
		{
			return GetTemporaryFilename(Guid.NewGuid().ToString("N"), extension);
		}

		/// <summary>
		/// "name.extension" in the temporary folder, numbered ("name1.extension", ...) when taken.
		/// </summary>
		public static string GetTemporaryFilename(string name, string extension)
		{
			string folder = GetTemporaryFolder();
			string suffix = "." + extension.TrimStart('.');
			string path = Path.Combine(folder, name + suffix);
			for (int i = 1; File.Exists(path); i++)
			{
				path = Path.Combine(folder, name + i + suffix);
			}
			return path;
		}
	}
}
