/*
 * Drives four Tk5 screens in-process against SQL Server catalogs, a module archive built by
 * MakeModule and the Visual Studio folders under Documents. The deploy tests rebuild the shared
 * archive first. The module deploy also needs the base path, solution and subproject that an
 * earlier Tk5AppSuite run saves.
 */
using System;
using System.IO;
using System.IO.Compression;
using Xunit;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;

namespace Toolkit.Tests
{
    /// <summary>
    /// The code-table, database-deploy, module-deploy and template screens of the Tk5 suite.
    /// </summary>
    public class Tk5DeployTest
    {
        /// <summary>
        /// A module archive as the deploy screens list them: Web, Lib, Source and Db scripts.
        /// </summary>
        private static void MakeModule(string name)
        {
            string folder = HostRunner.NewFolder();
            Directory.CreateDirectory(Path.Combine(folder, "Web", "pages"));
            Directory.CreateDirectory(Path.Combine(folder, "Lib"));
            Directory.CreateDirectory(Path.Combine(folder, "Source"));
            Directory.CreateDirectory(Path.Combine(folder, "Db"));
            File.WriteAllText(Path.Combine(folder, "Web", "pages", "Customer.aspx"), "page");
            File.WriteAllText(Path.Combine(folder, "Lib", name + ".dll"), "lib");
            File.WriteAllText(Path.Combine(folder, "Source", name + ".cs"), "source");
            File.WriteAllText(Path.Combine(folder, "Db", "1.sql"), "CREATE TABLE [CRM_CUSTOMER] ([ID] int PRIMARY KEY, [NAME] nvarchar(20));");
            // The archive goes to AppFile\Deploy\tk50, resolved against ExeParent. An older copy
            // is deleted first because CreateFromDirectory throws IOException if the target
            // exists, while File.Delete ignores a missing file. Entries are relative to the
            // folder, so Web, Lib, Source and Db sit at the top level.
            string modules = ModuleUtil.GetFilePath(@"AppFile\Deploy\tk50", WpfFilePathPosition.ExeParent);
            Directory.CreateDirectory(modules);
            string zip = Path.Combine(modules, name + ".zip");
            File.Delete(zip);
            ZipFile.CreateFromDirectory(folder, zip);
        }

        [Fact]
        public void CodeTableFillsThePinyinOfTheTickedTables()
        {
            HostRunner.NewDatabase("Tk5Codes");
            HostRunner.Sql("Tk5Codes", "CREATE TABLE [CD_CITY] ([CODE_VALUE] nvarchar(10) PRIMARY KEY, [CODE_NAME] nvarchar(20), [CODE_PY] nvarchar(20)); "
                + "CREATE TABLE [CDX_CITY] ([CODE_VALUE] int PRIMARY KEY); INSERT INTO [CD_CITY] VALUES (N'1', N'北京', NULL), (N'2', N'上海', NULL)");
            string connection = "ConnectionString=" + HostRunner.Connection("Tk5Codes");

            // With no table ticked the command is disabled and exits with code 2.
            string output = HostRunner.Run(2, "Tk5CodeTableSuite", connection, "DoCreate");
            Assert.Contains("disabled", output);
            output = HostRunner.Run(0, "Tk5CodeTableSuite", connection, "CodeTables+=CD_CITY", "DoCreate");
            Assert.Contains("[x] CD_CITY", output);
            // CDX_CITY, which lacks the CD_ prefix and the CODE_NAME and CODE_PY columns, must not
            // be listed at all, not even unticked.
            Assert.DoesNotContain("CDX_CITY", output);
            // The filled pinyin is one upper-case initial per character.
            Assert.Equal("BJ", HostRunner.Sql("Tk5Codes", "SELECT [CODE_PY] FROM [CD_CITY] WHERE [CODE_VALUE] = N'1'"));
            Assert.Equal("SH", HostRunner.Sql("Tk5Codes", "SELECT [CODE_PY] FROM [CD_CITY] WHERE [CODE_VALUE] = N'2'"));
        }

        [Fact]
        public void DbDeployCreatesTheDatabaseAndRunsTheModulesScripts()
        {
            MakeModule("TestCrm");
            HostRunner.Sql("master", "DROP DATABASE IF EXISTS [Tk5DbDeploy]");
            string output = HostRunner.Run(0, "Tk5DbDeploySuite", "ConnectionString=" + HostRunner.Connection("Tk5DbDeploy"),
                "SysDbDeploy=true", "DeployFiles+=TestCrm", "DoCreate");
            Assert.Contains("[x] TestCrm", output);
            // CD_SEX must hold two rows and one routine must exist in the schema. A count of 0 on
            // CRM_CUSTOMER shows that the module's script created the table, since querying a
            // missing table would throw.
            Assert.Equal(2L, HostRunner.Sql("Tk5DbDeploy", "SELECT count(*) FROM [CD_SEX]"));
            Assert.Equal(0L, HostRunner.Sql("Tk5DbDeploy", "SELECT count(*) FROM [CRM_CUSTOMER]"));
            Assert.Equal(1L, HostRunner.Sql("Tk5DbDeploy", "SELECT count(*) FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = 'Tk5DbDeploy'"));
        }

        [Fact]
        public void DeployCopiesTheModuleAndRunsItsScripts()
        {
            MakeModule("TestCrm");
            HostRunner.NewDatabase("Tk5Deploy");
            string basePath = HostRunner.NewFolder();
            // There is no DoCreate here: this run only saves BasePath, SolutionName and
            // SubProjectName, which the deploy run below, given no paths, uses to place the files.
            HostRunner.Run(0, "Tk5AppSuite", "BasePath=" + basePath, "SolutionName=Tk5Deploy", "SubProjectName=Web");

            string output = HostRunner.Run(0, "Tk5DeploySuite", "ConnectionString=" + HostRunner.Connection("Tk5Deploy"),
                "CurrentZipFiles+=TestCrm", "IncludeSource=true", "GenerateDb=true", "DoCreate");
            Assert.Contains("分发成功", output);
            // Web content lands in the subproject folder, Lib goes to _lib beside the solution,
            // and Source (with IncludeSource) goes to the solution folder.
            Assert.True(File.Exists(Path.Combine(basePath, "Tk5Deploy", "Web", "pages", "Customer.aspx")));
            Assert.True(File.Exists(Path.Combine(basePath, "_lib", "TestCrm.dll")));
            Assert.True(File.Exists(Path.Combine(basePath, "Tk5Deploy", "TestCrm.cs")));
            Assert.Equal(0L, HostRunner.Sql("Tk5Deploy", "SELECT count(*) FROM [CRM_CUSTOMER]"));
            // No TestCrm folder may remain under the temp path after the deploy.
            Assert.False(Directory.Exists(Path.Combine(Path.GetTempPath(), "TestCrm")));
        }

        [Fact]
        public void VSTemplateCopiesTheTemplatesOfEachTickedVersion()
        {
            string documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string vs2012 = Path.Combine(documents, "Visual Studio 2012");
            string vs2019 = Path.Combine(documents, "Visual Studio 2019");
            // Folders that existed beforehand are left in place; finally deletes only the ones
            // this test creates.
            bool had2012 = Directory.Exists(vs2012), had2019 = Directory.Exists(vs2019);
            try
            {
                HostRunner.Run(0, "Tk5VSTemplate", "VS2012=true", "VS2013=false", "VS2017=false", "VS2019=true", "DoCreate");
                foreach (string version in new[] { vs2012, vs2019 })
                {
                    string templates = Path.Combine(version, "Templates");
                    Assert.True(File.Exists(Path.Combine(templates, "ItemTemplates", "Visual C#", "Toolkit 5", "Toolkit5Page.zip")));
                    Assert.True(File.Exists(Path.Combine(templates, "ProjectTemplates", "Visual C#", "Toolkit 5", "Toolkit5Web.zip")));
                }
                // With VS2012, VS2013 and VS2017 unticked and VS2019 not passed, the command is
                // refused with exit code 2.
                Assert.Contains("disabled", HostRunner.Run(2, "Tk5VSTemplate", "VS2012=false", "VS2013=false", "VS2017=false", "DoCreate"));
            }
            finally
            {
                if (!had2012) Directory.Delete(vs2012, true);
                if (!had2019) Directory.Delete(vs2019, true);
            }
        }
    }
}
