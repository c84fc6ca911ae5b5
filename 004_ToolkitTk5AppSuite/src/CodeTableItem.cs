/*
 * One listed table name with a checked state that raises a change notice when it flips.
 */
using YJC.Toolkit.Data;
using YJC.Toolkit.Utility;

namespace Toolkit.Tk5AppSuite
{
	class CodeTableItem : NotifyPropertyObject,ISupportSwitcherCommand
	{
		public string  DisplayName { get; set; }

		public bool IsChecked
		{
			get { return fIsChecked; }
			set
			{
				if (fIsChecked != value)
				{
					fIsChecked = value;
					OnPropertyChanged("IsChecked");
				}
			}
		}

		#region fields
		private bool fIsChecked;
		#endregion
	}
}
