/*
 * Maps the child elements of a TK2 error file's Error element, one property per element of the
 * same name. Tk2ErrorXml copies Message, Source, Url, DateTime and Page from this object into the
 * displayed fields.
 */
using System;
using YJC.Toolkit.Xml;

namespace Toolkit.ErrorSuite.Tk2Error
{
    class ErrorConfigItem
    {
        [XmlElement]
        public string Source { get; private set; }
        [XmlElement]
        public string Page { get; private set; }
        [XmlElement]
        public Uri Url { get; private set; }
        /// <summary>
        /// Reduced to its short date string for display.
        /// </summary>
        [XmlElement]
        public DateTime DateTime { get; private set; }
        [XmlElement]
        public string Message { get; private set; }
        [XmlElement]
        public string ErrorSource { get; private set; }
        [XmlElement]
        public string StackTrace { get; private set; }
        [XmlElement]
        public string UserID { get; private set; }
        [XmlElement]
        public string RoleID { get; private set; }
        [XmlElement]
        public string TargetSite { get; private set; }
        [XmlElement]
        public string Type { get; private set; }
    }
}
