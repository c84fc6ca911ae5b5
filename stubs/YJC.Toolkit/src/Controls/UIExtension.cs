// Stand-in for the host's WPF-facing UI pieces. WPF does not exist under Mono, so these only
// compile; the real host gives them their behaviour.
using System.Windows;

namespace YJC.Toolkit.Controls
{
    public abstract class UIExtension
    {
        protected UIExtension()
        {
            Finder = new ElementFinder();
        }

        /// <summary>
        /// Finds the named controls of the module's form.
        /// </summary>
        public ElementFinder Finder { get; private set; }

        protected abstract void Initialize(FrameworkElement root);
    }

    /// <summary>
    /// No form is built here, so no control is found.
    /// </summary>
    public class ElementFinder
    {
        public object FindByName(string name)
        {
            return null;
        }
    }

    public interface IModuleInstance
    {
        object DataModule { get; }
    }

    public interface IModuleInfo
    {
        IModuleInstance ModuleInstance { get; }
    }

    public static class UIUtil
    {
        /// <summary>
        /// The module whose form holds the element; no form is shown here, so there is none.
        /// </summary>
        public static IModuleInfo GetModuleByLogical(object element)
        {
            return null;
        }
    }

    /// <summary>
    /// The folder picker; no dialog can be shown here, so it answers as if cancelled.
    /// </summary>
    public class OpenFolderDialog
    {
        public string FolderName { get; set; }

        public bool? ShowDialog()
        {
            return false;
        }
    }
}
