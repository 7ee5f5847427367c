using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Permissions;
using System.Windows.Forms;

namespace ResxReader40
{
	/// <summary>
	/// Description of LoadAssembly.
	/// </summary>
	internal sealed class AssemblyTypesReader
	{
        public readonly Dictionary<string, string> ControlTypes = new Dictionary<string, string>();
		
        private void LoadControlTypes(string assemblyName)
        {
              
            // LoadFrom throws on a missing or bad file rather than returning null.
            Assembly assembly = Assembly.LoadFrom(assemblyName);

            if (assembly == null)
            {
                return;
            }

            foreach (Type type in assembly.GetTypes())
            {
                // Abstract types cannot be created, and only Control types are recorded.
                if (type.IsAbstract || !typeof(Control).IsAssignableFrom(type))
                {
                    continue;
                }

                // Needs a public parameterless constructor, otherwise this throws and stops the
                // scan of this assembly.
                object control = Activator.CreateInstance(type);

                if (control is Control)
                {
                    string fullyQualifiedName = control.GetType().ToString();
                    // Add throws when the same type name was already recorded from an earlier
                    // assembly.
                    ControlTypes.Add(fullyQualifiedName, assemblyName);
                }
            }

        }

		public void Load(string assemblyFiles)
		{
			// Demands full access to all local files before any assembly is loaded.
			FileIOPermission fsp = new FileIOPermission(PermissionState.None);
			fsp.AllLocalFiles = FileIOPermissionAccess.AllAccess;
			fsp.Demand();	

			// Each call replaces the earlier results.
			ControlTypes.Clear();
			// Paths are separated by ';'; blank or missing entries are skipped by the File.Exists
			// check.
			string[] files = (assemblyFiles.Trim()).Split(';');

			foreach (string file in files)
			{
				if (File.Exists(file.Trim()))
				{
					LoadControlTypes(file.Trim());
				}
				
			}
		}
	}
}
