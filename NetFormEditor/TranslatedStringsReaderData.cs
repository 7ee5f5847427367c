namespace NetFormEditor {
    /// <summary>
    /// One translatable property of the translation data file.
    /// </summary>
    public sealed class TranslatedStringsReaderData {
        public string ControlName { get; set; }

        public string PropertyName { get; set; }
    }
}
