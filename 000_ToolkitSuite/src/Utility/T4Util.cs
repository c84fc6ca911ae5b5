using System.Reflection;
using System.Text;
using YJC.Toolkit.Utility;

namespace Toolkit.Suite.Utility
{
    /// <summary>
    /// The value the running T4 template reads; set before each transformation.
    /// </summary>
    public static class T4Global
    {
        public static dynamic Parm { get; set; }
    }

    /// <summary>
    /// Runs the generated T4 template classes a suite holds.
    /// </summary>
    public static class T4Util
    {
        /// <summary>
        /// The output of the template class named name in namespace ns of the assembly.
        /// </summary>
        public static string T4(Assembly assembly, string name, string ns)
        {
            object template = assembly.CreateInstance(ns + "." + name, false);
            return (string)template.GetType().GetMethod("TransformText").Invoke(template, null);
        }

        /// <summary>
        /// Transforms the template with parm as T4Global.Parm and saves the output; a null
        /// encoding means the system's default.
        /// </summary>
        public static void T4VerifySaveFile(Assembly assembly, string name, object parm, string fileName,
            string ns, Encoding encoding)
        {
            T4Global.Parm = parm;
            string content = T4(assembly, name, ns);
            FileUtil.VerifySaveFile(fileName, content, encoding ?? Encoding.Default);
        }
    }
}
