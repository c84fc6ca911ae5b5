/*
 * Holds the bindable state for a screen about deploying templates into Visual Studio 2019: a label
 * text and a checkbox flag. The constructor presets the checkbox from whether that Visual Studio
 * folder exists, and each setter raises a change notification only when the value actually
 * differs.
 */
using System;
using System.ComponentModel;
using System.IO;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;

namespace Toolkit.Tk55Suite
{
    class VSTemplateSuiteData : NotifyPropertyObject
    {
        string fMessage = "将Toolkit5.5的ItemTemplate和ProjectTemplate部署到对应的Visual Studio中。这样在Visual Studio开发中，可以减少配置，提高效率";
        public VSTemplateSuiteData()
        {
            // Personal resolves to the user's documents folder, where a "Visual Studio 2019"
            // subfolder is looked for.
            String myDoc = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            String vs2019 = Path.Combine(myDoc,"Visual Studio 2019");
            // Only a starting value; the user can still toggle the checkbox afterwards.
            fVS2019 = Directory.Exists(vs2019);
        }
        [FieldLayout(FieldLayout.Vertical)]
        [Description("说明")]
        [WpfCtrl(WpfCtrlType.Label, 10)]
        public String Message
        {
            get { return fMessage; }
            set
            {
                // Equal values are skipped so bound controls get no redundant change
                // notifications.
                if (fMessage != value)
                {
                    fMessage = value;
                    this.OnPropertyChanged("Message");
                }
            }
        }

        bool fVS2019;

        [FieldLayout(FieldLayout.Vertical)]
        [Description("分发到VS2019")]
        [FieldDisplay]
        [WpfCtrl(WpfCtrlType.Check, 400)]
        public bool VS2019
        {
            get { return fVS2019; }
            set
            {
                if (fVS2019 != value)
                {
                    fVS2019 = value;
                    // The string passed must match the property name exactly, or bound controls
                    // won't refresh.
                    this.OnPropertyChanged("VS2019");
                }
            }
        }
    }
}
