// Stand-in for Microsoft.Owin.FileSystems (not served): the files under a folder, found by request path; a path that
// leads out of the folder finds nothing.
using System;
using System.IO;

namespace Microsoft.Owin.FileSystems
{
    public class PhysicalFileSystem
    {
        private readonly string _root;

        public PhysicalFileSystem(string root)
        {
            _root = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }

        internal bool TryGetFile(string subpath, out FileInfo file)
        {
            string path = Path.GetFullPath(Path.Combine(_root, subpath.TrimStart('/')));
            file = new FileInfo(path);
            return path.StartsWith(_root, StringComparison.Ordinal) && file.Exists;
        }
    }
}
