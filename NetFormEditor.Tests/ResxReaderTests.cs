/*
 * Tests the .resx reader, writer, control factory and border rectangle of the editor against
 * Data/Form1.resx. Each test reads the file through Read and picks values through Property. The
 * round-trip test saves the read entities to a temporary file. It then reads that file back both
 * with ResourceReader20 and with the framework's ResXResourceReader. The factory test builds
 * controls one level at a time, so every parent exists before its children. The border tests check
 * which zone each point of a fixed rectangle falls in.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ResxReader40;
using Xunit;

public class ResxReaderTests
{
    static ResourceReader20 Read(string fileName)
    {
        var reader = new ResourceReader20();
        reader.HandleResxEntities(fileName);
        return reader;
    }

    static ResxProperty Property(ResourceReader20 reader, string key, string name)
    {
        // Single throws when the entity or the property is missing or appears twice, so either
        // case fails the test.
        return reader.LstEntites.Single(e => e.Key == key).LstProperties.Single(p => p.Name == name);
    }

    [Fact]
    public void ReadsEntitiesWithKeysTypesLevelsAndValues()
    {
        var reader = Read("Data/Form1.resx");

        // GetKey joins key and type name with a space; the expected order puts
        // splitContainer1.Panel1 and Panel2 before splitContainer1, and $this last.
        Assert.Equal(new[] { "label1 System.Windows.Forms.Label", "button1 System.Windows.Forms.Button", "textBox1 System.Windows.Forms.TextBox",
            "groupBox1 System.Windows.Forms.GroupBox", "comboBox1 System.Windows.Forms.ComboBox", "checkBox1 System.Windows.Forms.CheckBox",
            "splitContainer1.Panel1 System.Windows.Forms.SplitterPanel", "splitContainer1.Panel2 System.Windows.Forms.SplitterPanel",
            "splitContainer1 System.Windows.Forms.SplitContainer", "customGrid1 Acme.Controls.DataGridEx", "toolTip1 System.Windows.Forms.ToolTip",
            "$this System.Windows.Forms.Form" }, reader.LstEntites.Select(e => e.GetKey()));
        // ToDictionary throws on a repeated key, so this also checks that keys are unique.
        var levels = reader.LstEntites.ToDictionary(e => e.Key, e => e.Level);
        Assert.Equal(0, levels["$this"]);
        Assert.Equal(0, levels["toolTip1"]);
        Assert.Equal(1, levels["groupBox1"]);
        Assert.Equal(2, levels["textBox1"]);
        // checkBox1 sits in splitContainer1.Panel1, whose parent is splitContainer1, whose parent
        // is the form: 1 + 1 + 1 = 3, the deepest level.
        Assert.Equal(3, levels["checkBox1"]);
        Assert.Equal(3, reader.GetMaxLevel());
        Assert.False(reader.LstEntites.Last().NotFormKey());
        // StartsWith leaves the rest of the assembly name unchecked.
        Assert.StartsWith("Acme.Controls.DataGridEx, Acme.Controls, Version=1.0.0.0", reader.LstEntites.Single(e => e.Key == "customGrid1").AssemblyFullPath);

        Assert.Equal("Name:", Property(reader, "label1", "Text").PropertyValue);
        // Items1 holds the combo box's second item, "Two", which the factory test expects after
        // "One".
        Assert.Equal("Two", Property(reader, "comboBox1", "Items1").PropertyValue);
        Assert.Equal("System.Drawing.Point, System.Drawing", Property(reader, "label1", "Location").PropertyType);
        // AttributeType gives the attribute the value carries: "type" for a typed value,
        // "xml:space" for a plain string.
        Assert.Equal("type", Property(reader, "label1", "Location").AttributeType());
        Assert.Equal("xml:space", Property(reader, "label1", "Text").AttributeType());
        // Metadata keeps its ">>" and never stands for the control's own Parent or Name property.
        Assert.Equal("groupBox1", Property(reader, "textBox1", ">>Parent").PropertyValue);
        // FullPropertyName puts the entity key between the ">>" prefix and the property name: ">>"
        // + "splitContainer1.Panel1" + ".Parent".
        Assert.Equal(">>splitContainer1.Panel1.Parent", Property(reader, "splitContainer1.Panel1", ">>Parent").FullPropertyName("splitContainer1.Panel1"));
        Assert.DoesNotContain(reader.LstEntites.SelectMany(e => e.LstProperties), p => p.Name == ">>Type" || p.Name == "Parent");
    }

    [Fact]
    public void SavedResourceReadsBackTheSame()
    {
        var reader = Read("Data/Form1.resx");
        // The value is changed before saving, so the round trip proves that edits are written.
        Property(reader, "label1", "Text").PropertyValue = "Nom :";
        // GetTempFileName creates the file; the finally block deletes it even when an assertion
        // fails.
        string fileName = Path.GetTempFileName();
        try
        {
            ResourceWriter20.SaveResource(fileName, reader);
            var again = Read(fileName);

            // Entities are compared in order, by key, level and assembly path joined into one
            // string each.
            Assert.Equal(reader.LstEntites.Select(e => e.GetKey() + e.Level + e.AssemblyFullPath), again.LstEntites.Select(e => e.GetKey() + e.Level + e.AssemblyFullPath));
            Assert.Equal(Describe(reader), Describe(again));
            Assert.Equal("Nom :", Property(again, "label1", "Text").PropertyValue);
            // Read by the framework's own reader too: the file is a valid .resx.
            using (var resx = new ResXResourceReaderWrapper(fileName))
            {
                Assert.Equal("Nom :", resx.Values["label1.Text"]);
            }
        }
        finally
        {
            File.Delete(fileName);
        }
    }

    static IEnumerable<string> Describe(ResourceReader20 reader)
    {
        // Flattens every property into "full name|value|attribute|type", so one sequence
        // comparison covers order and all four fields.
        return reader.LstEntites.SelectMany(e => e.LstProperties.Select(p => p.FullPropertyName(e.Key) + "|" + p.PropertyValue + "|" + p.AttributeType() + "|" + p.PropertyType));
    }

    /// <summary>
    /// Reads all entries into Values in its constructor; Dispose only closes the framework reader.
    /// </summary>
    sealed class ResXResourceReaderWrapper : System.IDisposable
    {
        readonly System.Resources.ResXResourceReader reader;
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public ResXResourceReaderWrapper(string fileName)
        {
            reader = new System.Resources.ResXResourceReader(fileName);
            foreach (System.Collections.DictionaryEntry entry in reader)
            {
                // Assigning through the indexer keeps the last value of a repeated name instead of
                // throwing.
                Values[(string)entry.Key] = entry.Value;
            }
        }

        public void Dispose()
        {
            reader.Close();
        }
    }

    [Fact]
    public void FactoryBuildsControlsUnderTheirParentsWithTheirProperties()
    {
        var reader = Read("Data/Form1.resx");
        var factory = new ResxControlFactory();
        var layouts = new ResxLayouts();
        using (var form = new Form())
        {
            var created = new Dictionary<string, Component> { { "$this", form } };
            // Level 0 is never created: the form is given as $this, and toolTip1 at level 0 is
            // skipped. Each lower level runs after its parents have been added to created.
            for (int level = 1; level <= reader.GetMaxLevel(); level++)
            {
                foreach (ResxEntity entity in reader.LstEntites.Where(e => e.Level == level))
                {
                    // The parent is found by key in created; a parent that was not created makes
                    // the lookup throw.
                    string parentKey = entity.LstProperties.Single(p => p.Name == ">>Parent").PropertyValue;
                    bool invisible;
                    // A null result means no control was made; customGrid1 ends up this way, as
                    // asserted below.
                    Component control = factory.CreateControl(entity, form, out invisible, created[parentKey]);
                    if (control != null)
                    {
                        factory.SetControlProperties(control, entity.LstProperties, layouts);
                        created[entity.Key] = control;
                    }
                }
            }

            var label = (Label)created["label1"];
            Assert.Same(form, label.Parent);
            Assert.Equal("Name:", label.Text);
            Assert.Equal(new Point(12, 15), label.Location);
            Assert.Same(created["groupBox1"], ((Control)created["textBox1"]).Parent);
            Assert.Equal(new[] { "One", "Two" }, ((ComboBox)created["comboBox1"]).Items.Cast<string>());
            var split = (SplitContainer)created["splitContainer1"];
            // The factory returns the container's own panel rather than a new control.
            Assert.Same(split.Panel1, created["splitContainer1.Panel1"]);
            Assert.Same(split.Panel1, ((Control)created["checkBox1"]).Parent);
            Assert.Equal("Active", ((Control)created["checkBox1"]).Text);
            Assert.Same(split, split.Panel1.Parent);
            Assert.False(created.ContainsKey("customGrid1"));
        }
    }

    [Fact]
    public void PropertyThatCannotBeSetLeavesTheOthersSet()
    {
        // An image kept in a file of its own (ResXFileRef) is no Base64 picture: setting it throws.
        var properties = new List<ResxProperty> {
            new ResxProperty("Image", @"..\Resources\logo.png;System.Drawing.Bitmap, System.Drawing", "System.Resources.ResXFileRef, System.Windows.Forms", "type"),
            new ResxProperty("Text", "Name:", null, "xml:space") };
        using (var label = new Label())
        {
            // The Image value throws inside SetControlProperties, yet the call returns and Text is
            // still set.
            new ResxControlFactory().SetControlProperties(label, properties, new ResxLayouts());
            Assert.Equal("Name:", label.Text);
        }
    }

    [Theory]
    [InlineData(50, 25, true, false)]   // inside: the move area
    [InlineData(3, 25, false, true)]    // left border, 3 pixels in
    [InlineData(97, 25, false, true)]   // right border, 3 pixels in
    [InlineData(50, 0, false, true)]    // upper border
    [InlineData(50, 47, false, true)]   // bottom border, 3 pixels in
    [InlineData(2, 48, false, true)]    // bottom left corner
    [InlineData(98, 1, false, true)]    // upper right corner
    [InlineData(50, 60, false, false)]  // outside
    public void BorderRectangleTellsMoveAreaFromBorders(int x, int y, bool moveArea, bool border)
    {
        // The frame spans 0..100 by 0..50. By the rows above, points up to 3 pixels inside an edge
        // are border, the middle is the move area, and (50, 60) is neither.
        var frame = new ControlBorderRectangle(new Rectangle(0, 0, 100, 50));
        var point = new Point(x, y);
        Assert.Equal(moveArea, frame.PointIsOnRectangleMoveArea(point));
        Assert.Equal(border, frame.PointCloseToBorder(point));
    }

    [Fact]
    public void CornersAreTheirOwnZones()
    {
        var frame = new ControlBorderRectangle(new Rectangle(10, 10, 100, 50));
        // The rectangle spans 10..110 by 10..60, so (108, 58) is 2 pixels in from both the right
        // and the bottom edge.
        Assert.True(frame.BottomRightCorner(new Point(108, 58)));
        Assert.True(frame.UpperLeftCorner(new Point(12, 12)));
        Assert.False(frame.UpperLeftCorner(new Point(108, 58)));
        // (107, 30) is 3 pixels from the right edge at 110 and far from the left edge at 10.
        Assert.True(frame.PointCloseToRightBorder(new Point(107, 30)));
        Assert.False(frame.PointCloseToLeftBorder(new Point(107, 30)));
    }
}
