/*
 * Loads sample error logs in two formats through the reader classes the error screen uses, and
 * checks the fields each one exposes through ConfigXml. A Tk2 log keeps its message inside Error,
 * while a Tk4 log keeps it in Exception elements that follow Error. A Tk2 log given to the Tk4
 * reader must fail.
 */
using System;
using System.IO;
using Toolkit.ErrorSuite;
using Xunit;

namespace Toolkit.Tests
{
    public class ErrorSuiteTest
    {
        private const string TK2_LOG = "<Toolkit><Error><Source>Shop</Source><Page>/order.aspx</Page>"
            + "<Url>http://localhost/order.aspx?id=1</Url><DateTime>2012-03-05T10:20:30</DateTime>"
            + "<Message>Tk2 failure</Message><StackTrace>at A.B()</StackTrace></Error></Toolkit>";

        private const string TK4_LOG = "<Toolkit><Error><Source>Crm</Source><Page>/list.aspx</Page>"
            + "<Url>http://localhost/list.aspx</Url><UserID>u1</UserID><DateTime>2015-01-19T08:00:00</DateTime></Error>"
            + "<Exception><Message>inner cause</Message><Type>System.IOException</Type></Exception>"
            + "<Exception><Message>outer failure</Message><Type>System.Exception</Type></Exception></Toolkit>";

        /// <summary>
        /// Reads the log the way the screen does: a reader of the chosen format and LoadFromFile.
        /// </summary>
        private static ConfigXml Load(string readerType, string log)
        {
            string file = Path.Combine(HostRunner.NewFolder(), "error1.xml");
            File.WriteAllText(file, log);
            // The reader type is found by name in ConfigXml's assembly and built with non-public
            // constructors allowed; a wrong name makes GetType return null and CreateInstance
            // throw.
            ConfigXml config = (ConfigXml)Activator.CreateInstance(typeof(ConfigXml).Assembly.GetType(readerType), true);
            config.LoadFromFile(file);
            return config;
        }

        [Fact]
        public void Tk2LogFillsTheListedFields()
        {
            ConfigXml error = Load("Toolkit.ErrorSuite.Tk2Error.Tk2ErrorXml", TK2_LOG);
            Assert.Equal("Tk2 failure", error.Message);
            Assert.Equal("Shop", error.Source);
            Assert.Equal(new Uri("http://localhost/order.aspx?id=1"), error.Uri);
            Assert.Equal("/order.aspx", error.Page);
            // Time holds only the date, in the current culture's short date format, so the time of
            // day from the log is dropped.
            Assert.Equal(new DateTime(2012, 3, 5).ToShortDateString(), error.Time);
            // NewFileName is the bare file name, without the temp folder.
            Assert.Equal("error1.xml", error.NewFileName);
        }

        [Fact]
        public void Tk4LogShowsTheLastExceptionsMessage()
        {
            ConfigXml error = Load("Toolkit.ErrorSuite.Tk4Error.Tk4ErrorXml", TK4_LOG);
            // Of the two Exception elements, the message shown is the last one's.
            Assert.Equal("outer failure", error.Message);
            Assert.Equal("Crm", error.Source);
            Assert.Equal(new Uri("http://localhost/list.aspx"), error.Uri);
            Assert.Equal("/list.aspx", error.Page);
            Assert.Equal(new DateTime(2015, 1, 19).ToShortDateString(), error.Time);
            Assert.Equal("error1.xml", error.NewFileName);
        }

        [Fact]
        public void Tk2LogReadAsTk4Throws()
        {
            Assert.ThrowsAny<Exception>(() => Load("Toolkit.ErrorSuite.Tk4Error.Tk4ErrorXml", TK2_LOG));
        }
    }
}
