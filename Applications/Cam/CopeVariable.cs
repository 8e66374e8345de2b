/*
 * Holds one numeric variable of a cope pattern and ties it to a CopeParameters set that supplies
 * the cope, the side and the named edge components. The constructor takes the pattern's default
 * value, binds every edge component to the parameters, then records the distinct face types of the
 * pattern's diagram components. The face queries derive the face being coped from those faces. The
 * diagram methods turn the associated edges into a bounding box or a label intersection point,
 * reversing cloned edges when the cope reverses edges for that face and side. SetValue clamps a
 * new value to limits taken from the piece's length or profile and the pattern's bound delegate,
 * unless clamping is switched off for all instances.
 */
namespace TALLENEX.Applications.Cam
{
  using System.Collections.Generic;
  using TALLENEX.Applications.Cam.Geometry;
  using TALLENEX.Shared.Geometry;

  public class CopeVariable
  {
    /// <summary>
    /// Set from the pattern default without clamping in the constructor; afterwards changed only
    /// through SetValue, which may clamp it.
    /// </summary>
    private double mValue;
    private CopeParameters mCopeParameters;
    /// <summary>
    /// Distinct face types of the diagram components, in order of first appearance; filled once in
    /// the constructor and not rebuilt by a later MapToCope.
    /// </summary>
    List<FaceType> mAllAssociatedFaces;    
    CopeVariablePattern mPattern;

    #region Create

    private CopeVariable()
    {}

    /// <summary>
    /// Binding must run before the face scan, so the edge components are already mapped when their
    /// face types are read.
    /// </summary>
    public CopeVariable(CopeVariablePattern pattern, CopeParameters copeParams)
    {
      mPattern = pattern;
      // The default is stored as is; it is not checked against GetMinMaxValues.
      mValue = pattern.DefaultValue;
      
      MapToCope(copeParams);

      mAllAssociatedFaces = new List<FaceType>();

      // With no diagram components the face list stays empty, so every Changes* property is false
      // and GetCopingFace returns Unknown.
      if (mPattern.DiagramComponents != null)
      {
        CopeEdgeComponent component;
        foreach (string name in mPattern.DiagramComponents)
        {
          // The Dictionary indexer throws KeyNotFoundException if a pattern names a component that
          // the parameters lack.
          component = copeParams.EdgeComponents[name];
          if (!mAllAssociatedFaces.Contains(component.FaceType))
          {
            mAllAssociatedFaces.Add(component.FaceType);
          }
        }
      }
    }

    #endregion

    #region Properties to/from Master

    public double Value { get { return mValue; } }
    public CopeVariablePattern Pattern { get { return mPattern; } }
    public Dictionary<string, CopeEdgeComponent> EdgeComponents { get { return mCopeParameters.EdgeComponents; } }
    /// <summary>
    /// The first diagram component name chooses the primary component, so this needs at least one
    /// diagram component; GetMinMaxValues uses it to pick the range rule.
    /// </summary>
    public CopeEdgeComponent PrimaryEdgeComponent { get { return EdgeComponents[Pattern.DiagramComponents[0]]; } }
    public CopeSide CopeSide { get { return mCopeParameters.CopeSide; } }
    public Cope Cope { get { return mCopeParameters.Cope; } }
    public CopeParameters CopeParameters { get { return mCopeParameters; } }
    public string Name { get { return mPattern.Name; } }
    public List<FaceType> AllAssociatedFaces { get { return mAllAssociatedFaces; } }
    /// <summary>
    /// Static, so the switch is shared by every instance; while false, SetValue stores values
    /// unclamped.
    /// </summary>
    public static bool BoundsCheckEnabled = true;
    #endregion

    #region Properties to be queried on a CopeInstance

    /// <summary>
    /// True if either web face is among the associated faces; ChangesFlange below applies the same
    /// test to the two flanges.
    /// </summary>
    public bool ChangesWeb
    {
      get
      {
        return AllAssociatedFaces.Contains(FaceType.WebFront) ||
               AllAssociatedFaces.Contains(FaceType.WebRear);
      }
    }
    public bool ChangesWebFront { get { return AllAssociatedFaces.Contains(FaceType.WebFront); } }
    public bool ChangesWebRear { get { return AllAssociatedFaces.Contains(FaceType.WebRear); } }
    public bool ChangesFlange
    {
      get
      {
        return AllAssociatedFaces.Contains(FaceType.TopFlange) ||
               AllAssociatedFaces.Contains(FaceType.BotFlange);
      }
    }
    public bool ChangesTopFlange { get { return AllAssociatedFaces.Contains(FaceType.TopFlange); } }
    public bool ChangesBotFlange { get { return AllAssociatedFaces.Contains(FaceType.BotFlange); } }
    #endregion

    #region Coding

    /// <summary>
    /// Points this variable and every edge component in the given set at that set, so later lookups
    /// such as Cope, CopeSide and FindAssociatedEdge resolve against it. Calling it again rebinds,
    /// but AllAssociatedFaces keeps the faces found at construction.
    /// </summary>
    public void MapToCope(CopeParameters copeParameters)
    {
      mCopeParameters = copeParameters;

      foreach (CopeEdgeComponent component in copeParameters.EdgeComponents.Values)
      {
        component.MapToCope(mCopeParameters);
      }
    }

    /// <summary>
    /// Picks one face by priority. Flange-only: bottom beats top. Any web face: front beats rear,
    /// and flanges are ignored. Nothing associated: Unknown. Example: faces {TopFlange, WebRear}
    /// give WebRear; {TopFlange, BotFlange} give BotFlange.
    /// </summary>
    public FaceType GetCopingFace()
    {
      var copingFace = FaceType.Unknown;

      if (ChangesFlange && !ChangesWeb)
      {
        if (ChangesBotFlange)
        {
          copingFace = FaceType.BotFlange;
        }
        else
        {
          copingFace = FaceType.TopFlange;
        }
      }
      else if (ChangesWeb)
      {
        if (ChangesWebFront)
        {
          copingFace = FaceType.WebFront;
        }
        else
        {
          copingFace = FaceType.WebRear;
        }
      }

      return copingFace;
    }

    /// <summary>
    /// Case-sensitive ordinal match against the pattern name; a null name never matches.
    /// </summary>
    public bool NameIs(string name)
    {
      if (name == null)
        return false;

      return string.Compare(mPattern.Name, name, System.StringComparison.Ordinal) == 0 ? true : false;
    }

    /// <summary>
    /// Looks the other variable up through the cope using this variable's own parameter set, so the
    /// result belongs to the same cope instance and side.
    /// </summary>
    public bool GetCoVariable(string variableName, out CopeVariable coVar)
    {
      return this.Cope.GetVariable(mCopeParameters, variableName, out coVar);
    }

    #endregion

    #region Only call for Diagram Variables

    /// <summary>
    /// Writes min corner to bounds[0] and max corner to bounds[1]; both stay zero when no
    /// parameters are bound or no component contributes. BoundsComponents, when present, replace
    /// DiagramComponents as the source. X and Y have separate first-value flags because several
    /// component types supply only one axis. The first contributor on an axis overwrites the zero
    /// start instead of being min/maxed with it. Example: a StartX at x=5 then an EndX at x=12 give
    /// X 5..12, while Y stays 0 unless another component sets it.
    /// </summary>
    public void GetDiagramComponentBounds(out Vector2[] bounds)
    {
      bounds = new Vector2[2];
      bounds[0] = bounds[1] = Vector2.Zero;

      if (mCopeParameters != null)
      {
        if (mPattern.BoundsComponents != null)
        {
          var isFirstComponentX = true;
          var isFirstComponentY = true;

          foreach (var name in mPattern.BoundsComponents)
          {
            CopeEdgeComponent component = mCopeParameters.EdgeComponents[name];

            // The edge is cloned so the Reverse below does not alter the component's own edge.
            Edge2D edge = component.FindAssociatedEdge(false).Clone();
            if (edge != null)
            {
              var type = component.ComponentType;
              // When the cope reverses edges for this face and side, the component type is swapped
              // along with the edge: a start-type entry then reads the reversed edge's end vertex,
              // and the reverse.
              if (Cope.CopeEdgesReversed(component.FaceType, CopeSide))
              {
                edge.Reverse();
                if(type == CopeEdgeComponent.Component.Bounds_StartX)
                  type = CopeEdgeComponent.Component.Bounds_EndX;
                else if (type == CopeEdgeComponent.Component.Bounds_EndX)
                  type = CopeEdgeComponent.Component.Bounds_StartX;

                else if (type == CopeEdgeComponent.Component.Bounds_StartY)
                  type = CopeEdgeComponent.Component.Bounds_EndY;
                else if (type == CopeEdgeComponent.Component.Bounds_EndY)
                  type = CopeEdgeComponent.Component.Bounds_StartY;
              }

              // A whole-edge component widens both axes by the edge's bounding box.
              if (type == CopeEdgeComponent.Component.Bounds_Edge)
              {
                var componentBounds = edge.GetBounds();

                bounds[0].X = isFirstComponentX ? componentBounds[0].X : System.Math.Min(bounds[0].X, componentBounds[0].X);
                bounds[1].X = isFirstComponentX ? componentBounds[1].X : System.Math.Max(bounds[1].X, componentBounds[1].X);

                bounds[0].Y = isFirstComponentY ? componentBounds[0].Y : System.Math.Min(bounds[0].Y, componentBounds[0].Y);
                bounds[1].Y = isFirstComponentY ? componentBounds[1].Y : System.Math.Max(bounds[1].Y, componentBounds[1].Y);

                isFirstComponentX = isFirstComponentY = false;
              }
              else if (type == CopeEdgeComponent.Component.Bounds_StartX ||
                       type == CopeEdgeComponent.Component.Bounds_EndX)
              {
                // Only the X coordinate of the chosen vertex is used; the Y branch below works the
                // same way for Y.
                Vector2 pos = type == CopeEdgeComponent.Component.Bounds_StartX ? edge.StartVertex.Position : edge.EndVertex.Position;

                bounds[0].X = isFirstComponentX ? pos.X : System.Math.Min(bounds[0].X, pos.X);
                bounds[1].X = isFirstComponentX ? pos.X : System.Math.Max(bounds[1].X, pos.X);

                isFirstComponentX = false;
              }
              else if (type == CopeEdgeComponent.Component.Bounds_StartY ||
                       type == CopeEdgeComponent.Component.Bounds_EndY)
              {
                Vector2 pos = type == CopeEdgeComponent.Component.Bounds_StartY ? edge.StartVertex.Position : edge.EndVertex.Position;

                bounds[0].Y = isFirstComponentY ? pos.Y : System.Math.Min(bounds[0].Y, pos.Y);
                bounds[1].Y = isFirstComponentY ? pos.Y : System.Math.Max(bounds[1].Y, pos.Y);

                isFirstComponentY = false;
              }
              else if (type == CopeEdgeComponent.Component.Bounds_ArcCentreX)
              {
                // Only arc edges carry a centre; for any other edge this component adds nothing
                // and the X first-value flag stays set.
                var edge1 = edge as ArcEdge2D;

                if (edge1 != null)
                {
                  ArcEdge2D arc = edge1;
                  var arcCentreXPos = arc.Centre;

                  bounds[0].X = isFirstComponentX ? arcCentreXPos.X : System.Math.Min(bounds[0].X, arcCentreXPos.X);
                  bounds[1].X = isFirstComponentX ? arcCentreXPos.X : System.Math.Max(bounds[1].X, arcCentreXPos.X);

                  isFirstComponentX = false;
                }
              }
              else if (type == CopeEdgeComponent.Component.Bounds_ArcCentreY)
              {
                var edge1 = edge as ArcEdge2D;

                if (edge1 != null)
                {
                  ArcEdge2D arc = edge1;
                  Vector2 arcCentreYPos = arc.Centre;

                  bounds[0].Y = isFirstComponentY ? arcCentreYPos.Y : System.Math.Min(bounds[0].Y, arcCentreYPos.Y);
                  bounds[1].Y = isFirstComponentY ? arcCentreYPos.Y : System.Math.Max(bounds[1].Y, arcCentreYPos.Y);

                  isFirstComponentY = false;
                }
              }
              else if (type == CopeEdgeComponent.Component.Bounds_SideOrigin)
              {
                // Left and right sides contribute the X of the side origin for the coping face;
                // every other side contributes its Y.
                if( CopeSide == CopeSide.Left || CopeSide == CopeSide.Right)
                {
                  var x = Cope.SideOrigin(CopeSide, GetCopingFace()).X; 
                  bounds[0].X = isFirstComponentX ? x : System.Math.Min(bounds[0].X, x);
                  bounds[1].X = isFirstComponentX ? x : System.Math.Max(bounds[1].X, x);
                  isFirstComponentX = false;
                }
                else
                {
                  var y = Cope.SideOrigin(CopeSide, GetCopingFace()).Y;               
                  bounds[0].Y = isFirstComponentY ? y : System.Math.Min(bounds[0].Y, y);
                  bounds[1].Y = isFirstComponentY ? y : System.Math.Max(bounds[1].Y, y);
                  isFirstComponentY = false;
                }
              }
            }
          }
        }
        else
        {
          // Without bounds components, the diagram components supply whole-edge boxes, with one
          // flag shared by both axes.
          var isFirstComponent = true;

          foreach (var name in mPattern.DiagramComponents)
          {
            CopeEdgeComponent component = mCopeParameters.EdgeComponents[name];

            Edge2D edge = component.FindAssociatedEdge(false).Clone();
            if (edge != null)
            {
              // A mid-origin component overwrites the box outright rather than merging: X runs
              // from 0 to the edge's X midpoint, and Y is the edge's Y range. Example: edge X
              // 10..30, Y 2..8 gives X 0..20, Y 2..8. Later components are then min/maxed against
              // that box.
              if (component.ComponentType == CopeEdgeComponent.Component.MidOrigin)
              {
                Vector2[] edgeBounds = edge.GetBounds();
                double midX = (edgeBounds[0].X + edgeBounds[1].X) * 0.5;
                bounds[0].X = 0.0;
                bounds[1].X = midX;
                bounds[0].Y = edgeBounds[0].Y;
                bounds[1].Y = edgeBounds[1].Y;
              }
              else
              {
                if (Cope.CopeEdgesReversed(component.FaceType, CopeSide))
                {
                  edge.Reverse();
                }

                var edgeBounds = edge.GetBounds();

                bounds[0].X = isFirstComponent ? edgeBounds[0].X : System.Math.Min(bounds[0].X, edgeBounds[0].X);
                bounds[1].X = isFirstComponent ? edgeBounds[1].X : System.Math.Max(bounds[1].X, edgeBounds[1].X);

                bounds[0].Y = isFirstComponent ? edgeBounds[0].Y : System.Math.Min(bounds[0].Y, edgeBounds[0].Y);
                bounds[1].Y = isFirstComponent ? edgeBounds[1].Y : System.Math.Max(bounds[1].Y, edgeBounds[1].Y);
              }

              isFirstComponent = false;
            }
          }
        }
      }
    }

    /// <summary>
    /// Given a label start, this method finds the closest intersection of the label with any Cope Component or Bound
    /// such that, when building a label vectorAfterIntersect showing the variable between the edge intersect and the label's label end,
    /// not all the labels vector gets cut off before reaching its label end.
    /// </summary>
    public Vector2 FindNearestIntersectionOfLabelEndWithComponents(Vector2 componentAxis, Vector2 labelEndPos, Vector2 defaultPos, Vector2 labelVector, Vector2[] boundsAdjust)
    {
      // The start point keeps labelEndPos but takes defaultPos on each axis where labelVector is
      // nonzero. Example: labelVector (0,1), labelEndPos (4,2), defaultPos (7,9) gives (4,9). That
      // point is returned unchanged if nothing is hit.
      Vector2 intersectionPos = labelEndPos;

      if (labelVector.Y != 0)
      {
        intersectionPos.Y = defaultPos.Y;
      }

      if (labelVector.X != 0)
      {
        intersectionPos.X = defaultPos.X;
      }

      if (mCopeParameters != null)
      {
        // Shared across both loops, so a bounds component replaces a diagram hit only when it is
        // strictly nearer to labelEndPos.
        double nearestIntersectDistance = double.MaxValue;

        foreach (var name in mPattern.DiagramComponents)
        {
          CopeEdgeComponent component = mCopeParameters.EdgeComponents[name];

          Edge2D clonedEdge = component.FindAssociatedEdge(false).Clone();
          if (clonedEdge != null)
          {
            if (Cope.CopeEdgesReversed(component.FaceType, CopeSide))
            {
              clonedEdge.Reverse();
            }

            Vector2 edgeIntersectPos;
            if(NearestIntersect2D(ref nearestIntersectDistance, clonedEdge, componentAxis, labelEndPos, labelVector, boundsAdjust, out edgeIntersectPos))
            {
              intersectionPos = edgeIntersectPos;
            }
          }
        }

        if (mPattern.BoundsComponents != null)
        {                
          foreach (var name in mPattern.BoundsComponents)
          {
            CopeEdgeComponent component = mCopeParameters.EdgeComponents[name];
            
            Edge2D clonedEdge = component.FindAssociatedEdge(false).Clone();

            if (clonedEdge != null)
            {
              if (Cope.CopeEdgesReversed(component.FaceType, CopeSide))
              {
                clonedEdge.Reverse();
              }

              Vector2 boundsIntersectPos;
              if(NearestIntersect2D(ref nearestIntersectDistance, clonedEdge, componentAxis, labelEndPos, labelVector, boundsAdjust,out boundsIntersectPos))
              {
                intersectionPos = boundsIntersectPos;     
              }
            }
          }

        }
      }
      
      return intersectionPos;
    }

    /// <summary>
    /// Tests one cloned edge against a ray from labelEndPos along labelVector. It returns true,
    /// with the point, only when the hit is strictly nearer than nearestIntersectDistance, and then
    /// lowers that distance for the caller's later calls. The edge is tested first; only if that
    /// misses is its offset bounding box tested.
    /// </summary>
    private bool NearestIntersect2D(ref double nearestIntersectDistance, Edge2D clonedEdge, Vector2 componentAxis, Vector2 labelEndPos, Vector2 labelVector, Vector2[] boundsAdjust, out Vector2 intersectionPos)
    {
      var intersected = false;
      intersectionPos = new Vector2(0, 0);
      Vector2[] edgeIntersections;
      double edgeLabelTolX = 0.1;

      // Growth scales with the piece. Example: a 6000 long piece grows each edge by 0.6, so hits
      // at the edge's ends are not lost.
      double thickness = Cope.PieceView.PieceLength / 10000.0;

      var bevel = new Bevel2D(0, 0, false); // Cheap hack to just to get a Edge2D pair
      // Scaling labelVector by 100000 makes the segment reach anything ahead of the label end;
      // points behind labelEndPos are never tested.
      var labelVectorAfterIntersect = new Edge2D(new Vertex2D(labelEndPos), new Vertex2D(labelEndPos + labelVector * 100000.0), bevel, bevel);

      // Grows the clone only; the component's own edge is untouched, and the fallback box below is
      // taken from the grown edge.
      clonedEdge.GrowBy(thickness);

      if (labelVectorAfterIntersect.IntersectsWith(clonedEdge, out edgeIntersections, edgeLabelTolX))
      {
        // One hit is used directly; otherwise the nearer of the first two hits is taken, and each
        // case updates the result only if it beats the running nearest distance.
        if (edgeIntersections.Length == 1)
        {
          var edgeIntersect = edgeIntersections[0];
          double edgeIntersectDistance = (edgeIntersect - labelEndPos).Length();

          if (edgeIntersectDistance < nearestIntersectDistance)
          {
            nearestIntersectDistance = edgeIntersectDistance;
            intersectionPos = edgeIntersect;
            intersected = true;
          }
        }
        else
        {
          var closestEdgeIntersect = (edgeIntersections[0] - labelEndPos).Length() < (edgeIntersections[1] - labelEndPos).Length() ? edgeIntersections[0] : edgeIntersections[1];
          double edgeIntersectDistance = (closestEdgeIntersect - labelEndPos).Length();

          if (edgeIntersectDistance < nearestIntersectDistance)
          {
            nearestIntersectDistance = edgeIntersectDistance;
            intersectionPos = closestEdgeIntersect;
            intersected = true;
          }
        }
      }
      else
      {
        // On a miss, the edge's box is offset corner by corner: min corner by boundsAdjust[0], max
        // corner by boundsAdjust[1]. Example: box (0,0)-(10,5) with adjustments (-1,-1) and (1,1)
        // becomes (-1,-1)-(11,6).
        var boundsAdjustEdge = clonedEdge.GetBounds();

        boundsAdjustEdge[0] += boundsAdjust[0];
        boundsAdjustEdge[1] += boundsAdjust[1];

        // A nonzero X component axis tests the box's horizontal bottom and top sides.
        if (componentAxis.X != 0)
        {
          var labelBoundLowerEdge = new Edge2D(new Vertex2D(new Vector2(boundsAdjustEdge[0].X, boundsAdjustEdge[0].Y)), new Vertex2D(new Vector2(boundsAdjustEdge[1].X, boundsAdjustEdge[0].Y)), bevel, bevel);
          var labelBoundUpperEdge = new Edge2D(new Vertex2D(new Vector2(boundsAdjustEdge[0].X, boundsAdjustEdge[1].Y)), new Vertex2D(new Vector2(boundsAdjustEdge[1].X, boundsAdjustEdge[1].Y)), bevel, bevel);

          if (labelVectorAfterIntersect.IntersectsWith(labelBoundLowerEdge, out edgeIntersections, edgeLabelTolX))
          {
            if (edgeIntersections.Length == 1)
            {
              var edgeIntersect = edgeIntersections[0];
              double edgeIntersectDistance = (edgeIntersect - labelEndPos).Length();

              if (edgeIntersectDistance < nearestIntersectDistance)
              {
                nearestIntersectDistance = edgeIntersectDistance;
                intersectionPos = edgeIntersect;
                intersected = true;
              }
            }
            else
            {
              var closestEdgeIntersect = (edgeIntersections[0] - labelEndPos).Length() < (edgeIntersections[1] - labelEndPos).Length() ? edgeIntersections[0] : edgeIntersections[1];
              double edgeIntersectDistance = (closestEdgeIntersect - labelEndPos).Length();

              if (edgeIntersectDistance < nearestIntersectDistance)
              {
                nearestIntersectDistance = edgeIntersectDistance;
                intersectionPos = closestEdgeIntersect;
                intersected = true;
              }
            }
          }

          if (labelVectorAfterIntersect.IntersectsWith(labelBoundUpperEdge, out edgeIntersections, edgeLabelTolX))
          {
            if (edgeIntersections.Length == 1)
            {
              var edgeIntersect = edgeIntersections[0];
              double edgeIntersectDistance = (edgeIntersect - labelEndPos).Length();

              if (edgeIntersectDistance < nearestIntersectDistance)
              {
                nearestIntersectDistance = edgeIntersectDistance;
                intersectionPos = edgeIntersect;
                intersected = true;
              }
            }
            else
            {
            
              var closestEdgeIntersect = (edgeIntersections[0] - labelEndPos).Length() < (edgeIntersections[1] - labelEndPos).Length() ? edgeIntersections[0] : edgeIntersections[1];
              double edgeIntersectDistance = (closestEdgeIntersect - labelEndPos).Length();

              if (edgeIntersectDistance < nearestIntersectDistance)
              {
                nearestIntersectDistance = edgeIntersectDistance;
                intersectionPos = closestEdgeIntersect;
                intersected = true;
              }
            }
          }
        }

        // A nonzero Y component axis tests the vertical left and right sides; with both axes
        // nonzero all four sides are tried, each against the running nearest distance.
        if (componentAxis.Y != 0)
        {
          var labelBoundEdgeLeft = new Edge2D(new Vertex2D(new Vector2(boundsAdjustEdge[0].X, boundsAdjustEdge[0].Y)), new Vertex2D(new Vector2(boundsAdjustEdge[0].X, boundsAdjustEdge[1].Y)), bevel, bevel);
          var labelBoundEdgeRight = new Edge2D(new Vertex2D(new Vector2(boundsAdjustEdge[1].X, boundsAdjustEdge[0].Y)), new Vertex2D(new Vector2(boundsAdjustEdge[1].X, boundsAdjustEdge[1].Y)), bevel, bevel);

          if (labelVectorAfterIntersect.IntersectsWith(labelBoundEdgeLeft, out edgeIntersections, edgeLabelTolX))
          {
            if (edgeIntersections.Length == 1)
            {
              var edgeIntersect = edgeIntersections[0];
              double edgeIntersectDistance = (edgeIntersect - labelEndPos).Length();

              if (edgeIntersectDistance < nearestIntersectDistance)
              {
                nearestIntersectDistance = edgeIntersectDistance;
                intersectionPos = edgeIntersect;
                intersected = true;
              }
            }
            else
            {           
              var closestEdgeIntersect = (edgeIntersections[0] - labelEndPos).Length() < (edgeIntersections[1] - labelEndPos).Length() ? edgeIntersections[0] : edgeIntersections[1];
              double edgeIntersectDistance = (closestEdgeIntersect - labelEndPos).Length();

              if (edgeIntersectDistance < nearestIntersectDistance)
              {
                nearestIntersectDistance = edgeIntersectDistance;
                intersectionPos = closestEdgeIntersect;
                intersected = true;
              }
            }
          }

          if (labelVectorAfterIntersect.IntersectsWith(labelBoundEdgeRight, out edgeIntersections, edgeLabelTolX))
          {
            if (edgeIntersections.Length == 1)
            {
              var edgeIntersect = edgeIntersections[0];
              double edgeIntersectDistance = (edgeIntersect - labelEndPos).Length();

              if (edgeIntersectDistance < nearestIntersectDistance)
              {
                nearestIntersectDistance = edgeIntersectDistance;
                intersectionPos = edgeIntersect;
                intersected = true;
              }
            }
            else
            {
              var closestEdgeIntersect = (edgeIntersections[0] - labelEndPos).Length() < (edgeIntersections[1] - labelEndPos).Length() ? edgeIntersections[0] : edgeIntersections[1];
              double edgeIntersectDistance = (closestEdgeIntersect - labelEndPos).Length();

              if (edgeIntersectDistance < nearestIntersectDistance)
              {
                nearestIntersectDistance = edgeIntersectDistance;
                intersectionPos = closestEdgeIntersect;
                intersected = true;
              }
            }
          }
        }

      }

      return intersected;
    }

    #endregion

    #region Updating Values, Bounds and Variables

    /// <summary>
    /// Range rule: min starts at 0. A mid-origin primary component keeps max at the piece length.
    /// Otherwise a flanged piece uses the larger of top-flange and web-front profile heights. An
    /// unflanged piece uses the larger of the piece length and the web-front height. Example:
    /// flanged, top flange Y 200, web Y 400 gives max 400. The pattern's delegate, if set, may then
    /// change both limits by reference, given this variable.
    /// </summary>
    public bool GetMinMaxValues(out double min, out double max)
    {
      var boundsDetermined = false;

      PieceView pieceView = Cope.PieceView;

      min = 0;
      max = pieceView.PieceLength;

      if (PrimaryEdgeComponent.ComponentType != CopeEdgeComponent.Component.MidOrigin)
      {
        if (pieceView.HasFlanges())
        {
          max = System.Math.Max(pieceView.GetProfileView(FaceType.TopFlange).ProfileSize.Y, pieceView.GetProfileView(FaceType.WebFront).ProfileSize.Y);
        }
        else
        {
          max = System.Math.Max(max, pieceView.GetProfileView(FaceType.WebFront).ProfileSize.Y);
        }
      }

      if (mCopeParameters != null)
      {
        // True only when a parameter set is bound; callers clamp only on a true result.
        boundsDetermined = true;

        if (mPattern.CopePattern.DelegateVariableBounds != null)
        {
          mPattern.CopePattern.DelegateVariableBounds(this, ref min, ref max);
        }
      }

      return boundsDetermined;
    }

    /// <summary>
    /// Raises the other variable to this value through its own cope's SetVariable by name, not by
    /// writing its field. Example: other 3, this 5 sets other to 5. An equal or greater value is
    /// left alone.
    /// </summary>
    public void EnsureOtherVariableIsNotLessThanThis(CopeVariable other)
    {      
      if (other.Value < Value)
      {
        other.Cope.SetVariable(other.CopeParameters, other.Name, Value);
      }
    }

    /// <summary>
    /// The mirror rule: lowers the other variable to this value when it is larger.
    /// </summary>
    public void EnsureOtherVariableIsNotGreaterThanThis(CopeVariable other)
    {
      if (other.Value > Value)
      {
        other.Cope.SetVariable(other.CopeParameters, other.Name, Value);
      }
    }

    /// <summary>
    /// The variable marks itself as last modified before clamping, so this happens even when the
    /// value is clamped. It needs a bound parameter set. Example with range 0..400: 450 is stored
    /// as 400, and -10 as 0.
    /// </summary>
    public void SetValue(double value)
    {      
      mCopeParameters.LastModifiedVariable = this; // So that the Cope tune can react accordingly

      double min, max;

      if (BoundsCheckEnabled && GetMinMaxValues(out min, out max))
      {
        value = value < min ? min : value;
        value = value > max ? max : value;
      }

      mValue = value;

    }
    #endregion


  }
}
