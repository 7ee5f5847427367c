/*
 * Records one changed property of a control, with its value before and after the change. The
 * parameterless constructor leaves all four values null; the other fills them from its arguments.
 */
using System.Xml.Serialization;
namespace ResxReader40
{
	/// <summary>
	/// Represents a TranslationLogData object.
	/// </summary>
	public sealed class TranslationLogData
	{
		#region Constructor
		
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public TranslationLogData()
		{
		}
		
		/// <summary>
		/// Creates a new instance.
		/// </summary>
		public TranslationLogData(string controlName, string propertyName, string previousValue, string newValue)
		{
			this.controlName = controlName;
			this.propertyName =propertyName;
			this.previousValue =previousValue;
			this.newValue = newValue;
		}
		#endregion

		#region Public Properties

		
		private string previousValue;
		public string PreviousValue {
			get{ 				return previousValue; }
			set{ previousValue = value; }
		}
		
		private string newValue;
		public string NewValue {
			get{ 				return newValue; }
			set{ newValue = value; }
		}
		
		
		private string propertyName;
		public string PropertyName {
			get{ 				return propertyName; }
			set{ propertyName = value; }
		}

		private string controlName;
		public string ControlName {
			get{ 				return controlName; }
			set{ controlName = value; }
		}
		#endregion
	}
}
