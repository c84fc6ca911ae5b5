/*
 * Holds the settings and outcome of one HTTP request test: a target address, an HTTP method, a
 * request body and the response text. Each property setter stores the new value and raises a
 * change notification only when the value actually differs. TestWebSite builds the request from
 * the backing fields and writes the response body into Result. SaveToFile and LoadFromFile persist
 * the object as XML at a fixed path under the suite configuration folder.
 */
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;
using YJC.Toolkit.Xml;

namespace Toolkit.WebtestSuite
{
    /// <summary>
    /// 测试的数据定义
    /// </summary>
    class WebtestData : NotifyPropertyObject
    {
        /// <summary>
        /// 数据的保存位置
        /// </summary>
        private static readonly string SAVE_PATH = ModuleUtil.GetFilePath( "SuiteSetting\\WebtestSetting.xml", WpfFilePathPosition.SUITE_CONFIGURATION );

        public WebtestData()
        {
            // POST is only the starting value; a later LoadFromFile can replace it with whatever
            // method was saved.
            Method = "POST";
        }

        #region 公共属性

        private string fResult;
        [Description("地址")]
        [FieldLayout( FieldLayout.RECT )]
        [FieldDisplay( Hint="Web的Url地址" )]
        [WpfCtrl( WpfCtrlType.TEXT_BOX, 100 )]
        [XmlAttribute]
        public string Url
        {
            get { return fUrl; }
            // Returning early on an equal value keeps bound controls from being notified when
            // nothing changed.
            set { if( fUrl == value ) return; fUrl = value; OnPropertyChanged( "Url" ); }
        }

        private string fUrl;
        [Description( "提交的数据" )]
        [FieldLayout( FieldLayout.RECT )]
        [FieldDisplay( Hint = "提交的数据" )]
        [WpfCtrl( WpfCtrlType.TEXT_BOX, 200 )]
        [XmlAttribute]
        public string PostData
        {
            get { return fPostData; }
            set { if( fPostData == value ) return; fPostData = value; OnPropertyChanged( "PostData" ); }
        }

        private string fPostData;
        [Description("提交方式")]
        [FieldLayout( FieldLayout.RECT )]
        [FieldDisplay( Hint = "提交的方式" )]
        [WpfCtrl( WpfCtrlType.TEXT_BOX, 300 )]
        [XmlAttribute]
        public string Method
        {
            get { return fMethod; }
            set { if( fMethod == value ) return; fMethod = value; OnPropertyChanged( "Method" ); }
        }

        private string fMethod;
        /// <summary>
        /// Web返回的结果
        /// </summary>
        [Description( "结果" )]
        [FieldLayout( FieldLayout.RECT )]
        [FieldDisplay( Hint = "Web返回的结果", ReadOnly = true )]
        [WpfCtrl( WpfCtrlType.TEXT_BOX, 400 )]
        public string Result
        {
            get { return fResult; }
            set { if( fResult == value ) return; fResult = value; OnPropertyChanged( "Result" ); }
        }

        #endregion           

        /// <summary>
        /// 进行WebTest
        /// </summary>
        public void TestWebSite()
        {
            System.Net.WebRequest request = System.Net.WebRequest.Create( fUrl );
            request.Method = fMethod;
            // The comparison is exact and case-sensitive, so a method typed as "post" is sent
            // without a body or content type.
            if( fMethod == "POST" )
            {
                // A null PostData becomes an empty body with a content length of zero.
                byte[] bytePostData = Encoding.UTF8.GetBytes( fPostData ?? string.Empty );
                request.ContentType = "application/x-www-form-urlencoded";
                // The length is the UTF-8 byte count, not the character count; for example, a
                // single Chinese character counts as 3 bytes.
                request.ContentLength = bytePostData.Length;
                // Disposing the request stream completes the body before GetResponse is called.
                using( Stream postStream = request.GetRequestStream() )
                {
                    postStream.Write( bytePostData, 0, bytePostData.Length );
                }
            }
            
            // For HTTP requests, an error status code makes this call throw, so Result keeps its
            // previous value.
            System.Net.WebResponse response = request.GetResponse();
            
            using( Stream responseStream = response.GetResponseStream() )
            {
                using( var reader = new StreamReader( responseStream ) )
                {
                    // Setting the property rather than the field raises the change notification,
                    // so a bound result box shows the new text.
                    Result = reader.ReadToEnd();
                }
            }
        }

        #region 数据的保存和读取

        /// <summary>
        /// 保存数据到文件
        /// </summary>
        public void SaveToFile()
        {
            // The folder is created first because XmlWriter.Create fails when the target directory
            // does not exist.
            FileUtil.ConfirmPath( Path.GetDirectoryName( SAVE_PATH ) );
            using( XmlWriter writer = XmlWriter.Create( SAVE_PATH ) )
            {
                XmlUtil.WriteXml( writer, this );
            }
        }

        /// <summary>
        /// 从文件读取数据
        /// </summary>
        public void LoadFromFile()
        {
            // When no file exists, the object keeps its current values, such as the POST default.
            if( File.Exists( SAVE_PATH ) )
            {
                using( XmlReader reader = XmlUtil.GetXmlReader( SAVE_PATH ) )
                {
                    XmlUtil.ReadCompleteXml( reader, ToolkitConst.ROOT_NODE, this );
                }
            }
        }

        #endregion
    }
}
