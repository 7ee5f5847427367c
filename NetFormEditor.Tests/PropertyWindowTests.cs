/*
 * Tests the property window on its own, built from the sample .resx and optional translation data
 * and hosted in a plain form. Selecting a control in its list is reported outward, while a
 * selection coming from the editor only updates the list. Editing a value cell writes the resource
 * entity, the selected control and the log file, and raises OnPropertyChanged each time. The
 * translation data decides which properties are listed.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NetFormEditor;
using ResxReader40;
using Xunit;

public class PropertyWindowTests
{
    // Built as MainForm.InitContainer and BuildContainer do: keys of Data/Form1.resx, hosted in a panel.
    static PropertyWindow Build(string dataXml, string logFile)
    {
        var strings = new TranslatedStringsReader();
        if (dataXml != null)
        {
            // The data goes through a temporary file, since LoadStrings takes a file name.
            string dataFile = Path.GetTempFileName();
            File.WriteAllText(dataFile, dataXml);
            strings.LoadStrings(dataFile);
        }
        var reader = new ResourceReader20();
        reader.HandleResxEntities("Data/Form1.resx");
        // TopLevel false lets the window sit inside the host form; each item is an entity key of
        // control name and type.
        var window = new PropertyWindow { PropReader = strings, ResourceReader20 = reader, TranslatedFileName = logFile, TopLevel = false };
        var host = new Form();
        host.Controls.Add(window);
        window.Dock = DockStyle.Fill;
        foreach (ResxEntity entity in reader.LstEntites)
        {
            window.AddItem(entity.GetKey());
        }
        host.Show();
        window.Show();
        return window;
    }

    static T Find<T>(Form window, string name) where T : Control
    {
        return (T)window.Controls.Find(name, true)[0];
    }

    [Fact]
    public void PickRaisesControlSelectedButEditorSelectionDoesNot()
    {
        PropertyWindow window = Build(null, "");
        string picked = null;
        window.OnControlSelected += (s, e) => picked = e.ControlName;

        // Choosing a list entry reports the control name without the type after it.
        Find<ComboBox>(window, "cmbControls").SelectedItem = "button1 System.Windows.Forms.Button";
        Assert.Equal("button1", picked);

        picked = null;
        // The editor's selection picks the item from the control's Name and type, and raises no
        // OnControlSelected back.
        window.EditorControlSelected(null, new EditorControlSelectEventArgs(new Label { Name = "label1" }));
        Assert.Equal("label1 System.Windows.Forms.Label", window.SelectedItem);
        Assert.Null(picked);
        window.FindForm().Close();
    }

    [Fact]
    public void EditSetsResourceEditorControlAndLog()
    {
        string logFile = Path.GetTempFileName();
        // Removed so that the first edit has to create the log file.
        File.Delete(logFile);
        PropertyWindow window = Build(null, logFile);
        var label = new Label { Name = "label1", Text = "Name:" };
        // The label stands for the editor's control, which the edit also changes.
        window.SelectedObject = label;
        window.SelectedItem = "label1 System.Windows.Forms.Label";
        int changed = 0;
        window.OnPropertyChanged += (s, e) => changed++;

        DataGridViewRow row = Find<DataGridView>(window, "grdProperties").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Text");
        row.Cells[1].Value = "Nom";
        // Two edits of the same cell give two OnPropertyChanged events and one log entry with the
        // last value.
        row.Cells[1].Value = "Nom :";

        ResxEntity entity = window.ResourceReader20.LstEntites.Single(x => x.Key == "label1");
        Assert.Equal("Nom :", entity.LstProperties.Single(p => p.Name == "Text").PropertyValue);
        Assert.Equal("Nom :", label.Text);
        Assert.Equal(2, changed);
        // A second edit of the same property updates its log entry.
        string log = File.ReadAllText(logFile);
        Assert.Contains("<native name=\"label1.Text\" val=\"Nom :\">", log);
        Assert.Equal(1, log.Split(new[] { "<native" }, StringSplitOptions.None).Length - 1);
        window.FindForm().Close();
    }

    /// <summary>
    /// Without data, comboBox1 shows all its string properties. With data, it shows only the
    /// properties listed for it, taken from the last two parts of a row name. A control that is not
    /// listed gets none.
    /// </summary>
    [Theory]
    [InlineData(null, "comboBox1 System.Windows.Forms.ComboBox", "Items,Items1")]
    [InlineData("<rows><row name=\"a.b.comboBox1.Items1\" /></rows>", "comboBox1 System.Windows.Forms.ComboBox", "Items1")]
    [InlineData("<rows><row name=\"a.b.comboBox1.Items1\" /></rows>", "label1 System.Windows.Forms.Label", "")]
    public void ShowsListedOrElseStringProperties(string dataXml, string key, string expected)
    {
        PropertyWindow window = Build(dataXml, "");
        window.SelectedItem = key;
        var names = Find<DataGridView>(window, "grdProperties").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value);
        Assert.Equal(expected, string.Join(",", names));
        window.FindForm().Close();
    }
}
