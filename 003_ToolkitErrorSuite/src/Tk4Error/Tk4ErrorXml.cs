/*
 * Reads a TK4 error file into one Error element and a list of repeated Exception elements.
 * OnReadXml then fills the inherited display fields from the error context and from the last
 * exception.
 */
using System;
using System.Collections.Generic;
using YJC.Toolkit.Xml;
using System.IO;

namespace Toolkit.ErrorSuite.Tk4Error
{
    class Tk4ErrorXml : ConfigXml, IReadXmlCallback
    {
        /// <summary>
        /// Created empty in the constructor and handed out by the Exceptions property, which
        /// returns this same list instance.
        /// </summary>
        private readonly List<ExceptionConfigItem> fExceptions;
        private ErrorConfigItem fError;
        public Tk4ErrorXml()
        {
            fExceptions = new List<ExceptionConfigItem>();
        }


        [ObjectXmlElement()]
        public ErrorConfigItem Error
        {
            get{ return fError;}
            private set{fError = value;}
        }

        [ObjectXmlElement(ObjectType=typeof(ExceptionConfigItem),LocalName = "Exception",IsMultiple=true)]
        public IEnumerable<ExceptionConfigItem> Exceptions
        {
            get 
            {
                return fExceptions;
            }
        }

        public void OnReadXml()
        {
            // The last exception read supplies the message. If no Exception elements were read,
            // the list is empty and indexing at Count - 1 throws.
            var exception = fExceptions[fExceptions.Count - 1];
            Message = exception.Message;
            Uri = fError.Url;
            Time = fError.DateTime.ToShortDateString();
            Page = Error.Page;
            Source = Error.Source;
            NewFileName = Path.GetFileName(FileName);
        }
    }
}
