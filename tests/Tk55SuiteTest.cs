/*
 * Checks that the VS2019 box of the Tk55VSTemplate screen reflects whether the Visual Studio 2019
 * documents folder exists. It also checks that DoCreate with the box ticked copies one item
 * template and one project template into that folder.
 */
using System;
using System.IO;
using Xunit;

namespace Toolkit.Tests
{
    public class Tk55SuiteTest
    {
        [Fact]
        public void TheBoxFollowsTheVisualStudio2019FolderAndTheCommandCopiesBothKinds()
        {
            string vs2019 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Visual Studio 2019");
            string aside = vs2019 + "." + Path.GetRandomFileName();
            if (Directory.Exists(vs2019))
            {
                // Moving an existing folder aside under a random suffix makes the box start
                // unticked; finally deletes the folder the test made and moves the saved one back.
                Directory.Move(vs2019, aside);
            }
            try
            {
                Assert.Contains("VS2019 (分发到VS2019): False", HostRunner.Run(0, "Tk55VSTemplate"));
                // With the box unticked the command is disabled, and Run expects exit code 2.
                Assert.Contains("disabled", HostRunner.Run(2, "Tk55VSTemplate", "DoCreate"));

                Assert.Contains("分发成功", HostRunner.Run(0, "Tk55VSTemplate", "VS2019=true", "DoCreate"));
                Assert.Contains("VS2019 (分发到VS2019): True", HostRunner.Run(0, "Tk55VSTemplate"));
                string templates = Path.Combine(vs2019, "Templates");
                Assert.True(File.Exists(Path.Combine(templates, "ItemTemplates", "Visual C#", "Toolkit 5.5", "Toolkit55Page.zip")));
                Assert.True(File.Exists(Path.Combine(templates, "ProjectTemplates", "Visual C#", "Toolkit 5.5", "Toolkit55Web.zip")));
            }
            finally
            {
                Directory.Delete(vs2019, true);
                if (Directory.Exists(aside))
                {
                    Directory.Move(aside, vs2019);
                }
            }
        }
    }
}
