using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;

namespace ResxReader40
{
	/// <summary>
	/// Represents a coord log file entry.
	/// </summary>
	public sealed class CoordLog
	{
		#region Private Fields

		private string fileName;
		public readonly TranslationLogList Log = new TranslationLogList();
		
		#endregion
		
		/// <summary>
		/// Loads a new editor log from file.
		/// </summary>
		public void Load(string fileName)
		{
			// A null name passes the compare and is caught by the null check.
			if ( string.Compare(fileName, string.Empty, StringComparison.Ordinal) == 0 || fileName == null){
				return;
			}
			
			// Saved before the file is checked, so Save writes here even for an empty or missing file.
			this.fileName = fileName;
			
			FileInfo info = new FileInfo(fileName);
			// An empty or missing file is skipped; Save then writes it.
			if(!info.Exists || info.Length <= 0){
				return;
			}
			try
			{
				// load xml configuration file.
				XmlDocument document = new XmlDocument();
				// No resolver, so external entities and DTDs are not fetched.
				document.XmlResolver = null;
				document.Load(fileName);
				
				// Entries are the children of the root element.
				XmlNodeList nodes = document.DocumentElement.ChildNodes;
				
				// retrieve mapping
				foreach (XmlNode node in nodes)
				{
					// The name is control.property: "btnOk.Text" gives "btnOk" and "Text"; parts
					// after a second dot are lost. A name without a dot is no entry and is skipped.
					string[] nameParts = (node.Attributes[0].Value).Split('.');
					if (nameParts.Length < 2)
					{
						continue;
					}
					string controlName = nameParts[0];
					string propertyName = nameParts[1];
					// Attributes are read by position, not by name: name first, value second.
					string newValue = (node.Attributes[1].Value);
					
					// The file holds no previous value, so entries get an empty one.
					Add(controlName, propertyName, string.Empty, newValue);
				}
			}
			catch (Exception ex)
			{
				// A file that cannot be read is not overwritten by Save.
				Trace.WriteLine(ex.StackTrace);
				this.fileName = null;
			}
		}
		
		public void Add(string controlName, string propertyName, string previousValue, string newValue)
		{
			// An entry is identified by control and property together.
			string searchString = controlName + "." + propertyName;
			
			for (int i=0;i<= Log.LogData.Count-1;i++)
			{
				TranslationLogData data = (TranslationLogData) Log.LogData[i];
				string nameProp = data.ControlName + "." + data.PropertyName;
				
				if (!(nameProp != searchString))
				{
					// An existing entry only gets the new value; its previous value is kept.
					data.NewValue = newValue;
					return;
				}
			}
			// Appended only when no entry matches, so each control.property occurs once.
			Log.Add(controlName, propertyName, previousValue, newValue);
		}
		
		/// <summary>
		/// Saves the current editor log.
		/// </summary>
		public void Save()
		{
			// Does nothing until a file has been given to Load.
			if ( string.Compare(fileName, string.Empty, StringComparison.Ordinal) == 0 || fileName == null){
				return;
			}
			
			// Overwrites the whole file with the current log.
			XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8);

			try
			{
				writer.WriteStartElement("target");
				foreach (TranslationLogData data in Log.LogData)
				{
					writer.WriteStartElement("native");
					writer.WriteStartAttribute("name", null);
					// Written in the same control.property form that Load splits on the dot.
					writer.WriteString(string.Format("{0}.{1}", data.ControlName, data.PropertyName));
					writer.WriteEndAttribute();
					writer.WriteStartAttribute("val", null);
					writer.WriteString(data.NewValue);
					writer.WriteEndAttribute();
					
					// Full end tags even for nodes without content.
					writer.WriteFullEndElement();
				}	

				writer.WriteFullEndElement();
			}
			finally
			{
				// Closes the file even when writing throws.
				writer.Close();
			}
		}


	}
}
