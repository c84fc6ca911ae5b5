// Stand-in for the desktop host. The real host shows a screen as a WPF form built from its data
// object's attributes, with the module's commands as buttons; this one does the same work from
// the command line:
//   ToolkitHost <RegisteredName> [Name=Value | Name+=Item | Name-=Item | Method]...
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using YJC.Toolkit.Data;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;

namespace ToolkitHost
{
    public static class Program
    {
        private const BindingFlags MEMBER_FLAGS = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static int Main(string[] args)
        {
            return Run(args, Console.Out);
        }

        /// <summary>
        /// Opens the screen, applies the arguments in order and prints the form; 0 when all went
        /// well, 2 when a command was disabled, 1 on an error.
        /// </summary>
        public static int Run(string[] args, TextWriter output)
        {
            if (args.Length == 0)
            {
                output.WriteLine("usage: ToolkitHost <RegisteredName> [Name=Value | Name+=Item | Name-=Item | Method]...");
                return 1;
            }
            object module = null;
            try
            {
                module = CreateModule(args[0]);
                object data = module.GetType().GetProperties(MEMBER_FLAGS)
                    .First(property => property.IsDefined(typeof(DataModuleDataAttribute), true))
                    .GetValue(module, null);
                foreach (string arg in args.Skip(1))
                {
                    if (!Apply(module, data, arg, output))
                    {
                        return 2;
                    }
                }
                PrintForm(data, output);
                return 0;
            }
            catch (Exception ex)
            {
                while (ex is TargetInvocationException && ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                output.WriteLine("error: " + ex.Message);
                return 1;
            }
            finally
            {
                IDisposable disposable = module as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        private static object CreateModule(string regName)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string file in Directory.GetFiles(folder, "*.dll").Concat(Directory.GetFiles(folder, "*.exe")))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(type => type != null).ToArray();
                }
                catch (BadImageFormatException)
                {
                    continue;
                }
                foreach (Type type in types)
                {
                    DataModuleAttribute attribute = (DataModuleAttribute)Attribute.GetCustomAttribute(type, typeof(DataModuleAttribute));
                    if (attribute != null && attribute.RegName == regName)
                    {
                        object module = Activator.CreateInstance(type, true);
                        typeof(BaseActionDataModule).GetMethod("Load", MEMBER_FLAGS).Invoke(module, new object[] { new Router() });
                        return module;
                    }
                }
            }
            throw new ArgumentException("No module is registered as " + regName);
        }

        private static bool Apply(object module, object data, string arg, TextWriter output)
        {
            int pos = arg.IndexOf('=');
            if (pos < 0)
            {
                return RunMethod(module, arg, output);
            }
            string name = arg.Substring(0, pos);
            string value = arg.Substring(pos + 1);
            if (name.EndsWith("+") || name.EndsWith("-"))
            {
                bool isChecked = name.EndsWith("+");
                name = name.Substring(0, name.Length - 1);
                IEnumerable list = (IEnumerable)GetProperty(data, name).GetValue(data, null);
                ISupportSwitcherCommand item = list.OfType<ISupportSwitcherCommand>().FirstOrDefault(i => i.DisplayName == value);
                if (item == null)
                {
                    throw new ArgumentException(string.Format("{0} has no item {1}", name, value));
                }
                item.IsChecked = isChecked;
            }
            else
            {
                PropertyInfo property = GetProperty(data, name);
                property.SetValue(data, ObjectUtil.ConvertTo(value, property.PropertyType), null);
            }
            return true;
        }

        /// <summary>
        /// Runs a module method; a command runs only when its Can… check allows it.
        /// </summary>
        private static bool RunMethod(object module, string name, TextWriter output)
        {
            MethodInfo method = module.GetType().GetMethod(name, MEMBER_FLAGS, null, Type.EmptyTypes, null);
            if (method == null)
            {
                throw new ArgumentException("The module has no method " + name);
            }
            ActionCommandAttribute command = (ActionCommandAttribute)Attribute.GetCustomAttribute(method, typeof(ActionCommandAttribute));
            if (command != null)
            {
                MethodInfo check = module.GetType().GetMethod("Can" + name, MEMBER_FLAGS, null, Type.EmptyTypes, null);
                if (check != null && check.IsDefined(typeof(ActionAttribute), true) && !(bool)check.Invoke(module, null))
                {
                    output.WriteLine("The command {0} ({1}) is disabled.", name, command.Text);
                    return false;
                }
            }
            method.Invoke(module, null);
            if (command != null)
            {
                output.WriteLine(command.Message ?? command.Text);
            }
            return true;
        }

        private static PropertyInfo GetProperty(object data, string name)
        {
            PropertyInfo property = data.GetType().GetProperty(name, MEMBER_FLAGS);
            if (property == null)
            {
                throw new ArgumentException("The form has no field " + name);
            }
            return property;
        }

        /// <summary>
        /// Prints the fields with a Description in their WpfCtrl order, lists with their items.
        /// </summary>
        private static void PrintForm(object data, TextWriter output)
        {
            var fields = from property in data.GetType().GetProperties(MEMBER_FLAGS)
                         let description = (DescriptionAttribute)Attribute.GetCustomAttribute(property, typeof(DescriptionAttribute))
                         where description != null
                         let ctrl = (WpfCtrlAttribute)Attribute.GetCustomAttribute(property, typeof(WpfCtrlAttribute))
                         orderby ctrl == null ? int.MaxValue : ctrl.Order
                         select new { property, description.Description };
            foreach (var field in fields)
            {
                object value = field.property.GetValue(data, null);
                IEnumerable list = value as IEnumerable;
                if (list == null || value is string)
                {
                    output.WriteLine("{0} ({1}): {2}", field.property.Name, field.Description, value);
                    continue;
                }
                output.WriteLine("{0} ({1}):", field.property.Name, field.Description);
                foreach (object item in list)
                {
                    ISupportSwitcherCommand switcher = item as ISupportSwitcherCommand;
                    output.WriteLine(switcher == null ? "  " + item : string.Format("  [{0}] {1}", switcher.IsChecked ? "x" : " ", switcher.DisplayName));
                }
            }
        }
    }
}
