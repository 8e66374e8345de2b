namespace TALLENEX.Applications.Cam
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;
  using Shared.Geometry;
  using StruCam;
  using Shared.Utility;
  using System.Linq;

  /// <summary>
  /// Class controlling the panel which draws the 4 sides of the cross-sectional profile.
  /// </summary>
  public partial class PieceView : IUnitsProvider
  {
    /// <summary>
    /// This is used when displaying raw holes in 2D to flip certain holes horizontally both in drawing them and user interaction with them (padding, dragging up and down etc).
    /// Used to display holes in "Section View".
    /// </summary>
    /// <returns>True indicates that any hole on the face will be flipped.</returns>
    public bool FlipHoleForDisplay(FaceType faceType)
    {
      var retVal = false;

      // Shape types not listed here, such as circular sections, never flip any face.
      switch (mShapeType)
      {
        case ShapeType.UniversalBeam:
        case ShapeType.UniversalColumn:
        case ShapeType.RolledSteelJoists:
        case ShapeType.AsymmetricBeamSection:
        case ShapeType.SquareHollowSection:
        case ShapeType.RectangularHollowSection:
        case ShapeType.TeeSection:
        case ShapeType.FlatSection:

          // I-sections, hollow sections, tees and flats flip the rear web and bottom flange, while
          // angles and channels flip the front web and top flange instead; changing one group
          // alters both the drawing and the drag direction of holes on those faces.
          if (faceType == FaceType.WebRear || faceType == FaceType.BotFlange)
          {
            retVal = true;
          }
          break;

        case ShapeType.RightSquareAngle:

          if (faceType == FaceType.WebFront || faceType == FaceType.TopFlange)
          {
            retVal = true;
          }
          break;

        case ShapeType.RolledSteelChannels:
        case ShapeType.ParallelFlangeChannels:

          if (faceType == FaceType.TopFlange || faceType == FaceType.WebFront)
          {
            retVal = true;
          }
          break;
      }

      return retVal;
    }

    /// <summary>
    /// The two face maps are exact inverses and must be edited together so a face round-trips
    /// between the two enums.
    /// </summary>
    public static readonly Dictionary<FaceType, Face> FaceTypeToStruCamFace = new Dictionary<FaceType, Face>()
    {
      { FaceType.Unknown , Face.Unknown },
      { FaceType.WebFront , Face.WebFront},
      { FaceType.BotFlange, Face.BotFlange},
      { FaceType.TopFlange, Face.TopFlange},
      { FaceType.WebRear, Face.WebRear}
    };

    public static readonly Dictionary<Face, FaceType> StruCamFaceToFaceType = new Dictionary<Face, FaceType>()
    {
      { Face.Unknown , FaceType.Unknown },
      { Face.WebFront, FaceType.WebFront },
      { Face.BotFlange, FaceType.BotFlange },
      { Face.TopFlange, FaceType.TopFlange },
      { Face.WebRear, FaceType.WebRear }
    };

    /// <summary>
    /// Both countersink tool types are not one hole type: a special countersink maps to Unknown
    /// rather than CounterSunk.
    /// </summary>
    private static readonly Dictionary<ToolType, HoleType> HoleTypeMap = new Dictionary<ToolType, HoleType>()
    {
      { ToolType.CounterSunk         , HoleType.CounterSunk},
      { ToolType.LeftThreaded        , HoleType.LeftThreaded},
      { ToolType.PopMark             , HoleType.PopMark},
      { ToolType.RightThreaded       , HoleType.RightThreaded},
      { ToolType.Regular             , HoleType.Regular},
      { ToolType.Square              , HoleType.Square},
      { ToolType.SquareSlot          , HoleType.SquareSlot},
      { ToolType.SpecialCountersink  , HoleType.Unknown},
      { ToolType.None                , HoleType.Unknown},
      { ToolType.BlindHole           , HoleType.BlindHole } // Need to differentiate blind holes from the rest
    };

    /// <summary>
    /// Several section types share one DSTV shape, e.g. universal beams, columns, joists and
    /// asymmetric beams all map to DST_IPB, so the reverse lookup is not unique.
    /// </summary>
    public static readonly Dictionary<ShapeType, TALLENEX.DSTV.DstvUtility.Shape> StruCamShapeTypeToDSTVShapeType = new Dictionary<ShapeType, DSTV.DstvUtility.Shape>()
    {
      { ShapeType.Unknown                         ,   DSTV.DstvUtility.Shape.Undefined},
      { ShapeType.UniversalBeam                   ,   DSTV.DstvUtility.Shape.I},
      { ShapeType.UniversalColumn                 ,   DSTV.DstvUtility.Shape.I},
      { ShapeType.RolledSteelJoists               ,   DSTV.DstvUtility.Shape.I},
      { ShapeType.AsymmetricBeamSection           ,   DSTV.DstvUtility.Shape.I},
      { ShapeType.RolledSteelChannels             ,   DSTV.DstvUtility.Shape.U},
      { ShapeType.ParallelFlangeChannels          ,   DSTV.DstvUtility.Shape.U},
      { ShapeType.RightSquareAngle                ,   DSTV.DstvUtility.Shape.Angle},
      { ShapeType.CircularHollowSection           ,   DSTV.DstvUtility.Shape.CircHollow},
      { ShapeType.CircularSection                 ,   DSTV.DstvUtility.Shape.Circle},
      { ShapeType.SquareHollowSection             ,   DSTV.DstvUtility.Shape.RecHollow},
      { ShapeType.RectangularHollowSection        ,   DSTV.DstvUtility.Shape.RecHollow},
      { ShapeType.TeeSection                      ,   DSTV.DstvUtility.Shape.T},
      { ShapeType.FlatSection                     ,   DSTV.DstvUtility.Shape.Undefined} // WE ARE UNAWARE OF A DIRECT TYPE FOR THIS SO JUST SET TO UNDEFINED
    };
    /// <summary>
    /// This is shared by every PieceView instance because it is static and mutable, and it holds
    /// debug shapes per face.
    /// </summary>
    public static Dictionary<Face, List<PieceViewDebugRenderPrimitive>> ms_ConstructDebugRenderPrimitives = new Dictionary<StruCam.Face, List<PieceViewDebugRenderPrimitive>>();

    /// <summary>
    /// Connection cuts are held within the collitionComponent in the profileView
    /// Therefore we must restore all face geometry and redetect all cuts
    /// </summary>
    internal void RemoveAllCuts(bool removeInternalCutsAlso = false)
    {
      // Every profile view is restored before copes are re-detected, so detection sees uncut
      // geometry on all faces rather than a mix of cut and uncut faces.
      foreach (ProfileView profileView in mProfileViews)
      {
        profileView.RestoreUncutGeometry(removeInternalCutsAlso);
      }

      ReDetectCopes();
    }

    /// <summary>
    /// Apply our cuts on this side
    /// </summary>
    /// <param name="newPatternId"></param>
    /// <param name="isUserEdit"></param>
    /// <returns>-1 on failure, otherwise the UID of the new cope that was created</returns>
    internal int ApplyNewPatternToSelectedCope(string newPatternId, bool isUserEdit = false)
    {
      int uid = -1;

      if (mCope.SelectedParameters != null)
      {
        // A cope that is not editable is reported to the user and left unchanged, so the method
        // returns -1.
        if (mCope.Editable == false)
        {
          MessageBox.Show(CamViewerStrings.CopeErrorUnableToDetermineCopeOrigin, CamViewerStrings.CopeInvalidParametersCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        else
        {
          // Backup the selected cut side
          var copeSide = mCope.SelectedSide;

          // Only make the changes if the pattern has changed
          if (mCope.SelectedParameters.Pattern.ID != newPatternId)
          {
            //Determine if the new pattern is a none cut pattern on the top/bot side.
            bool bIsNoCutPattern = false;
            double targetMidPos = mCope.SelectedParameters.MidOrigin.X;
            // For top and bottom sides the target mid position is recomputed as the centre of the
            // first profile's bounds, e.g. bounds X from 10 to 50 gives 30; other sides keep
            // MidOrigin.X.
            if (Cope.TopBotSides.Contains(copeSide))
            {
              Vector2[] bounds;
              mCope.SelectedParameters.ProfileParameters.Values.First().GetBounds(out bounds);
              targetMidPos = bounds[0].X + ((bounds[1].X - bounds[0].X) * 0.5);
              var copePatternToApply = CopeLibrary.Pattern(newPatternId);
              bIsNoCutPattern = copePatternToApply.IsNoneCutPattern();
            }

            // PrepareToEdit runs after the no-cut check and target position are read from the
            // current selection, and before that selection is removed or replaced.
            mCope.PrepareToEdit();

            // if its a none cut pattern on the top or bot side, remove the selected cut from this side
            if (bIsNoCutPattern)
            {
              // With a no-cut pattern on the top or bottom side the selected cut is removed
              // outright instead of applying a pattern, and the side's first remaining cope
              // supplies the returned UID; this assumes at least one cope stays on that side, or
              // First() throws.
              mCope.GetSideParameters(copeSide).CopeParameters.Remove(mCope.SelectedParameters);
              
              //  rebuild the mid cop sequence so global position are kept propagate
              mCope.GetSideParameters(copeSide).CopeParameters.First().RebuildMidCopeSequence(true);

              //  Updating the mSelectedParameters is obsolete, use the UID instead
              uid = mCope.GetSideParameters(copeSide).CopeParameters.First().UID;
}
            else
            {
              uid = mCope.ApplyPatternWithDefaults(newPatternId, copeSide, true, targetMidPos);
            }

            // Selection and refresh happen only when a cope was produced (uid not -1) and the
            // edits resolve; otherwise the returned uid is still passed back even though nothing
            // was refreshed.
            if (uid != -1 && mCope.ResolveEdits(isUserEdit))
            {
              // Reapply the selection that was lost in the Cope.ApplyPatternWithDefaults function
              mCope.SetSelection(mCope.SelectedSide, mCope.SelectedFace, mCope.SelectedSpan, uid);
              RefreshCopes();
            }
          }
        }
      }

      return uid;
    }
  }

  /// <summary>
  /// A class to contain the position of text that that indicates the internal plate sizes within the flanges and web. 
  /// </summary>
  public struct DrawSection 
  {
    public float Start;
    public float End;
    public float Offset;

    /// <summary>
    /// Only the X range is tested and both ends are inclusive, so a point exactly on Start or End
    /// counts as inside.
    /// </summary>
    private Boolean PointInSection(PointF point)
    {
      if(point.X >= Start && point.X <= End)
        return true;

      return false;
    }

  }

  /// <summary>
  /// Internal class used to store the measurement information for the pieces. 
  /// </summary>
  public class Measurement
  {
    public Vector2 StartPosition;
    public Vector2 EndPosition;
    public double Offset;
    public FaceType Face;
    public MeasurementType Type;

    public Measurement Clone()
    {
      // The copy is shallow, so it shares nothing mutable only as long as Vector2 is a value type.
      return (Measurement)this.MemberwiseClone();
    }
  }
  public class InternalPlateDimension
  {
    private double mOriginY = 0;
    private double mSizeY = 0;
    private LocationOnFace mLocation = LocationOnFace.Top;

    public InternalPlateDimension(double originY, double sizeY, LocationOnFace location)
    {
      mOriginY = originY;
      mSizeY = sizeY;
      mLocation = location;
    }

    public double OriginY
    {
      get { return mOriginY; }
    }

    public double SizeY
    {
      get { return mSizeY; }
    }

    public LocationOnFace Location
    {
      get { return mLocation; }
    }

    public enum LocationOnFace
    {
      Top,
      Mid,
      Bot
    }
  }

  /// <summary>
  /// Each primitive holds data for one shape kind, set by its constructor; the fields for the other
  /// kinds keep their defaults, so readers must check shapeType first.
  /// </summary>
  public class PieceViewDebugRenderPrimitive
  {
    public enum                             ShapeType
    {
      Unknown,
      Rectangle,
      Circle,
      Line,
      Poly
    }

    private ShapeType                       mShapeType;
    private Color                           mColor                    = Color.Black;
    private RectangleF                      mRectangle;
    private Vector2                         mCircleOrigin;
    private Double                          mCircleRadius;
    private Vector2                         mLineStart;
    private Vector2                         mLineEnd;
    private List<Vector2>                   mPoly;

    public PieceViewDebugRenderPrimitive(Color color, RectangleF rect)
    {
      mColor              = color;
      mShapeType          = ShapeType.Rectangle;
      mRectangle          = rect;
    }

    public PieceViewDebugRenderPrimitive(Color color, Vector2 origin, Double radius)
    {
      mColor              = color;
      mShapeType          = ShapeType.Circle;
      mCircleOrigin       = origin;
      mCircleRadius       = radius;
    }

    public PieceViewDebugRenderPrimitive(Color color, Vector2 lineStart, Vector2 lineEnd)
    {
      mColor              = color;
      mShapeType          = ShapeType.Line;
      mLineStart          = lineStart;
      mLineEnd            = lineEnd;
    }

    public PieceViewDebugRenderPrimitive(Color color, List<Vector2> poly)
    {
      mColor              = color;
      mShapeType          = ShapeType.Poly;
      // The list is stored by reference, so later changes made by the caller show up in the drawn
      // polygon.
      mPoly               = poly;
    }

    public ShapeType        shapeType
    {
      get
      {
        return mShapeType;
      }
    }

    public Color             color
    {
      get
      {
        return mColor;
      }
    }

    public RectangleF      rectangle
    {
      get
      {
        return mRectangle;
      }
    }

    public Vector2         circleOrigin
    {
      get
      {
        return mCircleOrigin;
      }
    }

    public Double          circleRadius
    {
      get
      {
        return mCircleRadius;
      }
    }

    public Vector2         lineStart
    {
      get
      {
        return mLineStart;
      }
    }

    public Vector2         lineEnd
    {
      get
      {
        return mLineEnd;
      }
    }

    public List<Vector2>   poly
    {
      get
      {
        return mPoly;
      }
    }

  }
}
