using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TALLENEX.Applications.StruWalker.Controls
{
    /// <summary>An attribute value holding files (the files themselves, not paths).</summary>
    [Serializable]
    public class FileListAttribute
    {
        private readonly List<FileAttribute> mFiles = new List<FileAttribute>();

        public List<FileAttribute> Files
        {
            get { return mFiles; }
        }

        public override string ToString()
        {
            return string.Join(", ", mFiles.Select(file => file.FileName));
        }
    }

    /// <summary>A file read into memory: its name and its bytes.</summary>
    [Serializable]
    public class FileAttribute
    {
        public FileAttribute(string path)
        {
            FileName = Path.GetFileName(path);
            Data = File.ReadAllBytes(path);
        }

        public string FileName { get; private set; }

        public byte[] Data { get; private set; }

        public override string ToString()
        {
            return FileName;
        }
    }

    /// <summary>An attribute value holding links (web addresses or file paths).</summary>
    [Serializable]
    public class LinkListAttribute
    {
        private readonly List<LinkAttribute> mLinks = new List<LinkAttribute>();

        public List<LinkAttribute> Links
        {
            get { return mLinks; }
        }

        public override string ToString()
        {
            return string.Join(", ", mLinks.Select(link => link.LinkText));
        }
    }

    [Serializable]
    public class LinkAttribute
    {
        public LinkAttribute(string link)
        {
            Link = link;
        }

        public string Link { get; private set; }

        /// <summary>The text shown for the link: the file name of a path, else the link itself.</summary>
        public string LinkText
        {
            get
            {
                Uri uri;
                if (Uri.TryCreate(Link, UriKind.Absolute, out uri) && uri.IsFile)
                {
                    return Path.GetFileName(uri.LocalPath);
                }
                return Link;
            }
        }

        public override string ToString()
        {
            return LinkText;
        }
    }
}
