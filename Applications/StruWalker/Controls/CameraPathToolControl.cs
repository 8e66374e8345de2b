/*
 * Edits and plays a camera path's key frames through the CameraPathTool assigned to the property.
 * On load it fills the list with one row per key frame and subscribes to model changes, which
 * empty the path. Every toolbar and context-menu click goes through one switch that calls the
 * tool, rebuilds or adjusts the list, and then flags unsaved changes. The list's row order mirrors
 * the path's key frame order, so a row index is passed straight to the tool as a key frame index.
 * The tool must be set before load for the list to fill, and before any click or trackbar move,
 * since those handlers use it without a null check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TALLENEX.Shared.Controls;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.StruCad;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinToolbars;

namespace TALLENEX.Applications.StruWalker.Controls
{
    public partial class CameraPathToolControl : BaseToolControl
    {
        private CameraPathTool mCameraPathTool;

        public CameraPathToolControl()
        {
            InitializeComponent();
        }

        public CameraPathTool CameraPathTool
        {
            get { return mCameraPathTool; }
            set { mCameraPathTool = value; }
        }

        /// <summary>
        /// Clears the list and adds one row per key frame, keyed "1", "2", … with a numbered
        /// caption and the CameraKeyFrame as Tag. For example, three key frames give rows keyed "1"
        /// to "3" at indices 0 to 2, matching path indices 0 to 2.
        /// </summary>
        private void PopulateKeyFramesList()
        {
            mKeyFramesListView.Items.Clear();

            int keyFrameNumber = 0;
            UltraListViewItem item;
            foreach (CameraKeyFrame keyFrame in mCameraPathTool.CameraPath.CameraKeyFrames)
            {
                keyFrameNumber++;
                item = mKeyFramesListView.Items.Add(keyFrameNumber.ToString(), string.Format("{0} {1}", StruCadSystemStrings.KeyFrameCaption, keyFrameNumber));
                item.Tag = keyFrame;
            }

            // Recording needs at least two key frames, so the record button is enabled only when
            // the count exceeds one. With zero or one key frame it stays disabled, which is also
            // its initial state from the designer.
            if (mCameraPathTool.CameraPath.CameraKeyFrames.Count > 1)
            {
                mUltraToolbarsManager.Tools["RecordAnimation"].SharedProps.Enabled = true;
            }
            else
            {
                mUltraToolbarsManager.Tools["RecordAnimation"].SharedProps.Enabled = false;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Skipped in the designer, so design-time hosting neither subscribes to
            // StruWalkerControl events nor reads the tool.
            if (!DesignMode)
            {
                StruWalkerControl.ModelChanged += new EventHandler(StruWalkerControl_ModelChanged);

                if (mCameraPathTool != null)
                {
                    PopulateKeyFramesList();
                    // If this changes the box's state, CheckedChanged fires and passes the same
                    // value back to the tool through SetLooped.
                    mLoopAnimationCheckBox.Checked = mCameraPathTool.CameraPath.Loop;
                }
            }
        }

        /// <summary>
        /// Settings are built and capture started only when the modal dialog returns OK. Their
        /// duration is the path's ModifiedTotalTime.
        /// </summary>
        private void RecordVideo()
        {
            using (RecordVideoForm recordVideoForm = new RecordVideoForm(StruWalkerControl.View3DControl))
            {
                if (recordVideoForm.ShowDialog(this) == DialogResult.OK)
                {
                    VideoCaptureSettings settings = new VideoCaptureSettings();
                    settings.OutputPath = recordVideoForm.FileName;
                    settings.FrameRate = recordVideoForm.FrameRate;
                    settings.Duration = mCameraPathTool.CameraPath.ModifiedTotalTime;

                    // An explicit resolution is set only without front buffer capture. Otherwise
                    // VideoResolution keeps the default from VideoCaptureSettings.
                    if (!recordVideoForm.FrontBufferCapture)
                    {
                        settings.VideoResolution = new Size(recordVideoForm.VideoWidth, recordVideoForm.VideoHeight);
                    }

                    // For compressed output, capture also gets a temporary .avi file name and the
                    // chosen bit rate.
                    if (recordVideoForm.CompressVideo)
                    {
                        settings.TempPath = ApplicationFolders.GetTemporaryFilename("avi");
                        settings.BitRate = recordVideoForm.BitRate;
                    }

                    mCameraPathTool.StartVideoCapture(settings);
                }
            }
        }

        /// <summary>
        /// Each handled key falls through to setting ChangesMade, including play, stop and
        /// navigation. Only unknown keys return early without flagging changes.
        /// </summary>
        private void UltraToolbarsManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            int index;

            switch (e.Tool.Key)
            {
                case "AddKeyFrame":
                    mCameraPathTool.AddKeyFrame();
                    PopulateKeyFramesList();
                    break;

                case "InsertKeyFrame":
                    if (mKeyFramesListView.ActiveItem != null)
                    {
                        mCameraPathTool.InsertKeyFrame(mKeyFramesListView.ActiveItem.Index);
                        PopulateKeyFramesList();
                    }
                    break;

                case "ReplaceKeyFrame":
                    if (mKeyFramesListView.ActiveItem != null)
                    {
                        mCameraPathTool.ReplaceKeyFrame(mKeyFramesListView.ActiveItem.Index);
                        PopulateKeyFramesList();
                    }
                    break;

                case "RemoveKeyFrame":
                    // Removes from the highest position downwards so that an earlier removal
                    // does not shift the positions of key frames still to be removed. The list is
                    // rebuilt only after all removals.
                    foreach (UltraListViewItem item in mKeyFramesListView.SelectedItems.All.Cast<UltraListViewItem>().OrderByDescending(selected => selected.Index))
                    {
                        mCameraPathTool.RemoveKeyFrame(item.Index);
                    }
                    PopulateKeyFramesList();
                    break;

                case "PlayAnimation":
                    // One button toggles playback: a path that is already enabled is paused,
                    // otherwise playback starts.
                    if (mCameraPathTool.CameraPath.Enabled)
                    {
                        mCameraPathTool.PauseCameraPathAnimation();
                    }
                    else
                    {
                        mCameraPathTool.PlayCameraPathAnimation();
                    }
                    break;

                case "StopAnimation":
                    mCameraPathTool.StopCameraPathAnimation();
                    break;

                case "RecordAnimation":
                    RecordVideo();
                    break;

                case "GotoKeyFrame":
                    if (mKeyFramesListView.ActiveItem != null)
                    {
                        mCameraPathTool.SetCameraToKeyframe(mKeyFramesListView.ActiveItem.Index);
                    }
                    break;

                // The list is not rebuilt here. Instead the active item and the sole selection
                // move one row up with the key frame. For example, moving index 2 makes row 1
                // active. Index 0 is left alone.
                case "MoveKeyFrameUp":
                    if (mKeyFramesListView.ActiveItem != null)
                    {
                        index = mKeyFramesListView.ActiveItem.Index;
                        if (index > 0)
                        {
                            mCameraPathTool.MoveKeyFrameUp(mKeyFramesListView.ActiveItem.Index);
                            index--;
                            mKeyFramesListView.ActiveItem = mKeyFramesListView.Items[index];
                            mKeyFramesListView.SelectedItems.Clear();
                            mKeyFramesListView.SelectedItems.Add(mKeyFramesListView.ActiveItem);
                        }
                    }
                    break;

                case "MoveKeyFrameDown":
                    if (mKeyFramesListView.ActiveItem != null)
                    {
                        index = mKeyFramesListView.ActiveItem.Index;
                        // The last row cannot move down, so its index must be below Count - 1.
                        if (index < mKeyFramesListView.Items.Count - 1)
                        {
                            mCameraPathTool.MoveKeyFrameDown(mKeyFramesListView.ActiveItem.Index);
                            index++;
                            mKeyFramesListView.ActiveItem = mKeyFramesListView.Items[index];
                            mKeyFramesListView.SelectedItems.Clear();
                            mKeyFramesListView.SelectedItems.Add(mKeyFramesListView.ActiveItem);
                        }
                    }
                    break;

                // Selection is always cleared, even when no item is active. At row 0 the index
                // stays 0, so the camera is set to the first key frame again.
                case "PreviousKeyFrame":
                    mKeyFramesListView.SelectedItems.Clear();
                    if (mKeyFramesListView.ActiveItem != null)
                    {
                        index = mKeyFramesListView.ActiveItem.Index;
                        if (index > 0)
                        {
                            index--;
                            mKeyFramesListView.ActiveItem = mKeyFramesListView.Items[index];
                        }
                        mCameraPathTool.SetCameraToKeyframe(index);
                    }
                    break;

                case "NextKeyFrame":
                    // At the last row the index does not advance, and the camera is set to that
                    // same final key frame.
                    mKeyFramesListView.SelectedItems.Clear();
                    if (mKeyFramesListView.ActiveItem != null)
                    {
                        index = mKeyFramesListView.ActiveItem.Index;
                        if (index < mKeyFramesListView.Items.Count - 1)
                        {
                            index++;
                            mKeyFramesListView.ActiveItem = mKeyFramesListView.Items[index];
                        }
                        mCameraPathTool.SetCameraToKeyframe(index);
                    }
                    break;

                default:
                    return;
            }

            StruWalkerControl.ChangesMade = true;
        }

        /// <summary>
        /// Collects the row index of each item in the event's SelectedItems, which are also the key
        /// frame indices, and passes the whole set to the tool in one call.
        /// </summary>
        private void KeyFramesListView_ItemSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            List<int> selectedIndices = new List<int>();
            foreach (UltraListViewItem item in e.SelectedItems)
            {
                selectedIndices.Add(item.Index);
            }
            mCameraPathTool.SetSelectedKeyFrames(selectedIndices);
        }

        private void AnimationSpeedTrackBar_ValueChanged(object sender, EventArgs e)
        {
            UltraTrackBar trackBar = (UltraTrackBar)sender;
            // The trackbar range 0..100 is mapped to exp((value − 50) / 25). So 50 gives 1.0, 75
            // gives e ≈ 2.72, 100 gives e² ≈ 7.39 and 0 gives e⁻² ≈ 0.135. Every 25 steps multiply
            // the speed by e, and the default 50 leaves the speed unchanged.
            double exponent = (trackBar.Value - 50) / 25d;
            double speedModifier = Math.Exp(exponent);
            mCameraPathTool.CameraPath.AnimationSpeedModifier = speedModifier;
        }

        private void LoopAnimationCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            mCameraPathTool.SetLooped(((ACUltraCheckBox)sender).Checked);
        }

        /// <summary>
        /// A new model empties the path's key frames. The rebuilt list then has no rows, which
        /// disables recording.
        /// </summary>
        private void StruWalkerControl_ModelChanged(object sender, EventArgs e)
        {
            if (mCameraPathTool != null)
            {
                mCameraPathTool.CameraPath.ClearKeyFrames();
                PopulateKeyFramesList();
            }
        }
    }
}
