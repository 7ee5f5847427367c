#region using directives

using System;
using System.Collections;
using System.Xml.Serialization;

#endregion

namespace ResxReader40
{
    /// <summary>
    /// Represents a MappingFileCollection
    /// </summary>
    [Serializable]
    public sealed class MappingFileCollection : IEnumerable
    {
        #region private instance fields

        /// <summary>
        /// Holds MappingFileData items, but Add accepts any object.
        /// </summary>
        private readonly ArrayList mappingFileList = new ArrayList();

        #endregion


        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public MappingFileCollection()
        {
        }

        #region public instance properties

        /// <summary>
        /// Mapping file list
        /// </summary>
        [XmlArrayItem(Type = typeof (ArrayList)), XmlArray]
        public ArrayList MappingFileList
        {
			// Callers get the live list, so changes through it affect this collection directly.
			get{ 				return mappingFileList; }
        }

        /// <summary>
        /// Count
        /// </summary>
        [XmlIgnore]
        public int Count
        {
            get { return MappingFileList.Count; }
        }

        #endregion

        #region Implementation of IEnumerable

        /// <summary>
        /// Enumeration order is insertion order.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return MappingFileList.GetEnumerator();
        }

        #endregion


        /// <summary>
        /// Returns a mapping file.
        /// </summary>
        /// <param name="position">Position</param>
        /// <returns>MappingFile</returns>
        public MappingFileData GetMappingFile(int position)
        {
            // Throws when the position is out of range or the item is not a MappingFileData.
            return (MappingFileData) MappingFileList[position];
        }
        
       /// <summary>
        /// Adds an object.
        /// </summary>
        /// <param name="p">Object</param>
        public void Add(Object p)
        {
            // No type check, so GetMappingFile may later fail on what is added here.
            MappingFileList.Add(p);
        }
 
        
        /// <summary>
        /// Adds an mapping file.
        /// </summary>
        /// <param name="fileName">FileName</param>
        /// <param name="enabled">if enabled = true</param>
        public void AddMappingFile(string fileName, bool enabled)
        {
            // Duplicate file names are not detected; each call appends a new entry.
            var mappingFileData = new MappingFileData();
            mappingFileData.Enabled = enabled;
            mappingFileData.FileName = fileName;
            
            MappingFileList.Add(mappingFileData);
        }
        
        /// <summary>
        /// Clears all mapping file
        /// </summary>
        public void ClearMappingFiles()
        {
            MappingFileList.Clear();
        }
    }
}
