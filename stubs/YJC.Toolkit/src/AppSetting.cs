// Stand-in for the framework's application settings and debug checks.
using System;
using System.IO;

namespace YJC.Toolkit
{
    public class AppSetting
    {
        private static readonly AppSetting fCurrent = new AppSetting();

        private AppSetting()
        {
            AppPath = AppDomain.CurrentDomain.BaseDirectory;
            XmlPath = Path.Combine(AppPath, "Xml");
        }

        public static AppSetting Current
        {
            get { return fCurrent; }
        }

        /// <summary>
        /// The host's own folder.
        /// </summary>
        public string AppPath { get; private set; }

        /// <summary>
        /// The Xml folder beside the host.
        /// </summary>
        public string XmlPath { get; private set; }
    }

    public static class TkDebug
    {
        /// <summary>
        /// Marks a branch that no valid value reaches.
        /// </summary>
        public static void ThrowImpossibleCode(object value)
        {
            throw new InvalidOperationException(string.Format("Impossible code reached with value {0}", value));
        }
    }
}
