using System;
using System.ComponentModel;

namespace TALLENEX.Shared.StruCad
{
	/// <summary>
	/// Property grid category read from the shared strings by key.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string stringKey) : base(stringKey)
		{
		}

		protected override string GetLocalizedString(string value)
		{
			return SystemStringHandler.GetString(value);
		}
	}

	/// <summary>
	/// Property grid display name read from the shared strings by key.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class LocalizedDisplayNameAttribute : DisplayNameAttribute
	{
		private readonly string mStringKey;

		public LocalizedDisplayNameAttribute(string stringKey)
		{
			mStringKey = stringKey;
		}

		public override string DisplayName
		{
			get { return SystemStringHandler.GetString(mStringKey); }
		}
	}

	/// <summary>
	/// Property grid description read from the shared strings by key.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private readonly string mStringKey;

		public LocalizedDescriptionAttribute(string stringKey)
		{
			mStringKey = stringKey;
		}

		public override string Description
		{
			get { return SystemStringHandler.GetString(mStringKey); }
		}
	}
}
