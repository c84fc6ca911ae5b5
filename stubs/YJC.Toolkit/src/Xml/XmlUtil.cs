// Stand-in for the framework's XML engine: objects are saved and restored by their
// XmlAttribute, XmlElement and ObjectXmlElement properties.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml;
using YJC.Toolkit.Sys;
using YJC.Toolkit.Utility;

namespace YJC.Toolkit.Xml
{
    public static class XmlUtil
    {
        private const BindingFlags PROPERTY_FLAGS = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static XmlReader GetXmlReader(string fileName)
        {
            return XmlReader.Create(fileName);
        }

        /// <summary>
        /// Writes the object under a ToolkitConst.ROOT_NODE element.
        /// </summary>
        public static void WriteXml(this XmlWriter writer, object obj)
        {
            writer.WriteStartElement(ToolkitConst.ROOT_NODE);
            foreach (PropertyInfo property in obj.GetType().GetProperties(PROPERTY_FLAGS))
            {
                object value = property.GetValue(obj, null);
                if (value != null && property.IsDefined(typeof(XmlAttributeAttribute), true))
                {
                    writer.WriteAttributeString(property.Name, ToText(value));
                }
            }
            foreach (PropertyInfo property in obj.GetType().GetProperties(PROPERTY_FLAGS))
            {
                object value = property.GetValue(obj, null);
                if (value != null && property.IsDefined(typeof(XmlElementAttribute), true))
                {
                    writer.WriteElementString(property.Name, ToText(value));
                }
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads the element named rootName into the object.
        /// </summary>
        public static void ReadCompleteXml(this XmlReader reader, string rootName, object obj)
        {
            XmlDocument document = new XmlDocument();
            document.Load(reader);
            XmlElement root = document.DocumentElement;
            if (root.LocalName != rootName)
            {
                throw new XmlException(string.Format("The root element is {0}, not {1}", root.LocalName, rootName));
            }
            ReadObject(root, obj);
        }

        /// <summary>
        /// Fills the object from the element's attributes and child elements; setters need not be
        /// public.
        /// </summary>
        internal static void ReadObject(XmlElement element, object obj)
        {
            foreach (PropertyInfo property in obj.GetType().GetProperties(PROPERTY_FLAGS))
            {
                if (property.IsDefined(typeof(XmlAttributeAttribute), true))
                {
                    XmlAttribute attribute = element.GetAttributeNode(property.Name);
                    if (attribute != null)
                    {
                        SetText(property, obj, attribute.Value);
                    }
                }
                else if (property.IsDefined(typeof(XmlElementAttribute), true))
                {
                    XmlElement child = element[property.Name];
                    if (child != null)
                    {
                        SetText(property, obj, child.InnerText);
                    }
                }
                else
                {
                    ObjectXmlElementAttribute objectAttr = (ObjectXmlElementAttribute)Attribute.GetCustomAttribute(
                        property, typeof(ObjectXmlElementAttribute), true);
                    if (objectAttr != null)
                    {
                        ReadObjectProperty(element, obj, property, objectAttr);
                    }
                }
            }
        }

        private static void ReadObjectProperty(XmlElement element, object obj, PropertyInfo property,
            ObjectXmlElementAttribute objectAttr)
        {
            string localName = objectAttr.LocalName ?? property.Name;
            Type objectType = objectAttr.ObjectType ?? property.PropertyType;
            IList list = objectAttr.IsMultiple ? (IList)property.GetValue(obj, null) : null;
            foreach (XmlNode node in element.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element || node.LocalName != localName)
                {
                    continue;
                }
                object item = Activator.CreateInstance(objectType, true);
                ReadObject((XmlElement)node, item);
                if (list == null)
                {
                    property.SetValue(obj, item, null);
                    return;
                }
                list.Add(item);
            }
        }

        private static void SetText(PropertyInfo property, object obj, string text)
        {
            property.SetValue(obj, ObjectUtil.ConvertTo(text, property.PropertyType), null);
        }

        private static string ToText(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
