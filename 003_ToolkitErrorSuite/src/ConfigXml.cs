/*
 * Base class for one parsed error file, shown as a row of read-only text boxes. The numbers 10 to
 * 60 in the control attributes set the order of the fields on screen. The setters are protected,
 * so only the Tk2 and Tk4 subclasses fill these values, in their OnReadXml callbacks, after the
 * file's XML has been read into their own element properties.
 */
using System;
using System.ComponentModel;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Xml;

namespace Toolkit.ErrorSuite
{
    public class ConfigXml : ToolkitConfigXml
    {
        [Description("错误信息")]
        [WpfCtrlAttribute(WpfCtrlType.TextBox, 10)]
        [FieldDisplay(ReadOnly = true)]
        [FieldLayout()]
        public string Message { get; protected set; }
        [WpfCtrlAttribute(WpfCtrlType.TextBox, 20)]
        [Description("错误源")]
        [FieldDisplay(ReadOnly = true)]
        [FieldLayout()]
        public string Source { get; protected set; }
        [WpfCtrlAttribute(WpfCtrlType.TextBox, 30)]
        [Description("错误Uri")]
        [FieldDisplay(ReadOnly = true)]
        [FieldLayout()]
        public Uri Uri { get; protected set; }
        [WpfCtrlAttribute(WpfCtrlType.TextBox, 40)]
        [Description("错误页面")]
        [FieldDisplay(ReadOnly = true)]
        [FieldLayout()]
        public string Page { get; protected set; }
        /// <summary>
        /// Holds a short date string rather than a DateTime, so the time of day is dropped and the
        /// format follows the current culture.
        /// </summary>
        [WpfCtrlAttribute(WpfCtrlType.TextBox, 50)]
        [Description("错误发生时间")]
        [FieldDisplay(ReadOnly = true)]
        [FieldLayout()]
        public string Time { get; protected set; }
        [WpfCtrlAttribute(WpfCtrlType.TextBox, 60)]
        [Description("错误文件")]
        [FieldDisplay(ReadOnly = true)]
        [FieldLayout()]
        public string NewFileName { get; protected set; }
    }
}
