// Stand-in for the framework's form attributes: they describe how the host lays out a data
// object's properties.
using System;

namespace YJC.Toolkit.Sys
{
    public enum WpfCtrlType
    {
        TextBox,
        TEXT_BOX,
        TextEdit,
        TextLabel,
        TextFilePath,
        Label,
        CheckBox,
        Check,
        Checks,
        Radios,
        ListView,
        MultiSelectTreeView,
        InputByDir,
        FolderEdit,
        FolderSelect
    }

    public enum FieldLayout
    {
        Default,
        RECT,
        StackPanel,
        FullColumn,
        FullWidth,
        LeftField,
        New,
        ParagraphTop,
        Vertical,
        Zero
    }

    /// <summary>
    /// The control a property is shown in, and its place in the form.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class WpfCtrlAttribute : Attribute
    {
        public WpfCtrlAttribute(WpfCtrlType ctrlType, int order)
        {
            CtrlType = ctrlType;
            Order = order;
        }

        public WpfCtrlType CtrlType { get; private set; }

        public int Order { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class FieldLayoutAttribute : Attribute
    {
        public FieldLayoutAttribute()
        {
        }

        public FieldLayoutAttribute(FieldLayout layout)
        {
            Layout = layout;
        }

        public FieldLayout Layout { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class FieldDisplayAttribute : Attribute
    {
        public string Hint { get; set; }

        public string Format { get; set; }

        public bool ReadOnly { get; set; }
    }

    /// <summary>
    /// Names the code table whose items a choice field offers.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class FieldDecoderAttribute : Attribute
    {
        public FieldDecoderAttribute(string regName)
        {
            RegName = regName;
        }

        public string RegName { get; private set; }
    }
}
