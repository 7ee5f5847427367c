using System;
using System.Xml.Serialization;
namespace ResxReader40
{
	/// <summary>
	/// Represents an mapping of an keyword, entity and position
	/// </summary>
	public sealed class KeywordMappingData
	{		
		#region Private Fields

		private string destAssembly = string.Empty;
		private string destType = string.Empty;
		private string entity = string.Empty;
		private string keyword = string.Empty;
		private string position = string.Empty;

		#endregion
		
		#region Public Properties

		public string DestAssembly {
			get{ 				return destAssembly; }
			set{ destAssembly = value; }
		}

		public string DestType {
			get{ 				return destType; }
			set{ destType= value; }
		}

		public string Entity {
			get{ 				return entity; }
			// Stored lower-case so the ordinal checks against "any" and "control_name" match any
			// casing; a null value throws.
			set{ entity = value.ToLower(); }
		}

		public string Keyword {
			get{ 				return keyword; }
			// Lower-cased like Entity and Position; a null value throws.
			set{ keyword = value.ToLower(); }
		}
		
		public string Position {
			get{ 				return position; }
			// Lower-cased so "Prefix" and "ANY" compare equal to the lower-case literals below.
			set{ position = value.ToLower(); }
		}
		
		/// <summary>
		/// Gets a value indicating whether this mapping is empty.
		/// </summary>
		public bool Empty
		{
			// Empty only when all five fields are empty; any one value makes the mapping a keyword
			// mapping.
			get{ return DestAssembly.Length == 0 && DestType.Length == 0 && Entity.Length == 0 && Keyword.Length == 0 && Position.Length == 0; }
		}
		#endregion
		/// <summary>
		/// This keyword applies for any entity at any position.
		/// </summary>
		public bool ValidForAnyEntityAtAnyPosition() 
		{
			// Entity and Position are already lower-case, so an ordinal compare is enough.
			return (string.Compare(Entity, "any", StringComparison.Ordinal) == 0) && (string.Compare(Position, "any", StringComparison.Ordinal) == 0);
		}
		
		/// <summary>
		/// The keyword is valid for <control_name> at any position.
		/// </summary>
		public bool ValidForControlNameAtAnyPosition()
		{
			return (string.Compare(Entity, "control_name", StringComparison.Ordinal) == 0) && (string.Compare(Position, "any", StringComparison.Ordinal) == 0);
		}
		
        public bool ValidForControlNameAtPrefix()
        {
            return (string.Compare(Entity, "control_name", StringComparison.Ordinal) == 0) && (string.Compare(Position, "prefix", StringComparison.Ordinal) == 0);
        }		
	}
}
