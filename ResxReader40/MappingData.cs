/*
 * Groups one assembly, one exclusion and one keyword mapping, each created with the object and
 * never replaced.
 */
using System.Xml.Serialization;
namespace ResxReader40
{
	/// <summary>
	/// Represents an mapping of an Assembly from .NET 1.1 to .NET 2.0 Project.
	/// </summary>
	public sealed class MappingData
	{
		#region Private Fields

		private readonly AssemblyMappingData assemblyData = new AssemblyMappingData();
		
		private readonly ExclusionMappingData exclusionData = new ExclusionMappingData();		
	
		private readonly KeywordMappingData keywordData = new KeywordMappingData();
		
		#endregion

		#region Public Properties

		public ExclusionMappingData ExclusionData
		{
			get{ return exclusionData; }
		}
		public AssemblyMappingData AssemblyData
		{
			get{ return assemblyData; }
		}
		
		/// <summary>
		/// Each Is* flag looks only at its own part's emptiness, so one MappingData can report
		/// several kinds at once, or none.
		/// </summary>
		public bool IsAssembly
		{
			get{
                return !AssemblyData.Empty;
            }
		}		
		
		public bool IsExclusion
		{
			get{
                return !ExclusionData.Empty;
            }
		}

		public bool IsKeyword
		{
			get{
                return !KeywordData.Empty;
            }
		}

		public KeywordMappingData KeywordData
		{
			get{ return keywordData; }
		}

		#endregion
	}
}
