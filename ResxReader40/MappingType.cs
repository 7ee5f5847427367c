namespace ResxReader40
{
	/// <summary>
	/// 
	/// Mapping type
	/// 
	/// </summary>
	public enum MappingType
	{
		/// <summary>
		/// Default: no mapping.
		/// </summary>
		mtNone = 0,
		
		/// <summary>
		/// We found an entry in the mapping.ini file, this type/assembly will be overitten if no control was found in the active assembly.
		/// </summary>
		mtMapping = 1,
		/// <summary>
		/// We found an entry in the defautli type configuration section.
		/// </summary>
		mtFallback = 2,
		
	}
}
