// Stand-in for the Teigha DWG view set-up (outside code not available here): binds a database to a device's views and fits them.
using Teigha.Core;

namespace Teigha.TD
{
    public class OdGiContextForDbDatabase : OdRxObject
    {
        public static OdGiContextForDbDatabase createObject()
        {
            return new OdGiContextForDbDatabase();
        }

        public void enableGsModel(bool enable)
        {
        }

        public void setDatabase(OdDbDatabase database)
        {
        }
    }

    public static class TD_Db
    {
        /// <summary>Gives the device the context and one fresh view of the active (model space) layout.</summary>
        public static OdGsDevice setupActiveLayoutViews(OdGsDevice device, OdGiContextForDbDatabase context)
        {
            device.setUserGiContext(context);
            device.ResetViews();
            return device;
        }
    }

    public class OdAbstractViewPE : OdRxObject
    {
        public static OdAbstractViewPE cast(OdGsView view)
        {
            return new OdAbstractViewPE();
        }

        public void zoomExtents(OdGsView view)
        {
            view.FitExtents();
        }
    }
}
