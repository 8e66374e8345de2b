/*
 * Shows the piece held by a CamControl's PieceView in a property grid, as either a CAM or a DSTV
 * properties object chosen by a two-value combo, and writes grid edits back to the piece and its
 * cope. OnLoad sets the combo from the view's display mode, locks it, subscribes to CamFileChanged
 * and fills the grid. UpdateSelectedObject puts a fresh properties object in the grid, and
 * UpdatePropertyGrid copies section sizes, identification fields, skew-cut angles and DSTV
 * reference points into it. When the user edits a value, PropertyGrid_PropertyValueChanged screens
 * user-attribute length, then UpdateProfileViews copies every field back and sends a changed skew
 * angle through UpdateSkewCut. If UpdateSkewCut returns false, the old value is restored and the
 * grid is reloaded from the piece. FeatureEventArgs only wraps a list of selectable features for
 * an event.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;
using Infragistics.Win.UltraWinEditors;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Imports;
using TALLENEX.Shared.StruCad;
using TALLENEX.StruCam;
using TALLENEX.Shared.Controls.BaseControls;

namespace TALLENEX.Applications.Cam.Controls
{
  /// <summary>
  /// Feature Event Arguments
  /// </summary>
  public class FeatureEventArgs : EventArgs
  {
    /// <summary>
    /// Keeps the caller's list reference, not a copy, so later changes to that list show through
    /// Features.
    /// </summary>
    private List<ISelectable> mFeatures;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="features"></param>
    public FeatureEventArgs(List<ISelectable> features)
    {
      mFeatures = features;
    }

    /// <summary>
    /// Returns the selected features
    /// </summary>
    public List<ISelectable> Features
    {
      get
      {
        return mFeatures;
      }
    }
  }

  /// <summary>
  /// Cam Properties Control
  /// </summary>
  public class CamPropertiesControl : BaseControl
  {
    #region Data Members

    // Smarts
    private CamControl mCamControl;
    /// <summary>
    /// Set to true after each grid edit that passes the user-attribute check, and reset to false
    /// when a new CAM file is loaded. A rejected attribute edit returns before this is set, so it
    /// stays unchanged.
    /// </summary>
    private bool mPropertiesChanged;

    #endregion
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public CamPropertiesControl()
      : base()
    {
      // InitializeComponent builds the grid and the combo and wires their PropertyValueChanged and
      // ValueChanged handlers, so those handlers are live from construction onward.
      InitializeComponent();
    }

    #endregion
    #region Public Properties

    /// <summary>
    /// CamControl
    /// </summary>
    public CamControl CamControl
    {
      get
      {
        return mCamControl;
      }
      // Must be assigned before the control loads. OnLoad is the only place that subscribes to
      // CamFileChanged, so a CamControl assigned later is never subscribed.
      set
      {
        mCamControl = value;
      }
    }

    /// <summary>
    /// Were Properties Changed
    /// </summary>
    public bool
    PropertiesChanged
    {
      get
      {
        return mPropertiesChanged;
      }
      set
      {
        mPropertiesChanged = value;
      }
    }

    #endregion
    #region Event Handlers

    /// <summary>
    /// Control onload
    /// </summary>
    /// <param name="e">Event Data</param>
    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);

      // With no CamControl the control stays empty: no mode is set, no event is subscribed and the
      // grid is not filled.
      if(mCamControl != null)
      {
        // Set CAM/DSTV Mode
        mModeComboEditor.Value = ((mCamControl.PieceView != null) && (mCamControl.PieceView.Mode == DisplayMode.Dstv)) ? "DSTV" : "CAM";

        // Disable Mode Combo
        mModeComboEditor.Enabled = false;

        // Register CamControl PieceView Changed
        mCamControl.CamFileChanged += new System.EventHandler(CamControl_CamFileChanged);

        // Update PropertyGrid
        UpdatePropertyGrid();
      }
    }

    /// <summary>
    /// Update selected Profile View in properties panels
    /// </summary>
    public void UpdateSelectedObject()
    {
      // Get the Mode (Cam or Dstv)
      switch((string)mModeComboEditor.Value)
      {
        // The combo's data values are exactly "CAM" and "DSTV" (see InitializeComponent). A new
        // object is created each time, so nothing typed into the previous object carries over;
        // UpdatePropertyGrid refills it from the piece.
        case "CAM":
          mPropertyGrid.SelectedObject = new CamProperties();
          break;

        case "DSTV":
          mPropertyGrid.SelectedObject = new DstvProperties();
          break;
      }

      // Update properties
      UpdatePropertyGrid();
    }

    /// <summary>
    /// Gets the AutomaticStampingFace
    /// </summary>
    /// <returns>Face</returns>
    private FaceType GetAutomaticStampFace()
    {
      // Picks a face from the shape type: a right square angle gives BotFlange, a flat section
      // gives WebFront, and every other shape falls through to TopFlange. PieceView must be
      // non-null.
      switch(mCamControl.PieceView.ShapeType)
      {
        case ShapeType.RightSquareAngle:
          return FaceType.BotFlange;
        case ShapeType.FlatSection:
          return FaceType.WebFront;
      }

      return FaceType.TopFlange;
    }

    /// <summary>
    /// Update PropertyGrid
    /// </summary>
    private void
    UpdatePropertyGrid()
    {
      // Nothing happens until UpdateSelectedObject has put a BaseProperties object in the grid and
      // the CamControl has a PieceView.
      if(mCamControl != null)
      {
        // Get the PieceView
        PieceView pieceView = mCamControl.PieceView;

        // Get the view
        if(pieceView != null)
        {
          // Get properties
          BaseProperties properties = mPropertyGrid.SelectedObject as BaseProperties;

          // Update the selected object
          if(properties != null)
          {
            properties.StockSize = pieceView.OriginalPiece.Section.StockSize;
            properties.Shape = pieceView.OriginalPiece.Section.Shape;
            // For plates, the section's Width and Depth are shown swapped. For example, a plate
            // section with Width 200 and Depth 10 shows Depth 200 and Width 10. UpdateProfileViews
            // swaps them back the same way, so a round trip leaves the section unchanged.
            if(pieceView.OriginalPiece.IsAPlate())
              properties.Depth = pieceView.OriginalPiece.Section.Width;
            else
              properties.Depth = pieceView.OriginalPiece.Section.Depth;

            properties.FlangeThickness = pieceView.OriginalPiece.Section.FlangeThickness;
            properties.RootRadius = pieceView.OriginalPiece.Section.RootRadius;
            properties.WebThickness = pieceView.OriginalPiece.Section.WebThickness;
            if(pieceView.OriginalPiece.IsAPlate())
              properties.Width = pieceView.OriginalPiece.Section.Depth;
            else
              properties.Width = pieceView.OriginalPiece.Section.Width;

            // Cam Properties
            CamProperties camProperties = properties as CamProperties;
            if(camProperties != null)
            {
              camProperties.Grade = pieceView.OriginalPiece.Grade;
              camProperties.Quantity = pieceView.OriginalPiece.Quantity;
              // ToArray gives the grid its own array. UpdateProfileViews copies it back with
              // ToList, and the attribute-length check edits this array in place.
              camProperties.UserAttributes = pieceView.OriginalPiece.UserAttributes.ToArray();
              camProperties.Contract = pieceView.OriginalPiece.Contract;
              camProperties.Mark = pieceView.OriginalPiece.Mark;
              camProperties.Revision = pieceView.OriginalPiece.Revision;
              // The web start angle is reset to 0, so a piece without a matching mitre shows 0
              // rather than a previous value.
              camProperties.SkewCutAngleWebStart = 0;
              Cope cope = pieceView.Cope;
              // A start angle is read only when the left side has exactly one cope parameter and
              // its pattern is a mitre cut. If the first edge of the web-front or bottom-flange
              // profile is not a line edge, that angle keeps its current value.
              if( (cope != null) &&
                  (cope.GetSideParameters(CopeSide.Left).NumCopeParameters == 1) &&
                  cope.GetSideParameters(CopeSide.Left).CopeParameters[0].Pattern.IsMitreCutPattern())
              {
                LineEdgeParameters paramWeb = cope.GetSideParameters(CopeSide.Left).CopeParameters[0].ProfileParameters[FaceType.WebFront].EdgeParameters[0] as LineEdgeParameters;
                LineEdgeParameters paramFlange = cope.GetSideParameters(CopeSide.Left).CopeParameters[0].ProfileParameters[FaceType.BotFlange].EdgeParameters[0] as LineEdgeParameters;
                if(paramWeb != null)
                {
                  camProperties.SkewCutAngleWebStart = paramWeb.AngleDegrees;
                }
                if(paramFlange != null)
                {
                  camProperties.SkewCutAngleFlangeStart = paramFlange.AngleDegrees;
                }
              }
              // This mirrors the start-side logic for the right side of the cope, which fills the
              // end angles.
              camProperties.SkewCutAngleWebEnd = 0;
              if( (cope != null) &&
                  (cope.GetSideParameters(CopeSide.Right).NumCopeParameters == 1) &&
                  cope.GetSideParameters(CopeSide.Right).CopeParameters[0].Pattern.IsMitreCutPattern())
              {
                LineEdgeParameters paramWeb = cope.GetSideParameters(CopeSide.Right).CopeParameters[0].ProfileParameters[FaceType.WebFront].EdgeParameters[0] as LineEdgeParameters;
                LineEdgeParameters paramFlange = cope.GetSideParameters(CopeSide.Right).CopeParameters[0].ProfileParameters[FaceType.BotFlange].EdgeParameters[0] as LineEdgeParameters;
                if(paramWeb != null)
                {
                  camProperties.SkewCutAngleWebEnd = paramWeb.AngleDegrees;
                }
                if(paramFlange != null)
                {
                  camProperties.SkewCutAngleFlangeEnd = paramFlange.AngleDegrees;
                }
              }
            }

            // Dstv Properties
            DstvProperties dstvProperties = properties as DstvProperties;
            if(dstvProperties != null)
            {
              dstvProperties.OrderIdentification = pieceView.OriginalPiece.OrderIdentification;
              dstvProperties.DrawingIdentification = pieceView.OriginalPiece.DrawingIdentification;
              dstvProperties.PhaseIdentification = pieceView.OriginalPiece.PhaseIdentification;
              dstvProperties.PieceIdentification = pieceView.OriginalPiece.PieceIdentification;
              dstvProperties.SteelQuality = pieceView.OriginalPiece.Grade;
              dstvProperties.QuantityOfPieces = pieceView.OriginalPiece.Quantity;
              dstvProperties.SkewCutAngleWebStart = 0;
              // DSTV mode looks up the left side by pattern id instead of counting parameters.
              // IDEndMitre supplies both web and flange angles; only when it is absent is
              // IDEndMitreB tried.
              CopeParameters copeParameters = pieceView.Cope.GetParametersImplementingPattern(CopeSide.Left, CopeLibrary.IDEndMitre);
              if(copeParameters != null)
              {
                LineEdgeParameters paramWeb = copeParameters.ProfileParameters[FaceType.WebFront].EdgeParameters[0] as LineEdgeParameters;
                LineEdgeParameters paramFlange = copeParameters.ProfileParameters[FaceType.BotFlange].EdgeParameters[0] as LineEdgeParameters;
                if(paramWeb != null)
                {
                  dstvProperties.SkewCutAngleWebStart = paramWeb.AngleDegrees;
                }
                if(paramFlange != null)
                {
                  dstvProperties.SkewCutAngleFlangeStart = paramFlange.AngleDegrees;
                }
              }
              else
              {
                // The IDEndMitreB fallback supplies only a web angle, matching UpdateSkewCut,
                // which sets just the first angle variable for that pattern.
                copeParameters = pieceView.Cope.GetParametersImplementingPattern(CopeSide.Left, CopeLibrary.IDEndMitreB);
                if(copeParameters != null)
                {
                  LineEdgeParameters paramWeb = copeParameters.ProfileParameters[FaceType.WebFront].EdgeParameters[0] as LineEdgeParameters;
                  if(paramWeb != null)
                  {
                    dstvProperties.SkewCutAngleWebStart = paramWeb.AngleDegrees;
                  }
                }
              }
              
              // The end side follows the same IDEndMitre-then-IDEndMitreB lookup on the right side
              // of the cope.
              dstvProperties.SkewCutAngleWebEnd = 0;
              copeParameters = pieceView.Cope.GetParametersImplementingPattern(CopeSide.Right, CopeLibrary.IDEndMitre);
              if(copeParameters != null)
              {
                LineEdgeParameters paramWeb = copeParameters.ProfileParameters[FaceType.WebFront].EdgeParameters[0] as LineEdgeParameters;
                LineEdgeParameters paramFlange = copeParameters.ProfileParameters[FaceType.BotFlange].EdgeParameters[0] as LineEdgeParameters;
                if(paramWeb != null)
                {
                  dstvProperties.SkewCutAngleWebEnd = paramWeb.AngleDegrees;
                }
                if(paramFlange != null)
                {
                  dstvProperties.SkewCutAngleFlangeEnd = paramFlange.AngleDegrees;
                }
              }
              else
              {
                copeParameters = pieceView.Cope.GetParametersImplementingPattern(CopeSide.Right, CopeLibrary.IDEndMitreB);
                if (copeParameters != null)
                {
                  LineEdgeParameters paramWeb = copeParameters.ProfileParameters[FaceType.WebFront].EdgeParameters[0] as LineEdgeParameters;
                  if (paramWeb != null)
                  {
                    dstvProperties.SkewCutAngleWebEnd = paramWeb.AngleDegrees;
                  }
                }
              }

              // Update the Profile Views and Reference Points
              foreach(var profileView in pieceView.ProfileViews)
              {
                // Gathers every profile point on this face, keeps the distinct DSTV references in
                // encounter order and takes the first; with no points it converts the default
                // value. For example, points with references A, A, B give A.
                var cutsRef = PieceView.ConvertDimensionalReference(profileView.Profiles.SelectMany(x => x.ProfilePoints).Select(y => y.DstvDimensionalReference).Distinct().FirstOrDefault());
                // Only holes whose converted face equals this profile view's face are considered,
                // and as with cuts, the first distinct reference wins.
                var holesRef = PieceView.ConvertDimensionalReference(pieceView.OriginalPiece.HoleList.Where(x => PieceView.ConvertFaceType(x.Face) == profileView.FaceType).Select(y => y.DimReference).Distinct().FirstOrDefault());

                // Update the correct face
                switch(profileView.FaceType)
                {
                  // Profile views on any face other than these four are skipped.
                  case FaceType.BotFlange:
                    dstvProperties.BottomFlangeCutsReferencePoint = cutsRef;
                    dstvProperties.BottomFlangeHolesReferencePoint = holesRef;
                    break;
                  case FaceType.TopFlange:
                    dstvProperties.TopFlangeCutsReferencePoint = cutsRef;
                    dstvProperties.TopFlangeHolesReferencePoint = holesRef;
                    break;
                  case FaceType.WebFront:
                    dstvProperties.WebFrontCutsReferencePoint = cutsRef;
                    dstvProperties.WebFrontHolesReferencePoint = holesRef;
                    break;
                  case FaceType.WebRear:
                    dstvProperties.WebRearCutsReferencePoint = cutsRef;
                    dstvProperties.WebRearHolesReferencePoint = holesRef;
                    break;
                }
              }
            }

            // Refresh grid
            mPropertyGrid.Refresh();
          }
        }
      }
    }

    /// <summary>
    /// Update ProfileViews
    /// </summary>
    /// <param name="e">Event Data</param>
    private void
    UpdateProfileViews(PropertyValueChangedEventArgs e)
    {
      // Every field is written back to the piece on each edit, whichever property changed. Only a
      // skew-cut change also edits the cope, and only for the property named in the event.
      if(mCamControl != null)
      {
        // Get the PieceView
        PieceView pieceView = mCamControl.PieceView;

        // Update required stuff in pieceView
        if(pieceView != null)
        {
          // Get properties
          BaseProperties properties = mPropertyGrid.SelectedObject as BaseProperties;
          if(properties != null)
          {
            // Update Piece Section
            pieceView.OriginalPiece.Section.StockSize = properties.StockSize;
            pieceView.OriginalPiece.Section.Shape = properties.Shape;
            // Undoes the plate swap made in UpdatePropertyGrid, so grid Width goes to section
            // Depth for plates.
            if(pieceView.OriginalPiece.IsAPlate())
              pieceView.OriginalPiece.Section.Depth = properties.Width;
            else
              pieceView.OriginalPiece.Section.Depth = properties.Depth;

            pieceView.OriginalPiece.Section.FlangeThickness = properties.FlangeThickness;
            pieceView.OriginalPiece.Section.RootRadius = properties.RootRadius;
            pieceView.OriginalPiece.Section.WebThickness = properties.WebThickness;
            if(pieceView.OriginalPiece.IsAPlate())
              pieceView.OriginalPiece.Section.Width = properties.Depth;
            else
              pieceView.OriginalPiece.Section.Width = properties.Width;

            // Cam piece geometry update
            CamProperties camProperties = properties as CamProperties;
            if(camProperties != null)
            {
              pieceView.OriginalPiece.Grade = camProperties.Grade;
              pieceView.OriginalPiece.Quantity = camProperties.Quantity;
              // A null attribute array leaves the piece's existing list in place instead of
              // clearing it.
              if(camProperties.UserAttributes != null)
              {
                pieceView.OriginalPiece.UserAttributes = camProperties.UserAttributes.ToList();
              }
              pieceView.OriginalPiece.Contract = camProperties.Contract;
              pieceView.OriginalPiece.Mark = camProperties.Mark;
              pieceView.OriginalPiece.Revision = camProperties.Revision;
              // The edited angle is passed as angle, and the other angle at the same end is passed
              // as coPlateAngle. UpdateSkewCut uses the pair to tell whether both angles are now
              // zero.
              if (e.ChangedItem.PropertyDescriptor.Name == "SkewCutAngleWebStart")
              {
                if(!UpdateSkewCut(FaceType.WebFront, CopeSide.Left, camProperties.SkewCutAngleWebStart, camProperties.SkewCutAngleFlangeStart))
                {
                  // On failure the old value is restored; e.OldValue is cast to double, matching
                  // the angle property type. UpdatePropertyGrid then reloads every field from the
                  // piece and cope.
                  camProperties.SkewCutAngleWebStart = (double)e.OldValue;
                  UpdatePropertyGrid();
                }
              }
              else if (e.ChangedItem.PropertyDescriptor.Name == "SkewCutAngleWebEnd")
              {
                if(!UpdateSkewCut(FaceType.WebFront, CopeSide.Right, camProperties.SkewCutAngleWebEnd, camProperties.SkewCutAngleFlangeEnd))
                {
                  camProperties.SkewCutAngleWebEnd = (double)e.OldValue;
                  UpdatePropertyGrid();
                }
              }
              else if (e.ChangedItem.PropertyDescriptor.Name == "SkewCutAngleFlangeStart")
              {
                if(!UpdateSkewCut(FaceType.BotFlange, CopeSide.Left, camProperties.SkewCutAngleFlangeStart, camProperties.SkewCutAngleWebStart))
                {
                  camProperties.SkewCutAngleFlangeStart = (double)e.OldValue;
                  UpdatePropertyGrid();
                }
              }
              else if (e.ChangedItem.PropertyDescriptor.Name == "SkewCutAngleFlangeEnd")
              {
                if(!UpdateSkewCut(FaceType.BotFlange, CopeSide.Right, camProperties.SkewCutAngleFlangeEnd, camProperties.SkewCutAngleWebEnd))
                {
                  camProperties.SkewCutAngleFlangeEnd = (double)e.OldValue;
                  UpdatePropertyGrid();
                }
              }
            }

            // Dstv
            DstvProperties dstvProperties = properties as DstvProperties;
            if(dstvProperties != null)
            {
              // Miscellaneous Properties
              pieceView.OriginalPiece.OrderIdentification = dstvProperties.OrderIdentification;
              pieceView.OriginalPiece.DrawingIdentification = dstvProperties.DrawingIdentification;
              pieceView.OriginalPiece.PhaseIdentification = dstvProperties.PhaseIdentification;
              pieceView.OriginalPiece.PieceIdentification = dstvProperties.PieceIdentification;
              pieceView.OriginalPiece.Grade = dstvProperties.SteelQuality;
              pieceView.OriginalPiece.Quantity = dstvProperties.QuantityOfPieces;

              // Reference Points
              var boltomFlange = pieceView.GetProfileView(FaceType.BotFlange);
              var topFlange = pieceView.GetProfileView(FaceType.TopFlange);
              var frontFace = pieceView.GetProfileView(FaceType.WebFront);
              var rearFace = pieceView.GetProfileView(FaceType.WebRear);
              // Each face's cut and hole reference points are pushed only to a profile view that
              // exists for that face; a missing face is skipped.
              if(boltomFlange != null)
              {
                boltomFlange.CutsDimensionalReference = dstvProperties.BottomFlangeCutsReferencePoint;
                boltomFlange.HolesDimensionalReference = dstvProperties.BottomFlangeHolesReferencePoint;
              }
              if(topFlange != null)
              {
                topFlange.CutsDimensionalReference = dstvProperties.TopFlangeCutsReferencePoint;
                topFlange.HolesDimensionalReference = dstvProperties.TopFlangeHolesReferencePoint;
              }
              if(frontFace != null)
              {
                frontFace.CutsDimensionalReference = dstvProperties.WebFrontCutsReferencePoint;
                frontFace.HolesDimensionalReference = dstvProperties.WebFrontHolesReferencePoint;
              }
              if(rearFace != null)
              {
                rearFace.CutsDimensionalReference = dstvProperties.WebRearCutsReferencePoint;
                rearFace.HolesDimensionalReference = dstvProperties.WebRearHolesReferencePoint;
              }

              // Cope
              if (e.ChangedItem.PropertyDescriptor.Name == "SkewCutAngleWebStart")
              {
                // The same four skew-angle cases as CAM mode apply here, and on failure the old
                // value is restored and the grid is reloaded.
                if(!UpdateSkewCut(FaceType.WebFront, CopeSide.Left, dstvProperties.SkewCutAngleWebStart, dstvProperties.SkewCutAngleFlangeStart))
                {
                  dstvProperties.SkewCutAngleWebStart = (double)e.OldValue;
                  UpdatePropertyGrid();
                  return;
                }
              }
              else if (e.ChangedItem.PropertyDescriptor.Name == "SkewCutAngleWebEnd")
              {
                if(!UpdateSkewCut(FaceType.WebFront, CopeSide.Right, dstvProperties.SkewCutAngleWebEnd, dstvProperties.SkewCutAngleFlangeEnd))
                {
                  dstvProperties.SkewCutAngleWebEnd = (double)e.OldValue;
                  UpdatePropertyGrid();
                  return;
                }
              }
              else if (e.ChangedItem.PropertyDescriptor.Name == "SkewCutAngleFlangeStart")
              {
                if(!UpdateSkewCut(FaceType.BotFlange, CopeSide.Left, dstvProperties.SkewCutAngleFlangeStart, dstvProperties.SkewCutAngleWebStart))
                {
                  dstvProperties.SkewCutAngleFlangeStart = (double)e.OldValue;
                  UpdatePropertyGrid();
                  return;
                }
              }
              else if (e.ChangedItem.PropertyDescriptor.Name == "SkewCutAngleFlangeEnd")
              {
                if(!UpdateSkewCut(FaceType.BotFlange, CopeSide.Right, dstvProperties.SkewCutAngleFlangeEnd, dstvProperties.SkewCutAngleWebEnd))
                {
                  dstvProperties.SkewCutAngleFlangeEnd = (double)e.OldValue;
                  UpdatePropertyGrid();
                  return;
                }
              }
            }
          }
        }
      }
    }
    #endregion
    #region Skew Cut Routines

    /// <summary>
    /// Update Skew Cut
    /// </summary>
    /// <returns>True or False</returns>
    public bool
    UpdateSkewCut(  FaceType faceType,
                    CopeSide copeSide,
                    double angle,
                    double coPlateAngle)
    {
      // changed becomes true only when a ResolveEdits call succeeds. A caller seeing false reverts
      // the grid value.
      bool changed = false;

      // Pieceview
      PieceView pieceView = mCamControl.PieceView;

      // Update cope
      if(pieceView != null)
      {
        // topFlange is true for the two web faces. It later selects AngleVariableNames[0];
        // bottom-flange edits use AngleVariableNames[1].
        bool topFlange = faceType == FaceType.WebFront || faceType == FaceType.WebRear;

        Cope cope = pieceView.Cope;
        // For a piece without flanges, a flange-angle edit has nothing to cut. It reports success,
        // so the caller keeps the new value.
        if(!pieceView.HasFlanges() && !topFlange)
          return true;

        if( (cope == null) ||
            (cope.Editable == false))
        {
          // With no cope or a non-editable cope, the user is told and the method returns false, so
          // the edit is reverted.
          MessageBox.Show( CamViewerStrings.CopeErrorUnableToDetermineCopeOrigin,
                           CamViewerStrings.CopeInvalidParametersCaption,
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Stop);
        }
        else if(angle < -89 || angle > 89)
        {
          // Angles must lie within -89 to 89 inclusive. For example, 89 passes, while 90 or -90
          // shows this message and returns false.
          MessageBox.Show( CamViewerStrings.CopeInvalidSkewCutAngle,
                           CamViewerStrings.CopeInvalidParametersCaption,
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Stop);
        }
        else
        {
          // Make sure it isn't already cut off
          if(cope.IsCutOffByHaunch(faceType))
            return false;

          // ID
          string id = pieceView.OriginalPiece.IsAPlate() ? CopeLibrary.IDEndMitreB : CopeLibrary.IDEndMitre;

          // False condition
          string idDefault = (angle == 0 && coPlateAngle == 0) ? CopeLibrary.IDNone + faceType + CopeSpan.Top : id;

          // Create / Modify cope
          if(!pieceView.Cope.ImplementsPattern(copeSide, idDefault))
          {
            // idDefault is IDEndMitreB for plates and IDEndMitre otherwise; when both the angle
            // and coPlateAngle are 0, it is instead a pattern id built from IDNone, the face and
            // CopeSpan.Top. If this side does not already implement idDefault, the user must
            // confirm replacing the existing cope.
            string existingMessage = copeSide == CopeSide.Left
                ? CamViewerStrings.CopeReplaceExistingFrontCopeWithSkewCaption
                : CamViewerStrings.CopeReplaceExistingRearCopeWithSkewCaption;
            // Cancelling returns false before the cope is touched, so the grid reverts to the old
            // angle.
            if(MessageBox.Show(this, existingMessage, CamViewerStrings.WarningCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
              return false;

            // Add the skew cut and reset it
            cope.PrepareToEdit();
            // Applies idDefault to this side. ResolveEdits then commits the edit, and the copes
            // are refreshed only if it succeeds.
            cope.ApplyPatternWithDefaults(idDefault, copeSide, true, 0.0);
            if(cope.ResolveEdits(true))
            {
              // Refresh all the copes
              pieceView.RefreshCopes(mCamControl);
              changed = true;
            }

            // If not false reinit the variables
            if(idDefault == CopeLibrary.IDEndMitre || idDefault == CopeLibrary.IDEndMitreB)
            {
              // Get params
              CopeParameters param = cope.GetParametersImplementingPattern(copeSide, idDefault);
              // A newly applied mitre has its angle variables zeroed before the requested angle is
              // set below. IDEndMitreB has only the first variable; IDEndMitre also zeroes the
              // second.
              if(param != null)
              {
                cope.PrepareToEdit();

                // Set all values
                cope.SetVariable(param, CopeLibrary.AngleVariableNames[0], 0);
                if(idDefault == CopeLibrary.IDEndMitre)
                {
                  cope.SetVariable(param, CopeLibrary.AngleVariableNames[1], 0);
                }

                if(cope.ResolveEdits(true))
                {
                  // Refresh all the copes
                  pieceView.RefreshCopes(mCamControl);
                }
              }
            }
          }

          // Update cope
          cope.PrepareToEdit();
          // The second edit pass sets only the variable for the edited face. When idDefault is the
          // IDNone-based pattern, no variable is set, but ResolveEdits is still called.
          if(idDefault == CopeLibrary.IDEndMitre || idDefault == CopeLibrary.IDEndMitreB)
          {
            // Get params
            CopeParameters param = cope.GetParametersImplementingPattern(copeSide, idDefault);
            if(param != null)
            {
              // For example, a WebFront edit sets AngleVariableNames[0], and a BotFlange edit sets
              // AngleVariableNames[1].
              string angleKey = topFlange ? CopeLibrary.AngleVariableNames[0] : CopeLibrary.AngleVariableNames[1];

              // Set value
              cope.SetVariable(param, angleKey, angle);
            }
          }

          // Resolve parameters
          if(cope.ResolveEdits(true))
          {
            // Refresh all the copes
            pieceView.RefreshCopes(mCamControl);
            // changed stays true if either the pattern change or this variable edit resolved.
            changed = true;
          }

          // Refresh control
          mCamControl.CopeEditControl.UpdateSelectedObject(false);
        }
      }

      // Returns false for a cope error, an out-of-range angle, a haunch cut-off or a cancelled
      // prompt.
      return changed;
    }
    #endregion
    #region LimitedVersion

    /// <summary>
    /// Apply LimitedVersionChanges
    /// </summary>
    public void
    ApplyLimitedVersionChanges()
    {
      // Disabling the grid blocks every edit, so UpdateProfileViews and UpdateSkewCut are never
      // reached. The mode combo is already disabled in OnLoad.
      mPropertyGrid.Enabled = false;
    }
    #endregion

    #region Event Handlers

    /// <summary>
    /// Handles the CamControl CamFileChanged event
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">EventArgs</param>
    private void CamControl_CamFileChanged(object sender, EventArgs e)
    {
      // Set CAM/DSTV Mode
      mModeComboEditor.Value = (mCamControl.PieceView.Mode == DisplayMode.Dstv) ? "DSTV" : "CAM";

      // Update PropertyGrid
      UpdateSelectedObject();
      // The grid now matches the newly loaded file, so there are no unsaved grid edits to report.
      mPropertiesChanged = false;
    }

    /// <summary>
    /// Handles the PropertyGrid PropertyValueChanged event
    /// </summary>
    /// <param name="s">Object</param>
    /// <param name="e">PropertyValueChangedEventArgs</param>
    private void
    PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
    {
      // User attributes are limited to 40 bytes in the system default encoding, so a 41-byte entry
      // is rejected. The item label such as "[3]" is parsed to index 3, and the old text is
      // written back into the grid's array at that index.
      if ( e.ChangedItem.Parent.Label == StruCadSystemStrings.UserAttributesCaption)
      {
        var attribute = e.ChangedItem.Value.ToString();
        int length = System.Text.Encoding.Default.GetByteCount(attribute);
        if ( length > 40)
        {
          // The parent value is the string array held by the properties object, so assigning into
          // it undoes the edit without a grid reload.
          string[] oldAttributes = (string[])e.ChangedItem.Parent.Value;
          var index = int.Parse(e.ChangedItem.Label.Replace("[", string.Empty).Replace("]", string.Empty));
          oldAttributes[index]    =  e.OldValue.ToString();
          ErrorHandler.Instance.ReportErrorMessageBoxNoLog(StruCadErrorStrings.UserAttributeBytesLengthError, null, ErrorHandler.ErrorLevel.Warning);
          // Returning here skips the write-back, leaves PropertiesChanged unchanged and does not
          // repaint.
          return;
        }
      }

      // Accepted edits are copied to the piece, then the CamControl is invalidated so it repaints
      // with the new values.
      UpdateProfileViews(e);
      mPropertiesChanged = true;
      mCamControl.Invalidate();
    }

    /// <summary>
    /// Update PropertyGrid based on value selected in mModeComboEditor
    /// </summary>
    /// <param name="sender">Object sender of this event</param>
    /// <param name="e">EventArgs event data</param>
    private void ModeComboEditor_ValueChanged(object sender, EventArgs e)
    {
      // Update the selected object
      UpdateSelectedObject();
    }

    #endregion
    #region IDisposable Members

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void
    Dispose(bool disposing)
    {
      // Only managed disposal releases the designer's component container, and the base class
      // disposes child controls.
      if (disposing)
      {
        if(components != null)
          components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion
    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void
    InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CamPropertiesControl));
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
      Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
      this.mPropertyGrid = new TALLENEX.Shared.Controls.ACPropertyGrid(this.components);
      this.mModeLabel = new TALLENEX.Shared.Controls.ACUltraLabel();
      this.mModeComboEditor = new TALLENEX.Shared.Controls.ACUltraComboEditor();
      ((System.ComponentModel.ISupportInitialize)(this.mModeComboEditor)).BeginInit();
      this.SuspendLayout();
      // 
      // mPropertyGrid
      // 
      resources.ApplyResources(this.mPropertyGrid, "mPropertyGrid");
      this.mPropertyGrid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
      this.mPropertyGrid.HelpBackColor = System.Drawing.SystemColors.Window;
      this.mPropertyGrid.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(231)))), ((int)(((byte)(238)))));
      this.mPropertyGrid.Name = "mPropertyGrid";
      this.mPropertyGrid.ToolbarVisible = false;
      this.mPropertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PropertyGrid_PropertyValueChanged);
      this.mPropertyGrid.PropertySort = System.Windows.Forms.PropertySort.Categorized;      
      // 
      // mModeLabel
      // 
      appearance1.BackColor = System.Drawing.Color.Transparent;
      resources.ApplyResources(appearance1.FontData, "appearance1.FontData");
      resources.ApplyResources(appearance1, "appearance1");
      appearance1.ForceApplyResources = "FontData|";
      this.mModeLabel.Appearance = appearance1;
      resources.ApplyResources(this.mModeLabel, "mModeLabel");
      this.mModeLabel.Name = "mModeLabel";
      // 
      // mModeComboEditor
      // 
      resources.ApplyResources(this.mModeComboEditor, "mModeComboEditor");
      this.mModeComboEditor.BindingColumnName = null;
      this.mModeComboEditor.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
      this.mModeComboEditor.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.Dynamic;
      this.mModeComboEditor.DropDownStyle = Infragistics.Win.DropDownStyle.DropDownList;
      valueListItem1.DataValue = "CAM";
      resources.ApplyResources(valueListItem1, "valueListItem1");
      valueListItem1.ForceApplyResources = "";
      valueListItem2.DataValue = "DSTV";
      resources.ApplyResources(valueListItem2, "valueListItem2");
      valueListItem2.ForceApplyResources = "";
      this.mModeComboEditor.Items.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2});
      this.mModeComboEditor.Name = "mModeComboEditor";
      this.mModeComboEditor.ValueChanged += new System.EventHandler(this.ModeComboEditor_ValueChanged);
      // 
      // CamPropertiesControl
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.mModeComboEditor);
      this.Controls.Add(this.mModeLabel);
      this.Controls.Add(this.mPropertyGrid);
      this.MinimumSize = new System.Drawing.Size(250, 350);
      this.Name = "CamPropertiesControl";
      ((System.ComponentModel.ISupportInitialize)(this.mModeComboEditor)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
    #region Data Members

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    // PropertyGrid
    private ACPropertyGrid mPropertyGrid;

    // Controls
    private ACUltraLabel mModeLabel;
    /// <summary>
    /// UpdateSelectedObject switches on this combo's "CAM" and "DSTV" data values, so those two
    /// strings must stay in step with the switch.
    /// </summary>
    private ACUltraComboEditor mModeComboEditor;

    #endregion
  }
}
