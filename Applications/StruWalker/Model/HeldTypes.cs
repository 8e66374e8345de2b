using System;

// Identity of the items a document keeps besides its models; their other members come with the
// viewpoint, mark-up and clash jobs.

namespace TALLENEX.Applications.StruWalker.Controls.ViewPoints
{
    [Serializable]
    public partial class ViewPoint
    {
        public string Identifier { get; private set; } = Guid.NewGuid().ToString();

        public string Name { get; set; }
    }
}

namespace TALLENEX.Applications.StruWalker.Controls.MarkUps
{
    [Serializable]
    public partial class MarkUp
    {
        public string Identifier { get; set; } = Guid.NewGuid().ToString();
    }
}

namespace TALLENEX.Applications.StruWalker.Controls.Clash
{
    [Serializable]
    public partial class ClashJob
    {
        public string Identifier { get; private set; } = Guid.NewGuid().ToString();

        public string Name { get; set; }
    }

    [Serializable]
    public partial class ClashSelection
    {
        public string Name { get; set; }
    }
}
