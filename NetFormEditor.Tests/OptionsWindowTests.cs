/*
 * Drives the mapping options dialog with every switch flipped and the file list edited, then
 * closes it with Cancel or OK. The test then compares the saved settings with the expected ones.
 * Describe turns settings into one string, so a difference anywhere shows in the assert. The
 * settings found at the start are saved back at the end.
 */
using System.Linq;
using System.Windows.Forms;
using NetFormEditor;
using ResxReader40;
using Xunit;

public class OptionsWindowTests
{
    // Opens the dialog as MainForm does, changes every switch and the file list, closes with the button.
    static DialogResult ChangeAllAndClose(string button)
    {
        var dialog = new VisualEditorOptionsWindow();
        // Runs once the dialog is on screen with its controls filled.
        dialog.Shown += delegate
        {
            foreach (CheckBox box in dialog.Controls.OfType<CheckBox>())
            {
                box.Checked = !box.Checked;
            }
            var files = (CheckedListBox)dialog.Controls.Find("lstMappingFiles", true)[0];
            // gone.ini is selected and removed again, so only off.ini, unchecked, should stay.
            files.Items.Add("gone.ini", true);
            files.Items.Add("off.ini", true);
            files.SetItemChecked(files.Items.Count - 1, false);
            files.SelectedIndex = files.Items.Count - 2;
            ((Button)dialog.Controls.Find("btnRemove", true)[0]).PerformClick();
            ((Button)dialog.Controls.Find(button, true)[0]).PerformClick();
        };
        // Returns with the button's result once the click closes the dialog.
        return dialog.ShowDialog();
    }

    static string Describe(EditorSettings s)
    {
        return string.Join(",", s.EnableMapping, s.ShowMappingLog, s.UseFallbackClass, s.UseSmartKeyWords, s.IncludeNotVisualizedComponents,
            string.Join(";", s.MappingFiles.MappingFileList.Cast<MappingFileData>().Select(f => f.FileName + "=" + f.Enabled)));
    }

    [Fact]
    public void OkSavesTheChosenSettingsCancelLeavesThem()
    {
        EditorSettings before = MappingFileReader.LoadMappingOptions();
        try
        {
            Assert.Equal(DialogResult.Cancel, ChangeAllAndClose("btnCancel"));
            // Cancel writes nothing.
            Assert.Equal(Describe(before), Describe(MappingFileReader.LoadMappingOptions()));

            EditorSettings expected = MappingFileReader.LoadMappingOptions();
            expected.EnableMapping = !expected.EnableMapping;
            expected.ShowMappingLog = !expected.ShowMappingLog;
            expected.UseFallbackClass = !expected.UseFallbackClass;
            expected.UseSmartKeyWords = !expected.UseSmartKeyWords;
            expected.IncludeNotVisualizedComponents = !expected.IncludeNotVisualizedComponents;
            // off.ini, unchecked, is expected after the files already saved.
            expected.AddMappingFile("off.ini", false);

            Assert.Equal(DialogResult.OK, ChangeAllAndClose("btnOk"));
            Assert.Equal(Describe(expected), Describe(MappingFileReader.LoadMappingOptions()));
        }
        finally
        {
            // Puts the earlier settings back whatever the asserts did.
            MappingFileReader.SaveMappingOptions(before);
        }
    }
}
