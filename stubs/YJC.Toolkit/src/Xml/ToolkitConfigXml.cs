// Stand-in for the framework's configuration files read from XML.
using System.Xml;

namespace YJC.Toolkit.Xml
{
    public class ToolkitConfigXml
    {
        /// <summary>
        /// The file the object was read from.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Reads the file's root element into this object, then tells an IReadXmlCallback.
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            FileName = fileName;
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            XmlUtil.ReadObject(document.DocumentElement, this);
            IReadXmlCallback callback = this as IReadXmlCallback;
            if (callback != null)
            {
                callback.OnReadXml();
            }
        }
    }
}
