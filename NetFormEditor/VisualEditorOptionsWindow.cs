/*
 * Loads the mapping settings once when the window is built, then shows them as five check boxes
 * and a checked list of files. Add and Remove change only the list box. The stored settings stay
 * untouched until OK copies every check box back into them. OK then rebuilds the file list from
 * the list box and saves. Cancel only closes the window, through its DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ResxReader40;

namespace NetFormEditor
{
    /// <summary>
    /// Tools > Options: the mapping switches and the mapping file list. OK saves them through
    /// MappingFileReader; Cancel leaves them as they were.
    /// </summary>
    public sealed class VisualEditorOptionsWindow : Form
    {
        private readonly EditorSettings settings;
        private readonly CheckBox chkEnableMapping;
        private readonly CheckBox chkShowMappingLog;
        private readonly CheckBox chkUseFallbackClass;
        private readonly CheckBox chkUseSmartKeyWords;
        private readonly CheckBox chkIncludeNotVisualizedComponents;
        private readonly CheckedListBox lstMappingFiles;

        public VisualEditorOptionsWindow()
        {
            // The loaded object is kept and written back on OK, so any setting this window does
            // not show keeps its loaded value.
            settings = MappingFileReader.LoadMappingOptions();

            Text = "Options";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 330);

            // Each check box sits 23 pixels below the previous one: 12, 35, 58, 81, 104.
            chkEnableMapping = AddCheckBox("chkEnableMapping", "Enable mapping", 12, settings.EnableMapping);
            chkShowMappingLog = AddCheckBox("chkShowMappingLog", "Show mapping log", 35, settings.ShowMappingLog);
            chkUseFallbackClass = AddCheckBox("chkUseFallbackClass", "Use a fallback panel for controls that cannot be created", 58, settings.UseFallbackClass);
            chkUseSmartKeyWords = AddCheckBox("chkUseSmartKeyWords", "Use smart keywords", 81, settings.UseSmartKeyWords);
            chkIncludeNotVisualizedComponents = AddCheckBox("chkIncludeNotVisualizedComponents", "Include not visualized components", 104, settings.IncludeNotVisualizedComponents);

            var lblMappingFiles = new Label();
            lblMappingFiles.Name = "lblMappingFiles";
            lblMappingFiles.Text = "Mapping files (checked = enabled):";
            lblMappingFiles.SetBounds(12, 136, 315, 18);

            lstMappingFiles = new CheckedListBox();
            lstMappingFiles.Name = "lstMappingFiles";
            lstMappingFiles.CheckOnClick = true;
            lstMappingFiles.HorizontalScrollbar = true;
            lstMappingFiles.SetBounds(12, 156, 315, 124);
            foreach (MappingFileData mappingFile in settings.MappingFiles)
            {
                // The check mark of each file shows its Enabled state, and OK reads it back as
                // that state.
                lstMappingFiles.Items.Add(mappingFile.FileName, mappingFile.Enabled);
            }

            var btnAdd = new Button();
            btnAdd.Name = "btnAdd";
            btnAdd.Text = "Add...";
            btnAdd.SetBounds(333, 156, 75, 23);
            btnAdd.Click += btnAdd_Click;

            var btnRemove = new Button();
            btnRemove.Name = "btnRemove";
            btnRemove.Text = "Remove";
            btnRemove.SetBounds(333, 185, 75, 23);
            btnRemove.Click += btnRemove_Click;

            var btnOk = new Button();
            btnOk.Name = "btnOk";
            btnOk.Text = "OK";
            btnOk.SetBounds(252, 295, 75, 23);
            btnOk.Click += btnOk_Click;

            var btnCancel = new Button();
            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(333, 295, 75, 23);

            Controls.Add(lblMappingFiles);
            Controls.Add(lstMappingFiles);
            Controls.Add(btnAdd);
            Controls.Add(btnRemove);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// Unlike the other controls, a check box is added to Controls here, at left 12 with width
        /// 396.
        /// </summary>
        private CheckBox AddCheckBox(string name, string text, int top, bool isChecked)
        {
            var checkBox = new CheckBox();
            checkBox.Name = name;
            checkBox.Text = text;
            checkBox.Checked = isChecked;
            checkBox.SetBounds(12, top, 396, 20);
            Controls.Add(checkBox);
            return checkBox;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog())
            {
                dialog.Filter = "Mapping files (*.ini)|*.ini|All files (*.*)|*.*";
                // The dialog refuses a name that does not exist, so only existing files reach the
                // list.
                dialog.CheckFileExists = true;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // A file added is enabled.
                    lstMappingFiles.Items.Add(dialog.FileName, true);
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // With nothing selected, SelectedIndex is -1 and nothing is removed.
            if (lstMappingFiles.SelectedIndex >= 0)
            {
                lstMappingFiles.Items.RemoveAt(lstMappingFiles.SelectedIndex);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            settings.EnableMapping = chkEnableMapping.Checked;
            settings.ShowMappingLog = chkShowMappingLog.Checked;
            settings.UseFallbackClass = chkUseFallbackClass.Checked;
            settings.UseSmartKeyWords = chkUseSmartKeyWords.Checked;
            settings.IncludeNotVisualizedComponents = chkIncludeNotVisualizedComponents.Checked;

            // The list is emptied and refilled in list box order, so removed files drop out and
            // each file's check mark becomes its enabled state.
            settings.MappingFiles.ClearMappingFiles();
            for (int i = 0; i < lstMappingFiles.Items.Count; i++)
            {
                settings.AddMappingFile((string)lstMappingFiles.Items[i], lstMappingFiles.GetItemChecked(i));
            }

            MappingFileReader.SaveMappingOptions(settings);
            // Only after saving does setting DialogResult close the dialog; btnOk has no
            // DialogResult of its own.
            DialogResult = DialogResult.OK;
        }
    }
}
