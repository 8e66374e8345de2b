using Microsoft.Win32;

namespace TALLENEX.Shared.Utility
{
	public static class RegistryAccess
	{
		/// <summary>
		/// Reads a value below HKEY_LOCAL_MACHINE without logging a failure; a missing key or value
		/// gives an empty string and false.
		/// </summary>
		public static bool GetLocalMachineValueNoLog(string keyPath, string valueName, out string value)
		{
			value = string.Empty;
			try
			{
				using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
				{
					object data = key != null ? key.GetValue(valueName) : null;
					if (data == null)
					{
						return false;
					}
					value = data.ToString();
					return true;
				}
			}
			catch (System.Exception)
			{
				return false;
			}
		}
	}
}
