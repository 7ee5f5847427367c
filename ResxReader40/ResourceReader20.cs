/*
 * Reads a form's .resx XML in two passes over its data elements: the first makes one entity per
 * metadata type entry, and the second adds each other entry to the entity whose key is the entry
 * name up to its last dot. Parent entries are collected along the way, and after both passes they
 * give each entity its nesting level. The entity list is the reader's only state, so
 * HandleResxEntities must run before LstEntites or GetMaxLevel give anything. Each call clears the
 * list first, so a file that fails to load leaves it empty.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace ResxReader40
{
    /// <summary>
    /// Reads a form's .resx file into entities (one for each ">>X.Type" entry) and their properties.
    /// </summary>
    public sealed class ResourceReader20
    {
        private const string TypeSuffix = ".Type";
        private const string ParentSuffix = ".Parent";

        private readonly List<ResxEntity> lstEntites = new List<ResxEntity>();

        /// <summary>
        /// The entities in the order of their ">>X.Type" entries in the file.
        /// </summary>
        public List<ResxEntity> LstEntites
        {
            get { return lstEntites; }
        }

        /// <summary>
        /// Reads the file; the entities of an earlier call are replaced.
        /// </summary>
        public void HandleResxEntities(string fileName)
        {
            lstEntites.Clear();

            XmlDocument document = new XmlDocument();
            // Without a resolver, external DTDs and entities named in the file are not fetched.
            document.XmlResolver = null;
            document.Load(fileName);

            XmlNodeList dataNodes = document.GetElementsByTagName("data");
            var entities = new Dictionary<string, ResxEntity>(StringComparer.Ordinal);
            var parents = new Dictionary<string, string>(StringComparer.Ordinal);

            // First pass: an entity for every ">>X.Type" entry, so that properties written before
            // it still find their entity.
            foreach (XmlNode node in dataNodes)
            {
                string name = GetAttribute(node, "name");
                if (name == null || !name.StartsWith(ResxProperty.MetadataPrefix, StringComparison.Ordinal) || !name.EndsWith(TypeSuffix, StringComparison.Ordinal))
                {
                    continue;
                }

                // The key is what lies between the prefix and ".Type": prefix + "button1.Type"
                // gives "button1".
                string key = name.Substring(ResxProperty.MetadataPrefix.Length, name.Length - ResxProperty.MetadataPrefix.Length - TypeSuffix.Length);
                // For a duplicate type entry the first one wins; the later one is ignored.
                if (entities.ContainsKey(key))
                {
                    continue;
                }

                var entity = new ResxEntity(key, GetValue(node));
                entities.Add(key, entity);
                lstEntites.Add(entity);
            }

            // Second pass: every other entry "X.Prop" or ">>X.Prop" belongs to entity X.
            foreach (XmlNode node in dataNodes)
            {
                string name = GetAttribute(node, "name");
                if (name == null)
                {
                    continue;
                }

                bool metadata = name.StartsWith(ResxProperty.MetadataPrefix, StringComparison.Ordinal);
                string fullName = metadata ? name.Substring(ResxProperty.MetadataPrefix.Length) : name;
                // LastIndexOf splits at the final dot, so "a.b.Text" gives key "a.b" and property
                // "Text". A name with no dot, or one starting with a dot, is skipped.
                int dot = fullName.LastIndexOf('.');
                if (dot <= 0)
                {
                    continue;
                }

                string key = fullName.Substring(0, dot);
                string propertyName = fullName.Substring(dot + 1);
                ResxEntity entity;
                // Type entries already made their entity. An entry whose key has no type entry is
                // dropped.
                if ((metadata && string.Compare(propertyName, "Type", StringComparison.Ordinal) == 0) || !entities.TryGetValue(key, out entity))
                {
                    continue;
                }

                // There is no continue here: the parent entry is also kept as a prefixed property,
                // which is how CreateControl finds the parent.
                if (metadata && string.Compare(propertyName, "Parent", StringComparison.Ordinal) == 0)
                {
                    parents[key] = GetValue(node);
                }

                // "type" is preferred, then "mimetype". With neither, the xml:space attribute is
                // used, and its value defaults to "preserve"; PropertyWindow lists only these
                // plain entries when no translation data exists.
                string attributeType = "xml:space";
                foreach (string candidate in new[] { "type", "mimetype" })
                {
                    if (GetAttribute(node, candidate) != null)
                    {
                        attributeType = candidate;
                        break;
                    }
                }
                string propertyType = GetAttribute(node, attributeType) ?? "preserve";

                entity.LstProperties.Add(new ResxProperty(metadata ? ResxProperty.MetadataPrefix + propertyName : propertyName, GetValue(node), propertyType, attributeType));
            }

            // Levels are worked out only now, because a child's Parent entry may come before its
            // parent's own entries.
            foreach (ResxEntity entity in lstEntites)
            {
                entity.Level = GetLevel(entity.Key, entities, parents, 0);
            }
        }

        /// <summary>
        /// The deepest level of all entities; 0 for an empty reader.
        /// </summary>
        public int GetMaxLevel()
        {
            int maxLevel = 0;
            foreach (ResxEntity entity in lstEntites)
            {
                maxLevel = Math.Max(maxLevel, entity.Level);
            }
            return maxLevel;
        }

        private static int GetLevel(string key, Dictionary<string, ResxEntity> entities, Dictionary<string, string> parents, int depth)
        {
            // "$this" and entries with no parent are on level 0; depth stops a parent loop.
            string parent;
            // For example, "$this" gives 0, panel1 with parent "$this" gives 1, and button1 with
            // parent panel1 gives 2. A parent that has no Parent entry ends the chain at 0. In a
            // cycle, depth stops the recursion after Count + 1 steps.
            if (string.Compare(key, ResxEntity.FormKey, StringComparison.Ordinal) == 0 || !parents.TryGetValue(key, out parent) || depth > entities.Count)
            {
                return 0;
            }
            return GetLevel(parent, entities, parents, depth + 1) + 1;
        }

        private static string GetAttribute(XmlNode node, string name)
        {
            XmlAttribute attribute = node.Attributes == null ? null : node.Attributes[name];
            // A missing attribute gives null, which callers treat as absent.
            return attribute == null ? null : attribute.Value;
        }

        private static string GetValue(XmlNode node)
        {
            XmlNode valueNode = node.SelectSingleNode("value");
            // A data element without a value child gives the empty string.
            return valueNode == null ? string.Empty : valueNode.InnerText;
        }
    }
}
