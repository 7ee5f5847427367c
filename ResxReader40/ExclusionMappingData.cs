using System;
using System.Xml.Serialization;
namespace ResxReader40
{
	/// <summary>
	/// Represents an mapping of an exclusion from .NET 1.1 to .NET 2.0 Project.
	/// </summary>
	public sealed class ExclusionMappingData
	{
		#region Constants
		/// <summary>
		/// A source type of "*" applies to any type.
		/// </summary>
		private const string STR_AnyType = "*";
		#endregion
		
		#region Private Fields

		private string destPath = string.Empty;
		private string destType = string.Empty;
		private string sourceType = string.Empty;

		#endregion
		
		#region Public Properties
		
		/// <summary>
		/// Gets a value indicating whether this mapping takes into account any assembly.
		/// </summary>
		public bool ForAnyAbsentType
		{
			// Surrounding spaces are ignored, so " * " also counts.
			get{ return string.Compare(SourceType.Trim(), STR_AnyType, StringComparison.Ordinal) == 0; }
		}
		
		/// <summary>
		/// Gets a value indicating whether this mapping is empty.
		/// </summary>
		public bool Empty
		{
			// Empty only when all three fields are empty.
			get{ return SourceType.Length == 0 && DestType.Length == 0 && DestPath.Length == 0; }
		}

		public string DestPath {
			get{ 				return destPath; }
			set{ destPath = value; }
		}

		public string DestType {
			get{ 				return destType; }
			set{ destType = value; }
		}
		
		public string SourceType {
			get{ 				return sourceType; }
			set{ sourceType = value; }
		}

		#endregion
	}
}
