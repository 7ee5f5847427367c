/*
 * Holds the editor's settings: a list of mapping files and switches for mapping, the mapping log,
 * the fallback class, smart keywords and components that are not visualized. The mapping file
 * collection is created once in the constructor and never replaced, and AddMappingFile only
 * forwards to it.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
namespace ResxReader40
{
	/// <summary>
	/// Description of Configuration.
	/// </summary>
	[Serializable]
	public sealed class EditorSettings
	{	
		#region Private Fields
		
		private readonly MappingFileCollection mappingFiles;
		private bool enableMapping;		
		private bool showMappingLog;
		

		private bool useFallbackClass;

		/// <summary>
		/// OptionalField lets binary-serialized settings that lack this field and the next one
		/// still load; the missing switches then stay false.
		/// </summary>
		[OptionalField]
		private bool useSmartKeyWords;

		[OptionalField]
		private bool includeNotVisualizedComponents;
		#endregion
		
        #region Constructor

        public EditorSettings()
        {
            mappingFiles = new MappingFileCollection();
        }

        #endregion
      
		#region Public Properties
		
		[XmlElement("MappingFileCollection", typeof(MappingFileCollection))]
		public MappingFileCollection MappingFiles {
			get{ 				return mappingFiles; }
		}
		
		public bool ShowMappingLog {
			get{ 				return showMappingLog; }
			set{ showMappingLog = value; }
		}
		
		public bool EnableMapping {
			get{ return enableMapping; }
			set{ enableMapping = value; }
		}

        public bool UseFallbackClass {
			get{ 				return useFallbackClass; }
			set{ useFallbackClass = value; }
		}
		
		
		public bool UseSmartKeyWords {
			get{ 				return useSmartKeyWords; }
			set{ useSmartKeyWords = value; }
		}
		
		public bool IncludeNotVisualizedComponents {
			get{ 				return includeNotVisualizedComponents; }
			set{ includeNotVisualizedComponents = value; }
		}

        public void AddMappingFile(string fileName, bool enabled)
        {
            MappingFiles.AddMappingFile(fileName, enabled);
        }
		#endregion
	}
}
