/*
 * Checks cope internals on a piece loaded, without any form, from a copy of the sample beam in a
 * per-test temp folder that is deleted with its contents on dispose. Cope's private edge stitching
 * is invoked by reflection with edges built by Line. A cope comment line is round-tripped through
 * text across two cultures. The library's intersection count is called directly with an empty
 * face.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using TALLENEX.Applications.Cam;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Geometry;
using Xunit;

namespace Cam.Tests
{
	/// <summary>
	/// The copes of job C11 below the editing controls: the cope outline stitched on a face, the
	/// cope comment block of the DSTV header and the cope library's matching.
	/// </summary>
	public sealed class CopeTests : IDisposable
	{
		private readonly string _dir = Path.Combine(Path.GetTempPath(), "CamCope" + Guid.NewGuid().ToString("N"));
		private readonly PieceView _piece;

		public CopeTests()
		{
			Directory.CreateDirectory(_dir);
			string file = Path.Combine(_dir, "beam.nc1");
			// The sample path comes from CamJobTests; placing the copy in its own folder lets
			// Dispose remove everything at once.
			File.Copy(CamJobTests.Sample, file);
			_piece = PieceView.LoadCamFile(file, false, false);
		}

		public void Dispose()
		{
			Directory.Delete(_dir, true);
		}

		private static Edge2D Line(double x0, double y0, double x1, double y1)
		{
			// A straight edge from (x0, y0) to (x1, y1) with default bevels at both ends.
			return new Edge2D(new Vertex2D(new Vector2(x0, y0)), new Vertex2D(new Vector2(x1, y1)), new Bevel2D(), new Bevel2D());
		}

		/// <summary>Two copes on one side whose ends differ in both X and Y are joined by a step.</summary>
		[Theory]
		[InlineData(CopeSide.Left, 20.0, 30.0)]
		[InlineData(CopeSide.Top, 30.0, 20.0)]
		public void StitchedCopeEdgesRunEndToStart(CopeSide side, double nextX, double nextY)
		{
			// The sample's left-end notch supplies real web-front parameters for both copes;
			// Single fails unless that end has exactly one real cut pattern.
			ProfileParameters notch = _piece.Cope.GetSideParameters(CopeSide.Left).CopeParameters
				.Single(c => !c.Pattern.IsNoneCutPattern()).ProfileParameters[FaceType.WebFront];
			MethodInfo stitch = typeof(Cope).GetMethod("StitchCopeEdgesTogether", BindingFlags.NonPublic | BindingFlags.Instance);

			// The first edge ends at (10, 10) and the second starts at (20, 30) for Left or (30,
			// 20) for Top, so the gap differs in both X and Y.
			var edges = (List<Edge2D>)stitch.Invoke(_piece.Cope, new object[] { side, new List<Edge2D> { Line(0, 0, 10, 10) }, notch,
				new List<Edge2D> { Line(nextX, nextY, nextX, nextY + 20) }, notch, new Vector2(1000, 1000) });

			// Each edge must start where the one before it ended, so the result is one unbroken
			// chain.
			for (int i = 1; i < edges.Count; i++)
			{
				Assert.Equal(edges[i - 1].EndVertex.Position, edges[i].StartVertex.Position);
			}
		}

		[Fact]
		public void CommentLineWrittenUnderACommaCultureReadsBackElsewhere()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				// de-DE formats 100.5 as "100,5"; writing under it and reading under en-US passes
				// only if the text does not depend on the current culture.
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				var line = new CopeCommentLine(0, CopeSide.Left, CopeLibrary.IDEndMitre, new List<Tuple<string, double>> { Tuple.Create("a", 100.5) });
				string written = "** " + line.ToCommentString();

				Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
				// The written line is wrapped in the begin and end marker lines a header block
				// holds.
				var block = new CopeCommentBlock(new List<string> { "** STRUMIS_BEGIN_CUTS*****", written, "** STRUMIS_END_CUTS*****" });

				Assert.Equal(100.5, block.ParsedCommentLines.Single().CopeVariables.Single().Item2);
			}
			finally
			{
				// Restoring in finally keeps a failure from leaving later code on this thread
				// under de-DE.
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void BottomSpanFaceWithNoEdgesAddsNoIntersectionCounts()
		{
			// Takes the first library pattern with a face spanning to the bottom, and that face;
			// First throws if the library has none.
			CopePattern pattern = CopeLibrary.AllPatterns.Values.First(p => p.ProfilePatterns.Values.Any(f => f.Span == CopeSpan.Bot));
			FaceType face = pattern.ProfilePatterns.First(f => f.Value.Span == CopeSpan.Bot).Key;

			// That face gets an empty edge list, so there is nothing to intersect and no count may
			// be produced.
			List<int> counts = CopeLibrary.Impl.GetNumIntersectionsToInnerPlateForEdgeOnFaces(
				new Dictionary<FaceType, List<Edge2D>> { { face, new List<Edge2D>() } }, pattern, _piece.Cope, CopeSide.Left, new List<ValueType> { face, 0 });

			Assert.Empty(counts);
		}
	}
}
