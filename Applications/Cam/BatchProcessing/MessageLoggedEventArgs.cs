/*
 * Carries one logged message and its severity from BatchProcessor.LogMessage to MessageLogged
 * handlers; the constructor sets both properties, which stay writable.
 */
using System;

namespace TALLENEX.Applications.Cam.BatchProcessing
{
    public class MessageLoggedEventArgs : EventArgs
    {
        #region Public
        public MessageLoggedEventArgs(BatchProcessor.LogLevel logLevel, string message)
        {
            Message  = message;
            LogLevel = logLevel;
        }

        public BatchProcessor.LogLevel LogLevel { get; set; }

        public string Message { get; set; }
        #endregion
    }
}
