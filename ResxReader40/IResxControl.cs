namespace ResxReader40
{
	/// <summary>
	/// Represents an control with resource values.
	/// </summary>
	public interface IResxControl
	{
		/// <summary>
		/// Implementers keep this in step with BaseControl, which paints based on its own flag.
		/// </summary>
		bool IsSelected {
			get;
			set;
		}
		
		/// <summary>
		/// The shared selection and paint logic for this control.
		/// </summary>
		ResxControl BaseControl {
			get;
		}
	}
}
