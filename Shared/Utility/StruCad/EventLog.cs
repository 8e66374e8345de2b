using System.Diagnostics;

namespace TALLENEX.Shared.StruCad
{
	/// <summary>
	/// The applications' error log (the trace listeners).
	/// </summary>
	public static class EventLog
	{
		public static void LogError(object source, string message)
		{
			Trace.TraceError("{0}: {1}", source != null ? source.GetType().Name : "-", message);
		}
	}
}
