namespace Toolkit.Suite
{
    /// <summary>
    /// The settings the suites share while the host runs; kept in memory, one instance.
    /// </summary>
    public class SuiteSetting
    {
        private static readonly SuiteSetting fCurrent = new SuiteSetting();

        public static SuiteSetting Current
        {
            get { return fCurrent; }
        }

        public string ConnectionString { get; set; }

        public string BaseSolutionPath { get; set; }

        public string SolutionName { get; set; }

        public DatabaseType DatabaseType { get; set; }

        public StudioVersion StudioVer { get; set; }

        public ToolkitVersion ToolkitVer { get; set; }
    }
}
