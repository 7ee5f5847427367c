// SKELETON: replaced by the mapping helper.
namespace ResxReader40
{
    public sealed class MappingFileReader
    {
        public static EditorSettings LoadMappingOptions() { return new EditorSettings(); }
        public void Load() { }
        public ExclusionMappingData GetExclusion(string typeName) { return null; }
        public KeywordMappingData GetKeywordMapping(string controlName, string controlTypeName) { return null; }
        public string GetAssemblies() { return string.Empty; }
    }
}
