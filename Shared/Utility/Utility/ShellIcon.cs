using System.Drawing;

namespace TALLENEX.Shared.Utility
{
	/// <summary>
	/// The icon the system associates with a file, at the small, large and extra-large sizes.
	/// </summary>
	public static class ShellIcon
	{
		public static Icon GetSmallIcon(string fileName)
		{
			return GetIcon(fileName, 16);
		}

		public static Icon GetLargeIcon(string fileName)
		{
			return GetIcon(fileName, 32);
		}

		public static Icon GetExtraLargeIcon(string fileName)
		{
			return GetIcon(fileName, 48);
		}

		/// <summary>
		/// A file that cannot be read gets the system's generic application icon.
		/// </summary>
		private static Icon GetIcon(string fileName, int size)
		{
			Icon icon = null;
			try
			{
				icon = Icon.ExtractAssociatedIcon(fileName);
			}
			catch (System.Exception)
			{
			}
			return new Icon(icon ?? SystemIcons.WinLogo, new Size(size, size));
		}
	}
}
