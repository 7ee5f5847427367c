using System;

namespace ResxReader40
{
    /// <summary>
    /// One data entry of an entity. Metadata entries (">>X.Parent") keep the ">>" in their Name, so
    /// that they never match a control property of the same name.
    /// </summary>
    public sealed class ResxProperty
    {
        public const string MetadataPrefix = ">>";

        private readonly string name;
        private readonly string propertyType;
        private readonly string attributeType;
        private string propertyValue;

        public ResxProperty(string name, string propertyValue, string propertyType, string attributeType)
        {
            this.name = name;
            this.propertyValue = propertyValue;
            this.propertyType = propertyType;
            this.attributeType = attributeType;
        }

        public string Name
        {
            get { return name; }
        }

        public string PropertyValue
        {
            get { return propertyValue; }
            set { propertyValue = value; }
        }

        /// <summary>
        /// The value of the attribute named by AttributeType().
        /// </summary>
        public string PropertyType
        {
            get { return propertyType; }
        }

        /// <summary>
        /// The data entry's name for the entity key, ">>" first for metadata.
        /// </summary>
        public string FullPropertyName(string key)
        {
            return name.StartsWith(MetadataPrefix, StringComparison.Ordinal)
                       ? MetadataPrefix + key + "." + name.Substring(MetadataPrefix.Length)
                       : key + "." + name;
        }

        /// <summary>
        /// The attribute that carried the entry's type: "type", "mimetype" or "xml:space".
        /// </summary>
        public string AttributeType()
        {
            return attributeType;
        }
    }
}
