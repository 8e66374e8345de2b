// Stand-in for the external BIMConnect connection-design program (not available here): it locates
// the program's installation, and finds none, so the panel reports "not installed".
using System;
using System.Collections.Generic;
using System.IO;

namespace BIMConnect
{
    /// <summary>
    /// Where the external BIMConnect program and its files are installed. No installation is ever
    /// found here, so nothing resolves.
    /// </summary>
    public class BIMConnectDirectoriesManager
    {
        private static readonly BIMConnectDirectoriesManager mInstance = new BIMConnectDirectoriesManager();

        private BIMConnectDirectoriesManager()
        {
        }

        public static BIMConnectDirectoriesManager Instance
        {
            get { return mInstance; }
        }

        /// <summary>True when the BIMConnect executable was found.</summary>
        public bool BIMConenctExePathResolved
        {
            get { return false; }
        }

        /// <summary>The picture of a connection type in the installation's image folder.</summary>
        public string GetConnectionImagePath(BIMConnection.CONNECTION connection)
        {
            return Path.Combine("Images", connection + ".png");
        }

        /// <summary>The connection types the installation offers; null without an installation.</summary>
        internal List<BIMConnection> LoadConnectionCatalogue()
        {
            return null;
        }

        /// <summary>
        /// Hands a connection to the external program for design. Without an installation it cannot
        /// run and the connection is left un-designed.
        /// </summary>
        internal bool RunConnection(BIMConnection connection)
        {
            return false;
        }
    }
}
