using System;
using System.Collections.Generic;
using System.Globalization;
using TALLENEX.StruCam;

namespace TALLENEX.DSTV
{
	/// <summary>
	/// Shape codes and the small conversions shared by the DSTV reader and writer.
	/// </summary>
	public static class DstvUtility
	{
		/// <summary>
		/// DSTV profile kinds: I = I, U = U, Channel = C, Angle = L, Square = B (flat/plate),
		/// RecHollow = M, CircHollow = RO, Circle = RU, T = T; anything else is Undefined.
		/// </summary>
		public enum Shape
		{
			Undefined,
			I,
			U,
			Channel,
			Angle,
			Square,
			RecHollow,
			CircHollow,
			Circle,
			T
		}

		/// <summary>
		/// Tool power of a split line point.
		/// </summary>
		public enum SLPowerCode
		{
			Standard,
			LowPower,
			Cross,
			CUT
		}

		private static readonly Dictionary<string, string> mShapeToDstvCode = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "UB", "I" }, { "UC", "I" }, { "RSJ", "I" }, { "ASB", "I" },
			{ "RSC", "U" }, { "PFC", "U" },
			{ "RSA", "L" },
			{ "CHS", "RO" }, { "ROD", "RU" },
			{ "SHS", "M" }, { "RHS", "M" },
			{ "TEE", "T" },
			{ "FLAT", "B" }, { "PLT", "B" }, { "FLT", "B" },
			{ "I", "I" }, { "U", "U" }, { "C", "C" }, { "L", "L" }, { "B", "B" }, { "M", "M" },
			{ "RO", "RO" }, { "RU", "RU" }, { "T", "T" }, { "SO", "SO" }
		};

		private static readonly Dictionary<string, Shape> mDstvCodeToShape = new Dictionary<string, Shape>()
		{
			{ "I", Shape.I }, { "U", Shape.U }, { "C", Shape.Channel }, { "L", Shape.Angle }, { "B", Shape.Square },
			{ "M", Shape.RecHollow }, { "RO", Shape.CircHollow }, { "RU", Shape.Circle }, { "T", Shape.T }
		};

		/// <summary>
		/// Maps a shape code ("UB", "PFC", ... or a DSTV code) to its DSTV profile code; unknown
		/// shapes give "SO" (special).
		/// </summary>
		public static void ConvertToDSTVShapeCode(string shape, out string dstvCode)
		{
			if (shape == null || !mShapeToDstvCode.TryGetValue(shape.Trim(), out dstvCode))
			{
				dstvCode = "SO";
			}
		}

		internal static Shape ShapeFromDstvCode(string dstvCode)
		{
			Shape shape;
			return mDstvCodeToShape.TryGetValue(dstvCode.ToUpperInvariant(), out shape) ? shape : Shape.Undefined;
		}

		/// <summary>
		/// Product shape code for a DSTV profile code and section size.
		/// </summary>
		internal static string ProductShapeFromDstvCode(string dstvCode, double depth, double width)
		{
			switch (dstvCode.ToUpperInvariant())
			{
				case "I": return "UB";
				case "U": return "PFC";
				case "L": return "RSA";
				case "M": return depth == width ? "SHS" : "RHS";
				case "RO": return "CHS";
				case "RU": return "ROD";
				case "T": return "TEE";
				case "B": return "FLAT";
				default: return dstvCode.ToUpperInvariant();
			}
		}

		internal static char FaceToLetter(Face face)
		{
			switch (face)
			{
				case Face.WebRear: return 'h';
				case Face.TopFlange: return 'o';
				case Face.BotFlange: return 'u';
				default: return 'v';
			}
		}

		/// <summary>
		/// Face for a DSTV face letter, or null if the text is not one.
		/// </summary>
		internal static Face? LetterToFace(string text)
		{
			switch (text)
			{
				case "v": return Face.WebFront;
				case "h": return Face.WebRear;
				case "o": return Face.TopFlange;
				case "u": return Face.BotFlange;
				default: return null;
			}
		}

		/// <summary>
		/// Letter written after an X value for the edge the Y dimension is taken from.
		/// </summary>
		internal static string ReferenceToSuffix(DimensionReference? reference)
		{
			if (!reference.HasValue)
			{
				return string.Empty;
			}
			switch (reference.Value)
			{
				case DimensionReference.Top: return "o";
				case DimensionReference.Bottom: return "u";
				case DimensionReference.Centre: return "m";
				default: return "s";
			}
		}

		internal static DimensionReference? SuffixToReference(string suffix)
		{
			switch (suffix)
			{
				case "o": return DimensionReference.Top;
				case "u": return DimensionReference.Bottom;
				case "m": return DimensionReference.Centre;
				case "s": return DimensionReference.FromSetZero;
				default: return null;
			}
		}

		internal static string Format(double value)
		{
			return value.ToString("0.00", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Splits a DSTV value such as "150.00s" into its number and its letter suffix.
		/// </summary>
		internal static double ParseValue(string token, out string suffix)
		{
			int end = token.Length;
			while (end > 0 && char.IsLetter(token[end - 1]))
			{
				end--;
			}
			suffix = token.Substring(end);
			return double.Parse(token.Substring(0, end), NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		internal static double ParseValue(string token)
		{
			string suffix;
			return ParseValue(token, out suffix);
		}
	}
}
