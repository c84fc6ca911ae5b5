/*
 * Runs NantSuite's DoCreate with ProgramFiles pointed at a fresh folder and checks that nant is
 * extracted there, putting the variable back afterwards.
 */
using System;
using System.IO;
using Xunit;

namespace Toolkit.Tests
{
    public class NantSuiteTest
    {
        [Fact]
        public void DeployExtractsNantIntoProgramFiles()
        {
            string programFiles = HostRunner.NewFolder();
            string saved = Environment.GetEnvironmentVariable("ProgramFiles");
            Environment.SetEnvironmentVariable("ProgramFiles", programFiles);
            try
            {
                string output = HostRunner.Run(0, "NantSuite", "DoCreate");
                Assert.Contains("部署成功", output);
                Assert.True(File.Exists(Path.Combine(programFiles, "nant", "bin", "nant")));
            }
            finally
            {
                // Restoring in finally keeps a failed assertion from leaving ProgramFiles changed
                // for later tests.
                Environment.SetEnvironmentVariable("ProgramFiles", saved);
            }
        }
    }
}
