/*
 * Builds a ResxContainer from the sample .resx as MainForm does, then checks what it shows and how
 * the mouse edits it. Controls are made level by level so that each parent exists before its
 * children. The form's own entity sets title, key and size, and SetSize runs last. Mouse calls the
 * protected handlers of Control directly, so drags need no real input. Moves and border drags
 * change the control, its .resx entity and the coordinates log, and raise OnPropertyChanged.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ResxReader40;
using Xunit;

public class ResxContainerTests : IDisposable
{
    private readonly ResourceReader20 reader = new ResourceReader20();
    private readonly ResxContainer container = new ResxContainer();
    /// <summary>
    /// GetTempFileName creates an empty file; the coordinates log loads it, and
    /// ViewerModeChangesNothing expects it to stay empty.
    /// </summary>
    private readonly string coordFile = Path.GetTempFileName();
    private string defaultKey;
    private int changes;

    public ResxContainerTests()
    {
        // As MainForm.BuildContainer: level by level, the form through SetFormProperties.
        reader.HandleResxEntities("Data/Form1.resx");
        container.ResourceReader20 = reader;
        container.coordLog.Load(coordFile);
        container.OnPropertyChanged += (s, e) => changes++;
        var factory = new ResxControlFactory();
        var layouts = new ResxLayouts();
        string formSize = string.Empty;
        for (int level = 0; level <= reader.GetMaxLevel(); level++)
        {
            foreach (ResxEntity entity in reader.LstEntites)
            {
                if (entity.Level != level)
                    continue;
                // The form's entity gets no control of its own.
                if (entity.NotFormKey())
                    container.CreateControl(entity, factory, layouts);
                else
                    container.SetFormProperties(entity, factory, out defaultKey, out formSize);
            }
        }
        // Runs only after all entities, with the size the form's entity gave.
        container.SetSize(formSize);
        container.Show();
        Application.DoEvents();
    }

    public void Dispose()
    {
        container.Close();
        File.Delete(coordFile);
    }

    private Control Find(string name)
    {
        return container.Controls.Find(name, true)[0];
    }

    private string Value(string key, string property)
    {
        ResxEntity entity = reader.LstEntites.Find(e => e.Key == key);
        ResxProperty found = entity.LstProperties.Find(p => p.Name == property);
        return found == null ? null : found.PropertyValue;
    }

    private static void Mouse(Control control, string handler, int x, int y)
    {
        // Raises the event on the control as if the mouse were there; x and y are in the control's
        // coordinates.
        typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
    }

    internal static void Drag(Control control, int x, int y, int dx, int dy)
    {
        // One move: the points are relative to the control where the drag starts.
        Mouse(control, "OnMouseDown", x, y);
        Mouse(control, "OnMouseMove", x + dx, y + dy);
        Mouse(control, "OnMouseUp", x + dx, y + dy);
    }

    [Fact]
    public void BuildsTheFormFromTheResx()
    {
        // The form's key is its name and type.
        Assert.Equal("$this System.Windows.Forms.Form", defaultKey);
        // The same size that CaptureScreen returns.
        Assert.Equal(new Size(384, 261), container.ClientSize);
        Assert.Equal("Customer", container.Text);
        Assert.Same(container, Find("label1").Parent);
        Assert.Equal("OK", Find("button1").Text);
        Assert.Same(Find("groupBox1"), Find("textBox1").Parent);
        Assert.Equal(new Point(6, 19), Find("textBox1").Location);
        // Nested controls keep their parents, including the first panel of a split container.
        Assert.Same(((SplitContainer)Find("splitContainer1")).Panel1, Find("checkBox1").Parent);
        // customGrid1 gets no control here.
        Assert.Empty(container.Controls.Find("customGrid1", true));
    }

    [Fact]
    public void SelectsControlsAndTheForm()
    {
        Control selected = null;
        int count = 0;
        container.OnControlSelected += (s, e) => { selected = e.SelectedControl; count++; };
        string formKey = null;
        container.BaseControl.OnSelected += (s, e) =>
            formKey = e.SelectedControl.Name + " " + ((IResxControl)e.SelectedControl).BaseControl.AssemblyFullPath;

        Mouse(Find("textBox1"), "OnMouseDown", 50, 8);
        Assert.Same(Find("textBox1"), selected);

        // The property window's way: once, and not again for the selected control.
        container.SelectControlByName("button1");
        container.SelectControlByName("button1");
        Assert.Same(Find("button1"), selected);
        // One event comes from the mouse-down, one from the first SelectControlByName.
        Assert.Equal(2, count);

        // A point of the form with no control on it selects the form, which reports its key
        // through BaseControl.
        Mouse(container, "OnMouseDown", 350, 100);
        Assert.Equal(defaultKey, formKey);
        Assert.True(container.IsSelected);
    }

    [Fact]
    public void DragMovesAndRecordsTheLocation()
    {
        Control button = Find("button1");
        // Grabbed inside the border, the button moves from 297, 226 by -20, -10 to 277, 216, and
        // its size 75, 23 stays.
        Drag(button, 30, 10, -20, -10);

        Assert.Equal(new Point(277, 216), button.Location);
        Assert.Equal("277, 216", Value("button1", "Location"));
        Assert.Equal("75, 23", Value("button1", "Size"));
        Assert.Contains("name=\"button1.Location\" val=\"277, 216\"", File.ReadAllText(coordFile));
        // The whole drag counts as one change.
        Assert.Equal(1, changes);
    }

    [Theory]
    [InlineData(73, 12, 10, 5, 297, 226, 85, 23)]   // right border
    [InlineData(30, 21, 5, 10, 297, 226, 75, 33)]   // bottom border
    [InlineData(1, 1, -7, -6, 290, 220, 82, 29)]    // upper left corner
    [InlineData(73, 22, 5, 5, 297, 226, 80, 28)]    // bottom right corner
    public void BorderDragResizes(int x, int y, int dx, int dy, int left, int top, int width, int height)
    {
        // An entity without a Size entry gets one.
        reader.LstEntites.Find(e => e.Key == "button1").LstProperties.RemoveAll(p => p.Name == "Size");
        Control button = Find("button1");
        // The button sits at 297, 226 and is 75 by 23. Grabbed at x 73, the right border moves by
        // 10 to width 85. At y 21, the bottom moves by 10 to height 33. At 1, 1, the upper left
        // corner moves by -7, -6 to 290, 220, and the size grows to 82 by 29. At 73, 22, both
        // edges move by 5, giving 80 by 28.
        Drag(button, x, y, dx, dy);

        Assert.Equal(new Rectangle(left, top, width, height), button.Bounds);
        Assert.Equal(width + ", " + height, Value("button1", "Size"));
        Assert.Equal(left + ", " + top, Value("button1", "Location"));
        ResxProperty size = reader.LstEntites.Find(e => e.Key == "button1").LstProperties.Find(p => p.Name == "Size");
        // The added Size entry is typed as System.Drawing.Size with a "type" attribute.
        Assert.Equal("System.Drawing.Size, System.Drawing", size.PropertyType);
        Assert.Equal("type", size.AttributeType());
        Assert.Contains("name=\"button1.Size\" val=\"" + width + ", " + height + "\"", File.ReadAllText(coordFile));
    }

    [Fact]
    public void ViewerModeChangesNothing()
    {
        bool selected = false;
        container.OnControlSelected += (s, e) => selected = true;
        // In viewer mode neither a move nor a border drag changes anything.
        container.ViewerMode = true;
        Control button = Find("button1");
        Drag(button, 30, 10, -20, -10);
        Drag(button, 73, 12, 10, 5);

        // The bounds are still the .resx values.
        Assert.Equal(new Rectangle(297, 226, 75, 23), button.Bounds);
        Assert.Equal("297, 226", Value("button1", "Location"));
        Assert.False(selected);
        Assert.Equal(0, changes);
        Assert.Equal(0, new FileInfo(coordFile).Length);
    }

    [Fact]
    public void CaptureScreenShowsTheForm()
    {
        // Paints the form before it is captured.
        container.Refresh();
        Application.DoEvents();
        Bitmap bitmap = container.CaptureScreen();

        Assert.Equal(new Size(384, 261), bitmap.Size);
        // The text box inside the group box is drawn, not only the form's background.
        Assert.NotEqual(bitmap.GetPixel(350, 100).ToArgb(), bitmap.GetPixel(90, 69).ToArgb());
    }
}
