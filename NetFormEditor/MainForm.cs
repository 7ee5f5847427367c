/*
 * Hosts a resx form editor that rebuilds a form from a native resource file and shows it beside a
 * translated copy. It runs in one of two modes chosen from the command line: a sizable stand-alone
 * window with File and Help menus, or a borderless modal dialog owned by a host window whose
 * rectangle a timer keeps following. Each load closes the old child windows, creates an editor
 * container bound to the translated reader, a viewer container for the native reader and a fresh
 * property window, then builds both containers level by level. Selection events link the editor
 * and the property window, and in embedded mode every property change writes the translated
 * resources straight back to disk. Mapping messages and load errors collect in logText, which is
 * copied into the collapsible log panel once a load ends.
 */
#define TRACE
using System;
using System.Diagnostics;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Resources;
using System.Security.Permissions;

using System.IO;
using System.Globalization;
using System.Threading;
using System.Text;
using NetFormEditor.Properties;
using ResxReader40;

namespace NetFormEditor
{
    /// <summary>
    /// This is the main form for the NetFormEditor.
    /// </summary>
    public sealed class MainForm : Form
    {
        /// <summary>
        /// Position shared by the viewer and editor windows: the toolbar toggles copy it from the
        /// window being hidden to the window being shown, so both appear at the same spot.
        /// </summary>
        private int childLeft;
        private int childTop;
        /// <summary>
        /// Editable container built from the translated reader; CloseEditorWindow and
        /// frmEditor_FormClosing set it to null, and InitContainer recreates it when it is null.
        /// </summary>
        private ResxContainer frmEditor;

        //the property window
        private PropertyWindow frmProperties;
        /// <summary>
        /// Read-only container built from the native reader, shown in place of the editor by the
        /// source-window toggle.
        /// </summary>
        private ResxContainer frmViewer;
        /// <summary>
        /// Log built up during a load by ShowMapping and ShowErrorLog; MainForm_LoadResxForm resets
        /// it to empty before building, which ShowMapping relies on because it reads its Length.
        /// </summary>
        private string logText;

        //resource manager
        private ResourceManager res;
        /// <summary>
        /// Set when the translated strings file fails to load, and checked by MainForm_Load after
        /// the resource load so the error is appended to the finished log.
        /// </summary>
        private bool showInvalidResourceFormatError;

        /// <summary>
        /// Chosen once in the constructor; it decides menu visibility, whether the timer tracks the
        /// host window, whether changes are saved on every edit, and how the translation tab is
        /// named.
        /// </summary>
        private bool standAlone;
        
        private EditorSettings options;
        private WindowWrapper windowWrapper;

        /// <summary>
        /// Created in the constructor, filled from the command line in embedded mode, and the
        /// source of the file names and window handles used everywhere below.
        /// </summary>
        private readonly ExternalTranslationResources ResFiles;
        /// <summary>
        /// Shared with each new property window as its PropReader, so strings loaded once in
        /// embedded mode serve every reload.
        /// </summary>
        private readonly TranslatedStringsReader translatedStringsReader = new TranslatedStringsReader();
        
        /// <summary>
        /// Remains empty until the first load; ShowOptionsDialog only offers a reload once it has a
        /// value.
        /// </summary>
        private string loadedResourceFileName = string.Empty;

        private IContainer components;
        private MenuStrip menuMain;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem loadToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private OpenFileDialog dlgOpenFile;
        private System.Windows.Forms.Timer tmrResizeEmbedded;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem mnuTools;
        private ToolStripMenuItem OptionsToolStripMenuItem1;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStrip tbrMain;
        private ToolStripButton btnShowSourceWindow;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btnShowTranslationWindow;
        private Panel pnlPropertyEditor;
        private Splitter splitterProperties;
        private Panel pnlLog;
        private Splitter splitterLog;
        private TextBox mmoMappingLog;
        private Panel panel1;
        private Button btnSendLog;
        private ToolStripMenuItem takeFormScreenshotToolStripMenuItem;
        private ToolStripMenuItem onlineHelpToolStripMenuItem;
        private SaveFileDialog dlgSaveFile;
        private ToolStripDropDownButton btnTools;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem takeFormScreenshotToolStripMenuItem1;
        private ToolStripMenuItem onlineHelpToolStripMenuItem1;
        private Button btnMaximizeMinimize;
        private Label lblEntriesAvailable;
        private ImageList imageList1;
        private ToolTip toolTip;

        public MainForm(IEnumerable<string> args)
        {
            // Registered before anything else so exceptions thrown during the rest of construction
            // reach GeneralExHandler.
            SetExceptionHandler();
            this.InitializeComponent();
            ResFiles = new ExternalTranslationResources();
            options = MappingFileReader.LoadMappingOptions();
            
            // Must run before StartupMinimizeLog, which reads the tooltip text through res.
            CreateResourceManager();

            this.StartupMinimizeLog();
            var commandLine = new CommandLine(args);
            
            
            // With the required parameters the form runs embedded in a host window; without them
            // it opens stand-alone.
            if (commandLine.HasRequiredParams())
            {
                // ShowDialog is modal, so in this branch the constructor does not return until the
                // dialog closes.
                ShowEmbedded(commandLine);
            }
            
            else
            {
                ShowStandAlone();
            }
        }

        private void ShowStandAlone()
        {
            standAlone = true;
            InitControlsForStandaloneMode();
            // Show is not modal, so the constructor returns and the Load event then runs
            // MainForm_Load.
            Show();
        }

        private void ShowEmbedded(CommandLine commandLine)
        {
            try
            {
                standAlone = false;
                ReadCommandLineParameters(commandLine);
                LoadTranslatedStrings();
                InitControlsForEmbeddedMode();
            }
            finally
            {
                // In the finally block, so the dialog still opens, owned by the window whose
                // handle ResFiles holds, even if reading parameters or strings throws.
                windowWrapper = new WindowWrapper(new IntPtr(ResFiles.Handle));
                ShowDialog(windowWrapper);
            }
        }
        private void ReadCommandLineParameters(CommandLine commandLine)
        {
            commandLine.SetParams(ResFiles);
           
            // Always enables the timer here, because this path runs only after standAlone was set
            // to false.
            tmrResizeEmbedded.Enabled = !standAlone;
        }
        private void InitControlsForStandaloneMode()
        {
            // Leaves the timer on, as the designer also enables it; tmrResizeEmbedded_Tick returns
            // at once in stand-alone mode.
            tmrResizeEmbedded.Enabled = standAlone;
            FormBorderStyle = FormBorderStyle.Sizable;
            // Stand-alone mode uses the File and Tools menus of menuMain instead of the toolbar
            // drop-down.
            btnTools.Visible = false;
        }
        private void InitControlsForEmbeddedMode()
        {
            // Embedded mode hides the whole menu bar and keeps the form out of the taskbar; the
            // toolbar's Tools drop-down stays as the only menu.
            fileToolStripMenuItem.Visible = false;
            helpToolStripMenuItem.Visible = false;
            menuMain.Visible = false;
            ShowInTaskbar = false;
        }
        private void LoadTranslatedStrings()
        {
            try
            {
                translatedStringsReader.LoadStrings(ResFiles.TranslatedDataFileName);
            }
            catch
            {
                // Any failure is only recorded here; the message appears in the log after
                // MainForm_Load has finished loading.
                showInvalidResourceFormatError = true;
            }
        }
        
        private void CreateResourceManager()
        {
            // set the resource manager
            this.res = new ResourceManager("NetFormEditor.Properties.Resources", typeof(MainForm).Assembly);
        }

        [SecurityPermission(SecurityAction.Demand, Flags = SecurityPermissionFlag.ControlAppDomain)]
        private static void SetExceptionHandler()
        {
            AppDomain.CurrentDomain.UnhandledException += GeneralExHandler;
        }
  
        /// <summary>
        /// Runs when the form is first shown, in both modes, and loads the native and translated
        /// files named in ResFiles only when RequiredFilesExist reports them present.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            //evaluates what form to load.
            Cursor = Cursors.WaitCursor;
            try
            {
                // check if the resource file exists
              
                if (ResFiles.RequiredFilesExist())
                {
                    MainForm_LoadResxForm(ResFiles.NativeResourceFileName, ResFiles.TranslatedResourceFileName);
                }
            }
            finally
            {
                if (showInvalidResourceFormatError)
                {
                    // Runs after MainForm_LoadResxForm has rebuilt the log box, so the
                    // invalid-format message is appended after the mapping log instead of being
                    // overwritten.
                    ShowInvalidResourceMessage();
                }
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Closes both containers and clears the references, so the next InitContainer call builds
        /// new ones for the new file.
        /// </summary>
        private void CloseEditorWindow()
        {
            //close form if it is not null
            if (frmEditor != null)
            {
                frmEditor.Close();
                frmEditor = null;
            }
            if (frmViewer != null)
            {
                frmViewer.Close();
                frmViewer = null;
            }
        }

        /// <summary>
        /// Handler for unhandled exceptions in the AppDomain; it formats the exception's ToString,
        /// its Message, a newline and its StackTrace into one message.
        /// </summary>
        private static void GeneralExHandler(Object sender, UnhandledExceptionEventArgs args)
        {
            Exception e = (Exception)args.ExceptionObject;

            string message = string.Format("{0}{1}{2}{3}", e, e.Message, Environment.NewLine, e.StackTrace);
            // Trace output is compiled into this file because TRACE is defined at its top.
            Trace.Write(message);
            MessageBox.Show(message);

        }

        private void ShowEditorWindow()
        {
           // Show only if hidden, so a reload does not disturb a window the user already sees.
           if(!frmEditor.Visible)
           {
            frmEditor.Show();
           }
        }
        private void ShowInvalidResourceMessage()
        {
            // Nothing is written when the resource manager is missing, because the message text
            // comes from it.
            if (res == null)
            {
                return;
            }
            var message = res.GetString("errInvalidResourceFormat");
            // Example: an empty log becomes the message alone, while a log holding "A" becomes
            // "A", a newline, then the message.
            mmoMappingLog.Text = MappingLogIsEmpty()
                                    ? string.Format("{0}", message)
                                    : string.Format("{0}{1}{2}", mmoMappingLog.Text, Environment.NewLine, message);
        }
        private void ShowErrorLog(Exception e)
        {

            var message = string.Format("{0}{1}{2}{3}", e, e.Message, Environment.NewLine, e.StackTrace);
             

            // Into logText, from which InitControlsOnResourceLoad rebuilds the log box after the load.
            logText = string.IsNullOrEmpty(logText)
                ? string.Format("{0}", message) 
                : string.Format("{0}{1}{2}", logText, Environment.NewLine, message);
        }

        /// <summary>
        /// Handler for the control factory's OnMapped event, which is subscribed only for the
        /// editor container; each call replaces logText with a formatted resource string whose
        /// argument 0 is the previous log plus a newline.
        /// </summary>
        private void ShowMapping(Object sender, MappingEventArgs e)
        {
            var logTextTmp = string.Empty;

            // The separator is added only when the log already has text, so the first entry has no
            // leading blank line.
            if (logText.Length > 0)
            {
                logTextTmp = string.Format("{0}{1}", logText, Environment.NewLine);
            }

            if (res == null){return;}

            switch (e.MappingType)
            {
                case MappingType.mtNone:
                    // Argument 1 is the control name with its source type in parentheses, for
                    // example "btnOk (Button)".
                    logText = string.Format(res.GetString("Mapped1"), logTextTmp, e.ControlName + " (" + e.SourceControlType + ")");

                    // When the options exclude components that are not visualized, the
                    // property-list entry keyed by the name, a space and the source type is passed
                    // to RemoveLastItem.
                    if (!options.IncludeNotVisualizedComponents)
                    {
                        frmProperties.RemoveLastItem(e.ControlName + " " + e.SourceControlType);
                    }
                    break;
                case MappingType.mtFallback:
                    logText = string.Format(res.GetString("Mapped2"), logTextTmp, e.ControlName + " (" + e.SourceControlType + ")");
                    break;
                case MappingType.mtMapping:
                    // Only the mapping case has a third argument, the destination control type.
                    logText = string.Format(res.GetString("Mapped3"), logTextTmp, e.ControlName + " (" + e.SourceControlType + ")", e.DestControlType);

                    break;

            }
        }

        /// <summary>
        /// Loads a form from a native resx file into the viewer and from a translated resx file
        /// into the editor; menu loads and option reloads pass the same file for both.
        /// </summary>
        private void MainForm_LoadResxForm(string fileName, string translatedFileName)
        {
            Argument.NotNull(fileName, "fileName");
            Argument.NotNull(translatedFileName, "translatedFileName");

            string formSize = string.Empty;
            try
            {
                // Reloaded on every load so changes made in the options dialog take effect.
                options = MappingFileReader.LoadMappingOptions();

               
                loadedResourceFileName = fileName;
                   
                CloseEditorWindow();

                mmoMappingLog.Text = string.Empty;
                logText = string.Empty;

                #region Reader

                //Reader stream to read resource file
                var nativeReader = new ResourceReader20();

                string defaultKey;
               //Reader stream to read resource file
               var translatedReader = new ResourceReader20();
               // Must run before BuildContainer, which uses the containers and the property window
               // it creates; only the translated reader is bound to the editor and property
               // window.
               InitContainer(translatedReader);
               
                //Loads form information from the resource resource into the reader object
                nativeReader.HandleResxEntities(fileName);

                //Fills reader with form resource data
                translatedReader.HandleResxEntities(translatedFileName);

                // Both calls write defaultKey and formSize, so the values from the editor build,
                // which runs second, are the ones used afterwards.
                BuildContainer(frmViewer, nativeReader, false, out defaultKey, out formSize);
                BuildContainer(frmEditor, translatedReader, true, out defaultKey, out formSize);
                ShowEditorWindow();
              

                ShowPropertiesWindowAndDepandantControls();
                // Selects the form's own entry, the defaultKey set by SetFormProperties, in the
                // property list.
                frmProperties.SelectedItem = defaultKey;

                #endregion
            }
            catch (Exception e)
            {
                // The exception is only added to logText; the finally block then copies it into
                // the log box.
                ShowErrorLog(e);
            }
            finally
            {
                // Runs on success and on failure; formSize stays empty if the failure came before
                // BuildContainer set it.
                InitControlsOnResourceLoad(fileName, formSize);
            }
        }

        /// <summary>
        /// Fills a container with controls from the reader's entities, processing all level-0
        /// entities, then all level-1 entities, and so on up to the maximum level.
        /// </summary>
        private void BuildContainer(ResxContainer container, ResourceReader20 resourceReader, bool editorContainer, out string defaultKey,
                                   out string formSize)
        {
         
            formSize = string.Empty;
            defaultKey = string.Empty;

            var controlFactory = new ResxControlFactory();
            var layoutClass = new ResxLayouts();
           

            if (editorContainer)
            {
              // Only the editor build reports mappings, so the log lists each control once, not
              // once per container.
              controlFactory.OnMapped += ShowMapping;
            }

            container.SuspendLayout();
         
            var maxlevel = resourceReader.GetMaxLevel();
            // With entities at levels 0, 1 and 2 the entity list is scanned three times, and each
            // pass handles only the entities of its own level.
            for (int level = 0; level <= maxlevel; level++)
            {
                foreach (ResxEntity entity in resourceReader.LstEntites)
                {
                    if (entity.Level == level)
                    {
                        if (frmProperties != null)
                        {
                            // Every entity, including the form itself, gets an entry in the
                            // property list, under the key from GetKey.
                            frmProperties.AddItem(entity.GetKey());
                        }

                        if (entity.NotFormKey())
                        {
                            var child = container.CreateControl(entity, controlFactory, layoutClass);
                            if (child != null)
                            {
                                if (editorContainer && frmProperties != null)
                                {
                                    // In the editor each newly created control becomes the
                                    // selected object, so the last control created stays selected
                                    // after the loop.
                                    frmProperties.SelectedObject = child;
                                }
                            }
                        }
                        else
                        {
                            try
                            {
                                // The form entity sets the container's own properties and supplies
                                // the default key and size returned through the out parameters.
                                container.SetFormProperties(entity, controlFactory, out defaultKey, out formSize);

                                //Fires if a control has been selected
                                container.BaseControl.OnSelected += BaseControl_OnSelected;
                            }
                            //on error go to the next form
                            catch (Exception e)
                            {
                                // A failing form entity is only traced, and the loop continues
                                // with the remaining entities.
                                Trace.WriteLine(e.StackTrace);
                            }
                        }
                    }
                }


            }
            // Layout was suspended during creation so all controls are placed in one layout pass
            // here.
            container.ResumeLayout(false);
            container.PerformLayout();
        }

        private void ShowPropertiesWindowAndDepandantControls()
        {
            // When the window is already visible the panel and splitter are left as they are.
            if(frmProperties.Visible)
            {
                return;
            }
            frmProperties.Show();
            splitterProperties.Visible = true;
            pnlPropertyEditor.Visible = true;

        }

        /// <summary>
        /// Applies the form size from the build to both containers and copies logText into the log
        /// box, followed by the resource text LastLogMessage.
        /// </summary>
        private  void InitControlsOnResourceLoad(string fileName,string formSize)
        {
            frmEditor.SetSize(formSize);
            frmViewer.SetSize(formSize);
            mmoMappingLog.Text = logText + Environment.NewLine + res.GetString("LastLogMessage");

            SetTranslationTabName(fileName);
            btnShowTranslationWindow.Checked = true;
            // The hint label shows only when there is log text and the log panel is collapsed.
            lblEntriesAvailable.Visible = IsEntriesAvailable();

        }

        private bool IsEntriesAvailable()
        {
            // A height of 17 is the collapsed state set by MinimizeLog and StartupMinimizeLog; 120
            // is the expanded state.
            return (logText.Length > 0) && (pnlLog.Height <= 17);
        }

        /// <summary>
        /// Labels the translation toggle with the target language: in stand-alone mode from the
        /// file name, in embedded mode from the command-line target language.
        /// </summary>
        private void SetTranslationTabName(string fullFileName)
        {
            if(standAlone)
            {
                var fileName = Path.GetFileName(fullFileName);


                // Takes the second dot-separated part of the name, so "Form1.de.resx" yields "de",
                // which CultureInfo turns into the English name "German".
                var isoLanguage = fileName.Split('.')[1];
                try
                {
                    var cultureInfo = new CultureInfo(isoLanguage);
                    if(res!=null)
                    {
                        btnShowTranslationWindow.Text = string.Format(res.GetString("InLanguage"), cultureInfo.EnglishName);
                    }
                }
                catch (ArgumentException)
                {
                    // The CultureInfo constructor throws an ArgumentException-derived exception
                    // for unknown culture names, which leaves the plain label.
                    btnShowTranslationWindow.Text = "Translation";
                }
            }
            else
            {
                if(res!=null)
                {
                    btnShowTranslationWindow.Text = string.Format(res.GetString("InLanguage"), ResFiles.TargetLanguage);
                }
            }
        }
        
        private void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                dlgOpenFile.CheckFileExists = true;
                dlgOpenFile.CheckPathExists = true;
                dlgOpenFile.Title = res.GetString("OpenTitle");
                dlgOpenFile.ValidateNames = true;
                dlgOpenFile.Filter = res.GetString("ResxFiles");

                if (dlgOpenFile.ShowDialog() == DialogResult.OK)
                {
                    Cursor = Cursors.WaitCursor;
                    // The chosen file is passed as both native and translated file, so viewer and
                    // editor start from the same content.
                    MainForm_LoadResxForm(dlgOpenFile.FileName, dlgOpenFile.FileName);
                }
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        //Handler for the control that has been selected
        private void BaseControl_OnSelected(Object sender, SelectedEventArgs args)
        {
            frmProperties.SelectedObject = args.SelectedControl;

            //key of every control in the selected list is unique, because name + type is unique


            frmProperties.SelectedItem = args.SelectedControl.Name + " " + ((IResxControl)args.SelectedControl).BaseControl.AssemblyFullPath;
        }

        #region Properties Handling

        /// <summary>
        /// Creates missing containers and always builds a new property window, then connects the
        /// event chain among them for the given reader.
        /// </summary>
        private void InitContainer(ResourceReader20 resourceReader)
        {
            //editor-Mode, this is the form shown on the screen
            if (frmEditor == null)
            {
                frmEditor = new ResxContainer();

                if (!standAlone)
                {
                    // The coordinate log file exists only in embedded mode, where ResFiles was
                    // filled from the command line.
                    frmEditor.coordLog.Load(ResFiles.CoordDataFileName);
                }
                frmEditor.OwnerHandle = ResFiles.FormHandle;
                frmEditor.ViewerMode = false;
                frmEditor.FormClosing += frmEditor_FormClosing;
                // Both containers are MDI children of this form, which the designer makes an MDI
                // container.
                frmEditor.MdiParent = this;
            }

            // the viewer
            if (frmViewer == null)
            {
                frmViewer = new ResxContainer();
                frmViewer.OwnerHandle = ResFiles.FormHandle;
                frmViewer.ViewerMode = true;
                // Closing either container runs the same handler, which clears frmEditor and
                // closes the property window.
                frmViewer.FormClosing += frmEditor_FormClosing; //Do here the same : frmEditor
                frmViewer.MdiParent = this;
            }

            //property window
            frmProperties = new PropertyWindow();
            frmProperties.PropReader = translatedStringsReader;
            frmProperties.TopLevel = false;
            pnlPropertyEditor.Controls.Add(frmProperties);
            frmProperties.Dock = DockStyle.Fill;
            frmProperties.ResourceReader20 = resourceReader;
            frmProperties.TranslatedFileName = ResFiles.TranslatedPropertiesFileName;
            // Selecting in the property window selects the control in the editor, and selecting in
            // the editor updates the property window.
            frmProperties.OnControlSelected += PropertyWindowControlSelected;
            frmProperties.OnPropertyChanged += PropertyChanged;
            frmEditor.OnControlSelected += frmProperties.EditorControlSelected;

            // reader  the translated one 
            frmEditor.ResourceReader20 = resourceReader;

            //used to save the data.
            frmEditor.translatedFileName = ResFiles.TranslatedPropertiesFileName;
            // Edits from both the editor and the property window go to PropertyChanged.
            frmEditor.OnPropertyChanged += PropertyChanged;
        }

        /// <summary>
        /// In embedded mode every change writes the whole translated reader to the translated
        /// resource file; stand-alone mode saves only through the Save menu.
        /// </summary>
        private void PropertyChanged(Object sender, EventArgs args)
        {
            if (!standAlone)
            {
                ResourceWriter20.SaveResource(ResFiles.TranslatedResourceFileName ,frmProperties.ResourceReader20);
            }
        }
        //close the editor and properties window when the resource reader window closes
        private void frmEditor_FormClosing(Object sender, EventArgs args)
        {
            // Cleared whichever container is closing, because both containers use this handler.
            frmEditor = null;

            if (frmProperties == null)
            {
                return;
            }
            frmProperties.Close();
            frmProperties = null;
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Nothing is saved before a file has been loaded.
            if (frmEditor == null)
            {
                return;
            }
            
            var saveFileDialog = new SaveFileDialog();

            saveFileDialog.Filter = res.GetString("ResxFiles");
            // FilterIndex is 1-based, so this preselects the second filter pair in the ResxFiles
            // resource string.
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.RestoreDirectory = true;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Saves the property window's reader, which is the translated reader from the last
                // load.
                ResourceWriter20.SaveResource(saveFileDialog.FileName, frmProperties.ResourceReader20);
            }
        }
        #endregion
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void PropertyWindowControlSelected(Object sender,
                                                   PropertyControlSelectedEventArgs e)
        {
            // Assumes an editor exists; property-window selections only arrive after a load has
            // created one.
            frmEditor.SelectControlByName(e.ControlName);
        }

        private void menuMain_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
        }

        private void OptionsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ShowOptionsDialog();
        }

        /// <summary>
        /// Shared by the Tools menu and the toolbar drop-down; after OK it offers to reload the
        /// last file so the new options apply.
        /// </summary>
        private void ShowOptionsDialog()
        {
            var optionsWindow = new VisualEditorOptionsWindow();
            optionsWindow.StartPosition = FormStartPosition.CenterParent;
            if (optionsWindow.ShowDialog(this) == DialogResult.OK)
            {
                if (loadedResourceFileName.Length > 0)
                {
                    string message = res.GetString("msgReloadQuestion");
                    string title = res.GetString("Resourcereload");

                    if (MessageBox.Show(this, message, title, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Reloads with the same file as native and translated, as a menu load
                        // does.
                        MainForm_LoadResxForm(loadedResourceFileName, loadedResourceFileName);
                    }
                }
            }
        }
      
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var box = new AboutBox();
            box.StartPosition = FormStartPosition.CenterParent;
            box.Show(this);
        }

        /// <summary>
        /// Swaps the editor for the viewer: the property panel is hidden, the editor's position
        /// saved and switched to viewer mode, and the viewer shown at that position.
        /// </summary>
        private void btnShowSourceWindow_Click(object sender, EventArgs e)
        {
            if (frmProperties != null)
            {
                if (frmProperties.Visible)
                {
                    frmProperties.Hide();
                }
                pnlPropertyEditor.Visible = false;
                splitterProperties.Visible = false;
            }
            if (frmEditor != null)
            {
                childTop = frmEditor.Top;
                childLeft = frmEditor.Left;

                if (frmEditor.Visible)
                {
                    frmEditor.Hide();
                }

                frmEditor.ViewerMode = true;
            }

            if (frmViewer != null)
            {
                if (!frmViewer.Visible)
                {
                    frmViewer.Show();
                }

                frmViewer.Top = childTop;
                frmViewer.Left = childLeft;
            }
            // The two toolbar buttons act as a pair, so checking one clears the other.
            btnShowTranslationWindow.Checked = false;
           
           }

        /// <summary>
        /// Reverse of btnShowSourceWindow_Click: the property panel is shown, the viewer's position
        /// saved and hidden, and the editor shown there in edit mode.
        /// </summary>
        private void btnShowTranslationWindow_Click(object sender, EventArgs e)
        {
            if (frmProperties != null)
            {
                if (!frmProperties.Visible)
                {
                    frmProperties.Show();
                }
                pnlPropertyEditor.Visible = true;
                splitterProperties.Visible = true;
            }

            if (frmViewer != null)
            {
                childTop = frmViewer.Top;
                childLeft = frmViewer.Left;

                if (frmViewer.Visible)
                {
                    frmViewer.Hide();
                }
            }
            if (frmEditor != null)
            {
                
                if(!frmEditor.Visible)
                {
                    // ViewerMode is set before Show and again below, so the editor is in edit mode
                    // whether it was hidden or already visible.
                    frmEditor.ViewerMode = false;
                    frmEditor.Show();
                }


                frmEditor.Top = childTop;
                frmEditor.Left = childLeft;
                frmEditor.ViewerMode = false;
            }
            
            btnShowSourceWindow.Checked = false;
        }

        /// <summary>
        /// Runs every tick in embedded mode, copying the host window's rectangle onto this form so
        /// the editor covers the host.
        /// </summary>
        private void tmrResizeEmbedded_Tick(object sender, EventArgs e)
        {
            if(standAlone)
            {
                return;
            }
            var rect = Win32ApiInteraction.GetWindowRectangle(ResFiles.Handle);

            // A host rectangle of 0 by 0 hides the editor until the host reports a real size
            // again.
            if (EmptyRectangle(rect))
            {
                Hide();
                return;
            }
    
            // Each property is written only when it differs, so unchanged ticks cause no resize or
            // move.
            if (Height != rect.Height) Height = rect.Height;
            if (Width != rect.Width) Width = rect.Width;

            if (Top != rect.Top) Top = rect.Top;
            if (Left != rect.Left) Left = rect.Left;

            if (!Visible)
            {
                //Bring formeditor on top of the owner
                TopMost = true;
                // Briefly setting TopMost puts the reappearing form above its owner; clearing it
                // afterwards lets other windows cover it again.
                Visible = true;
                BringToFront();
                TopMost = false;
            }
            Invalidate();
        }

        private static bool EmptyRectangle(Rectangle rect)
        {
            // Only both sizes at zero count: 0 by 0 is empty, while 0 by 50 is not.
            return (rect.Width == 0 && rect.Height == 0);
        }

        private void btnSendLog_Click(object sender, EventArgs e)
        {
            // A log that is empty or holds only whitespace is not sent; a message is shown
            // instead.
            if (!MappingLogIsEmpty())
            {
                var logSender = new LogSender();
                logSender.Send(mmoMappingLog.Text);
                
            }
            else
            {
                MessageBox.Show(res.GetString("msgEmptyLog"));
            }
        }

        private bool MappingLogIsEmpty()
        {
            return( mmoMappingLog.Text.Trim().Length==0);
        }

        private void mmoMappingLog_TextChanged(object sender, EventArgs e)
        {
           
        }

        private void MainForm_KeyPress(object sender, KeyPressEventArgs e)
        {
          
        }

        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
           
        }

        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {

        }

        private void MainForm_Activated(object sender, EventArgs e)
        {
           HideFromAltTab();
        }

        /// <summary>
        /// Called on every activation, but only an embedded form is removed from the Alt+Tab list.
        /// </summary>
        private void HideFromAltTab()
        {
            if (standAlone)
            {
                return;
            }

             Win32ApiInteraction.HideFromAlTab(Handle);
        }

        
        private void onlineHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
         OnlineHelp();
        }

        private void OnlineHelp()
        {
            // Opens the help address from the resources through the shell, so the system's default
            // handler opens it.
            var info = new ProcessStartInfo();

            info.Verb = "open";
            info.FileName = res.GetString("OnlineHelpUrl");
            info.UseShellExecute = true;
            Process.Start(info);

        }

        private void fileToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void takeFormScreenshotToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TakeFormScreenshot();
        }

        /// <summary>
        /// Saves an image of the editor as PNG whatever file extension is chosen; failures are only
        /// traced.
        /// </summary>
        private void TakeFormScreenshot()
        {
            if (frmEditor == null)
            {
                return;
            }

            if (dlgSaveFile.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string fileName = dlgSaveFile.FileName;
            try
            {
                // The using block disposes the bitmap after it is saved.
                using (Bitmap screenshot = frmEditor.CaptureScreen())
                {
                    //Save the screenshot as a png
                    screenshot.Save(fileName, ImageFormat.Png);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine(e.StackTrace);
            }
        }

        private void testToolStripMenuItem1_Click_1(object sender, EventArgs e)
        {
            
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowOptionsDialog();
        }

        private void takeFormScreenshotToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            TakeFormScreenshot();
        }

        private void onlineHelpToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            OnlineHelp();
        }
        /// <summary>
        /// Collapses the log panel to 17 pixels and shows the entries hint when logText has
        /// content; image index 1 is the maximize image.
        /// </summary>
        private void MinimizeLog()
        {
            toolTip.RemoveAll();
            toolTip.SetToolTip(btnMaximizeMinimize, res.GetString("ExpandLog"));

            pnlLog.Height = 17;
            lblEntriesAvailable.Visible = (!String.IsNullOrEmpty(logText));
            btnMaximizeMinimize.ImageIndex = 1;
        }
        /// <summary>
        /// Same as MinimizeLog except that the hint is always hidden, because no log exists yet at
        /// startup.
        /// </summary>
        private void StartupMinimizeLog()
        {
            toolTip.RemoveAll();
            toolTip.SetToolTip(btnMaximizeMinimize, res.GetString("ExpandLog"));

            pnlLog.Height = 17;
            lblEntriesAvailable.Visible = false;
            btnMaximizeMinimize.ImageIndex = 1;
        }
        /// <summary>
        /// Toggles the log panel: at 17 pixels or less it expands to 120 with the minimize image at
        /// index 0, otherwise it collapses.
        /// </summary>
        private void btnMaximizeMinimize_Click(object sender, EventArgs e)
        {
            if (pnlLog.Height <= 17)
            {
                btnMaximizeMinimize.ImageIndex = 0;
                toolTip.RemoveAll();
                toolTip.SetToolTip(btnMaximizeMinimize, res.GetString("MinimizeLog"));
                pnlLog.Height = 120;
                lblEntriesAvailable.Visible = false;
            }
            else
            {
                MinimizeLog();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the timer, image list and tooltip that were registered with components.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu, toolbar, property panel and log panel; the form starts borderless,
        /// which stand-alone mode changes to sizable, and the resize timer starts enabled with a 1
        /// ms interval.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.menuMain = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.loadToolStripMenuItem = new ToolStripMenuItem();
            this.saveToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.mnuTools = new ToolStripMenuItem();
            this.OptionsToolStripMenuItem1 = new ToolStripMenuItem();
            this.takeFormScreenshotToolStripMenuItem = new ToolStripMenuItem();
            this.onlineHelpToolStripMenuItem = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.dlgOpenFile = new OpenFileDialog();
            this.tmrResizeEmbedded = new System.Windows.Forms.Timer(this.components);
            this.tbrMain = new ToolStrip();
            this.btnShowSourceWindow = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.btnShowTranslationWindow = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.btnTools = new ToolStripDropDownButton();
            this.optionsToolStripMenuItem = new ToolStripMenuItem();
            this.takeFormScreenshotToolStripMenuItem1 = new ToolStripMenuItem();
            this.onlineHelpToolStripMenuItem1 = new ToolStripMenuItem();
            this.pnlPropertyEditor = new Panel();
            this.splitterProperties = new Splitter();
            this.pnlLog = new Panel();
            this.lblEntriesAvailable = new Label();
            this.btnMaximizeMinimize = new Button();
            this.imageList1 = new ImageList(this.components);
            this.mmoMappingLog = new TextBox();
            this.panel1 = new Panel();
            this.btnSendLog = new Button();
            this.splitterLog = new Splitter();
            this.dlgSaveFile = new SaveFileDialog();
            this.toolTip = new ToolTip(this.components);
            this.menuMain.SuspendLayout();
            this.tbrMain.SuspendLayout();
            this.pnlLog.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuMain
            // 
            this.menuMain.Items.AddRange(new ToolStripItem[] {
                this.fileToolStripMenuItem,
                this.mnuTools,
                this.helpToolStripMenuItem});
            resources.ApplyResources(this.menuMain, "menuMain");
            this.menuMain.Name = "menuMain";
            this.menuMain.ItemClicked += new ToolStripItemClickedEventHandler(this.menuMain_ItemClicked);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.loadToolStripMenuItem,
                this.saveToolStripMenuItem,
                this.toolStripSeparator1,
                this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            this.fileToolStripMenuItem.Click += new EventHandler(this.fileToolStripMenuItem_Click);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            resources.ApplyResources(this.loadToolStripMenuItem, "loadToolStripMenuItem");
            this.loadToolStripMenuItem.Click += new EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            resources.ApplyResources(this.saveToolStripMenuItem, "saveToolStripMenuItem");
            this.saveToolStripMenuItem.Click += new EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            resources.ApplyResources(this.exitToolStripMenuItem, "exitToolStripMenuItem");
            this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // mnuTools
            // 
            this.mnuTools.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.mnuTools.DropDownItems.AddRange(new ToolStripItem[] {
                this.OptionsToolStripMenuItem1,
                this.takeFormScreenshotToolStripMenuItem,
                this.onlineHelpToolStripMenuItem});
            this.mnuTools.Name = "mnuTools";
            resources.ApplyResources(this.mnuTools, "mnuTools");
            // 
            // OptionsToolStripMenuItem1
            // 
            this.OptionsToolStripMenuItem1.Name = "OptionsToolStripMenuItem1";
            resources.ApplyResources(this.OptionsToolStripMenuItem1, "OptionsToolStripMenuItem1");
            this.OptionsToolStripMenuItem1.Click += new EventHandler(this.OptionsToolStripMenuItem1_Click);
            // 
            // takeFormScreenshotToolStripMenuItem
            // 
            this.takeFormScreenshotToolStripMenuItem.Name = "takeFormScreenshotToolStripMenuItem";
            resources.ApplyResources(this.takeFormScreenshotToolStripMenuItem, "takeFormScreenshotToolStripMenuItem");
            this.takeFormScreenshotToolStripMenuItem.Click += new EventHandler(this.takeFormScreenshotToolStripMenuItem_Click);
            // 
            // onlineHelpToolStripMenuItem
            // 
            this.onlineHelpToolStripMenuItem.Name = "onlineHelpToolStripMenuItem";
            resources.ApplyResources(this.onlineHelpToolStripMenuItem, "onlineHelpToolStripMenuItem");
            this.onlineHelpToolStripMenuItem.Click += new EventHandler(this.onlineHelpToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            resources.ApplyResources(this.aboutToolStripMenuItem, "aboutToolStripMenuItem");
            this.aboutToolStripMenuItem.Click += new EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // dlgOpenFile
            // 
            resources.ApplyResources(this.dlgOpenFile, "dlgOpenFile");
            // 
            // tmrResizeEmbedded
            // 
            this.tmrResizeEmbedded.Enabled = true;
            this.tmrResizeEmbedded.Interval = 1;
            this.tmrResizeEmbedded.Tick += new EventHandler(this.tmrResizeEmbedded_Tick);
            // 
            // tbrMain
            // 
            this.tbrMain.Items.AddRange(new ToolStripItem[] {
                this.btnShowSourceWindow,
                this.toolStripSeparator2,
                this.btnShowTranslationWindow,
                this.toolStripSeparator3,
                this.btnTools});
            resources.ApplyResources(this.tbrMain, "tbrMain");
            this.tbrMain.Name = "tbrMain";
            // 
            // btnShowSourceWindow
            // 
            this.btnShowSourceWindow.CheckOnClick = true;
            this.btnShowSourceWindow.DisplayStyle = ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.btnShowSourceWindow, "btnShowSourceWindow");
            this.btnShowSourceWindow.Name = "btnShowSourceWindow";
            this.btnShowSourceWindow.Click += new EventHandler(this.btnShowSourceWindow_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // btnShowTranslationWindow
            // 
            this.btnShowTranslationWindow.CheckOnClick = true;
            this.btnShowTranslationWindow.DisplayStyle = ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.btnShowTranslationWindow, "btnShowTranslationWindow");
            this.btnShowTranslationWindow.Name = "btnShowTranslationWindow";
            this.btnShowTranslationWindow.Click += new EventHandler(this.btnShowTranslationWindow_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // btnTools
            // 
            this.btnTools.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.btnTools.DropDownItems.AddRange(new ToolStripItem[] {
                this.optionsToolStripMenuItem,
                this.takeFormScreenshotToolStripMenuItem1,
                this.onlineHelpToolStripMenuItem1});
            resources.ApplyResources(this.btnTools, "btnTools");
            this.btnTools.Name = "btnTools";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            this.optionsToolStripMenuItem.Click += new EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // takeFormScreenshotToolStripMenuItem1
            // 
            this.takeFormScreenshotToolStripMenuItem1.Name = "takeFormScreenshotToolStripMenuItem1";
            resources.ApplyResources(this.takeFormScreenshotToolStripMenuItem1, "takeFormScreenshotToolStripMenuItem1");
            this.takeFormScreenshotToolStripMenuItem1.Click += new EventHandler(this.takeFormScreenshotToolStripMenuItem1_Click);
            // 
            // onlineHelpToolStripMenuItem1
            // 
            this.onlineHelpToolStripMenuItem1.Name = "onlineHelpToolStripMenuItem1";
            resources.ApplyResources(this.onlineHelpToolStripMenuItem1, "onlineHelpToolStripMenuItem1");
            this.onlineHelpToolStripMenuItem1.Click += new EventHandler(this.onlineHelpToolStripMenuItem1_Click);
            // 
            // pnlPropertyEditor
            // 
            resources.ApplyResources(this.pnlPropertyEditor, "pnlPropertyEditor");
            this.pnlPropertyEditor.Name = "pnlPropertyEditor";
            // 
            // splitterProperties
            // 
            resources.ApplyResources(this.splitterProperties, "splitterProperties");
            this.splitterProperties.Name = "splitterProperties";
            this.splitterProperties.TabStop = false;
            // 
            // pnlLog
            // 
            this.pnlLog.Controls.Add(this.lblEntriesAvailable);
            this.pnlLog.Controls.Add(this.btnMaximizeMinimize);
            this.pnlLog.Controls.Add(this.mmoMappingLog);
            this.pnlLog.Controls.Add(this.panel1);
            resources.ApplyResources(this.pnlLog, "pnlLog");
            this.pnlLog.Name = "pnlLog";
            // 
            // lblEntriesAvailable
            // 
            resources.ApplyResources(this.lblEntriesAvailable, "lblEntriesAvailable");
            this.lblEntriesAvailable.Name = "lblEntriesAvailable";
            // 
            // btnMaximizeMinimize
            // 
            resources.ApplyResources(this.btnMaximizeMinimize, "btnMaximizeMinimize");
            this.btnMaximizeMinimize.ImageList = this.imageList1;
            this.btnMaximizeMinimize.Name = "btnMaximizeMinimize";
            this.toolTip.SetToolTip(this.btnMaximizeMinimize, resources.GetString("btnMaximizeMinimize.ToolTip"));
            this.btnMaximizeMinimize.UseVisualStyleBackColor = true;
            this.btnMaximizeMinimize.Click += new EventHandler(this.btnMaximizeMinimize_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "minimize.gif");
            this.imageList1.Images.SetKeyName(1, "maximize.gif");
            // 
            // mmoMappingLog
            // 
            resources.ApplyResources(this.mmoMappingLog, "mmoMappingLog");
            this.mmoMappingLog.BackColor = Color.White;
            this.mmoMappingLog.BorderStyle = BorderStyle.FixedSingle;
            this.mmoMappingLog.Name = "mmoMappingLog";
            this.mmoMappingLog.ReadOnly = true;
            this.mmoMappingLog.TextChanged += new EventHandler(this.mmoMappingLog_TextChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnSendLog);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnSendLog
            // 
            resources.ApplyResources(this.btnSendLog, "btnSendLog");
            this.btnSendLog.Name = "btnSendLog";
            this.btnSendLog.UseVisualStyleBackColor = true;
            this.btnSendLog.Click += new EventHandler(this.btnSendLog_Click);
            // 
            // splitterLog
            // 
            resources.ApplyResources(this.splitterLog, "splitterLog");
            this.splitterLog.Name = "splitterLog";
            this.splitterLog.TabStop = false;
            // 
            // dlgSaveFile
            // 
            this.dlgSaveFile.FileName = "screen.png";
            resources.ApplyResources(this.dlgSaveFile, "dlgSaveFile");
            // 
            // MainForm
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitterLog);
            this.Controls.Add(this.pnlLog);
            this.Controls.Add(this.splitterProperties);
            this.Controls.Add(this.pnlPropertyEditor);
            this.Controls.Add(this.tbrMain);
            this.Controls.Add(this.menuMain);
            this.FormBorderStyle = FormBorderStyle.None;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuMain;
            this.Name = "MainForm";
            this.Load += new EventHandler(this.MainForm_Load);
            this.Activated += new EventHandler(this.MainForm_Activated);
            this.KeyPress += new KeyPressEventHandler(this.MainForm_KeyPress);
            this.KeyUp += new KeyEventHandler(this.MainForm_KeyUp);
            this.KeyDown += new KeyEventHandler(this.MainForm_KeyDown);
            this.menuMain.ResumeLayout(false);
            this.menuMain.PerformLayout();
            this.tbrMain.ResumeLayout(false);
            this.tbrMain.PerformLayout();
            this.pnlLog.ResumeLayout(false);
            this.pnlLog.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
