/*
 * Bounds callback: it takes a CopeVariable, writes min and max by ref, and returns a bool.
 */
namespace TALLENEX.Applications.Cam
{
	public delegate bool DelegateVariableBounds(CopeVariable var, ref double min, ref double max);
}
