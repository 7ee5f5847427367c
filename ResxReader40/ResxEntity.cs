using System;
using System.Collections.Generic;

namespace ResxReader40
{
    /// <summary>
    /// A form, control or component of a form's .resx file: its ">>X.Type" entry and its properties.
    /// </summary>
    public sealed class ResxEntity
    {
        public const string FormKey = "$this";

        private readonly string key;
        private readonly string typeAndAssembly;
        private readonly List<ResxProperty> lstProperties = new List<ResxProperty>();
        private int level;

        public ResxEntity(string key, string typeAndAssembly)
        {
            this.key = key;
            this.typeAndAssembly = typeAndAssembly;
        }

        public string Key
        {
            get { return key; }
        }

        /// <summary>
        /// The type's full name, the ">>X.Type" value up to the first comma.
        /// </summary>
        public string TypeName
        {
            get { return typeAndAssembly.Split(',')[0].Trim(); }
        }

        public string AssemblyFullPath
        {
            get { return typeAndAssembly; }
        }

        /// <summary>
        /// 0 for the form and for components without a parent, else the parent's level + 1.
        /// </summary>
        public int Level
        {
            get { return level; }
            set { level = value; }
        }

        public List<ResxProperty> LstProperties
        {
            get { return lstProperties; }
        }

        /// <summary>
        /// "name type", unique within a form.
        /// </summary>
        public string GetKey()
        {
            return Key + " " + TypeName;
        }

        public bool NotFormKey()
        {
            return string.Compare(Key, FormKey, StringComparison.Ordinal) != 0;
        }

        public string KeyTypeAttributeName()
        {
            return ResxProperty.MetadataPrefix + Key + ".Type";
        }

        public string TypeAndAssembly()
        {
            return typeAndAssembly;
        }
    }
}
