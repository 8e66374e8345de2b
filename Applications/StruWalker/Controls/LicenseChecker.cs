// Stand-in for the licence-server check (the licence server cannot be reached here): it always refuses; no key, setting or date passes it.
namespace TALLENEX.Applications.StruWalker.Controls
{
    public static class LicenseChecker
    {
        public enum LicenseState { Unlicensed, Licensed2, Daemon, Resolution, ReadOnly, Valid, Full }

        /// <summary>The state the licence server grants this machine: always unlicensed.</summary>
        public static LicenseState CurrentLicenseState
        {
            get { return LicenseState.Unlicensed; }
        }

        public static bool AssemblyWeldingEnabled
        {
            get { return false; }
        }

        public static bool WeldAndLayoutMarkingEnabled
        {
            get { return false; }
        }

        /// <summary>Asks the licence server to unlock the key: it refuses every key.</summary>
        public static LicenseState Unlock(string licenseKey)
        {
            return LicenseState.Unlicensed;
        }
    }
}
