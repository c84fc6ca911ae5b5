// Stand-in for the framework's file helpers; positions resolve against the host's folder.
using System;
using System.IO;
using System.Text;
using YJC.Toolkit.Sys;

namespace YJC.Toolkit.Utility
{
    public static class ModuleUtil
    {
        public static string GetFilePath(string relativePath)
        {
            return GetFilePath(relativePath, WpfFilePathPosition.Application);
        }

        public static string GetFilePath(string relativePath, WpfFilePathPosition position)
        {
            string basePath = AppSetting.Current.AppPath;
            switch (position)
            {
                case WpfFilePathPosition.ExeParent:
                    basePath = Path.GetDirectoryName(basePath.TrimEnd(Path.DirectorySeparatorChar));
                    break;
                case WpfFilePathPosition.RoamingPath:
                    basePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    break;
            }
            return Path.Combine(basePath, relativePath);
        }
    }

    public static class FileUtil
    {
        public static void ConfirmPath(string path)
        {
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Saves the text, creating the file's folder when it is missing.
        /// </summary>
        public static void VerifySaveFile(string fileName, string content, Encoding encoding)
        {
            ConfirmPath(Path.GetDirectoryName(Path.GetFullPath(fileName)));
            File.WriteAllText(fileName, content, encoding);
        }

        public static void SaveFile(string fileName, string content, Encoding encoding)
        {
            VerifySaveFile(fileName, content, encoding);
        }

        public static void SaveFile(string fileName, string content)
        {
            VerifySaveFile(fileName, content, Encoding.UTF8);
        }
    }
}
