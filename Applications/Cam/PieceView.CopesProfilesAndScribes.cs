using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Geometry;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.StruCam;
using TALLENEX.DSTV;
using AppStrings = TALLENEX.Applications.Cam.CamViewerStrings;

namespace TALLENEX.Applications.Cam
{
	/// <summary>
	/// In CAM, "Views" are representations of StruCAM data that:
	/// (a) do NOT exist in StruCAM; and (b) do not need to be stored persistently.
	/// 
	/// The "PieceView" references the "Piece" that exists in StruCAM and adds Views of
	/// some of the StruCAM operations. The StruCAM "Piece" data is effectively sacrosanct.
	/// CAM can modify it under some circumstances - but these are clearly defined (and are often
	/// only done during things like file-loading - where the user won't notice the 'sacred' StruCAM data is changed.
	/// </summary>
	public partial class PieceView : IUnitsProvider
	{
        /// <summary>
        /// Try to match the comment block copes to the currently constructed copes.
        /// Returns false on a mis-match - and copes are re-set to the loaded Cope configuration
        /// </summary>
        private bool AttemptToMatchCopeCommentBlock()
        {
            bool wMatch = false;

            // Only an editable cope is tested against the comment block; otherwise nothing is
            // applied and the result stays false.
            if ((mCopeCommentBlock != null) && mCopeCommentBlock.Valid && mCope.Editable)
            {
                // Copy the profile geometry as constructed to check against the applied comment block
                Dictionary<FaceType, Solid2D> wProfileGeometry = new Dictionary<FaceType, Solid2D>();

                foreach (ProfileView wProfileView in mProfileViews)
                {
                    // Each face's geometry is cloned before the comment block is applied, because
                    // applying it rebuilds the profile views and the originals are needed both for
                    // the comparison and for the restore on a mis-match.
                    wProfileGeometry[wProfileView.FaceType] = wProfileView.SolidGeometry == null ? null : wProfileView.SolidGeometry.Clone();
                }

                {
                    // Copy cope in case we need to restore it after a mis-match
                    Cope wOriginalCope = mCope.Clone();

                    // Apply the comment block
                    ApplyCommentBlockCopes();

                    {
                        // Copy comment block configured profile geometry to compare to original
                        Dictionary<FaceType, Solid2D> wCommentBlockProfileGeometry = new Dictionary<FaceType, Solid2D>();

                        foreach (ProfileView wProfileView in mProfileViews)
                        {
                            // Unlike the snapshot taken above, these references are not cloned;
                            // they are only read for the comparison and are not kept once the
                            // method returns.
                            wCommentBlockProfileGeometry[wProfileView.FaceType] = wProfileView.SolidGeometry == null ? null : wProfileView.SolidGeometry;
                        }

                        // Ok now compare the original to the applied comment block - to see if completly matches
                        wMatch = true;
                        {
                            // Edges are compared to within 0.02 mm, and zero-length edges are
                            // ignored, so tiny rounding differences between imported contours and
                            // rebuilt copes still count as a match.
                            double wEqualityTestLength = 0.02; // mm
                            // The loop is driven by the keys of the snapshot taken before the
                            // comment block was applied, so both dictionaries are expected to hold
                            // the same set of faces.
                            foreach (FaceType wFaceType in wProfileGeometry.Keys)
                            {
                                // A face with no geometry on both sides counts as matching; a face
                                // with geometry on only one side is a mis-match.
                                bool wIsNull = wProfileGeometry[wFaceType] == null;
                                bool wOtherIsNull = wCommentBlockProfileGeometry[wFaceType] == null;

                                if (!wIsNull && !wOtherIsNull)
                                {
                                    // Attempt equals
                                    if (!wProfileGeometry[wFaceType].EdgesMatchInAnyOrder_IgnoreZeroLengthEdges(wCommentBlockProfileGeometry[wFaceType], wEqualityTestLength))
                                    {
                                        wMatch = false;
                                        break;
                                    }
                                }
                                // If one is null and one not, then profile not match
                                else if (wIsNull != wOtherIsNull)
                                {
                                    wMatch = false;
                                    break;
                                }
                            } // Foreach

                            if (wMatch)
                            {
                                if (Cope.DebugTextEnabled)
                                    Debug.WriteLine("Determined that comment block copes exactly match configured copes");
                            }
                            else
                            {
                                if (Cope.DebugTextEnabled)
                                    Debug.WriteLine("Determined that comment block copes do not match configured copes - it will not be used");

                                // If not a match, restore profile geometry
                                foreach (ProfileView wProfileView in mProfileViews)
                                {
                                    // The cloned snapshot is put back face by face; this must
                                    // happen together with restoring mCope so that the views and
                                    // the cope stay consistent.
                                    wProfileView.SolidGeometry = wProfileGeometry[wProfileView.FaceType];
                                }

                                // ...and restore the original cope
                                mCope = wOriginalCope;
                            }


                            // The copes are refreshed on both outcomes, so the profile views are
                            // regenerated from whichever cope is now current.
                            RefreshCopes(null);
                        }
                    }
                }
            }

            return wMatch;
        }
		/// <summary>
		/// Applies the comment block to the piece view being constructed.
		/// </summary>
		private void ApplyCommentBlockCopes()
		{
			// With no valid comment block, nothing is applied but the copes are still refreshed
			// below.
			if ((mCopeCommentBlock != null) && mCopeCommentBlock.Valid)
			{
				// First apply all comment lines defaults - using their specified pattern ids
				foreach (CopeCommentLine wCopeCommentLine in mCopeCommentBlock.ParsedCommentLines)
				{
					// Apply each pattern - appending them in comment block to end - to maintain as many possible beliefes over which is applied first as their variables may logicaly overlap
					mCope.ApplyPatternWithDefaults(wCopeCommentLine.CopePatternID, wCopeCommentLine.CopeSide, true /*force extension of pattern*/);
				}


				// Now try to set all variables to zero - discarding any not working
				foreach (CopeCommentLine wCopeCommentLine in mCopeCommentBlock.ParsedCommentLines)
				{
					// This pass zeroes every listed variable before any real value is set, so that
					// a value written in the next pass is not clamped or rejected because of a
					// value left over from another line whose variables overlap.
					foreach (Tuple<string, double> wCopeVariable in wCopeCommentLine.CopeVariables)
					{
						// The parameters are looked up again for every variable, because
						// ResolveEdits can add, remove or re-sort parameter sets.
						CopeParameters wCopeParameters = mCope.GetParametersImplementingPattern(wCopeCommentLine.CopeSide, wCopeCommentLine.CopePatternID);
						string wVariableName = wCopeVariable.Item1;

						// Variable names that the matched pattern does not define are skipped
						// silently.
						if (wCopeParameters != null && wCopeParameters.Variables.ContainsKey(wVariableName))
						{
							CopeVariable wParameterV = wCopeParameters.Variables[wVariableName];

							// Prepare for variable edit
							mCope.PrepareToEdit();

							// Set to zero, and apply
							wParameterV.SetValue(0);
							// Each single variable change goes through the sequence PrepareToEdit,
							// SetValue, ApplyVariablesToPiece and ResolveEdits, so every change is
							// resolved before the next one is made.
							wCopeParameters.ApplyVariablesToPiece();

							// ...and finally, resolve all additions/removals/re-sorting
							mCope.ResolveEdits(false /*not allowing automatic ABD variable adjustments*/);
						}
					}

				}


				// Now onto values required to make the comment block...
				foreach (CopeCommentLine wCopeCommentLine in mCopeCommentBlock.ParsedCommentLines)
				{
					foreach (Tuple<string, double> wCopeVariable in wCopeCommentLine.CopeVariables)
					{
						CopeParameters wCopeParameters = mCope.GetParametersImplementingPattern( wCopeCommentLine.CopeSide, wCopeCommentLine.CopePatternID);
						string wVariableName = wCopeVariable.Item1;

						if (wCopeParameters != null && wCopeParameters.Variables.ContainsKey(wVariableName))
						{				
							// This pass runs in the same order as the comment lines, so when two
							// lines set the same variable, the later line wins.
							double wVariableValue = wCopeVariable.Item2;

							// Overwrite general variables in line with comment block variables
							CopeVariable wParameterV = wCopeParameters.Variables[wVariableName];

							// Prepare for variable edit
							mCope.PrepareToEdit();

							// Apply to P-Set
							wParameterV.SetValue(wVariableValue);
							wCopeParameters.ApplyVariablesToPiece();

							// ...and finally, resolve all additions/removals/re-sorting
							mCope.ResolveEdits(false /*not allowing automatic ABD variable adjustments*/);
						}					
					}
				}
			}

			RefreshCopes(null);
		}
		
        /// <summary>
		/// Automatically builds cope list from contour data in project.
		/// </summary>
		public void AutoDetectCopeFromContours(CopeSide copeSide)
		{		
			// The cope edges are taken from the imported contours for the given cope side; the
			// call name indicates the cope is also checked for being editable.
			Dictionary<FaceType, List<Edge2D>> wOriginalCopeEdges = mCope.ExtractCopeEdgesAndValidateEditable(copeSide);

			// Quality challenges in the data feed mean zero-length edges occur... These need removing - as they
			// cannot be converted to a CopeParameter likely - as they have 0 LUA variable value
			foreach (List<Edge2D> wEdgeList in wOriginalCopeEdges.Values)
			{
				for (int wiEdgeList=0; wiEdgeList<wEdgeList.Count; wiEdgeList++)
				{
					Edge2D wEdge = wEdgeList[wiEdgeList];

					// Edges with a zero direction vector are removed. The index is stepped back
					// after RemoveAt so that the element which slides into the freed slot is still
					// checked.
					bool wIsDuplicate = wEdge.DirectionVector.Length() == 0;
					if (wIsDuplicate)
					{
						wEdgeList.RemoveAt(wiEdgeList);
						wiEdgeList--;
					}
				}
			}


			// Find the matching cope at each face
			Dictionary<FaceType, int> wMatchCounts = new Dictionary<FaceType, int>();
			{
				// We may remove edges as the pattern matches - but if subsequently none match - we need to restore these edges
				// This is because not all items in a face-pattern need to be present in the profile.
				// (... nor indeed all item in a cope-pattern need every face to be matched)
				Dictionary<FaceType, List<Edge2D>> wCopeEdgesForProfile = new Dictionary<FaceType, List<Edge2D>>();
				// Two working copies are kept. wCopeEdgesForProfile is the set consumed during one
				// pattern test, and wOriginalCopeEdgesForProfile is what remains after accepted
				// matches. Either one can be reset without touching wOriginalCopeEdges.
				Dictionary<FaceType, List<Edge2D>> wOriginalCopeEdgesForProfile = new Dictionary<FaceType, List<Edge2D>>();
				{
					foreach (FaceType wFaceType in wOriginalCopeEdges.Keys)
					{
						wMatchCounts[wFaceType] = 0;

						wCopeEdgesForProfile[wFaceType] = new List<Edge2D>();
						wCopeEdgesForProfile[wFaceType].AddRange(wOriginalCopeEdges[wFaceType]);

						wOriginalCopeEdgesForProfile[wFaceType] = new List<Edge2D>();
						wOriginalCopeEdgesForProfile[wFaceType].AddRange(wOriginalCopeEdges[wFaceType]);
					}


					// Top and Bot sides loop until a whole pass finds no match, and they allow
					// overlapping patterns. Left and Right sides make a single pass and reject
					// patterns that conflict with ones already matched.
					bool wIsWebOrFlange = copeSide == CopeSide.Top || copeSide == CopeSide.Bot;

					bool wMatch = false;
					int wNumMatchesInFourPasses = 0;					
					{
						List<CopePattern> wMatchedCopes = new List<CopePattern>();

						// Cycle until no match is found in a pass (webs and flanges only - as sometimes some cope edges get re-sorted, thus preventing matching multiple times)
						do
						{
							wMatch = false;

							// Go though each pattern type...
							foreach (CopePattern wCopePattern in CopeLibrary.AllPatterns.Values)
							{
								// Unknown-cut patterns are left out here and are only added in the
								// fallback below for faces left unmatched.
								if (!wCopePattern.IsUnknownCutPattern() && wCopePattern.SupportsShapeType(this.ShapeType) && wCopePattern.SupportsCopeSide(copeSide))
								{
									bool wPatternConflictsWithExisting = false;
									if (!wIsWebOrFlange)
									{
										// Do not allow a pattern to have any faces of a pattern already cut... (unless web or flange)
										foreach (CopePattern wAlreadyMatchedCope in wMatchedCopes)
										{
											if (wCopePattern.ConflictsWith(wAlreadyMatchedCope))
											{
												wPatternConflictsWithExisting = true;
												break;
											}
										}
									}

									// ...Now check to see if these patterns are found in this piece's contours & add to Cope if found.
									if (!wPatternConflictsWithExisting && wCopePattern.MatchAndAddMissingOptionalEdges(wMatchCounts, wOriginalCopeEdges, wCopeEdgesForProfile, wOriginalCopeEdgesForProfile, mCope, copeSide))
									{
										wMatchedCopes.Add(wCopePattern);

										wMatch = true;
										wNumMatchesInFourPasses++;

										if (!wIsWebOrFlange)
										{
											// Restore the to-be-checked profile edges of any face that had edges consumed by the match
											foreach (FaceType wFaceType in wOriginalCopeEdges.Keys)
											{
												// When a pattern is accepted on a left or right
												// side, any face whose edges were consumed gets back
												// its full original edge list, so the next pattern
												// is tested against every edge.
												if (wCopeEdgesForProfile[wFaceType].Count != wOriginalCopeEdges[wFaceType].Count)
												{
													wCopeEdgesForProfile[wFaceType].Clear();
													wCopeEdgesForProfile[wFaceType].AddRange(wOriginalCopeEdges[wFaceType]);
												}
											}
										}
										else
										{
											// Restore the profile match counts when a face pattern has a edge pattern that mathes exactly the profile edge
											// This will allow us to pick up the correct FULL face pattern (since the FULL face pattern will have the edge patterns consumed by the TOP/BOT - by the time we match it - leaving the profile short of edges...)
											foreach (FaceType wFaceType in wOriginalCopeEdges.Keys)
											{
												if (wCopePattern.ProfilePatterns.ContainsKey(wFaceType))
												{
													// For top and bottom sides, the accepted pattern's
													// edge-pattern count is added to the face's match
													// count. This keeps a later full-face pattern
													// matchable even after top and bottom patterns have
													// consumed its edges.
													wMatchCounts[wFaceType] += wCopePattern.ProfilePatterns[wFaceType].EdgePatterns.Count;
												}
											}


											// Take a copy of the profile edges - minus the ones used up...
											foreach (FaceType wFaceType in wOriginalCopeEdgesForProfile.Keys)
											{
												// The working lists are rebuilt from the remaining
												// edges rather than the originals, so edges already
												// used by an accepted match are not matched again.
												wCopeEdgesForProfile[wFaceType] = new List<Edge2D>();
												wCopeEdgesForProfile[wFaceType].AddRange(wOriginalCopeEdgesForProfile[wFaceType]);
											}
										}

										if (Cope.DebugTextEnabled)
										{
											string wDebugText = copeSide + " " + wCopePattern.CopingAxes[0] + " matched: " + wCopePattern.ID;
											Debug.WriteLine(wDebugText);
										}
									} // And profile match test
								} // Cope side test
							} // For each pattern

							// Webs and flanges cycle as many times as we need to...
							// Once no match occurs, we are done looking.
						} while (wIsWebOrFlange && wMatch);



						// Match unmatched faces - there should be none or at most one unmatched face at this point				
						foreach (FaceType wFaceType in TALLENEX.Applications.Cam.Cope.AllFaces /* Cycle all faces even if not in the profile (logic assumes contours are abnormal)*/)
						{
							bool wFlangeFace = wFaceType == FaceType.TopFlange || wFaceType == FaceType.BotFlange;
							// On pieces with no flanges, the flange faces are skipped, so no
							// unknown cut is added for them.
							if (wFlangeFace && !this.HasFlanges())
								continue;


							CopeSpan wCopeSpan = CopeSpan.Unknown;

							// Determine edge count on profile, ensuring that remaining edges on the profile are auto detected
							int wRemainingEdgesInProfileCount = 0;

							if (copeSide == CopeSide.Top || copeSide == CopeSide.Bot)
							{
								// All possible remaining edges must be autodetected
								if (wOriginalCopeEdgesForProfile.ContainsKey(wFaceType))
								{
									// On top and bottom sides, every edge left unmatched counts,
									// and a Mid span is only reserved when no Mid parameters exist
									// yet.
									wRemainingEdgesInProfileCount += wOriginalCopeEdgesForProfile[wFaceType].Count;
								}

								{
									bool wAlreadyHasMid = mCope.GetParametersForFace(copeSide, wFaceType, CopeSpan.Mid) != null;
									if (!wAlreadyHasMid)
									{
										wCopeSpan = CopeSpan.Mid;
									}
								}
							}
							else
							{		
								bool wAlreadyHasFull = mCope.GetParametersForFace(copeSide, wFaceType, CopeSpan.Full) != null;
								bool wAlreadyHasTop = mCope.GetParametersForFace(copeSide, wFaceType, CopeSpan.Top) != null;
								bool wAlreadyHasBot = mCope.GetParametersForFace(copeSide, wFaceType, CopeSpan.Bot) != null;

								// Span choice for left and right sides: nothing matched gives
								// Full, only Top gives Bot, only Bot gives Top. When both Top and
								// Bot, or Full, already exist, the span stays Unknown.
								if (!wAlreadyHasFull)
								{
									if (!wAlreadyHasTop && !wAlreadyHasBot)
									{
										// None added yet - assume back to back...								
										wCopeSpan = CopeSpan.Full;
									}

									if (wAlreadyHasTop && !wAlreadyHasBot)
									{
										// Only Top added - so add Bottom
										wCopeSpan = CopeSpan.Bot;
									}

									if (!wAlreadyHasTop)
									{
										if (wAlreadyHasBot)
										{
											// Only Bottom added - so add Top
											wCopeSpan = CopeSpan.Top;
										}
									}
								}

							
								// Determine edge count remaining on profile - but exclude edges on the start or end of piece - since likely ends cuts - not intended webfront notching
								wRemainingEdgesInProfileCount = 0;

								// Edges lying at the piece end, at X 0 for Left or at PieceLength
								// otherwise, are not counted. Both end points of the edge must be
								// within the end tolerance. Arc edges are always counted.
								if (System.Linq.Enumerable.Contains(TALLENEX.Applications.Cam.Cope.LeftRightSides, copeSide))
								{
									if (wOriginalCopeEdgesForProfile.ContainsKey(wFaceType))
									{
										double wPositionOfXEdge = (copeSide == CopeSide.Left) ? 0 : PieceLength;

										foreach (Edge2D wEdge2D in wOriginalCopeEdgesForProfile[wFaceType])
										{	
											// Exclude the arc edges - since they cannot be placed withotu the Start / End...so cannot really be detected...
											bool wIsArcEdge = wEdge2D is ArcEdge2D;
											bool wOnXEnd = !wIsArcEdge && TALLENEX.Applications.Cam.CopeLibrary.PosWithinEndOfPieceTolerence(wEdge2D.StartVertex.Position.X, wPositionOfXEdge) && TALLENEX.Applications.Cam.CopeLibrary.PosWithinEndOfPieceTolerence(wEdge2D.EndVertex.Position.X, wPositionOfXEdge);

											if (!wOnXEnd)
											{
												wRemainingEdgesInProfileCount++;
											}
										}
									}
								}
								else
								{
									// This branch counts the number of faces in the dictionary,
									// not the number of edges, so any face being present makes the
									// count positive.
									wRemainingEdgesInProfileCount = wOriginalCopeEdgesForProfile.Count;
								}
							} // End if Left-Right else Top-Bot


							// Add the unknown cut pattern if a span is still free or edges remain on the profile
							if (wCopeSpan != CopeSpan.Unknown || wRemainingEdgesInProfileCount > 0)
							{
								// The unknown cut is always requested with the Full span, whatever
								// span was chosen above; wCopeSpan only decides whether it is
								// added at all.
								CopePattern wUnknownCutPattern = CopeLibrary.Impl.GetUnknownCutPatternFor(wFaceType, CopeSpan.Full);

								if (wUnknownCutPattern == null)
								{
									// A missing unknown-cut pattern in the library is treated as
									// fatal, and auto-detection stops with an exception.
									throw new System.Exception("PieceView::AutoDetectCopeFromContours - Library does not contain unknown cut for " + wFaceType + " | " + wCopeSpan);
								}
								else
								{
									// Create cope parameters for the unknown cut pattern
									CopeParameters wUnknownCope = new CopeParameters(mCope, wUnknownCutPattern, copeSide);

									// Reset the match counts before adding the matched parameters against the original edges
									wMatchCounts.Clear();
									foreach (FaceType wFT in wOriginalCopeEdges.Keys)
									{
										wMatchCounts[wFT] = 0;
									}

									mCope.AddMatchedParameters(wUnknownCope, wMatchCounts, wOriginalCopeEdges, false);
								}
							}
						} // For each face

					}
				}
			}
		}

		/// <summary>
		/// Converts the header mitres to cuts.
		/// </summary>

		private void ConvertHeaderMitresToCopes()
		{
			// Only done for pieces without external contours
			if (!mOriginalPiece.HasExternalContours)
			{
				// Apply the default patterns to each cope side
				{
					// Default end patterns for all four sides are applied in a single edit
					// session, so they are resolved together before any mitre pattern is added.
					mCope.PrepareToEdit();
					mCope.ApplyPatternWithDefaults(CopeLibrary.IDNone + FaceType.WebFront + CopeSpan.Top, CopeSide.Left, true);
					mCope.ApplyPatternWithDefaults(CopeLibrary.IDNone + FaceType.WebFront + CopeSpan.Top, CopeSide.Right, true);
					mCope.ApplyPatternWithDefaults(CopeLibrary.IDNone + FaceType.WebFront + CopeSpan.Mid, CopeSide.Top, true);
					mCope.ApplyPatternWithDefaults(CopeLibrary.IDNone + FaceType.WebFront + CopeSpan.Mid, CopeSide.Bot, true);
					mCope.ResolveEdits(false /*not allowing automatic ABD variable adjustments*/);
				}

				// The angles are in degrees; the range check in HeaderMitreToCope treats ±90 as
				// the limit.
				double wLWebMitre, wRWebMitre, wLFlgMitre, wRFlgMitre;
				PieceMitresToWebFlangeSkewAngles(mOriginalPiece, out wLWebMitre, out wRWebMitre, out wLFlgMitre, out wRFlgMitre);

				HeaderMitreToCope(CopeSide.Left, wLWebMitre, wLFlgMitre);
				HeaderMitreToCope(CopeSide.Right, wRWebMitre, wRFlgMitre);			

				RefreshCopes(null);
			}
		}

		private void HeaderMitreToCope(CopeSide copeSide, double webMitreAngle, double flangeMitreAngle)
		{
			// A side whose two angles are both zero gets no mitre pattern at all.
			if (webMitreAngle != 0 || flangeMitreAngle != 0)
			{
				// An angle of ±90 or beyond would be a cut parallel to the piece. Such a side is
				// skipped after showing a message, and the other side is still processed.
				if (webMitreAngle >= 90 || webMitreAngle <= -90 || flangeMitreAngle >= 90 || flangeMitreAngle <= -90)
				{
					MessageBox.Show(AppStrings.CopeInvalidSkewCutAngleHeaderCaption, AppStrings.CopeInvalidParametersCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				// Plates use the IDEndMitreB pattern, which gets only the web angle; all other
				// pieces get both angles.
				string wPatternID =  OriginalPiece.IsAPlate() ? CopeLibrary.IDEndMitreB : CopeLibrary.IDEndMitre;

				mCope.PrepareToEdit();
				mCope.ApplyPatternWithDefaults(wPatternID, copeSide, true);
				mCope.ResolveEdits(false /*not allowing automatic ABD variable adjustments*/);

				CopeParameters wCopeParams = mCope.GetParametersImplementingPattern(copeSide, wPatternID);

				// If the pattern could not be applied, the parameters are null and the angles are
				// not set.
				if (wCopeParams != null)
				{
					mCope.PrepareToEdit();
					mCope.SetVariable(wCopeParams, CopeLibrary.AngleVariableNames[0], webMitreAngle);
					mCope.ResolveEdits(false /*not allowing automatic ABD variable adjustments*/);

					//Bolted pieces only have a mitre angle on the web, not the flange
					if(wPatternID == CopeLibrary.IDEndMitre)
					{
						mCope.PrepareToEdit();
						mCope.SetVariable(wCopeParams, CopeLibrary.AngleVariableNames[1], flangeMitreAngle);
						mCope.ResolveEdits(false /*not allowing automatic ABD variable adjustments*/);
					}
				}
			}
		}

		/// <summary>
		/// Converts the Piece Mitre to Web/Flange angles.
		/// </summary>
		private void PieceMitresToWebFlangeSkewAngles(Piece piece, out double leftWebMitreAngle, out double righWebtMitreAngle, out double leftFlangeMitreAngle, out double righFlangetMitreAngle)
		{
			// Due to the nature of StruCAM's DSTV's handling of channel mitre notch Y-orientations (L & R - so wanted pieces come out correctly when the piece is "Normal" or "Flipped" in StruCAM)
			// The rounding algorithms and converted angles in a channel are inverted when converted to/from pieces to copes.

			leftWebMitreAngle = -piece.WebMitres[0];
			// Web mitres change sign between the piece and the cope, while flange mitres keep
			// theirs. For example, a piece web mitre of 15 gives a cope web angle of -15.
			righWebtMitreAngle = -piece.WebMitres[1];
			leftFlangeMitreAngle = piece.FlangeMitres[0];
			righFlangetMitreAngle = piece.FlangeMitres[1];

			if (mOriginalPiece.IsAChannel())
			{
				// On channels the left and right values are also swapped. For example, piece web
				// mitres {10, 20} give a cope left angle of -20 and a right angle of -10.
				double wTemp = leftWebMitreAngle; leftWebMitreAngle = righWebtMitreAngle; righWebtMitreAngle = wTemp;
				double wTemp2 = leftFlangeMitreAngle; leftFlangeMitreAngle = righFlangetMitreAngle; righFlangetMitreAngle = wTemp2;
			}
		}

		/// <summary>
		/// Converts the Web/Flange angles to Piece Mitres.
		/// </summary>
		private void WebFlangeSkewAnglesToToPieceMitres(Piece piece, double leftWebMitreAngle, double righWebtMitreAngle, double leftFlangeMitreAngle, double righFlangetMitreAngle)
		{
			// This is the inverse of PieceMitresToWebFlangeSkewAngles: the channel swap is undone
			// first, then the web sign is negated, so a round trip gives back the original piece
			// values.
			if (mOriginalPiece.IsAChannel())
			{
				double wTemp = leftWebMitreAngle; leftWebMitreAngle = righWebtMitreAngle; righWebtMitreAngle = wTemp;
				double wTemp2 = leftFlangeMitreAngle; leftFlangeMitreAngle = righFlangetMitreAngle; righFlangetMitreAngle = wTemp2;
			}

			piece.WebMitres[0] = -leftWebMitreAngle;
			piece.WebMitres[1] = -righWebtMitreAngle;
			piece.FlangeMitres[0] = leftFlangeMitreAngle;
			piece.FlangeMitres[1] = righFlangetMitreAngle;
		}

		/// <summary>
		/// Refreshes the copes.
		/// </summary>
		public void RefreshCopes(Controls.CamControl camControl = null)
		{
			if (mCope != null)
			{
				// Apply copes
				mCope.ApplyToProfileView();

				// Re-layout copes onto profile
				RefreshLayout();

				// Update tool solid generation
				if (camControl != null)
				{
					// The tool solid and the 3D view are only updated when a control is passed in;
					// loading code passes null and updates only the cope views and the layout.
					camControl.SolidUpdater.FlagPieceEdited();
					camControl.OnAllFeaturesMoved();
					camControl.Invalidate3DView();
				}
			}
		}

		/// <summary>
		/// Extracts face profile from StruCAM piece data.
		/// </summary>
		private void GatherStruCamProfileData(FaceType faceType, ReadOnlyCollection<Profile> profiles, double profileYSize, out List<List<Vector2>> profilePoints, out List<List<Bevel2D>> profileBevels, out List<Profile.ProfileType> profileTypes, out List<ScribeType> scribeTypes)
		{
			// Initialize containers
			profilePoints = new List<List<Vector2>>();
			// The four output lists are parallel, one entry per contour, and each bevel list holds
			// two bevels for every point.
			profileBevels = new List<List<Bevel2D>>();
			profileTypes  = new List<Profile.ProfileType>();
			scribeTypes   = new List<ScribeType>();

			// We only read the outer contours - so that's all we need to project onto the polygon cutter models. Inner contours are stored within the Bevel2D - and as both rendering & modelling extracts the outer contours only - we'll still see the inner contour (for rendering)
			Profile.WindingOrder wWantedWindingOrder = Profile.WindingOrder.Clockwise;
			

			// Sort variables for non-rectangular profile case
			bool wYFlipFaceProfiles = faceType == FaceType.WebFront || faceType == FaceType.BotFlange;
	
			// For right square angles, the top flange is flipped instead of the bottom flange.
			if (mShapeType == ShapeType.RightSquareAngle)
			{
				wYFlipFaceProfiles = faceType == FaceType.WebFront || faceType == FaceType.TopFlange;
			}


			// StruCAM Piece has external contours
			if (mOriginalPiece.HasExternalContours && profiles != null && profiles.Count > 0)
			{
				foreach (Profile wProfile in profiles)
				{
					// Skip contours not lieing in the wanted winding order
					if (wProfile.ContourDirection != wWantedWindingOrder) continue;


					List<Vector2> wProfilePoints;
					List<Bevel2D> wProfileBevels;
					StruCamProfileToPointsAndBevels(wProfile, profileYSize, wYFlipFaceProfiles, out wProfilePoints, out wProfileBevels);

					profileTypes.Add(wProfile.ProfileTypeSetting);
					scribeTypes.Add(wProfile.ScribeProfileType);
					profileBevels.Add(wProfileBevels);
					profilePoints.Add(wProfilePoints);
				}
			}

			// StruCAM Piece doesn't, so use a default rectangular profile
			else
			{			
				Vector2 wDefaultSize = GetProfileSizeForUndefinedFace(faceType);
				double wDefaultYOffset = 0;
				double wDefaultYEnd = wDefaultSize.Y;

				if (faceType == FaceType.TopFlange || faceType == FaceType.BotFlange)
				{
					if (mShapeType == ShapeType.AsymmetricBeamSection)
					{
						// On asymmetric sections, the narrower default flange rectangle is centred
						// across the section width. For example, a width of 300 and a flange of
						// 200 give a Y range from 50 to 250.
						wDefaultYOffset = 0.5 * (mOriginalPiece.Section.Width - wDefaultSize.Y);
						wDefaultYEnd    = wDefaultYOffset + wDefaultSize.Y;
					}
				}


				List<Vector2> wDefaultProfilePoints = new List<Vector2>();
				List<Bevel2D> wDefaultProfileBevels = new List<Bevel2D>();

				wDefaultProfilePoints.Add(new Vector2(0						, wDefaultYOffset));
				wDefaultProfilePoints.Add(new Vector2(0						, wDefaultYEnd));
				wDefaultProfilePoints.Add(new Vector2(wDefaultSize.X	, wDefaultYEnd));              
				wDefaultProfilePoints.Add(new Vector2(wDefaultSize.X	, wDefaultYOffset));

				// Four points need eight bevels, two per point, to match the layout produced by
				// StruCamProfileToPointsAndBevels.
				for (int wi=0; wi<4*2; wi++) wDefaultProfileBevels.Add(new Bevel2D());


				profileTypes.Add(Profile.ProfileType.None /** StruCAM: NO_PROFILE **/);
				scribeTypes.Add(ScribeType.None /** StruCAM MARKING_NONE **/);
				profileBevels.Add(wDefaultProfileBevels);
				profilePoints.Add(wDefaultProfilePoints);
			}


			// Now add unwanted profile data
			if (profiles != null && profiles.Count > 0)
			{
				foreach (Profile wProfile in profiles)
				{
					// Contours with the other winding order are added after the wanted ones, so
					// index 0 of the outputs is always the first wanted contour or the default
					// rectangle.
					if (wProfile.ContourDirection == wWantedWindingOrder) continue;


					// Cache original direction of the profile & set it to the desired then back so we get a consistent Left/Right edge direction - no matter which way up the piece is.
					Profile.WindingOrder wOriginalWindingOrder = wProfile.ContourDirection;
					// The profile is turned to the wanted winding order for reading and then
					// restored, so the shared StruCAM profile is left as it was found.
					wProfile.SetRotation(wWantedWindingOrder);


					List<Vector2> wProfilePoints;
					List<Bevel2D> wProfileBevels;
					StruCamProfileToPointsAndBevels(wProfile, profileYSize, wYFlipFaceProfiles, out wProfilePoints, out wProfileBevels);
			
					profileTypes.Add(wProfile.ProfileTypeSetting);
					scribeTypes.Add(wProfile.ScribeProfileType);
					profileBevels.Add(wProfileBevels);
					profilePoints.Add(wProfilePoints);

					wProfile.SetRotation(wOriginalWindingOrder);
				}
			}
		}

		/// <summary>
		/// Converts a StruCAM profiles to points form.
		/// </summary>
		private void StruCamProfileToPointsAndBevels(TALLENEX.StruCam.Profile profile, double profileSizeY, bool flipPoints, out List<Vector2> points, out List<Bevel2D> bevels)
		{
			// The point order is reversed and the Y values mirrored together, so that mirroring
			// keeps the winding direction. The profile is reversed back at the end, leaving the
			// StruCAM data unchanged.
			if (flipPoints)
				profile.ReverseProfilePoints();

			
			// Extract profile points
			if (flipPoints)
			{
				points = profile.ProfilePoints.Select(x => new Vector2(x.X, profileSizeY - x.Y)).ToList();
			}
			else
			{
				points = profile.ProfilePoints.Select(x => new Vector2(x.X, x.Y)).ToList();
			}

			// Extract profile bevels
			bevels = new List<Bevel2D>();
			foreach (TALLENEX.StruCam.ProfilePoint wProfilePoint in profile.ProfilePoints)
			{
				// Each point adds its first bevel and then its second bevel, so point i's bevels
				// are at indices 2i and 2i+1.
				bevels.Add(BevelFromProfilePoint(wProfilePoint, 0));
				bevels.Add(BevelFromProfilePoint(wProfilePoint, 1));
			}


			if (flipPoints)
				profile.ReverseProfilePoints();
		}

		private Bevel2D BevelFromProfilePoint(TALLENEX.StruCam.ProfilePoint p, int bevelIndex)
		{
			Bevel2D bevel = new Bevel2D();

			// Points without bevel data get the default Bevel2D.
			if (p.HasBevelData)
			{
				if (bevelIndex == 0)
				{
					bevel = new Bevel2D(p.FirstBevel.X, p.FirstBevel.Y, false);
				}
				else
				{
					bevel = new Bevel2D(p.SecondBevel.X, p.SecondBevel.Y, false);
				}
			}

			return bevel;
		}

		/// <summary>
		/// Gets the default profile size for a piece.
		/// </summary>
		private Vector2 GetProfileSizeForUndefinedFace(FaceType faceType)
		{
			// The length is cast through float, so very long lengths lose precision beyond
			// single-precision accuracy.
			double wLength = (float)mPieceLength;
			double wSize;

			// Flanges
			if (faceType == FaceType.BotFlange || faceType == FaceType.TopFlange)
			{
				wSize = mOriginalPiece.Section.Width;

				if (mShapeType == ShapeType.AsymmetricBeamSection)
				{
					// Stopped asymmetric sized piece having collapsed flanges by getting the true flange size
					if (faceType == FaceType.TopFlange)
					{
						// On asymmetric sections, Parameters[1] and Parameters[2] are used as the
						// top and bottom flange sizes instead of the section width.
						wSize = mOriginalPiece.Section.Parameters[1];
					}
					else if (faceType == FaceType.BotFlange)
					{
						wSize = mOriginalPiece.Section.Parameters[2];
					}
				}
			}

			// Webs
			else
			{
				wSize = mOriginalPiece.Section.Depth;
			}

			return new Vector2(wLength, wSize);
		}

		/// <summary>
		/// Gets profile size from profile object.
		/// </summary>
		private Vector2 GetDefaultProfileSize(Profile profile)
		{
			double wMinX;
			double wMaxX;
			double wMinY;
			double wMaxY;
			profile.GetProfileBounds(out wMinX, out wMinY, out wMaxX, out wMaxY);

			double wDepth = profile.GetDepthOfFace();

			if (mShapeType == ShapeType.AsymmetricBeamSection)
			{
				// Stopped asymmetric sized piece having collapsed flanges by getting the true flange size
				if (profile.Face == TALLENEX.StruCam.Face.TopFlange)
				{
					wDepth = mOriginalPiece.Section.Parameters[1];
				}
				else if (profile.Face == TALLENEX.StruCam.Face.BotFlange)
				{
					wDepth = mOriginalPiece.Section.Parameters[2];
				}
			}

			// The width is the X extent of the bounds, while the height is the face depth and not
			// the Y extent.
			return new Vector2(wMaxX - wMinX, wDepth);
		}

		/// <summary>
		/// Gets the profile bound size from a profile object.
		/// </summary>
		private Vector2 GetProfileBoundsSize(Profile profile)
		{
			double wMinX;
			double wMaxX;
			double wMinY;
			double wMaxY;
			profile.GetProfileBounds(out wMinX, out wMinY, out wMaxX, out wMaxY);

			return new Vector2(wMaxX - wMinX, wMaxY - wMinY);
		}

		/// <summary>
		/// Constructs the list of splits.
		/// </summary>
		private void ConstructSplits()
		{
			foreach (TALLENEX.StruCam.SLPolyLine wSLPolyLine in mOriginalPiece.SLPolyLines)
			{
				FaceType wFaceType = ConvertFaceType(wSLPolyLine.Face);
				ProfileView wProfileView = GetProfileView(wFaceType);


				// If no profile view, no manual data?
				if (wProfileView == null) continue;


				// Only web-front and bottom-flange splits are mirrored in Y. Unlike the profile
				// flipping, this does not use the exception made for right square angles.
				bool wFlipPoints = wProfileView.FaceType == FaceType.WebFront || wProfileView.FaceType == FaceType.BotFlange;
				Split wSplit = new Split(this, wFaceType);

				// Flip Y for web front and bottom flange
				List<Vector2> wPoints;
				if (wFlipPoints)
				{
					wPoints = wSLPolyLine.SLPoints.Select(x => new Vector2(x.Point.X, wProfileView.ProfileSize.Y - x.Point.Y)).ToList();
				}
				else
				{
					wPoints = wSLPolyLine.SLPoints.Select(x => new Vector2(x.Point.X, x.Point.Y)).ToList(); 
				}         

				// Construct & add split points
				for (int wi=0; wi<wSLPolyLine.SLPoints.Count; wi++)
				{
					DstvUtility.SLPowerCode wPowerCode = DstvUtility.SLPowerCode.Standard;
					// Points without full power are written with the low-power code.
					if (!wSLPolyLine.SLPoints[wi].FullPower)
					{
						wPowerCode = DstvUtility.SLPowerCode.LowPower;
					}

					SplitPoint wSplitPoint = new SplitPoint(wPoints[wi], wSLPolyLine.SLPoints[wi].Radius, wPowerCode);
					wSplit.Points.Add(wSplitPoint);
				}

				// Add ready for UI interaction
				mSplits.Add(wSplit);
			}
		}

		/// <summary>
		/// Construct scribes from fitting data.
		/// </summary>
		private void ConstructScribes()
		{
			List<Fitting> wFittingsNotGrouped = new List<Fitting>();
			wFittingsNotGrouped.AddRange(mOriginalPiece.Fittings);

			List<FittingGroup> wFittingGroups = mOriginalPiece.FittingGroups;
			foreach (FittingGroup wFittingGroup in wFittingGroups)
			{
				if (wFittingGroup.Fittings.Count > 0)
				{
					Scribe.GroupType wType = Scribe.GroupType.Default;
					ScribeData wData = null;

					switch (wFittingGroup.TypeOfGroup)
					{
						// When group is weld marking...
						case FittingGroup.GroupType.WeldMarking:
						{
							FittingGroupWeldMarkingData wWM = wFittingGroup.Data as FittingGroupWeldMarkingData;
							if (wWM != null)
							{
								wType = Scribe.GroupType.WeldMarking;
								wData = new ScribeWWeldMarkingData(wWM.WeldGuid, wWM.PrimaryGuid, wWM.SecondaryGuid);
							}
						}
						break;

						// When group is layout marking...
						case FittingGroup.GroupType.LayoutMarking:
						{
							FittingGroupLayoutMarkingData wData2 = wFittingGroup.Data as FittingGroupLayoutMarkingData;
							if (wData2 != null)
							{
								wType = Scribe.GroupType.LayoutMarking;
								wData = new ScribeLayoutMarkingData(wData2.PrimaryGuid, wData2.SecondaryGuid);
							}
						}
						break;

						case FittingGroup.GroupType.Regular:
							wType = Scribe.GroupType.Default;
							break;
					}

					// Extract face first fitting is on for over-riding group profile/faces
					FaceType wFaceType = ConvertFaceType(wFittingGroup.Fittings[0].Face);

					// Construct scribe.
					Scribe wScribe = new Scribe(wType, this, wFaceType, wData);

					// Add all fittings as parts to scribe. Remove from non-grouped fittingst list as added.
					foreach (Fitting wFitting in wFittingGroup.Fittings)
					{
						// Grouped fittings are removed from the ungrouped list, so each fitting
						// ends up in exactly one scribe.
						wFittingsNotGrouped.Remove(wFitting);
						AddFittingToScribe(wScribe, wFitting);
					}

					// Profile mark must stay on the front of the  profile when flipped in emulation.
					wScribe.TypeOfProfileMark = wFittingGroup.Fittings[0].TypeOfProfileMark == Fitting.ProfileMarkType.Scribe ? Scribe.ProfileMarkType.Punch : Scribe.ProfileMarkType.Powder;


					mScribes.Add(wScribe);
				}
			}

			// Go though all fittings that were not grouped.
			foreach (Fitting wFitting in wFittingsNotGrouped)
			{
				// Extract face.
				FaceType wFaceType = ConvertFaceType(wFitting.Face);

				// Construct scribe.
				Scribe wScribe = new Scribe(Scribe.GroupType.Default, this, wFaceType, null);

				// Preserving data shared
				wScribe.TypeOfProfileMark = wFitting.TypeOfProfileMark == Fitting.ProfileMarkType.Scribe ? Scribe.ProfileMarkType.Punch : Scribe.ProfileMarkType.Powder;

				AddFittingToScribe(wScribe, wFitting);

				mScribes.Add(wScribe);
			}
		}

		/// <summary>
		/// Adds the fitting to scribe.
		/// </summary>
		private void AddFittingToScribe(Scribe scribe, Fitting fitting)
		{
			FaceType wFaceType = ConvertFaceType(fitting.Face);
			ProfileView wProfileView = GetProfileView(wFaceType);


			// If no profile view, no manual data?
			if (wProfileView == null) return;


			// Construct part.
			ScribePart wNewScribePart = new ScribePart(scribe);

			// Assign text.
			bool wFlipPoints = wProfileView.FaceType == FaceType.WebFront || wProfileView.FaceType == FaceType.BotFlange;

			// Text is only created for a non-empty mark name; its Y is mirrored on the same
			// flipped faces as the contours.
			if ((fitting.MarkName != null) && fitting.MarkName != string.Empty)
			{
				wNewScribePart.Text = new ScribeText(wNewScribePart);

				wNewScribePart.Text.Name     = fitting.MarkName;
				wNewScribePart.Text.Position = new Vector2(fitting.X, wFlipPoints ? wProfileView.ProfileSize.Y - fitting.Y : fitting.Y);
				wNewScribePart.Text.Angle    = fitting.Angle;
				wNewScribePart.Text.Height   = fitting.Height;
			}

			// Copy contours adjusting to profile.
			foreach (Contour wContour in fitting.Contours)
			{
				ScribeContour wScribeContour = (ScribeContour)wContour.Clone();

				// Check if we need to reflect marking in Y Axis.
				if (wFlipPoints)
				{
					wScribeContour.FlipInFaceYAxis(false);
				}
			
				// Each contour replaces the previous one, so only the last contour of the fitting
				// stays on the part.
				wNewScribePart.Contour = wScribeContour;
			}

			scribe.Parts.Add(wNewScribePart);
		}
	}
}
