// Stand-in for the framework's data-module attributes: the host finds a screen by its registered
// name, its data by DataModuleData, and its commands by ActionCommand and Action.
using System;

namespace YJC.Toolkit.Data
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DataModuleAttribute : Attribute
    {
        public DataModuleAttribute(string regName)
        {
            RegName = regName;
        }

        public string RegName { get; private set; }

        public string Author { get; set; }

        public string CreateDate { get; set; }

        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class ObjectContentAttribute : Attribute
    {
        public ObjectContentAttribute(string regName, Type objectType)
        {
            RegName = regName;
            ObjectType = objectType;
        }

        public string RegName { get; private set; }

        public Type ObjectType { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DataModuleCommandAttribute : Attribute
    {
        public string CloseGesture { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DataModuleDataAttribute : Attribute
    {
        public string DataName { get; set; }
    }

    /// <summary>
    /// A command button; its Can… check, marked with Action, decides whether it is enabled.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ActionCommandAttribute : Attribute
    {
        public ActionCommandAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }

        public string Message { get; set; }

        public string IconName { get; set; }
    }

    /// <summary>
    /// A module method the host may call: an action or the check of a command.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ActionAttribute : Attribute
    {
    }
}
