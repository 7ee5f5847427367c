namespace NetFormEditor {
    using System.IO;

    /// <summary>
    /// The host's window handles and the file names given on the command line.
    /// </summary>
    public sealed class ExternalTranslationResources {
        public int Handle { get; set; }

        public int FormHandle { get; set; }

        public string NativeResourceFileName { get; set; } = string.Empty;

        public string TranslatedResourceFileName { get; set; } = string.Empty;

        public string TranslatedPropertiesFileName { get; set; } = string.Empty;

        public string TargetLanguage { get; set; } = string.Empty;

        public string TranslatedDataFileName { get; set; } = string.Empty;

        public string CoordDataFileName { get; set; } = string.Empty;

        /// <summary>
        /// True when both the native and the translated .resx file exist.
        /// </summary>
        public bool RequiredFilesExist() {
            return File.Exists(NativeResourceFileName) && File.Exists(TranslatedResourceFileName);
        }
    }
}
