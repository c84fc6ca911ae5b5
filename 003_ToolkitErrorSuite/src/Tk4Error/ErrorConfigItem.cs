/*
 * Maps a TK4 file's Error element, which holds only the request context. The message text comes
 * from the separate Exception elements that are read into ExceptionConfigItem.
 */
using System;
using YJC.Toolkit.Xml;

namespace Toolkit.ErrorSuite.Tk4Error
{
    class ErrorConfigItem
    {
        [XmlElement]
        public string Source { get; private set; }
        [XmlElement]
        public string Page { get; private set; }
        [XmlElement]
        public Uri Url { get; private set; }
        [XmlElement]
        public string UserID { get; private set; }
        [XmlElement]
        public string RoleID { get; private set; }
        [XmlElement]
        public DateTime DateTime { get; private set; }
    }
}
