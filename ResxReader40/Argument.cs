using System;
namespace ResxReader40
{
	/// <summary>
	/// Represents argument verifications.
	/// </summary>
	public static class Argument
	{
		/// <summary>
		/// Verifies if the argument is valid throws it if its not.
		/// </summary>
		public static void NotNull(object argument, string name)
		{
		    // Throws with the given name when the argument is null, and does nothing otherwise.
		    if (argument == null)
		    {
		        throw new ArgumentNullException(name);
		    }
		}
	}
}
