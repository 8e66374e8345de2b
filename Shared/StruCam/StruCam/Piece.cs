using System;
using System.Collections.Generic;
using TALLENEX.DSTV;

namespace TALLENEX.StruCam
{
	/// <summary>
	/// One steel member as held in a .cam, DSTV or Fenice file: the section, the length, the cut
	/// profiles per face, the holes, the markings, the split lines and the bends.
	/// </summary>
	[Serializable]
	public class Piece
	{
		public Piece()
		{
			Version = CamWriter.CurrentVersion;
			Quantity = 1;
			Section = new Section();
			UserAttributes = new List<string>();
			Profiles = new List<Profile>();
			HoleList = new List<Hole>();
			HoleGroups = new List<HoleGroup>();
			Fittings = new List<Fitting>();
			FittingGroups = new List<FittingGroup>();
			Bends = new List<Bend>();
			SLPolyLines = new List<SLPolyLine>();
			WebMitres = new double[2];
			FlangeMitres = new double[2];
		}

		/// <summary>
		/// Version of the .cam file the piece was read from (DSTV pieces get the current version).
		/// </summary>
		public int Version { get; set; }

		public string Mark { get; set; }
		public string Contract { get; set; }
		public string Revision { get; set; }
		public string Grade { get; set; }
		public int Quantity { get; set; }
		public string OrderIdentification { get; set; }
		public string DrawingIdentification { get; set; }
		public string PhaseIdentification { get; set; }
		public string PieceIdentification { get; set; }
		public List<string> UserAttributes { get; set; }

		public Section Section { get; private set; }
		public double Length { get; set; }

		public List<Profile> Profiles { get; private set; }
		public List<Hole> HoleList { get; private set; }
		public List<HoleGroup> HoleGroups { get; private set; }
		public List<Fitting> Fittings { get; private set; }
		public List<FittingGroup> FittingGroups { get; private set; }
		public List<Bend> Bends { get; private set; }
		public List<SLPolyLine> SLPolyLines { get; private set; }

		/// <summary>
		/// Mitre angles in degrees at the start [0] and the end [1] of the piece.
		/// </summary>
		public double[] WebMitres { get; private set; }
		public double[] FlangeMitres { get; private set; }

		/// <summary>
		/// Cross-section outline, when the source file gives one.
		/// </summary>
		public ShapeProfile ShapeProfileData { get; set; }

		/// <summary>
		/// True when the piece carries at least one outer cut contour.
		/// </summary>
		public bool HasExternalContours
		{
			get { return Profiles.Exists(p => p.ProfileTypeSetting == Profile.ProfileType.OUTSIDE); }
		}

		public bool IsAChannel()
		{
			return DstvCode == "U";
		}

		public bool IsAAngle()
		{
			return DstvCode == "L";
		}

		public bool IsAPlate()
		{
			return DstvCode == "B";
		}

		public bool IsATee()
		{
			return DstvCode == "T";
		}

		/// <summary>
		/// First profile on the face, or null.
		/// </summary>
		public Profile GetProfile(Face face)
		{
			return Profiles.Find(p => p.Face == face);
		}

		/// <summary>
		/// X range of the cut profiles; 0 to Length when there are none.
		/// </summary>
		public void CalculateXMaxMin(out double max, out double min)
		{
			max = double.MinValue;
			min = double.MaxValue;
			foreach (Profile profile in Profiles)
			{
				foreach (ProfilePoint point in profile.ProfilePoints)
				{
					max = Math.Max(max, point.X);
					min = Math.Min(min, point.X);
				}
			}

			if (min > max)
			{
				min = 0;
				max = Length;
			}
		}

		/// <summary>
		/// Height of a face: the section width on flanges, the depth on webs.
		/// </summary>
		internal double GetFaceDepth(Face face)
		{
			return face == Face.TopFlange || face == Face.BotFlange ? Section.Width : Section.Depth;
		}

		private string DstvCode
		{
			get
			{
				string code;
				DstvUtility.ConvertToDSTVShapeCode(Section.Shape, out code);
				return code;
			}
		}
	}
}
