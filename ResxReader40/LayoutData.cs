/*
 * Records where a named control sits in a grid: its row and column and how many rows and columns
 * it spans. All values are plain settable fields with no checks.
 */
namespace ResxReader40
{
	/// <summary>
	/// Description of LayoutData.
	/// </summary>
	internal sealed class LayoutData
	{
		#region Private Fields

		private int row;
		private int column;
		private string controlName;
		private int rowSpan;
		private int columnSpan;
		
		#endregion
		
		#region Public Properties

		public int Row {
			get{ return row; }
			set{ row = value; }
		}
		
		public int Column {
			get{ return column; }
			set{ column = value; }
		}
		
		public string ControlName {
			get{ return controlName; }
			set{ controlName = value; }
		}

		public int RowSpan {
			get{ return rowSpan; }
			set{ rowSpan = value; }
		}

		public int ColumnSpan {
			get{ return columnSpan; }
			set{ columnSpan = value; }
		}
		#endregion
	}
}
