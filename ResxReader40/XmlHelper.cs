/*
 * Adds attributes to XML nodes, putting names with the xml: prefix into the reserved XML namespace
 * so they are written as xml:space.
 */
using System;
using System.Xml;

namespace ResxReader40
{
    public static class XmlHelper
    {
        private const string XmlNamespace = "http://www.w3.org/XML/1998/namespace";

        /// <summary>
        /// Adds an attribute to the node; "xml:space" goes into the xml namespace.
        /// </summary>
        public static void CreateAttribute(XmlNode node, string name, string value)
        {
            // Substring(4) drops "xml:", so "xml:space" becomes local name "space" under prefix
            // "xml"; the node must have an OwnerDocument to create the attribute.
            XmlAttribute attribute = name.StartsWith("xml:", StringComparison.Ordinal)
                                         ? node.OwnerDocument.CreateAttribute("xml", name.Substring(4), XmlNamespace)
                                         : node.OwnerDocument.CreateAttribute(name);
            attribute.Value = value;
            node.Attributes.Append(attribute);
        }
    }
}
