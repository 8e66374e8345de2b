using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace TALLENEX.Shared.Utility
{
    /// <summary>Hands a message to the machine's mail program.</summary>
    public static class EmailHelper
    {
        public enum EmailParameterPriority { Low, Default, High }

        /// <summary>Whether the registry names an Outlook application to send through.</summary>
        public static bool OutlookInstalled
        {
            get
            {
                try
                {
                    using (RegistryKey key = Registry.ClassesRoot.OpenSubKey("Outlook.Application"))
                    {
                        return key != null;
                    }
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Opens a new message to the address in the mail program (a mailto: link); the attachment's
        /// path goes in the body, since mailto: links carry no attachments.
        /// </summary>
        public static void SendMessageLocal(string to, string attachment, EmailParameterPriority priority)
        {
            string body = string.IsNullOrEmpty(attachment) ? string.Empty : "?body=" + Uri.EscapeDataString(attachment);
            // Mono's shell execute finds xdg-open but never starts it, so the link goes to xdg-open itself.
            Process.Start("xdg-open", "\"mailto:" + Uri.EscapeDataString(to ?? string.Empty) + body + "\"");
        }
    }
}
