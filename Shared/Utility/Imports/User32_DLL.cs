using System.Windows.Forms;

namespace TALLENEX.Shared.Imports
{
	/// <summary>
	/// The user32 calls the applications make. There is no user32 under Mono, so the key state
	/// comes from WinForms.
	/// </summary>
	public static class User32_DLL
	{
		public const int VK_SHIFT = 0x10;
		public const int VK_CONTROL = 0x11;
		public const int VK_LCONTROL = 0xA2;
		public const int VK_RCONTROL = 0xA3;

		/// <summary>
		/// Negative (high bit set) while the key is held. WinForms does not tell left from right
		/// Control, so both report the Control key.
		/// </summary>
		public static short GetKeyState(int virtualKey)
		{
			Keys modifiers = Control.ModifierKeys;
			bool down;
			switch (virtualKey)
			{
				case VK_SHIFT:
					down = (modifiers & Keys.Shift) != 0;
					break;
				case VK_CONTROL:
				case VK_LCONTROL:
				case VK_RCONTROL:
					down = (modifiers & Keys.Control) != 0;
					break;
				default:
					down = false;
					break;
			}
			return down ? unchecked((short)0x8000) : (short)0;
		}
	}
}
