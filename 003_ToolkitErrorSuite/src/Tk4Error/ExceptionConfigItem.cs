/*
 * Maps one Exception element of a TK4 error file. A file may hold several, and Tk4ErrorXml takes
 * only the Message of the last one read for display.
 */
using System;
using YJC.Toolkit.Xml;

namespace Toolkit.ErrorSuite.Tk4Error
{
    class ExceptionConfigItem
    {
        [XmlElement]
        public string Message { get; private set; }
        [XmlElement]
        public string ErrorSource { get; private set; }
        [XmlElement]
        public string StackTrace { get; private set; }
        [XmlElement]
        public string Type { get; private set; }
        [XmlElement]
        public string TargetSite { get; private set; }
        [XmlElement]
        public string ErrorObjType { get; private set; }
        [XmlElement]
        public string ErrorObj { get; private set; }
    }
}
