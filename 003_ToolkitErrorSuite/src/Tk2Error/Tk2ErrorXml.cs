/*
 * Reads a TK2 error file, whose single Error element fills ErrorConfigItem. After reading, it
 * copies those fields into the inherited display properties and names the file without its folder.
 */
using System;
using YJC.Toolkit.Xml;
using System.IO;

namespace Toolkit.ErrorSuite.Tk2Error
{
    class Tk2ErrorXml : ConfigXml, IReadXmlCallback
    {
        [ObjectXmlElement()]
        public ErrorConfigItem Error { get; private set; }

        public void OnReadXml()
        {
            Message = Error.Message;
            Source = Error.Source;
            Uri = Error.Url;
            Time = Error.DateTime.ToShortDateString();
            Page = Error.Page;
            NewFileName = Path.GetFileName(FileName);
        }
    }
}
