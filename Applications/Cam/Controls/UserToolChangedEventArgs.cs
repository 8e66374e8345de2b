/*
 * Event data holding the user tool in effect before a change and the one replacing it. The
 * constructor sets both, and public setters leave them writable.
 */
using System;
using TALLENEX.Shared.Graphics3D;
using TALLENEX.Shared.Geometry;
using TALLENEX.Shared.Utility;
using TALLENEX.Shared.Controls;

namespace TALLENEX.Applications.Cam.Controls
{
    public class UserToolChangedEventArgs : EventArgs
    {
        public UserToolChangedEventArgs(UserTool prevUserTool, UserTool newUserTool)
        {
            PrevUserTool = prevUserTool;
            NewUserTool = newUserTool;
        }
        public UserTool PrevUserTool { get; set; }
        public UserTool NewUserTool { get; set; }

    }
}
