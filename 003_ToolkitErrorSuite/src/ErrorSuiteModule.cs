/*
 * Data module that lets the user pick a folder and lists the XML error files in it, parsed as TK2
 * or TK4 according to the check box in ErrorSuiteData. Load must run first: it creates the option
 * data, the backing collection and the view over it, and it attaches the double-click extension.
 * The DoCreate action clears the list, records the chosen folder and calls GetErrorMsg.
 * GetErrorMsg reads each path from Generate, parses it with the chosen class, and adds the result
 * to the collection, so new rows show through the ErrorList view.
 */
using System.Collections.Generic;
using YJC.Toolkit.Data;
using System.ComponentModel;
using System.Collections.ObjectModel;
using Toolkit.ErrorSuite.Tk2Error;
using YJC.Toolkit.Xml;
using System.IO;
using YJC.Toolkit.Controls;
using System.Windows;
using YJC.Toolkit.Sys;

namespace Toolkit.ErrorSuite
{
    [DataModuleCommand(CloseGesture = "Alt+X")]
    [DataModule(ErrorSuiteModule.REG_NAME, Author = "J. Doe", CreateDate = "2012-3-5", Description = "错误分析模块")]
    [ObjectContent("Error", typeof(ConfigXml))]
    [ObjectContent("ErrorSuite", typeof(ErrorSuiteData))]
    public class ErrorSuiteModule : BaseActionDataModule
    {
        internal const string REG_NAME = "ErrorSuite";
        private ErrorSuiteData fData;
        protected override void Load(Router router)
        {
            fData = new ErrorSuiteData();
            fErrorList = new ObservableCollection<ConfigXml>();
            Extension = new ErrorSuiteExtension();
            // The view wraps fErrorList, so rows added later in GetErrorMsg appear without
            // rebuilding the view. Its CurrentItem is what the extension reads on a double-click.
            ErrorList = new System.Windows.Data.ListCollectionView(fErrorList);
        }


        private string fErrorFolderPath;
        private ObservableCollection<ConfigXml> fErrorList;

        [DataModuleData]
        public System.Windows.Data.CollectionView ErrorList { get; private set; }

        public bool IsTk2Error
        {
            get
            {
                // Before Load has run there is no data object, so TK4 parsing is assumed.
                if (fData == null) return false;
                return fData.IsTk2Error;
            }
        }
        [DataModuleData]
        public ErrorSuiteData ErrorData
        {
            get
            {
                return fData;
            }
        }

        [ActionCommand("分析",  Message = "分析完毕", IconName = "Images/png/006保存.png")]
        private void DoCreate()
        {
            // The list is cleared before the dialog opens, so cancelling the dialog leaves it
            // empty.
            fErrorList.Clear();
            var dlg = new OpenFolderDialog();
            if (dlg.ShowDialog().Value)
            {
                fErrorFolderPath = dlg.FolderName;
                GetErrorMsg(IsTk2Error);
            }
        }

        public void GetErrorMsg(bool isTk2Error)
        {
            foreach (var file in Generate())
            {
                // A file that fails to load or parse is skipped without notice, so one bad file
                // does not stop the rest.
                try
                {
                    ConfigXml configXml;
                    if (isTk2Error)
                    {
                        configXml = new Tk2ErrorXml();
                    }
                    else
                    {
                        configXml = new Tk4Error.Tk4ErrorXml();
                    }
                    configXml.LoadFromFile(file);
                    fErrorList.Add(configXml);
                }
                catch
                {
 
                }
            }
        }

        public IEnumerable<string> Generate()
        {
            // Lists only the top level of the chosen folder. fErrorFolderPath must already be set,
            // which DoCreate does. Files are enumerated lazily as GetErrorMsg iterates.
            return Directory.EnumerateFiles(fErrorFolderPath,"*.xml");
        }
    }  
}
