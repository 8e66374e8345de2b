using System.Drawing;
using System.Windows.Forms;

namespace TALLENEX.Applications.Cam
{
    using Controls;

    /// <summary>
    /// Provides the Cope Edit dialog to end users.
    /// </summary>
    public class CopeEditTool : UserTool
    {
        /// <summary>
        /// Retrieves the CamParent as a CamControl type.
        /// </summary>
        public CamControl CamParent
        {
            get { return this.mParentControl; }
        }

        /// <summary>
        /// Called when the user presses down on the keyboard.
        /// </summary>
        private void CoordsEditor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
            }
            else if (e.KeyCode == Keys.Escape)
            {
            }
        }

        /// <summary>
        /// Called when the user presses down over the view.
        /// </summary>
        /// <param name="e">MouseEventArgs.</param>
        public override void OnMouseDown(MouseEventArgs e)
        {
            CamControl pCamParent = CamParent;
            if (pCamParent != null)
            {
                if (pCamParent.PieceView != null)
                {
                    // The mouse location is in control coordinates, so it is converted to drawing
                    // coordinates before picking.
                    RectangleF pPickRect =
                        new RectangleF(pCamParent.PointToDrawing(e.Location), SizeF.Empty);
                    // A zero-size rectangle at the drawing point makes the pick a single-point hit
                    // test rather than a box selection.
                    pCamParent.PieceView.PickCopes(pPickRect, View2DControl.PickType.Point);

                    // Read after PickCopes so it reflects the cope just picked, or null when the
                    // click hit no cope.
                    CopeParameters pNewCopeParams =
                        pCamParent.PieceView.Cope.SelectedParameters;


                    if (pNewCopeParams == null)
                    {
                        CamParent.CopeEditControl.UpdateSelectedObject(false);
                    }
                    else
                    {
                        CamParent.CopeEditControl.UpdateSelectedObject(false);
                    }

                    // Raised after the edit panel is refreshed so selection listeners see the new
                    // cope state.
                    pCamParent.OnSelectionChanged();
                }
            }
        }

        /// <summary>
        /// Called when the user moves the mouse over the view.
        /// </summary>
        /// <param name="e">MouseEventArgs.</param>
        public override void OnMouseMove(MouseEventArgs e)
        {
        }

        /// <summary>
        /// Draws to the graphics.
        /// </summary>
        /// <param name="graphics">Graphics.</param>
        public override void Draw(Graphics graphics)
        {
        }

        /// <summary>
        /// Called when the tool is activated.
        /// </summary>
        public override void OnToolActivate()
        {
            base.OnToolActivate();

            // This handler is attached on every activation and not detached on deactivation.
            mCoordsEditor.KeyDown +=new KeyEventHandler(CoordsEditor_KeyDown);

            if (CamParent != null)
            {
                if (CamParent.HolesViewControl != null)
                {
                    // Select-all is turned off while this tool is active and turned back on when
                    // it is deactivated.
                    CamParent.HolesViewControl.SetSelectAllToolEnabled(false);
                }

                CamParent.SetStatusText(CamViewerStrings.CopeToolPrompt);
                // Existing selections are cleared so the edit panel opens with no previously
                // selected object.
                CamParent.DeselectEverything();

                CamParent.ShowCopeEditControl();
            }
        }

        /// <summary>
        /// Called when the tool is deactivated.
        /// </summary>
        public override void OnToolDeactivate()
        {
            base.OnToolDeactivate();

            if (CamParent != null)
            {
                if (CamParent.HolesViewControl != null)
                {
                    CamParent.HolesViewControl.SetSelectAllToolEnabled(true);
                }
                // Selection is cleared before the panel closes so no cope stays selected after the
                // tool is left.
                CamParent.DeselectEverything();
                CamParent.CloseCopeEditControl();
            }
        }
    }
}
