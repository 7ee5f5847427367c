// SKELETON: replaced by the property window helper.
namespace NetFormEditor {
    using System;
    using System.Windows.Forms;
    using ResxReader40;

    public class PropertyWindow : Form {
        public TranslatedStringsReader PropReader { get; set; }
        public ResourceReader20 ResourceReader20 { get; set; }
        public string TranslatedFileName { get; set; }
        public object SelectedObject { get; set; }
        public string SelectedItem { get; set; }
        public void AddItem(string key) { }
        public void RemoveLastItem(string key) { }
        public void EditorControlSelected(object sender, EditorControlSelectEventArgs e) { }
        public event EventHandler<PropertyControlSelectedEventArgs> OnControlSelected;
        public event EventHandler OnPropertyChanged;
    }
}
