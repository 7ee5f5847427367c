/*
 * Drives the standalone MainForm, created with no arguments, through its private fields and menu
 * items the way a user would. Field and Click reach controls by their field names through
 * reflection. MessageBoxText and ChooseFile answer the modal boxes a click opens by polling from a
 * timer, since the click does not return while the box is open. Load calls the private method that
 * File > Load runs after its dialog, so tests can open a file without the dialog. Each test gets
 * its own temporary folder, a copy of the sample .resx named as German, and a fresh MainForm, all
 * disposed afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NetFormEditor;
using ResxReader40;
using Xunit;

/// <summary>
/// The standalone jobs, through MainForm as Program.Main starts it; menu items and buttons are
/// clicked, the file dialogs' choice is handed to what the menu item runs after them.
/// </summary>
public class MainFormTests : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    readonly string translatedFile;
    readonly MainForm mainForm;

    public MainFormTests()
    {
        Directory.CreateDirectory(folder);
        // The copy is named Form1.de.resx; the save test shows the language on the translation
        // button following the file name's culture.
        translatedFile = Path.Combine(folder, "Form1.de.resx");
        File.Copy("Data/Form1.resx", translatedFile);
        mainForm = new MainForm(new string[0]);
        // Lets the form finish showing before a test reads Visible and sizes.
        Application.DoEvents();
    }

    public void Dispose()
    {
        mainForm.Dispose();
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Only instance fields that are not public are found; a wrong name makes GetField return null
    /// and ends in a NullReferenceException here.
    /// </summary>
    internal static T Field<T>(object owner, string name)
    {
        return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    internal static void Click(object owner, string name)
    {
        object item = Field<object>(owner, name);
        // Anything else fails on the cast to Button. DoEvents lets the work the click queues run
        // before the test goes on.
        if (item is ToolStripItem) ((ToolStripItem)item).PerformClick(); else ((Button)item).PerformClick();
        Application.DoEvents();
    }

    /// <summary>
    /// Runs the action, reading and closing the message box that it shows; returns the box's text.
    /// </summary>
    internal static string MessageBoxText(Action action)
    {
        // Stays null when no message box appeared before the action returned.
        string text = null;
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) => {
            // The box is matched by the Windows Forms implementation's internal type name, and its
            // text is read from a private field of it.
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            if (box != null) {
                timer.Stop();
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
            }
        };
        timer.Start();
        // The action's modal box runs its own message loop, and the timer ticks inside it.
        action();
        timer.Dispose();
        return text;
    }

    /// <summary>
    /// Runs the action, typing the file name into the file dialog that it shows and pressing Save.
    /// </summary>
    static void ChooseFile(Action action, string fileName)
    {
        // Mono's dialog opens in the folder it remembers from an earlier run (~/.mono/mwf_config),
        // which may be gone: it is pointed at the file's folder first.
        typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("SetValue", BindingFlags.Static | BindingFlags.Public)
            .Invoke(null, new object[] { "FileDialog", "LastFolder", Path.GetFullPath(Path.GetDirectoryName(fileName)) });
        var timer = new Timer { Interval = 100 };
        timer.Tick += (s, e) => {
            // Polls for the file dialog; the combo box with the DropDown style takes the typed
            // name, and Save accepts it.
            Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
            if (dialog != null) {
                timer.Stop();
                dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
            }
        };
        timer.Start();
        action();
        // Disposed after the action, so the timer does not outlast a dialog that never opened.
        timer.Dispose();
    }

    void Load(string fileName = null)
    {
        // What File > Load does with the file chosen in its dialog.
        fileName = fileName ?? translatedFile;
        // Both parameters get the same path.
        typeof(MainForm).GetMethod("MainForm_LoadResxForm", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mainForm, new object[] { fileName, fileName });
        Application.DoEvents();
    }

    [Fact]
    public void StartsWithMenuToolbarAndCollapsedLog()
    {
        Assert.True(mainForm.Visible);
        Assert.True(Field<MenuStrip>(mainForm, "menuMain").Visible);
        Assert.Equal("Source", Field<ToolStripButton>(mainForm, "btnShowSourceWindow").Text);
        Assert.False(Field<ToolStripDropDownButton>(mainForm, "btnTools").Visible);
        // Collapsed, the log panel is 17 pixels high; LogPanelExpandsAndCollapses shows 120 when
        // it is expanded.
        Assert.Equal(17, Field<Panel>(mainForm, "pnlLog").Height);
        Assert.False(Field<Panel>(mainForm, "pnlPropertyEditor").Visible);
    }

    [Fact]
    public void LoadShowsEditorViewerPropertiesLogAndLanguage()
    {
        Load();

        var editor = Field<ResxContainer>(mainForm, "frmEditor");
        Assert.True(editor.Visible);
        Assert.Same(mainForm, editor.MdiParent);
        // The editor's title is the form's Text from the .resx.
        Assert.Equal("Customer", editor.Text);
        Assert.Equal("Name:", editor.Controls.Find("label1", true).Single().Text);
        Assert.False(Field<ResxContainer>(mainForm, "frmViewer").Visible);
        Assert.True(Field<Panel>(mainForm, "pnlPropertyEditor").Visible);
        // After a load, the property window starts on the form's own key.
        Assert.Equal("$this System.Windows.Forms.Form", Field<PropertyWindow>(mainForm, "frmProperties").SelectedItem);
        // The mapping log is written through to its closing line.
        Assert.EndsWith("End of the mapping log.", Field<TextBox>(mainForm, "mmoMappingLog").Text);
        Assert.Equal("in German", Field<ToolStripButton>(mainForm, "btnShowTranslationWindow").Text);
    }

    [Fact]
    public void LoadErrorStaysInTheLog()
    {
        string badFile = Path.Combine(folder, "Bad.de.resx");
        // Cutting the file to its first 3000 characters leaves unclosed XML. Reading it raises an
        // XmlException, which goes to the log instead of out of Load.
        File.WriteAllText(badFile, File.ReadAllText(translatedFile).Substring(0, 3000));
        Load(badFile);

        string log = Field<TextBox>(mainForm, "mmoMappingLog").Text;
        Assert.Contains("XmlException", log);
        Assert.EndsWith("End of the mapping log.", log);
    }

    [Fact]
    public void SourceAndTranslationButtonsSwitchTheWindows()
    {
        Load();
        var editor = Field<ResxContainer>(mainForm, "frmEditor");
        var viewer = Field<ResxContainer>(mainForm, "frmViewer");

        // Source shows the viewer with the untranslated label text and hides the editor.
        Click(mainForm, "btnShowSourceWindow");
        Assert.True(viewer.Visible);
        Assert.False(editor.Visible);
        Assert.Equal("Name:", viewer.Controls.Find("label1", true).Single().Text);

        Click(mainForm, "btnShowTranslationWindow");
        Assert.True(editor.Visible);
        // Back on the translation, the editor is editable again.
        Assert.False(editor.ViewerMode);
        Assert.False(viewer.Visible);
    }

    [Fact]
    public void SaveWritesResxThatLoadsAgain()
    {
        Load();
        // The value is changed in the property window's reader only, not through the grid, so what
        // Save writes comes from those entities.
        Field<PropertyWindow>(mainForm, "frmProperties").ResourceReader20.LstEntites.Find(e => e.Key == "label1").LstProperties.Find(p => p.Name == "Text").PropertyValue = "Nom :";
        string saved = Path.Combine(folder, "Form1.fr.resx");

        // Save asks for the name in a file dialog; the .fr name also changes the language shown
        // after the reload.
        ChooseFile(() => Click(mainForm, "saveToolStripMenuItem"), saved);
        Load(saved);

        Assert.Equal("Nom :", Field<ResxContainer>(mainForm, "frmEditor").Controls.Find("label1", true).Single().Text);
        Assert.Equal("in French", Field<ToolStripButton>(mainForm, "btnShowTranslationWindow").Text);
    }

    [Fact]
    public void ScreenshotWritesPngOfTheEditorForm()
    {
        Load();
        string picture = Path.Combine(folder, "screen.png");

        ChooseFile(() => Click(mainForm, "takeFormScreenshotToolStripMenuItem"), picture);

        using (var image = System.Drawing.Image.FromFile(picture))
        {
            Assert.Equal(System.Drawing.Imaging.ImageFormat.Png, image.RawFormat);
            // The picture has the editor form's client size, the same 384 by 261 that
            // ResxContainerTests checks.
            Assert.Equal(new System.Drawing.Size(384, 261), image.Size);
        }
    }

    [Fact]
    public void LogPanelExpandsAndCollapses()
    {
        Click(mainForm, "btnMaximizeMinimize");
        // Each click toggles the height between 120 and 17.
        Assert.Equal(120, Field<Panel>(mainForm, "pnlLog").Height);
        Click(mainForm, "btnMaximizeMinimize");
        Assert.Equal(17, Field<Panel>(mainForm, "pnlLog").Height);
    }

    [Fact]
    public void SendLogWithEmptyLogSaysSo()
    {
        // With nothing logged yet, the button shows a message box instead of sending.
        Assert.Equal("The mapping log is empty: there is nothing to send.", MessageBoxText(() => Click(mainForm, "btnSendLog")));
    }

    [Fact]
    public void AboutOpensAndExitCloses()
    {
        Click(mainForm, "aboutToolStripMenuItem");
        // The about box is owned by MainForm, and the text of its first control names the program.
        Form about = mainForm.OwnedForms.OfType<AboutBox>().Single();
        Assert.Contains("NetFormEditor", about.Controls.Cast<Control>().Select(c => c.Text).First());
        about.Close();

        Click(mainForm, "exitToolStripMenuItem");
        // Exit hides MainForm; Dispose still runs afterwards.
        Assert.False(mainForm.Visible);
    }
}
