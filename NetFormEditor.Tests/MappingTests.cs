/*
 * Checks how ResxControlFactory turns a resx entity into a control under the mapping settings. The
 * cases are mapping turned off, exclusions by type name, keyword rules, assemblies to load types
 * from, and the fallback placeholders. Create writes a mapping file and a settings file in the
 * test's base folder, builds the factory from another working folder and records the mapping type
 * the factory reports. Every test shares the settings file, so the constructor keeps its text and
 * Dispose puts it back or deletes it. Two further tests read back the saved settings and the cells
 * of table layouts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using ResxReader40;
using Xunit;

/// <summary>
/// A control that only the test assembly defines, for the assembly mapping.
/// </summary>
public class MappedTestControl : Panel
{
}

/// <summary>
/// Controls that the assembly mapping cannot create and passes over: one without a parameterless
/// constructor, one open generic.
/// </summary>
public class MappedTestControlWithText : Panel
{
    public MappedTestControlWithText(string text)
    {
        Text = text;
    }
}

public class MappedTestControl<T> : Panel
{
}

/// <summary>
/// The mapping rules of ResxControlFactory.CreateControl with the settings and mapping file that
/// MappingFileReader reads; each test writes its own and the earlier settings file is restored.
/// </summary>
public class MappingTests : IDisposable
{
    /// <summary>
    /// Both files sit in the test run's base folder; the settings name the mapping file by its bare
    /// name.
    /// </summary>
    private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
    private static readonly string SettingsFile = Path.Combine(Folder, "NetFormEditor.settings.xml");
    private static readonly string MappingFile = Path.Combine(Folder, "MappingTests.ini");
    private readonly string savedSettings;

    public MappingTests()
    {
        // null means no settings file existed, and Dispose then deletes the one the test wrote.
        savedSettings = File.Exists(SettingsFile) ? File.ReadAllText(SettingsFile) : null;
    }

    public void Dispose()
    {
        File.Delete(MappingFile);
        if (savedSettings == null)
        {
            File.Delete(SettingsFile);
        }
        else
        {
            File.WriteAllText(SettingsFile, savedSettings);
        }
    }

    /// <summary>
    /// customGrid1 of the sample .resx; only the exclusion tests name its type in a mapping.
    /// </summary>
    private static ResxEntity Grid()
    {
        var reader = new ResourceReader20();
        reader.HandleResxEntities("Data/Form1.resx");
        return reader.LstEntites.Find(e => e.Key == "customGrid1");
    }

    /// <summary>
    /// Writes the mapping file ({0} = the test assembly, {1} = the Windows Forms assembly) and the
    /// settings naming it by a relative path, then creates the control as MainForm's load does.
    /// </summary>
    private static Component Create(ResxEntity entity, string mapping, bool enableMapping, bool useFallbackClass, out MappingType? raised)
    {
        // string.Format fills the placeholders with full assembly paths.
        File.WriteAllText(MappingFile, string.Format(mapping, typeof(MappedTestControl).Assembly.Location, typeof(Form).Assembly.Location));
        var settings = new EditorSettings();
        settings.EnableMapping = enableMapping;
        settings.UseFallbackClass = useFallbackClass;
        settings.UseSmartKeyWords = true;
        settings.ShowMappingLog = true;
        settings.AddMappingFile("MappingTests.ini", true);
        // Does not exist: reading it would throw.
        settings.AddMappingFile("Disabled.ini", false);
        // Written to the settings file that the factory's constructor is built from.
        MappingFileReader.SaveMappingOptions(settings);

        // Another working folder, so the relative path must be taken from the settings file's folder.
        string workingFolder = Environment.CurrentDirectory;
        // Only the construction runs in the temporary folder, and the working folder is put back
        // even if it throws.
        Environment.CurrentDirectory = Path.GetTempPath();
        ResxControlFactory factory;
        try
        {
            factory = new ResxControlFactory();
        }
        finally
        {
            Environment.CurrentDirectory = workingFolder;
        }
        MappingType? mappingType = null;
        // Keeps the last reported type, or null if the factory never raised OnMapped.
        factory.OnMapped += (sender, e) => mappingType = e.MappingType;
        bool invisible;
        Component control = factory.CreateControl(entity, null, out invisible, new Panel());
        raised = mappingType;
        return control;
    }

    [Fact]
    public void MappingOffGivesNoControl()
    {
        MappingType? raised;
        Component control = Create(Grid(), "[Exclusions]\nAcme.Controls.DataGridEx=System.Windows.Forms.DataGridView, {1}", false, true, out raised);

        Assert.Null(control);
        // Even with mapping off, the factory reports mtNone, and it gives no control.
        Assert.Equal(MappingType.mtNone, raised);
    }

    [Fact]
    public void ExclusionMapsTypeToFormsType()
    {
        MappingType? raised;
        // A comment line and a blank line are skipped, spaces around "=" are allowed, and the
        // assembly may be given by its short name. The exact type's line wins over the "*" line
        // before it.
        Component control = Create(Grid(), "; custom grids\n[Exclusions]\n*=FallBackPanel\n\nAcme.Controls.DataGridEx = System.Windows.Forms.DataGridView, System.Windows.Forms", true, true, out raised);

        Assert.IsType<DataGridView>(control);
        Assert.Equal(MappingType.mtMapping, raised);
    }

    [Theory]
    [InlineData("customer1", "Acme.Controls.DataGridEx", typeof(DataGridView), MappingType.mtMapping)]
    [InlineData("customerList1", "Acme.Controls.Ex", typeof(ListBox), MappingType.mtMapping)]
    [InlineData("txtName", "Acme.Controls.Ex", typeof(TextBox), MappingType.mtMapping)]
    [InlineData("nameTxt", "Acme.Controls.ListEx", typeof(FallBackPanel), MappingType.mtFallback)]
    public void AnyTypeWithSmartKeywordsPicksByKeyword(string controlName, string typeName, Type expected, MappingType mappingType)
    {
        // Each keyword line gives the keyword, the name searched (type or control name, or any),
        // where in it (any place or prefix), then the Forms type and its assembly. The field words
        // are matched whatever their case.
        const string Mapping = "[Exclusions]\n*=FallBackPanel\n[Keywords]\n" +
                               "Grid=any, any, System.Windows.Forms.DataGridView, {1}\n" +
                               "list=Control_Name, Any, System.Windows.Forms.ListBox, {1}\n" +
                               "txt=control_name, prefix, System.Windows.Forms.TextBox, {1}\n";
        MappingType? raised;
        // customer1 of DataGridEx matches "Grid" in the type name. customerList1 matches "list" in
        // the control name, with its case ignored. txtName starts with "txt". nameTxt of ListEx
        // has "txt" only at the end, and "list" is searched only in the control name, so it ends
        // in the fallback.
        Component control = Create(new ResxEntity(controlName, typeName + ", Acme.Controls"), Mapping, true, true, out raised);

        Assert.IsType(expected, control);
        Assert.Equal(mappingType, raised);
    }

    [Fact]
    public void AssemblyMappingCreatesTheRealType()
    {
        MappingType? raised;
        // The type is found in the test assembly, which [Assemblies] names by its path.
        Component control = Create(new ResxEntity("custom1", "MappedTestControl, NetFormEditor.Tests"), "[Assemblies]\n{0}", true, true, out raised);

        // Compared by full name, not by Type.
        Assert.Equal(typeof(MappedTestControl).FullName, control.GetType().FullName);
        Assert.Equal(MappingType.mtMapping, raised);
    }

    [Theory]
    [InlineData("[Exclusions]\n*=FallBackPanel", true, typeof(FallBackPanel), MappingType.mtFallback)]
    [InlineData("[Exclusions]\n*=FallBackInvisiblePanel", true, typeof(FallBackInvisiblePanel), MappingType.mtFallback)]
    [InlineData("[Assemblies]\n{0}", true, typeof(FallBackPanel), MappingType.mtFallback)]
    [InlineData("[Exclusions]\n*=FallBackPanel", false, null, MappingType.mtNone)]
    public void NoMatchGivesPlaceholderWithFallbackClass(string mapping, bool useFallbackClass, Type expected, MappingType mappingType)
    {
        MappingType? raised;
        Component control = Create(Grid(), mapping, true, useFallbackClass, out raised);

        if (expected == null)
        {
            Assert.Null(control);
        }
        else
        {
            Assert.IsType(expected, control);
        }
        Assert.Equal(mappingType, raised);
    }

    [Fact]
    public void SettingsAreSavedAndReadBack()
    {
        File.Delete(SettingsFile);
        // With no settings file, loading gives defaults, with mapping off.
        Assert.False(MappingFileReader.LoadMappingOptions().EnableMapping);

        var settings = new EditorSettings();
        settings.EnableMapping = true;
        settings.UseSmartKeyWords = true;
        settings.IncludeNotVisualizedComponents = true;
        settings.AddMappingFile("a.ini", true);
        settings.AddMappingFile("/maps/b.ini", false);
        MappingFileReader.SaveMappingOptions(settings);

        EditorSettings read = MappingFileReader.LoadMappingOptions();
        // ShowMappingLog and UseFallbackClass were never set and come back false.
        Assert.Equal(new[] { true, false, false, true, true }, new[] { read.EnableMapping, read.ShowMappingLog, read.UseFallbackClass, read.UseSmartKeyWords, read.IncludeNotVisualizedComponents });
        Assert.Equal(2, read.MappingFiles.Count);
        // Files keep the order they were added in and their own Enabled flag, and an absolute path
        // stays as written.
        Assert.Equal("/maps/b.ini", read.MappingFiles.GetMappingFile(1).FileName);
        Assert.False(read.MappingFiles.GetMappingFile(1).Enabled);
    }

    [Fact]
    public void LayoutSettingsGiveTheCellsOfEveryTable()
    {
        const string Layout = "<?xml version=\"1.0\" encoding=\"utf-16\"?><TableLayoutSettings><Controls>" +
                              "<Control Name=\"label1\" Row=\"0\" RowSpan=\"1\" Column=\"0\" ColumnSpan=\"1\" />" +
                              "<Control Name=\"{0}\" Row=\"{1}\" RowSpan=\"2\" Column=\"1\" ColumnSpan=\"3\" /></Controls>" +
                              "<Columns Styles=\"Percent,50,Percent,50\" /><Rows Styles=\"Percent,50,Percent,50\" /></TableLayoutSettings>";
        var layouts = new ResxLayouts();
        // The property is given as a TableLayoutPanel's LayoutSettings, as in a .resx entry; the
        // placeholders in Layout take the second control's name and row.
        var properties = new List<ResxProperty> { new ResxProperty("LayoutSettings", string.Format(Layout, "textBox1", 4), null, "xml:space") };
        new ResxControlFactory().SetControlProperties(new TableLayoutPanel(), properties, layouts);
        // Setting LayoutValue again adds a second table's cells, and textBox1 from the first is
        // still found.
        layouts.LayoutValue = string.Format(Layout, "button1", 5);

        LayoutData cell = layouts.GetLayoutData("textBox1");
        Assert.Equal(new[] { 4, 2, 1, 3 }, new[] { cell.Row, cell.RowSpan, cell.Column, cell.ColumnSpan });
        Assert.Equal(5, layouts.GetLayoutData("button1").Row);
        // A control that is in no table gives null.
        Assert.Null(layouts.GetLayoutData("comboBox1"));
    }
}
