// Stand-in for the Teigha DGN types (outside code not available here): only held by callers.
using Teigha.Core;

namespace Teigha.TG
{
    public class OdDgDatabase : OdRxObject
    {
    }

    public class OdDgElementId
    {
    }
}
