/*
 * Lets a tool panel reach its host window, the 3D control and the selected model, and ask the host
 * to act on viewpoints, clash results, welding, attribute-sequence animation and CAM files.
 */
using System.Windows.Forms;
using TALLENEX.Applications.StruWalker.Controls;
using TALLENEX.Applications.StruWalker.Controls.ViewPoints;

namespace TALLENEX.Applications.StruWalker
{
    /// <summary>What the tool panels ask of the form that hosts them.</summary>
    public interface IStruWalkerFormInterface
    {
        Form Form { get; }

        StruWalkerControl StruWalkerControl { get; }

        StruWalkerModel GetSelectedModel();

        void ActivateViewPoint(ViewPoint viewPoint, bool bNew);

        void EnableViewPointTool(bool bEnable);

        void ViewViewPoint(ViewPoint viewPoint);

        void ResetIsolateClashResult();

        void RefreshResultGridRowsAfterDelete(string identifier);

        void ClashJobsChanged();

        void ShowClashes();

        void OpenWeldingEnvironment(Assembly selectedAssembly = null);

        void StopAttributeSequenceAnimation();

        void ShowCamFile(string fileName);
    }
}
