using System.Collections.Generic;
using System.Linq;
using TALLENEX.Applications.Cam.Geometry;
using TALLENEX.Shared.Graphics3D;

namespace TALLENEX.Applications.Cam.Controls
{
    /// <summary>
    /// Keeps the renderable 3D solids of a piece (one plate per face, the drilled holes) in step
    /// with the piece's edits: edits only flag them, they are rebuilt when next needed.
    /// </summary>
    public class CamSolids
    {
        private readonly PieceView mPieceView;
        private readonly List<RenderablePlate> mPlates = new List<RenderablePlate>();
        private readonly List<RenderableSolid> mHoles = new List<RenderableSolid>();
        private readonly List<RenderableSolid> mClashingHoles = new List<RenderableSolid>();
        private bool mEdited = true;

        public CamSolids(PieceView pieceView)
        {
            mPieceView = pieceView;
            EnsureBRepsAreCurrent();
        }

        /// <summary>One face plate of the piece, as drawn in 3D.</summary>
        public class RenderablePlate
        {
            internal RenderablePlate(PieceView pieceView, FaceType faceType, RenderableSolid solid)
            {
                PieceView = pieceView;
                FaceType = faceType;
                RenderableSolid = solid;
                Visible = true;
            }

            public PieceView PieceView { get; private set; }

            public FaceType FaceType { get; private set; }

            public RenderableSolid RenderableSolid { get; private set; }

            public bool Visible { get; set; }

            /// <summary>The scribes marked on this plate's face.</summary>
            public IEnumerable<Scribe> Scribes
            {
                get { return PieceView.Scribes.Where(s => s.Face == FaceType); }
            }
        }

        public List<RenderablePlate> RendrablePlates
        {
            get
            {
                EnsureBRepsAreCurrent();
                return mPlates;
            }
        }

        public List<RenderableSolid> RenderableSolidsHoles
        {
            get
            {
                EnsureBRepsAreCurrent();
                return mHoles;
            }
        }

        public List<RenderableSolid> RenderableSolidsClashingHoles
        {
            get
            {
                EnsureBRepsAreCurrent();
                return mClashingHoles;
            }
        }

        public void FlagPieceEdited()
        {
            mEdited = true;
        }

        /// <summary>Rebuilds the B-reps and their renderables if the piece was edited since.</summary>
        public void EnsureBRepsAreCurrent()
        {
            if (!mEdited || mPieceView == null)
            {
                return;
            }
            mEdited = false;
            mPieceView.UpdateSolidsWithCurrentEdits();
            DisposeNativeMemory();
            foreach (BrepPlate plate in mPieceView.FaceSolids)
            {
                mPlates.Add(new RenderablePlate(mPieceView, plate.FaceType, RenderableSolid.FromBrepSolid(plate.BrepSolid)));
            }
            foreach (BrepHole hole in mPieceView.DrillHoleSolids)
            {
                if (hole.BrepSolid == null)
                {
                    continue;
                }
                RenderableSolid solid = RenderableSolid.FromBrepSolid(hole.BrepSolid);
                mHoles.Add(solid);
                if (hole.IsClashing)
                {
                    mClashingHoles.Add(solid);
                }
            }
        }

        /// <summary>Lets go of the renderables (the renderer keeps no buffers of its own here).</summary>
        public void DisposeNativeMemory()
        {
            mPlates.Clear();
            mHoles.Clear();
            mClashingHoles.Clear();
        }
    }
}
