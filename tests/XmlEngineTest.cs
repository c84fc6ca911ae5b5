using System.IO;
using System.Xml;
using Xunit;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Xml;

namespace Toolkit.Tests
{
    public class XmlEngineTest
    {
        public class Settings
        {
            [XmlAttribute]
            public string Name { get; set; }

            [XmlAttribute]
            public bool Enabled { get; set; }

            [XmlElement]
            public string Path { get; set; }

            public string NotSaved { get; set; }
        }

        [Fact]
        public void SettingsRoundTripAsAttributesAndElements()
        {
            string file = System.IO.Path.Combine(HostRunner.NewFolder(), "settings.xml");
            using (XmlWriter writer = XmlWriter.Create(file))
            {
                writer.WriteXml(new Settings { Name = "a<b", Enabled = true, Path = @"C:\x & y", NotSaved = "n" });
            }
            XmlDocument document = new XmlDocument();
            document.Load(file);
            Assert.Equal(ToolkitConst.ROOT_NODE, document.DocumentElement.Name);
            Assert.Equal("a<b", document.DocumentElement.GetAttribute("Name"));
            Assert.Equal(@"C:\x & y", document.DocumentElement["Path"].InnerText);

            Settings read = new Settings();
            using (XmlReader reader = XmlUtil.GetXmlReader(file))
            {
                XmlUtil.ReadCompleteXml(reader, ToolkitConst.ROOT_NODE, read);
            }
            Assert.Equal("a<b", read.Name);
            Assert.True(read.Enabled);
            Assert.Equal(@"C:\x & y", read.Path);
            Assert.Null(read.NotSaved);
        }
    }
}
