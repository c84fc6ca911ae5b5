/*
 * Runs the Tk5AppSuite screen in-process and checks the project tree, solution, NAnt scripts,
 * library folder and database it generates. It also checks how the connection string's catalog
 * follows the solution name. Settings from one run carry into later runs, so the rename tests
 * chain runs, each giving only the values it changes; PinYinUtil.GetPyHeader is called directly.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Toolkit.Tk5AppSuite;
using Xunit;

namespace Toolkit.Tests
{
    public class Tk5AppSuiteTest
    {
        private static string Guid(string file, string element)
        {
            // Returns the text of the first element with exactly this name: "<Project>" cannot
            // match "<ProjectGuid>", because '>' must follow the name. With no match the result is
            // an empty string.
            return Regex.Match(File.ReadAllText(file), "<" + element + ">([^<]+)<").Groups[1].Value;
        }

        [Fact]
        public void CreateWritesTheProjectSolutionBuildFilesLibAndDatabase()
        {
            string basePath = HostRunner.NewFolder();
            HostRunner.Sql("master", "DROP DATABASE IF EXISTS [Tk5Shop]");
            string output = HostRunner.Run(0, "Tk5AppSuite", "ConnectionString=" + HostRunner.Connection("Tk5Shop"), "BasePath=" + basePath,
                "SolutionName=Tk5Shop", "SubProjectName=Web", "GenerateNantFile=true", "OutputLib=true", "GenerateDb=true", "DoCreate");
            Assert.Contains("生成成功", output);

            string project = Path.Combine(basePath, "Tk5Shop", "Web");
            Assert.True(File.Exists(Path.Combine(project, "WebSite", "Default.aspx")));
            string webGuid = Guid(Path.Combine(project, "WebSite", "Web.csproj"), "ProjectGuid");
            string razorGuid = Guid(Path.Combine(project, "Xml", "Web.Razor.csproj"), "ProjectGuid");
            // The Web project's Project element holds the Razor project's GUID, and the solution
            // lists both GUIDs in quotes.
            Assert.Equal(razorGuid, Guid(Path.Combine(project, "WebSite", "Web.csproj"), "Project"));
            string sln = File.ReadAllText(Path.Combine(basePath, "Tk5Shop", "Tk5Shop.sln"));
            Assert.Contains("\"" + webGuid + "\"", sln);
            Assert.Contains("\"" + razorGuid + "\"", sln);
            Assert.Contains("Initial Catalog=Tk5Shop", File.ReadAllText(Path.Combine(project, "Xml", "Application.xml")));
            string nant = Path.Combine(basePath, "Tk5Shop", "Server.NANT");
            Assert.Contains("nant -buildfile:MakeWeb.build", File.ReadAllText(Path.Combine(nant, "a-Web.bat")));
            foreach (string file in new[] { "a-WebFull.bat", "MakeWeb.build", "MakeWebFull.build", "b-copyWeb.bat", "CopyWeb.build" })
            {
                Assert.True(File.Exists(Path.Combine(nant, file)), file);
            }
            Assert.True(File.Exists(Path.Combine(basePath, "_lib", "tk5", "README.txt")));
            // Asserting 1L against the boxed scalar passes only if it comes back as a long,
            // because a boxed int 1 does not equal it.
            Assert.Equal(1L, HostRunner.Sql("Tk5Shop", "SELECT count(*) FROM [CD_SEX] WHERE [CODE_NAME] = N'男'"));
            Assert.Equal(1L, HostRunner.Sql("Tk5Shop", "SELECT count(*) FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = 'Tk5Shop'"));

            string restarted = HostRunner.Run(0, "Tk5AppSuite");
            Assert.Contains("BasePath (基准路径): " + basePath, restarted);
            Assert.Contains("SubProjectName (子项名称): Web", restarted);
            Assert.Contains("GenerateNantFile (是否生成Nant文件): True", restarted);
        }

        [Fact]
        public void TheCatalogFollowsTheSolutionNameOnlyWhileItMatched()
        {
            HostRunner.Run(0, "Tk5AppSuite", "ConnectionString=" + HostRunner.Connection("Alpha"), "SolutionName=Alpha");
            // Alpha matched the solution name, so renaming to Beta moves the catalog too; the
            // trailing ';' makes a longer catalog such as BetaX fail the check.
            Assert.Contains("Initial Catalog=Beta;", HostRunner.Run(0, "Tk5AppSuite", "SolutionName=Beta"));

            HostRunner.Run(0, "Tk5AppSuite", "ConnectionString=" + HostRunner.Connection("Other"));
            // Other does not match Beta, so the rename to Gamma leaves it alone.
            Assert.Contains("Initial Catalog=Other;", HostRunner.Run(0, "Tk5AppSuite", "SolutionName=Gamma"));
        }

        [Fact]
        public void AnEditedCatalogIsKeptOnRenameAndAnUnfinishedStringStillOpens()
        {
            HostRunner.Run(0, "Tk5AppSuite", "SolutionName=Delta", "ConnectionString=" + HostRunner.Connection("Delta"), "SubProjectName=Web");
            // Custom does not match the saved name Delta, so the rename to Epsilon keeps it.
            Assert.Contains("Initial Catalog=Custom;", HostRunner.Run(0, "Tk5AppSuite", "ConnectionString=" + HostRunner.Connection("Custom"), "SolutionName=Epsilon"));

            HostRunner.Run(0, "Tk5AppSuite", "ConnectionString=" + HostRunner.Connection("Epsilon"));
            // Once the catalog matches Epsilon again, changing SubProjectName in the same run does
            // not stop the rename to Zeta from carrying it along.
            Assert.Contains("Initial Catalog=Zeta;", HostRunner.Run(0, "Tk5AppSuite", "SubProjectName=Admin", "SolutionName=Zeta"));

            // A connection string with no '=' still saves with exit code 0, and a later run shows
            // it unchanged at the end of its line.
            HostRunner.Run(0, "Tk5AppSuite", "ConnectionString=Data Source", "SolutionName=Eta");
            Assert.Contains("ConnectionString (数据库连接串): Data Source" + Environment.NewLine, HostRunner.Run(0, "Tk5AppSuite"));
        }

        [Fact]
        public void InitialsOfMixedText()
        {
            // Chinese characters become lowercase initials while ASCII letters and digits are
            // kept; in the second case the separator goes between the two initials.
            Assert.Equal("bjA1sh", PinYinUtil.GetPyHeader("北京A1上海", string.Empty));
            Assert.Equal("z-g", PinYinUtil.GetPyHeader("中国", "-"));
        }
    }
}
