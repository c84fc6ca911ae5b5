namespace Toolkit.Suite
{
    /// <summary>
    /// The database a new solution uses.
    /// </summary>
    public enum DatabaseType
    {
        SqlServer,
        Oracle
    }

    /// <summary>
    /// The Visual Studio version a new solution is made for.
    /// </summary>
    public enum StudioVersion
    {
        VsStudio2005,
        VsStudio2008,
        VsStudio2010
    }

    /// <summary>
    /// The Toolkit version a new solution is made with.
    /// </summary>
    public enum ToolkitVersion
    {
        Toolkit3,
        Toolkit4
    }
}
