using System;
using System.Collections.Generic;

namespace TALLENEX.StruCam
{
	/// <summary>
	/// A marking on a face: a text (MarkName) at X, Y and/or scribed contours.
	/// </summary>
	[Serializable]
	public class Fitting
	{
		public enum ProfileMarkType
		{
			Scribe,
			Line
		}

		public Fitting()
		{
			MarkName = string.Empty;
			Contours = new List<Contour>();
		}

		public Face Face { get; set; }
		public double X { get; set; }
		public double Y { get; set; }
		public double Height { get; set; }

		/// <summary>
		/// Text angle in degrees.
		/// </summary>
		public double Angle { get; set; }

		public string MarkName { get; set; }
		public ProfileMarkType TypeOfProfileMark { get; set; }
		public List<Contour> Contours { get; private set; }

		public void AddContour(ScribeContour contour)
		{
			Contours.Add(contour);
		}
	}

	/// <summary>
	/// Fittings that belong together, e.g. the marking of one weld.
	/// </summary>
	[Serializable]
	public class FittingGroup
	{
		public enum GroupType
		{
			Regular,
			WeldMarking,
			LayoutMarking
		}

		public FittingGroup(GroupType type, object data)
		{
			TypeOfGroup = type;
			Data = data;
			Fittings = new List<Fitting>();
		}

		public GroupType TypeOfGroup { get; private set; }

		/// <summary>
		/// FittingGroupWeldMarkingData or FittingGroupLayoutMarkingData, or null.
		/// </summary>
		public object Data { get; private set; }

		public List<Fitting> Fittings { get; private set; }

		public void AddFitting(Fitting fitting)
		{
			Fittings.Add(fitting);
		}
	}

	[Serializable]
	public class FittingGroupWeldMarkingData
	{
		public FittingGroupWeldMarkingData(Guid weldGuid, Guid primaryGuid, Guid secondaryGuid)
		{
			WeldGuid = weldGuid;
			PrimaryGuid = primaryGuid;
			SecondaryGuid = secondaryGuid;
		}

		public Guid WeldGuid { get; private set; }
		public Guid PrimaryGuid { get; private set; }
		public Guid SecondaryGuid { get; private set; }
	}

	[Serializable]
	public class FittingGroupLayoutMarkingData
	{
		public FittingGroupLayoutMarkingData(Guid primaryGuid, Guid secondaryGuid)
		{
			PrimaryGuid = primaryGuid;
			SecondaryGuid = secondaryGuid;
		}

		public Guid PrimaryGuid { get; private set; }
		public Guid SecondaryGuid { get; private set; }
	}
}
