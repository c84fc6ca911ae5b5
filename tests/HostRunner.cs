using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Toolkit.Tests
{
    /// <summary>
    /// Runs the host stand-in in this process, as a user runs it from the command line.
    /// </summary>
    static class HostRunner
    {
        public static string Run(int expectedCode, params string[] args)
        {
            StringWriter output = new StringWriter();
            int code = ToolkitHost.Program.Run(args, output);
            Assert.True(code == expectedCode, string.Format("exit code {0}: {1}", code, output));
            return output.ToString();
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
