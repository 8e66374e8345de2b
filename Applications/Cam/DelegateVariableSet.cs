/*
 * Set callback signature that receives a CopeVariable and returns nothing.
 */
namespace TALLENEX.Applications.Cam
{
	public delegate void DelegateVariableSet(CopeVariable var);
}
