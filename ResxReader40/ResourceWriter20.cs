/*
 * Writes a resx file for a ResourceReader20's entities by first letting ResXResourceWriter produce
 * the standard root and headers, then loading that file as XML, removing the placeholder entry and
 * appending data elements built from the reader. For each entity, one data element per property
 * comes first, followed by one element holding the entity's type and assembly text. The file at
 * fileName is written twice: once by the resx writer and once by the final Save.
 */
using System.Resources;
using System.Xml;

namespace ResxReader40
{
    public static class ResourceWriter20
    {
        private const string PlaceholderName = "ResourceWriter20.Placeholder";

        public static void SaveResource(string fileName, ResourceReader20 resourceReader)
        {
            // Writes a resx file with one placeholder entry first so its root and headers can be
            // loaded and then extended below (Mono writes the headers only with a first entry).
            using (ResXResourceWriter writer = new ResXResourceWriter(fileName))
            {
                writer.AddResource(PlaceholderName, string.Empty);
                writer.Generate();
            }

            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);

            XmlNode root = doc.GetElementsByTagName("root")[0];
            // The placeholder is the only data element at this point, so the first one found is
            // it; with a null resourceReader the saved file keeps only the headers.
            root.RemoveChild(doc.GetElementsByTagName("data")[0]);

            if (resourceReader != null)
            {
                foreach (ResxEntity entity in resourceReader.LstEntites)
                {
                    foreach (ResxProperty property in entity.LstProperties)
                    {
                        XmlNode dataNode = doc.CreateElement("data");
                        XmlHelper.CreateAttribute(dataNode, "name", property.FullPropertyName(entity.Key));
                        string typeAttrName = property.AttributeType();
                        XmlHelper.CreateAttribute(dataNode, typeAttrName, property.PropertyType);

                        XmlNode valueNode = doc.CreateElement("value");
                        valueNode.InnerText = property.PropertyValue;

                        dataNode.AppendChild(valueNode);
                        root.AppendChild(dataNode);
                    }

                    XmlNode typeNode = doc.CreateElement("data");
                    XmlHelper.CreateAttribute(typeNode, "name", entity.KeyTypeAttributeName());
                    XmlHelper.CreateAttribute(typeNode, "xml:space", "preserve");


                    XmlNode typeValueNode = doc.CreateElement("value");
                    typeValueNode.InnerText = entity.TypeAndAssembly();
                    typeNode.AppendChild(typeValueNode);
                    root.AppendChild(typeNode);
                }
            }
            doc.Save(fileName);
        }
    }
}
