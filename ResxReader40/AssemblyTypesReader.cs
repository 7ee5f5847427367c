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
                // Abstract types, open generic types and types without a public parameterless
                // constructor cannot be created, and only Control types are recorded.
                if (type.IsAbstract || type.ContainsGenericParameters || type.GetConstructor(Type.EmptyTypes) == null || !typeof(Control).IsAssignableFrom(type))
                {
                    continue;
                }

                object control = Activator.CreateInstance(type);

                if (control is Control)
                {
                    string fullyQualifiedName = control.GetType().ToString();
                    // A type name already recorded from an earlier assembly, or from the same file
                    // listed twice, keeps that first entry.
                    if (!ControlTypes.ContainsKey(fullyQualifiedName))
                    {
                        ControlTypes.Add(fullyQualifiedName, assemblyName);
                    }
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
