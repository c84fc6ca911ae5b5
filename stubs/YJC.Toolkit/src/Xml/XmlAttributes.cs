// Stand-in for the framework's XML mapping attributes.
using System;

namespace YJC.Toolkit.Xml
{
    /// <summary>
    /// The property is kept as an attribute of its object's element.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class XmlAttributeAttribute : Attribute
    {
    }

    /// <summary>
    /// The property is kept as a child element holding its text.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class XmlElementAttribute : Attribute
    {
    }

    /// <summary>
    /// The property is an object, or with IsMultiple a collection of objects, each read from a
    /// child element named LocalName (the property's name when not given).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ObjectXmlElementAttribute : Attribute
    {
        public Type ObjectType { get; set; }

        public string LocalName { get; set; }

        public bool IsMultiple { get; set; }
    }

    /// <summary>
    /// Told when its object has been read from XML.
    /// </summary>
    public interface IReadXmlCallback
    {
        void OnReadXml();
    }
}
