// Stand-in for the framework's constants and file positions.
namespace YJC.Toolkit.Sys
{
    public static class ToolkitConst
    {
        /// <summary>
        /// The root element of the settings files the XML engine writes.
        /// </summary>
        public const string ROOT_NODE = "Toolkit";
    }

    /// <summary>
    /// Where a data file is looked for, relative to the host's folders.
    /// </summary>
    public enum WpfFilePathPosition
    {
        Application,
        ExeParent,
        RoamingPath,
        SUITE_CONFIGURATION
    }
}
