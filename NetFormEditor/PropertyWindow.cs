namespace NetFormEditor {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using ResxReader40;

    /// <summary>
    /// Lists the form's controls by "name type" key and shows the translatable properties of the
    /// selected one for editing.
    /// </summary>
    public class PropertyWindow : Form {
        const string ValueColumnName = "colValue";

        readonly ComboBox cmbControls = new ComboBox();
        readonly DataGridView grdProperties = new DataGridView();
        readonly TranslationLog translationLog = new TranslationLog();

        /// <summary>
        /// Set while the list selection is changed by code, so OnControlSelected is raised only
        /// for a pick by the user.
        /// </summary>
        bool selectingByCode;

        public PropertyWindow() {
            Text = "Properties";
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;

            cmbControls.Name = "cmbControls";
            cmbControls.Dock = DockStyle.Top;
            cmbControls.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbControls.SelectedIndexChanged += cmbControls_SelectedIndexChanged;

            grdProperties.Name = "grdProperties";
            grdProperties.Dock = DockStyle.Fill;
            grdProperties.AllowUserToAddRows = false;
            grdProperties.AllowUserToDeleteRows = false;
            grdProperties.AllowUserToResizeRows = false;
            grdProperties.RowHeadersVisible = false;
            grdProperties.SelectionMode = DataGridViewSelectionMode.CellSelect;
            grdProperties.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grdProperties.BackgroundColor = SystemColors.Window;
            grdProperties.Columns.Add("colProperty", "Property");
            grdProperties.Columns.Add(ValueColumnName, "Value");
            grdProperties.Columns[0].ReadOnly = true;
            grdProperties.Columns[0].FillWeight = 40;
            grdProperties.Columns[1].FillWeight = 60;
            grdProperties.CellValueChanged += grdProperties_CellValueChanged;
            grdProperties.EditingControlShowing += grdProperties_EditingControlShowing;

            // The grid fills what the list on top leaves, so it is added first.
            Controls.Add(grdProperties);
            Controls.Add(cmbControls);
        }

        public TranslatedStringsReader PropReader { get; set; }

        public ResourceReader20 ResourceReader20 { get; set; }

        /// <summary>
        /// The translation log file (/l); nothing is written while it is empty.
        /// </summary>
        public string TranslatedFileName { get; set; }

        /// <summary>
        /// The control selected or created last in the editor; an edit is shown on it.
        /// </summary>
        public object SelectedObject { get; set; }

        /// <summary>
        /// The selected "name type" key. Setting a key that is not listed clears the selection;
        /// OnControlSelected is not raised.
        /// </summary>
        public string SelectedItem {
            get {
                return cmbControls.SelectedItem as string;
            }
            set {
                SelectByCode(value);
            }
        }

        public event EventHandler<PropertyControlSelectedEventArgs> OnControlSelected;

        public event EventHandler OnPropertyChanged;

        /// <summary>
        /// Adds a key once: the viewer and the editor both add the keys of the same form.
        /// </summary>
        public void AddItem(string key) {
            if (!cmbControls.Items.Contains(key)) {
                cmbControls.Items.Add(key);
            }
        }

        /// <summary>
        /// Takes out the key of a control that was not visualized.
        /// </summary>
        public void RemoveLastItem(string key) {
            cmbControls.Items.Remove(key);
        }

        /// <summary>
        /// Follows a selection made in the editor without raising OnControlSelected.
        /// </summary>
        public void EditorControlSelected(object sender, EditorControlSelectEventArgs e) {
            Control control = e.SelectedControl;
            SelectedObject = control;
            ResxEntity entity = FindEntityByName(control.Name);
            if (entity != null) {
                SelectByCode(control.Name + " " + entity.TypeName);
            }
        }

        void SelectByCode(string key) {
            selectingByCode = true;
            try {
                cmbControls.SelectedIndex = key == null ? -1 : cmbControls.Items.IndexOf(key);
            } finally {
                selectingByCode = false;
            }
        }

        void cmbControls_SelectedIndexChanged(object sender, EventArgs e) {
            ShowProperties();
            if (selectingByCode || SelectedItem == null) {
                return;
            }

            if (OnControlSelected != null) {
                OnControlSelected(this, new PropertyControlSelectedEventArgs(ControlName(SelectedItem)));
            }
        }

        /// <summary>
        /// "label1 System.Windows.Forms.Label" gives "label1".
        /// </summary>
        static string ControlName(string key) {
            int space = key.IndexOf(' ');
            return space < 0 ? key : key.Substring(0, space);
        }

        ResxEntity FindEntityByName(string controlName) {
            if (ResourceReader20 == null) {
                return null;
            }
            return ResourceReader20.LstEntites.Find(entity => string.Compare(entity.Key, controlName, StringComparison.Ordinal) == 0);
        }

        ResxEntity SelectedEntity() {
            string key = SelectedItem;
            if (key == null || ResourceReader20 == null) {
                return null;
            }
            return ResourceReader20.LstEntites.Find(entity => string.Compare(entity.GetKey(), key, StringComparison.Ordinal) == 0);
        }

        /// <summary>
        /// Fills the grid with the translatable properties of the selected entity: those the
        /// translation data lists for it, or, where it lists none at all, its plain string properties.
        /// </summary>
        void ShowProperties() {
            grdProperties.Rows.Clear();
            ResxEntity entity = SelectedEntity();
            if (entity == null) {
                return;
            }

            string[] listed = Listed(entity);
            // Standalone there is no translation data: it lists nothing for any entity.
            bool noneListed = ResourceReader20.LstEntites.TrueForAll(item => Listed(item).Length == 0);

            foreach (ResxProperty property in entity.LstProperties) {
                bool shown = noneListed
                                 ? string.Compare(property.AttributeType(), "xml:space", StringComparison.Ordinal) == 0
                                   && !property.Name.StartsWith(ResxProperty.MetadataPrefix, StringComparison.Ordinal)
                                 : Array.IndexOf(listed, property.Name) >= 0;
                if (shown) {
                    int row = grdProperties.Rows.Add(property.Name, property.PropertyValue);
                    grdProperties.Rows[row].Tag = property;
                }
            }
        }

        string[] Listed(ResxEntity entity) {
            return PropReader == null ? new string[0] : PropReader.GetProparties(entity.Key);
        }

        /// <summary>
        /// Mono's grid keeps editing on Enter, so Enter ends the edit here.
        /// </summary>
        void grdProperties_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
            // The grid reuses its editing control: the handler is attached once.
            e.Control.KeyDown -= EditingControl_KeyDown;
            e.Control.KeyDown += EditingControl_KeyDown;
        }

        void EditingControl_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.Enter) {
                grdProperties.EndEdit();
                e.Handled = true;
            }
        }

        void grdProperties_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
            if (e.RowIndex < 0 || grdProperties.Columns[e.ColumnIndex].Name != ValueColumnName) {
                return;
            }

            ResxEntity entity = SelectedEntity();
            var property = grdProperties.Rows[e.RowIndex].Tag as ResxProperty;
            if (entity == null || property == null) {
                return;
            }

            string newValue = Convert.ToString(grdProperties.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            string previousValue = property.PropertyValue;
            if (string.Compare(newValue, previousValue, StringComparison.Ordinal) == 0) {
                return;
            }

            property.PropertyValue = newValue;
            ApplyToEditorControl(entity, property.Name, newValue);
            LogChange(entity.Key, property.Name, previousValue, newValue);

            if (OnPropertyChanged != null) {
                OnPropertyChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The editor's control of the entity: SelectedObject when it is that control, else the
        /// form that holds SelectedObject or the control of that name on it.
        /// </summary>
        Control FindEditorControl(ResxEntity entity) {
            var control = SelectedObject as Control;
            if (control == null || string.Compare(control.Name, entity.Key, StringComparison.Ordinal) == 0) {
                return control;
            }

            Form form = control as Form ?? control.FindForm();
            if (form == null || !entity.NotFormKey()) {
                return form;
            }

            Control[] found = form.Controls.Find(entity.Key, true);
            return found.Length > 0 ? found[0] : null;
        }

        void ApplyToEditorControl(ResxEntity entity, string propertyName, string value) {
            Control control = FindEditorControl(entity);
            if (control == null) {
                return;
            }

            PropertyDescriptor descriptor = TypeDescriptor.GetProperties(control)[propertyName];
            if (descriptor == null || descriptor.IsReadOnly) {
                return;
            }

            try {
                descriptor.SetValue(control, descriptor.Converter.ConvertFromInvariantString(value));
            } catch (Exception ex) {
                // A value the property cannot take stays in the resource only.
                Trace.WriteLine(ex.StackTrace);
            }

            var form = control as Form;
            if (form != null && form.IsMdiChild) {
                // Mono redraws an MDI child's caption only when the window is resized.
                form.Width += 1;
                form.Width -= 1;
            }
        }

        /// <summary>
        /// One log entry per control property: a second edit updates its new value.
        /// </summary>
        void LogChange(string controlName, string propertyName, string previousValue, string newValue) {
            TranslationLogData existing = null;
            foreach (TranslationLogData data in translationLog.Log.LogData) {
                if (string.Compare(data.ControlName, controlName, StringComparison.Ordinal) == 0
                    && string.Compare(data.PropertyName, propertyName, StringComparison.Ordinal) == 0) {
                    existing = data;
                    break;
                }
            }

            if (existing != null) {
                existing.NewValue = newValue;
            } else {
                translationLog.Log.Add(controlName, propertyName, previousValue, newValue);
            }
            translationLog.Save(TranslatedFileName);
        }
    }
}
