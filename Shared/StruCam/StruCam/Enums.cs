using System;

namespace TALLENEX.StruCam
{
	/// <summary>
	/// Face of a section. DSTV letters: v = WebFront, h = WebRear, o = TopFlange, u = BotFlange.
	/// </summary>
	[Serializable]
	public enum Face
	{
		Unknown,
		WebFront,
		WebRear,
		TopFlange,
		BotFlange
	}

	/// <summary>
	/// Tool used to make a hole.
	/// </summary>
	[Serializable]
	public enum ToolType
	{
		None,
		Regular,
		Square,
		SquareSlot,
		Slotted,
		CounterSunk,
		SpecialCountersink,
		PopMark,
		BlindHole,
		LeftThreaded,
		RightThreaded,
		Free,
		Stamp
	}

	/// <summary>
	/// Edge a DSTV dimension is taken from.
	/// </summary>
	[Serializable]
	public enum DimensionReference
	{
		FromSetZero,
		Top,
		Bottom,
		Centre,
		Top_Left
	}

	[Serializable]
	public enum ProfileDirection
	{
		Standard
	}

	[Serializable]
	public enum ScribeType
	{
		None,
		Scribe
	}

	[Serializable]
	public enum ArcDirection
	{
		Clockwise,
		AntiClockwise
	}
}
