using System.Xml.Serialization;

namespace ResxReader40
{
	/// <summary>
	/// Represents an mapping of an Assembly from .NET 1.1 to .NET 2.0 Project.
	/// </summary>
	public sealed class AssemblyMappingData
	{
		#region Private Fields

		private string assemblyName = string.Empty;

		#endregion

		#region Public Properties

		
		/// <summary>
		/// Gets a value indicating whether this mapping is empty.
		/// </summary>
		public bool Empty
		{
			// Only the assembly name decides emptiness; a null name would throw here.
			get{ return AssemblyName.Length == 0; }
		}

		public string AssemblyName {
			// Starts as the empty string, so a new mapping counts as empty.
			get{ 				return assemblyName; }
			set{ assemblyName = value; }
		}
		#endregion
	}
}
