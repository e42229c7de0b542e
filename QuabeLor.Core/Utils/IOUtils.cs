using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace QuabeLor.Core.Utils
{
    public static class IOUtils
    {
        /// <summary>The folder the program runs from.</summary>
        public static string GetAppDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Deletes the files of dir last written more than days ago, except those whose name contains one of exclude.
        /// </summary>
        public static void ClearOldFiles(string dir, int days, List<string> exclude)
        {
            if (!Directory.Exists(dir))
                return;

            DateTime limit = DateTime.Now.AddDays(-days);
            foreach (var file in new DirectoryInfo(dir).GetFiles())
            {
                if (file.LastWriteTime < limit && !exclude.Any(e => file.Name.IndexOf(e, StringComparison.OrdinalIgnoreCase) >= 0))
                    file.Delete();
            }
        }
    }
}
