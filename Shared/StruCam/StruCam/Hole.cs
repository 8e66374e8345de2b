using System;
using System.Collections.Generic;

namespace TALLENEX.StruCam
{
	/// <summary>
	/// A hole, slot, mark or stamp position on a face. A slot is a real hole (IsSlot) plus a
	/// virtual hole at the slot's other end with the same SlotId.
	/// </summary>
	[Serializable]
	public class Hole
	{
		private readonly Piece mPiece;

		public Hole(Piece piece)
		{
			mPiece = piece;
			HoleCode = 'R';
			ToolType = ToolType.Regular;
		}

		public Face Face { get; set; }
		public double X { get; set; }
		public double Y { get; set; }
		public double Diameter { get; set; }
		public double? Depth { get; set; }
		public double? HeadDiameter { get; set; }
		public double CounterSunkAngle { get; set; }
		public char HoleCode { get; set; }
		public ToolType ToolType { get; set; }
		public ProfileDirection HoleDirection { get; set; }
		public DimensionReference? DimReference { get; set; }
		public bool IsSlot { get; set; }
		public bool IsVirtual { get; set; }
		public int SlotId { get; set; }
		public double SlotLength { get; set; }

		/// <summary>
		/// Slot direction in degrees from the X axis.
		/// </summary>
		public double SlotAngle { get; set; }

		public bool IsStamp
		{
			get { return ToolType == ToolType.Stamp; }
		}

		/// <summary>
		/// Position on the face; coordinates are held from the face origin whatever DimReference says.
		/// </summary>
		public double WorldX
		{
			get { return X; }
		}

		public double WorldY
		{
			get { return Y; }
		}

		/// <summary>
		/// Other end of a slot: the virtual hole sharing the SlotId, else from length and angle.
		/// </summary>
		public double SlotX
		{
			get
			{
				Hole end = FindSlotEnd();
				return end != null ? end.X : X + SlotLength * Math.Cos(SlotAngle * Math.PI / 180.0);
			}
		}

		public double SlotY
		{
			get
			{
				Hole end = FindSlotEnd();
				return end != null ? end.Y : Y + SlotLength * Math.Sin(SlotAngle * Math.PI / 180.0);
			}
		}

		private Hole FindSlotEnd()
		{
			if (!IsSlot || mPiece == null)
			{
				return null;
			}
			return mPiece.HoleList.Find(h => h != this && h.IsVirtual && h.SlotId == SlotId);
		}
	}

	/// <summary>
	/// Holes laid out as one line array.
	/// </summary>
	[Serializable]
	public class HoleGroup
	{
		public enum GroupType
		{
			LineItemX,
			LineItemY
		}

		public HoleGroup(GroupType type)
		{
			TypeOfGroup = type;
			Holes = new List<Hole>();
		}

		public GroupType TypeOfGroup { get; private set; }
		public List<Hole> Holes { get; private set; }

		public void AddHole(Hole hole)
		{
			Holes.Add(hole);
		}
	}
}
