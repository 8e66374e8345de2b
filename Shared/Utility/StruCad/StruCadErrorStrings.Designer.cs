// Strongly typed access to StruCadErrorStrings.resx.
using System.Globalization;
using System.Resources;

namespace TALLENEX.Shared.StruCad
{
	/// <summary>
	/// Error and warning messages shared by the applications.
	/// </summary>
	public static class StruCadErrorStrings
	{
		private static ResourceManager mResourceManager;

		public static ResourceManager ResourceManager
		{
			get
			{
				if (mResourceManager == null)
				{
					mResourceManager = new ResourceManager("TALLENEX.Shared.StruCad.StruCadErrorStrings", typeof(StruCadErrorStrings).Assembly);
				}
				return mResourceManager;
			}
		}

		public static CultureInfo Culture { get; set; }

		public static string AttributeNotSetError { get { return ResourceManager.GetString("AttributeNotSetError", Culture); } }
		public static string AttributeValueNotSetError { get { return ResourceManager.GetString("AttributeValueNotSetError", Culture); } }
		public static string DeleteNoWeldsError { get { return ResourceManager.GetString("DeleteNoWeldsError", Culture); } }
		public static string DeleteNonWeldsError { get { return ResourceManager.GetString("DeleteNonWeldsError", Culture); } }
		public static string FileNotFoundError { get { return ResourceManager.GetString("FileNotFoundError", Culture); } }
		public static string FilterAttributeLengthError { get { return ResourceManager.GetString("FilterAttributeLengthError", Culture); } }
		public static string FolderNotFoundError { get { return ResourceManager.GetString("FolderNotFoundError", Culture); } }
		public static string InvalidFileNameError { get { return ResourceManager.GetString("InvalidFileNameError", Culture); } }
		public static string NoCentreOfGravityWarning { get { return ResourceManager.GetString("NoCentreOfGravityWarning", Culture); } }
		public static string NoGanttAttributeWarning { get { return ResourceManager.GetString("NoGanttAttributeWarning", Culture); } }
		public static string ScaleValueError { get { return ResourceManager.GetString("ScaleValueError", Culture); } }
		public static string SelectionModelLengthError { get { return ResourceManager.GetString("SelectionModelLengthError", Culture); } }
		public static string UserAttributeBytesLengthError { get { return ResourceManager.GetString("UserAttributeBytesLengthError", Culture); } }
	}
}
