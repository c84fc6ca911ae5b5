/*
 * These xUnit tests drive the suite generator from outside: MakeData builds an AppSuiteData for a
 * fresh folder and a named database, and each test asks the static Create factories of
 * ToolkitCreator, DatabaseCreator and StudioCreator for a creator and checks what it reports and
 * what it leaves on disk or in the database. The last test runs the AppSuite screen through
 * HostRunner and checks the text it returns.
 */
using System.IO;
using System.Xml.Linq;
using Toolkit.AppSuite;
using Toolkit.Suite;
using Xunit;

namespace Toolkit.Tests
{
    public class AppSuiteTest
    {
        /// <summary>
        /// SolutionPath is not set here; the tests read it back afterwards and expect it to be the
        /// base path joined with the name, as the screen test shows with /tmp and Demo giving
        /// /tmp/Demo.
        /// </summary>
        private static AppSuiteData MakeData(string basePath, string name, ToolkitVersion toolkit, StudioVersion studio)
        {
            AppSuiteData data = new AppSuiteData(SuiteSetting.Current);
            data.DatabaseType = DatabaseType.SqlServer;
            data.ToolkitVer = toolkit;
            data.StudioVer = studio;
            data.BaseSolutionPath = basePath;
            data.SolutionName = name;
            data.ConnectionString = HostRunner.Connection(name);
            return data;
        }

        [Fact]
        public void Toolkit4WithStudio2008CreatesDatabaseFilesAndSolution()
        {
            string basePath = HostRunner.NewFolder();
            AppSuiteData data = MakeData(basePath, "AppSuiteTk4", ToolkitVersion.Toolkit4, StudioVersion.VsStudio2008);
            // Dropping the database first means its presence afterwards can only come from
            // CreateDb in this run.
            HostRunner.Sql("master", "DROP DATABASE IF EXISTS [AppSuiteTk4]");

            // The steps run and are asserted in this order: the fit check, then the database, then
            // the toolkit files, then the studio files.
            ToolkitCreator toolkit = ToolkitCreator.Create(data.ToolkitVer);
            Assert.True(toolkit.IsFitFor(data.StudioVer));
            Assert.True(DatabaseCreator.Create(data.DatabaseType).CreateDb(data));
            Assert.True(toolkit.CreateFiles(data));
            Assert.True(StudioCreator.Create(data.StudioVer).CreateFiles(data));

            // The expected count is written as a long, so the equality holds only if the count
            // comes back as a long.
            Assert.Equal(1L, HostRunner.Sql("master", "SELECT count(*) FROM master.dbo.sysdatabases WHERE name = N'AppSuiteTk4'"));
            string web = Path.Combine(data.SolutionPath, "Web");
            Assert.True(File.Exists(Path.Combine(web, "Default.aspx")));
            Assert.Equal(data.ConnectionString, XDocument.Load(Path.Combine(web, "Application.xml")).Root
                .Element("Application").Element("Database").Attribute("ConnectionString").Value);
            // This is a plain text search, so it holds only while the connection string contains
            // nothing that XML would escape.
            Assert.Contains("connectionString=\"" + data.ConnectionString + "\"", File.ReadAllText(Path.Combine(web, "Web.config")));
            // Format Version 10.00 is the solution header for Visual Studio 2008; the Toolkit3
            // test expects 11.00, the one for 2010.
            Assert.Contains("Format Version 10.00", File.ReadAllText(Path.Combine(data.SolutionPath, "AppSuiteTk4.sln")));
        }

        [Fact]
        public void Toolkit4DoesNotFitStudio2005()
        {
            AppSuiteData data = MakeData(HostRunner.NewFolder(), "Refused", ToolkitVersion.Toolkit4, StudioVersion.VsStudio2005);
            Assert.False(ToolkitCreator.Create(data.ToolkitVer).IsFitFor(data.StudioVer));
            // The studio creator refuses this pairing itself, even though no toolkit files were
            // created first.
            Assert.False(StudioCreator.Create(data.StudioVer).CreateFiles(data));
        }

        [Fact]
        public void Toolkit3WithStudio2010WritesTheToolkit3WebConfig()
        {
            AppSuiteData data = MakeData(HostRunner.NewFolder(), "AppSuiteTk3", ToolkitVersion.Toolkit3, StudioVersion.VsStudio2010);
            Assert.True(ToolkitCreator.Create(data.ToolkitVer).CreateFiles(data));
            Assert.True(StudioCreator.Create(data.StudioVer).CreateFiles(data));

            XElement appSettings = XDocument.Load(Path.Combine(data.SolutionPath, "Web", "Web.config")).Root.Element("appSettings");
            // The (string) casts give null for a missing attribute, so an add element without a
            // key or value simply fails to match instead of throwing.
            Assert.Contains(appSettings.Elements("add"), add => (string)add.Attribute("key") == "SolutionPath" && (string)add.Attribute("value") == data.SolutionPath);
            Assert.Contains("Format Version 11.00", File.ReadAllText(Path.Combine(data.SolutionPath, "AppSuiteTk3.sln")));
        }

        [Fact]
        public void TheFirstSolutionGivesItsLibToTheBaseFolderAndLaterOnesDropTheirs()
        {
            string basePath = HostRunner.NewFolder();
            AppSuiteData first = MakeData(basePath, "First", ToolkitVersion.Toolkit3, StudioVersion.VsStudio2008);
            Assert.True(ToolkitCreator.Create(first.ToolkitVer).CreateFiles(first));
            // The marker file shows whether the second creation keeps the existing _lib folder
            // rather than replacing it.
            File.WriteAllText(Path.Combine(basePath, "_lib", "first.txt"), "kept");

            AppSuiteData second = MakeData(basePath, "Second", ToolkitVersion.Toolkit3, StudioVersion.VsStudio2008);
            Assert.True(ToolkitCreator.Create(second.ToolkitVer).CreateFiles(second));

            // The first solution's lib folder is checked too, because it is expected to have been
            // moved into _lib rather than copied.
            Assert.False(Directory.Exists(Path.Combine(first.SolutionPath, "lib")));
            Assert.False(Directory.Exists(Path.Combine(second.SolutionPath, "lib")));
            Assert.True(File.Exists(Path.Combine(basePath, "_lib", "README.txt")));
            Assert.True(File.Exists(Path.Combine(basePath, "_lib", "first.txt")));
        }

        [Fact]
        public void TheScreenOpensAndCreateWaitsForNamePathAndConnection()
        {
            string form = HostRunner.Run(0, "AppSuite", "SolutionName=Demo", "BaseSolutionPath=/tmp", "ConnectionString=");
            Assert.Contains("SolutionPath (): /tmp/Demo", form);
            // The second run passes no field values, so with the name, path and connection all
            // missing, the create command is expected to show as disabled.
            Assert.Contains("disabled", HostRunner.Run(2, "AppSuite", "DoCreate"));
        }
    }
}
