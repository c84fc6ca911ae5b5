/*
 * Runs the BackupSuite screen in-process through HostRunner.Run and checks the batch and build
 * files it writes for a small solution tree. Each test works in a fresh root folder set as the
 * current directory, with stubs/bin first on PATH, and Dispose restores both. A later run that
 * omits a value still shows the one given earlier, so tests chain runs and read earlier settings
 * back from the output.
 */
using System;
using System.IO;
using Xunit;

namespace Toolkit.Tests
{
    public class BackupSuiteTest : IDisposable
    {
        private readonly string fRoot;
        private readonly string fSavedDirectory;
        private readonly string fSavedPath;

        /// <summary>
        /// Works in a folder of its own, where the cmd stand-in maps the r: drive, with
        /// stubs/bin on PATH.
        /// </summary>
        public BackupSuiteTest()
        {
            fRoot = HostRunner.NewFolder();
            fSavedDirectory = Environment.CurrentDirectory;
            fSavedPath = Environment.GetEnvironmentVariable("PATH");
            // Three folders above the output directory is where stubs/bin is looked for. Putting
            // it first means its programs are found before any same-named program elsewhere on
            // PATH.
            string stubsBin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "stubs", "bin"));
            Environment.SetEnvironmentVariable("PATH", stubsBin + Path.PathSeparator + fSavedPath);
            Environment.CurrentDirectory = fRoot;
        }

        public void Dispose()
        {
            // The current directory and PATH are process-wide, so leaving them changed would leak
            // into other test classes; HostRunner's assembly attribute turns off parallel runs for
            // the same reason.
            Environment.CurrentDirectory = fSavedDirectory;
            Environment.SetEnvironmentVariable("PATH", fSavedPath);
        }

        private string MakeSolution()
        {
            // The "C:" segment puts a colon inside the solution path, and the drive line checked
            // in the first test is built from it; the two projects sit one and two folders deep.
            string solution = Path.Combine(fRoot, "C:", "Sln");
            Directory.CreateDirectory(Path.Combine(solution, "Web"));
            Directory.CreateDirectory(Path.Combine(solution, "Lib", "Core"));
            File.WriteAllText(Path.Combine(solution, "Web", "Web.csproj"), "<Project />");
            File.WriteAllText(Path.Combine(solution, "Lib", "Core", "Core.csproj"), "<Project />");
            return solution;
        }

        [Fact]
        public void CreateWritesTheBackupScriptsForTheTickedProjects()
        {
            string solution = MakeSolution();
            string temp = Path.Combine(fRoot, "temp");
            Directory.CreateDirectory(temp);

            // BackupProjects-= unticks Core, leaving only Web selected; Run fails the test with
            // the output unless the exit code is 0.
            string output = HostRunner.Run(0, "BackupSuite", "SolutionPath=" + solution, "TempPath=" + temp,
                "BackupProjects-=Lib/Core/Core.csproj", "DoCreate");
            Assert.Contains("执行成功", output);
            Assert.True(File.Exists(Path.Combine(solution, "Web", "b.xslt")));
            Assert.True(File.Exists(Path.Combine(solution, "Web", "Project.build")));
            // An unticked project gets no Project.build, and Save.build lists only ticked
            // projects, using forward-slash relative paths.
            Assert.False(File.Exists(Path.Combine(solution, "Lib", "Core", "Project.build")));
            string saveBuild = File.ReadAllText(Path.Combine(solution, "Save.build"));
            Assert.Contains("<nant buildfile=\"Web/Project.build\">", saveBuild);
            Assert.DoesNotContain("Core", saveBuild);
            Assert.Contains("subst r: \"" + temp + "\"", File.ReadAllText(Path.Combine(solution, "d.bat")));

            // Files meant for the mapped r: drive are written under TempPath, in a folder named
            // after the solution folder (Sln here).
            string onDrive = Path.Combine(temp, "Sln");
            string zipBat = File.ReadAllText(Path.Combine(onDrive, "00ZipFile.bat"));
            // The drive line is the solution path up to its colon: with root R the solution is
            // R/C:/Sln and the line reads R/C:, sitting between the cd line and d.bat, joined by
            // CRLF.
            Assert.Contains("cd " + solution + "\r\n" + Path.Combine(fRoot, "C") + ":\r\nd.bat", zipBat);
            Assert.Contains("todir=\"" + Path.Combine(solution, "Web") + "\"", File.ReadAllText(Path.Combine(onDrive, "unzip.build")));
            Assert.Contains("unzip.build", File.ReadAllText(Path.Combine(onDrive, "02UnZipFile.bat")));
            Assert.True(File.Exists(Path.Combine(onDrive, "01CopyFile.bat")));

            // A project added after DoCreate must appear ticked on refill, and this run names
            // neither path, so both come from the first run.
            File.WriteAllText(Path.Combine(solution, "Lib", "Added.csproj"), "<Project />");
            string restarted = HostRunner.Run(0, "BackupSuite", "DoFillProjectList");
            Assert.Contains("SolutionPath (解决方案目录): " + solution, restarted);
            Assert.Contains("TempPath (临时目录): " + temp, restarted);
            Assert.Contains("[x] Lib/Added.csproj", restarted);
        }

        [Fact]
        public void CreateAgainMapsTheDriveToTheNewTempFolder()
        {
            string solution = MakeSolution();
            string first = Path.Combine(fRoot, "temp");
            string second = Path.Combine(fRoot, "new temp");
            Directory.CreateDirectory(first);
            Directory.CreateDirectory(second);

            HostRunner.Run(0, "BackupSuite", "SolutionPath=" + solution, "TempPath=" + first, "DoCreate");
            // Only TempPath is given, so SolutionPath is reused; the files must move to the new
            // folder even though its name contains a space.
            HostRunner.Run(0, "BackupSuite", "TempPath=" + second, "DoCreate");
            Assert.True(File.Exists(Path.Combine(second, "Sln", "unzip.build")));
        }

        [Fact]
        public void CreateIsDisabledWithNothingTicked()
        {
            string solution = MakeSolution();
            // With both projects unticked the command is disabled, and the host exits with code 2.
            string output = HostRunner.Run(2, "BackupSuite", "SolutionPath=" + solution, "TempPath=" + fRoot,
                "BackupProjects-=Web/Web.csproj", "BackupProjects-=Lib/Core/Core.csproj", "DoCreate");
            Assert.Contains("disabled", output);
        }
    }
}
