/*
 * Holds the module's one user option, a check box that chooses which error-file format to parse.
 * Setting it raises a change notification so that bound controls refresh.
 */
using YJC.Toolkit.Utility;
using System.ComponentModel;
using YJC.Toolkit.Sys;

namespace Toolkit.ErrorSuite
{
    public class ErrorSuiteData : NotifyPropertyObject
    {
        [Description("TK2错误分析")]
        [WpfCtrlAttribute(WpfCtrlType.CheckBox, 10)]
        [FieldDisplay(Hint = "选中分析TK2,不选分析TK4")]
        [FieldLayout()]
        public bool IsTk2Error
        {
            get
            {
                return fIsTk2Error;
            }
            set
            {
                fIsTk2Error = value;
                OnPropertyChanged("IsTk2Error");
            }
        }
        private bool fIsTk2Error = false;
    }
}
