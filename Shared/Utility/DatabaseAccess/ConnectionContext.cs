namespace TALLENEX.Shared.DatabaseAccess
{
	/// <summary>
	/// The database connection a host hands to an application it starts; the applications here
	/// only keep it.
	/// </summary>
	public class ConnectionContext
	{
	}
}
