using System;
using System.Xml.Serialization;
namespace ResxReader40
{
	/// <summary>
	/// Description of MappingFileData.
	/// </summary>
	[Serializable]
	public sealed class MappingFileData
	{
		/// <summary>
		/// a value indicating if the mapping file is enabled or not.
		/// </summary>
		private bool enabled;
		/// <summary>
		/// Mapping files whose flag is false stay in the collection.
		/// </summary>
		public bool Enabled {
			get{ 				return enabled; }
			set{ enabled = value; }
		}
		
		/// <summary>
		/// the path to the mapping file (relative to the setup ini file)
		/// if absolute (c:\folder\mapping.ini)
		/// if relative (..\..\mapping.ini)
		/// </summary>
		private string fileName;
		/// <summary>
		/// Kept as entered, absolute or relative to the setup ini file; the path is not resolved
		/// here.
		/// </summary>
		public string FileName {
			get{ 				return fileName; }
			set{ fileName = value; }
		}

		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public MappingFileData()
		{

		}
	}
}
