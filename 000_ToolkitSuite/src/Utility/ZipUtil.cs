using System;
using System.IO;
using System.IO.Compression;

namespace Toolkit.Suite.Utility
{
    /// <summary>
    /// Zip archives the suites ship and unpack.
    /// </summary>
    public static class ZipUtil
    {
        /// <summary>
        /// Unpacks every entry of the archive under the folder, keeping the archive's own folders
        /// and overwriting files that are there.
        /// </summary>
        public static void UnZipFile(string folder, string zipFile)
        {
            string root = Directory.CreateDirectory(folder).FullName;
            using (ZipArchive archive = ZipFile.OpenRead(zipFile))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string target = Path.GetFullPath(Path.Combine(root, entry.FullName));
                    if (!target.StartsWith(root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.Ordinal))
                    {
                        throw new IOException("Extracting the entry " + entry.FullName + " would write outside " + root);
                    }
                    if (entry.Name.Length == 0)
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
            }
        }
    }
}
