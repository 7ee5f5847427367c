/*
 * Starts MainForm the embedded way, with a host window and a command line of files in a fresh
 * folder, and checks it from a timer while its modal loop runs. RunEmbedded writes the translation
 * data, builds the arguments and hands the steps to the timer. The timer runs the steps one by one
 * against the open MainForm and closes it after the last. The constructor copies the sample .resx
 * twice, as source and as translation, and writes an earlier coordinates file that the move test
 * expects to keep. CommandLine and CoordLog are also checked directly against files in the same
 * folder.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NetFormEditor;
using ResxReader40;
using Xunit;

/// <summary>
/// The embedded start, as a translation tool starts the program: a host window of the test's own
/// and the files on the command line. MainForm shows itself as a dialog, so the checks run from a
/// timer while it is open.
/// </summary>
public class EmbeddedTests : IDisposable
{
    // Relative: an argument that starts with "/" is a parameter name to CommandLine.
    readonly string folder = "embedded-" + Guid.NewGuid().ToString("N");

    /// <summary>
    /// Runs before each test, since xUnit makes a new instance for every test; Dispose deletes the
    /// whole folder afterwards.
    /// </summary>
    public EmbeddedTests()
    {
        Directory.CreateDirectory(folder);
        File.Copy("Data/Form1.resx", FileName("Form1.resx"));
        File.Copy("Data/Form1.resx", FileName("Form1.de.resx"));
        // The coordinates of an earlier run.
        File.WriteAllText(FileName("coords.xml"), "<target><native name=\"checkBox1.Size\" val=\"90, 17\"></native></target>");
    }

    public void Dispose()
    {
        Directory.Delete(folder, true);
    }

    string FileName(string name)
    {
        return Path.Combine(folder, name);
    }

    /// <summary>
    /// Each step gets the MainForm and the host, and counts as passed once it runs without
    /// throwing. The call returns only after MainForm has closed. It throws with the step index
    /// when a step failed five times in a row.
    /// </summary>
    void RunEmbedded(string translationData, params Action<MainForm, Form>[] steps)
    {
        File.WriteAllText(FileName("data.xml"), translationData);
        // A manual start position keeps the Bounds set here as the host's place on screen, which
        // the first step compares with MainForm's.
        var host = new Form { StartPosition = FormStartPosition.Manual, Bounds = new Rectangle(40, 30, 640, 480), Text = "Host" };
        host.Show();
        // Lets the host be shown before its handle is read.
        Application.DoEvents();
        // The same host handle goes to both /p and /h as decimal text; CommandLine turns it back
        // into a number, as CommandLineFillsTheResources checks with "77".
        string handle = host.Handle.ToString();
        string[] args = { "/p", handle, "/h", handle, "/f", FileName("Form1.resx"), "/t", FileName("Form1.de.resx"), "/l", FileName("translated.xml"),
                          "/r", "German", "/q", FileName("data.xml"), "/c", FileName("coords.xml") };
        Exception failure = null;
        int step = 0, tries = 0;
        // At 300 ms a step gets five tries, about one and a half seconds, before it counts as
        // failed.
        var timer = new Timer { Interval = 300 };
        timer.Tick += (s, e) => {
            MainForm main = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
            // Ticks before MainForm exists or is shown are skipped and do not count as tries.
            if (main == null || !main.Visible)
                return;
            // A step that fails is tried again on the next ticks: the window follows its host by a timer.
            try {
                steps[step](main, host);
                step++;
                // The try count is per step, so each step starts again with five tries.
                tries = 0;
            } catch (Exception ex) {
                if (++tries == 5)
                    failure = ex;
            }
            // Closing MainForm ends its dialog loop, which lets the constructor below return.
            if (failure != null || step == steps.Length) {
                timer.Stop();
                main.Close();
            }
        };
        timer.Start();
        // Blocks while MainForm is shown; the steps run from inside its loop.
        new MainForm(args);
        timer.Dispose();
        host.Close();
        if (failure != null)
            throw new Exception("failed in step " + step, failure);
        // Also fails when MainForm closed by itself before all steps had run, since then no
        // exception was stored.
        Assert.Equal(steps.Length, step);
    }

    [Fact]
    public void FollowsHostWindowAndSavesEachChange()
    {
        // The row names carry leading parts before control and property; only comboBox1.Items1 and
        // label1.Text are listed.
        RunEmbedded("<data><row name=\"App.Form1.comboBox1.Items1\" /><row name=\"App.Form1.label1.Text\" /></data>",
            (main, host) => {
                // Embedded, MainForm takes the host's whole window rectangle and stays out of the
                // taskbar. The host is then moved, and the next step is tried again until MainForm
                // has followed.
                Assert.Equal(Win32ApiInteraction.GetWindowRectangle((int)host.Handle), main.Bounds);
                Assert.False(main.ShowInTaskbar);
                host.Location = new Point(100, 90);
            },
            (main, host) => {
                Assert.Equal(Win32ApiInteraction.GetWindowRectangle((int)host.Handle).Location, main.Location);
                // The button names the language given by /r.
                Assert.Equal("in German", MainFormTests.Field<ToolStripButton>(main, "btnShowTranslationWindow").Text);

                var properties = MainFormTests.Field<PropertyWindow>(main, "frmProperties");
                var grid = (DataGridView)properties.Controls.Find("grdProperties", true)[0];
                properties.SelectedItem = "comboBox1 System.Windows.Forms.ComboBox";
                // With translation data, comboBox1 shows only its listed property, not all of its
                // string properties.
                Assert.Equal(new[] { "Items1" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                properties.SelectedItem = "label1 System.Windows.Forms.Label";
                // Writing the cell is the edit: it reaches the translated .resx and the /l file at
                // once, without a save.
                grid.Rows[0].Cells[1].Value = "Kundenname:";
                Assert.Equal("Kundenname:", Value(FileName("Form1.de.resx"), "label1", "Text"));
                Assert.Contains("<native name=\"label1.Text\" val=\"Kundenname:\">", File.ReadAllText(FileName("translated.xml")));

                // A move in the editor: into the translated .resx and the coordinates file.
                Control button = MainFormTests.Field<ResxContainer>(main, "frmEditor").Controls.Find("button1", true)[0];
                // Drags from point (30, 10) straight up by 5, so button1 at 297, 226 goes to 297,
                // 221.
                ResxContainerTests.Drag(button, 30, 10, 0, -5);
                Assert.Equal("297, 221", Value(FileName("Form1.de.resx"), "button1", "Location"));
                string coords = File.ReadAllText(FileName("coords.xml"));
                // The earlier entry for checkBox1 is kept alongside the new one.
                Assert.Contains("<native name=\"checkBox1.Size\" val=\"90, 17\">", coords);
                Assert.Contains("<native name=\"button1.Location\" val=\"297, 221\">", coords);
            });
    }

    [Fact]
    public void InvalidTranslationDataIsLogged()
    {
        // Differs from the first test's data only in that the row name holds just control and
        // property, with nothing before them. The load reports this in the mapping log, and
        // MainForm still opens.
        RunEmbedded("<data><row name=\"label1.Text\" /></data>",
            (main, host) => Assert.Contains("The translation data file (/q) is not in a valid format.", MainFormTests.Field<TextBox>(main, "mmoMappingLog").Text));
    }

    /// <summary>
    /// Reads the file anew with the library's reader; Single throws unless the key and the property
    /// each occur exactly once.
    /// </summary>
    static string Value(string resxFile, string key, string name)
    {
        var reader = new ResourceReader20();
        reader.HandleResxEntities(resxFile);
        return reader.LstEntites.Single(e => e.Key == key).LstProperties.Single(p => p.Name == name).PropertyValue;
    }

    [Fact]
    public void CommandLineFillsTheResources()
    {
        var resources = new ExternalTranslationResources();
        // "/r" directly followed by "/t" leaves the language empty, and "stray" has no parameter
        // name before it. No /h and no /c are given.
        var commandLine = new CommandLine(new[] { "/p", "77", "/f", "a.resx", "/r", "/t", "b.resx", "stray" });
        commandLine.SetParams(resources);

        Assert.True(commandLine.HasRequiredParams());
        // Handle comes from /p's text; the missing /h leaves FormHandle at 0, and the missing /c
        // gives an empty coordinates name.
        Assert.Equal(77, resources.Handle);
        Assert.Equal(0, resources.FormHandle);
        Assert.Equal("a.resx", resources.NativeResourceFileName);
        Assert.Equal("b.resx", resources.TranslatedResourceFileName);
        Assert.Equal(string.Empty, resources.TargetLanguage);
        Assert.Equal(string.Empty, resources.CoordDataFileName);
        // a.resx and b.resx do not exist in the working folder.
        Assert.False(resources.RequiredFilesExist());
        // A /p with no value after it, and no /t, is not enough.
        Assert.False(new CommandLine(new[] { "/f", "a.resx", "/p" }).HasRequiredParams());
    }

    [Fact]
    public void CoordLogKeepsOneEntryForEachControlProperty()
    {
        // With a declaration, and an entry with no dot that is passed over.
        File.WriteAllText(FileName("coords.xml"), "<?xml version=\"1.0\" encoding=\"utf-8\"?><target><native name=\"label1\" val=\"x\"></native>" +
                                                  "<native name=\"checkBox1.Size\" val=\"90, 17\"></native></target>");
        // Load reads the entries, Add records a control property with its old and new value, and
        // Save writes the whole log back to the loaded file.
        var log = new CoordLog();
        log.Load(FileName("coords.xml"));
        log.Add("button1", "Location", "297, 226", "10, 20");
        log.Add("checkBox1", "Size", "90, 17", "100, 17");
        log.Save();

        var again = new CoordLog();
        again.Load(FileName("coords.xml"));
        // checkBox1.Size keeps its first place with the new value 100, 17, button1.Location comes
        // after it, and the entry without a dot is not written back.
        Assert.Equal(new[] { "checkBox1.Size=100, 17", "button1.Location=10, 20" },
                     again.Log.LogData.Cast<TranslationLogData>().Select(d => d.ControlName + "." + d.PropertyName + "=" + d.NewValue));

        // A file that cannot be read is left as it is.
        const string Broken = "<target><native name=\"button1.Size\" val=\"90, 17\">";
        File.WriteAllText(FileName("broken.xml"), Broken);
        var broken = new CoordLog();
        broken.Load(FileName("broken.xml"));
        broken.Add("button1", "Location", "297, 226", "10, 20");
        broken.Save();
        // Load fails on the unclosed element, and Save then writes nothing, so the file keeps its
        // exact text.
        Assert.Equal(Broken, File.ReadAllText(FileName("broken.xml")));

        // A missing file is written by the first save.
        var missing = new CoordLog();
        // Loading a file that does not exist does not throw.
        missing.Load(FileName("missing.xml"));
        missing.Add("button1", "Location", "297, 226", "10, 20");
        missing.Save();
        Assert.Contains("<native name=\"button1.Location\" val=\"10, 20\">", File.ReadAllText(FileName("missing.xml")));
    }
}
