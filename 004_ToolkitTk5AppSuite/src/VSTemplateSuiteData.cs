/*
 * Bindable settings for the template deployment form: a description label and one check box per
 * Visual Studio version. Each setter raises a change notification only when the value differs, so
 * assigning the same value leaves bound controls undisturbed. The module reads the flags when the
 * deploy action runs.
 */
using System;
using System.ComponentModel;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;

namespace Toolkit.Tk5AppSuite
{
    class VSTemplateSuiteData : NotifyPropertyObject
    {

        /// <summary>
        /// VS2012 and VS2013 start checked only when their common tools environment variable is
        /// defined on this machine; VS2017 always starts checked, and VS2019 starts unchecked
        /// because its field keeps the default false.
        /// </summary>
        public VSTemplateSuiteData()
        {
            fVS2012 = Environment.GetEnvironmentVariable("VS110COMNTOOLS") != null;
            fVS2013 = Environment.GetEnvironmentVariable("VS120COMNTOOLS") != null;
            fVS2017 = true;
        }

        private bool fVS2013;
        private bool fVS2012;
        private bool fVS2017;
        private bool fVS2019;
        /// <summary>
        /// Text shown in the label at the top of the form, telling the user that both template
        /// kinds will be deployed into the chosen Visual Studio versions.
        /// </summary>
        private string fMessage = "将Toolkit5的ItemTemplate和ProjectTemplate部署到对应的Visual Studio中。这样在Visual Studio开发中，可以减少配置，提高效率";

        [WpfCtrl(WpfCtrlType.TextLabel, 10)]
        [FieldLayout(FieldLayout.Zero)]
        [Description("说明")]
        public string Message
        {
            get { return fMessage; }
            set { if (fMessage != value) { fMessage = value; OnPropertyChanged("Message"); } }
        }

        [FieldDisplay]
        [FieldLayout(FieldLayout.Zero)]
        [WpfCtrl(WpfCtrlType.CheckBox, 100)]
        [Description("分发到VS2012")]
        public bool VS2012
        {
            get { return fVS2012; }
            set { if (fVS2012 != value) { fVS2012 = value; OnPropertyChanged("VS2012"); } }
        }


        [FieldDisplay]
        [FieldLayout(FieldLayout.Zero)]
        [WpfCtrl(WpfCtrlType.CheckBox, 200)]
        [Description("分发到VS2013")]
        public bool VS2013
        {
            get { return fVS2013; }
            set { if (fVS2013 != value) { fVS2013 = value; OnPropertyChanged("VS2013"); } }
        }

        [FieldDisplay]
        [FieldLayout(FieldLayout.Zero)]
        [WpfCtrl(WpfCtrlType.CheckBox, 300)]
        [Description("分发到VS2017")]
        public bool VS2017
        {
            get { return fVS2017; }
            set { if (fVS2017 != value) { fVS2017 = value; OnPropertyChanged("VS2017"); } }
        }

        [FieldDisplay]
        [FieldLayout(FieldLayout.Zero)]
        [WpfCtrl(WpfCtrlType.CheckBox, 400)]
        [Description("分发到VS2019")]
        public bool VS2019
        {
            get { return fVS2019; }
            set { if (fVS2019 != value) { fVS2019 = value; OnPropertyChanged("VS2019"); } }
        }
    }
}
