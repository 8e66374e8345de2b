using System;

namespace TALLENEX.Shared.Utility
{
	public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);

	public delegate void CompleteEventHandler(object sender, EventArgs e);

	/// <summary>
	/// Progress of a long job: CurrentValue of CurrentTotalValue steps done in phase Phase.
	/// </summary>
	public class ProgressEventArgs : EventArgs
	{
		public ProgressEventArgs(int phase, int currentValue, int currentTotalValue)
		{
			Phase = phase;
			CurrentValue = currentValue;
			CurrentTotalValue = currentTotalValue;
		}

		public int Phase { get; private set; }
		public int CurrentValue { get; private set; }
		public int CurrentTotalValue { get; private set; }
	}
}
