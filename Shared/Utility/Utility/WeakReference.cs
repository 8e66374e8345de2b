using System;

namespace TALLENEX.Shared.Utility
{
	/// <summary>
	/// A typed weak reference: Target is null once the object has been collected.
	/// </summary>
	public class WeakReference<T> where T : class
	{
		private readonly WeakReference mReference;

		public WeakReference(T target)
		{
			mReference = new WeakReference(target);
		}

		public T Target
		{
			get { return mReference.Target as T; }
		}
	}
}
