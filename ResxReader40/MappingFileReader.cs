using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace ResxReader40
{
    /// <summary>
    /// Reads the editor settings from the program's folder and the mapping files that they list.
    /// </summary>
    public sealed class MappingFileReader
    {
        #region Constants

        private const string SettingsFileName = "NetFormEditor.settings.xml";
        private const string AssembliesSection = "[assemblies]";
        private const string ExclusionsSection = "[exclusions]";
        private const string KeywordsSection = "[keywords]";

        #endregion

        #region Private Fields

        /// <summary>
        /// MappingFileCollection is serialized as a list of objects, so its item type is given here.
        /// One instance for all calls: this constructor's generated code is not cached by the framework.
        /// </summary>
        private static readonly XmlSerializer SettingsSerializer = new XmlSerializer(typeof(EditorSettings), new[] { typeof(MappingFileData) });

        /// <summary>
        /// The lines of the enabled mapping files, in file order.
        /// </summary>
        private readonly List<MappingData> mappings = new List<MappingData>();

        #endregion

        #region Settings

        private static string SettingsFolder()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Reads the settings file; without one the defaults are returned.
        /// </summary>
        public static EditorSettings LoadMappingOptions()
        {
            string fileName = Path.Combine(SettingsFolder(), SettingsFileName);
            if (!File.Exists(fileName))
            {
                return new EditorSettings();
            }

            using (FileStream stream = File.OpenRead(fileName))
            {
                return (EditorSettings)SettingsSerializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// Writes the settings file, replacing the earlier one.
        /// </summary>
        public static void SaveMappingOptions(EditorSettings settings)
        {
            using (FileStream stream = File.Create(Path.Combine(SettingsFolder(), SettingsFileName)))
            {
                SettingsSerializer.Serialize(stream, settings);
            }
        }

        #endregion

        #region Mapping Files

        /// <summary>
        /// Reads every enabled mapping file of the settings; a relative path is taken from the
        /// settings file's folder. The items of an earlier call are replaced.
        /// </summary>
        public void Load()
        {
            mappings.Clear();
            EditorSettings settings = LoadMappingOptions();

            foreach (MappingFileData mappingFile in settings.MappingFiles)
            {
                if (mappingFile.Enabled)
                {
                    ReadMappingFile(Path.Combine(SettingsFolder(), mappingFile.FileName));
                }
            }
        }

        /// <summary>
        /// Lines of the [Assemblies] section are assembly files, those of [Exclusions]
        /// "SourceType=DestType, DestPath", those of [Keywords]
        /// "keyword=entity, position, DestType, DestAssembly". Blank lines, ';' comments and lines
        /// outside these sections are skipped.
        /// </summary>
        private void ReadMappingFile(string fileName)
        {
            string section = string.Empty;

            foreach (string fileLine in File.ReadAllLines(fileName))
            {
                string line = fileLine.Trim();
                if (line.Length == 0 || line.StartsWith(";", StringComparison.Ordinal))
                {
                    continue;
                }

                if (line.StartsWith("[", StringComparison.Ordinal))
                {
                    section = line.ToLowerInvariant();
                    continue;
                }

                var mapping = new MappingData();
                string[] parts;
                switch (section)
                {
                    case AssembliesSection:
                        mapping.AssemblyData.AssemblyName = line;
                        break;
                    case ExclusionsSection:
                        parts = SplitLine(line, 2);
                        mapping.ExclusionData.SourceType = parts[0];
                        mapping.ExclusionData.DestType = parts[1];
                        mapping.ExclusionData.DestPath = parts[2];
                        break;
                    case KeywordsSection:
                        parts = SplitLine(line, 4);
                        mapping.KeywordData.Keyword = parts[0];
                        mapping.KeywordData.Entity = parts[1];
                        mapping.KeywordData.Position = parts[2];
                        mapping.KeywordData.DestType = parts[3];
                        mapping.KeywordData.DestAssembly = parts[4];
                        break;
                    default:
                        continue;
                }

                mappings.Add(mapping);
            }
        }

        /// <summary>
        /// "name=a, b" gives { "name", "a", "b" }: the name, then valueCount values, trimmed; missing
        /// ones are empty and the last one keeps any further commas.
        /// </summary>
        private static string[] SplitLine(string line, int valueCount)
        {
            var parts = new string[valueCount + 1];
            int equals = line.IndexOf('=');
            parts[0] = (equals < 0 ? line : line.Substring(0, equals)).Trim();
            string[] values = (equals < 0) ? new string[0] : line.Substring(equals + 1).Split(new[] { ',' }, valueCount);

            for (int i = 0; i < valueCount; i++)
            {
                parts[i + 1] = (i < values.Length) ? values[i].Trim() : string.Empty;
            }

            return parts;
        }

        #endregion

        #region Lookups

        /// <summary>
        /// The exclusion for this source type, else the first one for any absent type ("*"), else null.
        /// </summary>
        public ExclusionMappingData GetExclusion(string typeName)
        {
            ExclusionMappingData anyType = null;

            foreach (MappingData mapping in mappings)
            {
                if (!mapping.IsExclusion)
                {
                    continue;
                }

                if (string.Compare(mapping.ExclusionData.SourceType, typeName, StringComparison.Ordinal) == 0)
                {
                    return mapping.ExclusionData;
                }

                if (anyType == null && mapping.ExclusionData.ForAnyAbsentType)
                {
                    anyType = mapping.ExclusionData;
                }
            }

            return anyType;
        }

        /// <summary>
        /// The first keyword mapping that fits: "any, any" finds the keyword anywhere in the control
        /// name or the type name, "control_name, any" anywhere in the control name,
        /// "control_name, prefix" at the start of the control name. Case is ignored. Else null.
        /// </summary>
        public KeywordMappingData GetKeywordMapping(string controlName, string controlTypeName)
        {
            string name = controlName.ToLower();
            string typeName = controlTypeName.ToLower();

            foreach (MappingData mapping in mappings)
            {
                if (!mapping.IsKeyword)
                {
                    continue;
                }

                KeywordMappingData keyword = mapping.KeywordData;
                if ((keyword.ValidForAnyEntityAtAnyPosition() && (name.Contains(keyword.Keyword) || typeName.Contains(keyword.Keyword)))
                    || (keyword.ValidForControlNameAtAnyPosition() && name.Contains(keyword.Keyword))
                    || (keyword.ValidForControlNameAtPrefix() && name.StartsWith(keyword.Keyword, StringComparison.Ordinal)))
                {
                    return keyword;
                }
            }

            return null;
        }

        /// <summary>
        /// The assembly files of the [Assemblies] sections joined with ';', "" when there are none.
        /// </summary>
        public string GetAssemblies()
        {
            var assemblies = new List<string>();

            foreach (MappingData mapping in mappings)
            {
                if (mapping.IsAssembly)
                {
                    assemblies.Add(mapping.AssemblyData.AssemblyName);
                }
            }

            return string.Join(";", assemblies.ToArray());
        }

        #endregion
    }
}
