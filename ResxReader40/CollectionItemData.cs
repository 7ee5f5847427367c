/*
 * Holds a ToolStripItem together with the name of the class that owns the collection it belongs
 * to, both freely settable.
 */
using System.Windows.Forms;

namespace ResxReader40
{
	/// <summary>
	/// Collection item data.
	/// </summary>
	public sealed class CollectionItemData
	{
		
		private string collectionOwnerClassName;

		public string CollectionOwnerClassName {
			get{ 				return collectionOwnerClassName; }
			set{ collectionOwnerClassName = value; }
		}
		
		private ToolStripItem item;
		public ToolStripItem Item {
			get{ 				return item; }
			set{ item = value; }
		}
	}
}
