// Stand-in for the framework's data-module base and its router.
using YJC.Toolkit.Controls;

namespace YJC.Toolkit.Data
{
    /// <summary>
    /// What the host hands a module when it opens it.
    /// </summary>
    public class Router
    {
    }

    public abstract class BaseActionDataModule
    {
        /// <summary>
        /// The UI extension the host hooks into the module's form.
        /// </summary>
        public UIExtension Extension { get; protected set; }

        /// <summary>
        /// Called by the host once the module is created.
        /// </summary>
        protected virtual void Load(Router router)
        {
        }
    }
}
