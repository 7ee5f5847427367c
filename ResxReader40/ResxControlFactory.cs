/*
 * Rebuilds Windows Forms controls described by resource entries and applies their stored string
 * properties. CreateControl first tries a fixed table of standard types. Only for unknown type
 * names does it walk the mapping rules loaded in the constructor: exclusions, keyword matches,
 * scanned assemblies and fallback panels, reporting each outcome through OnMapped when logging is
 * on. SetControlProperties and GetControlSize match the control's property descriptors against the
 * entry's property list through the shared propertyName field, which FindProperty,
 * AddColletionItems and SetImageValue also read. TranslationLog writes property changes to an XML
 * file, and MappingEventArgs carries one mapping outcome to subscribers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Security.Permissions;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Collections;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;

namespace ResxReader40 {
  public sealed class ResxControlFactory {

    #region Fields

    /// <summary>
    /// Full display name of the Windows Forms assembly. It is used wherever a mapping names just
    /// "System.Windows.Forms", so that Assembly.Load receives a full name.
    /// </summary>
    private readonly string formsAssemblyFullName;
    /// <summary>
    /// Mapping switches read once in the constructor. EnableMapping, UseSmartKeyWords and
    /// UseFallbackClass each pick a branch in CreateControl, and ShowMappingLog gates
    /// RaizeOnMapped.
    /// </summary>
    private readonly EditorSettings options;
    /// <summary>
    /// Holds the exclusion and keyword rules and the list of extra assemblies. Its Load runs in the
    /// constructor before any lookup.
    /// </summary>
    private readonly MappingFileReader mappingReader = new MappingFileReader();

    /// <summary>
    /// Name of the property being matched. FindProperty compares list entries against it, so each
    /// caller sets it before List.Find. AddColletionItems and SetImageValue read the value left by
    /// SetControlProperties, so calls on one instance must not overlap.
    /// </summary>
    private string propertyName;
    #endregion

    #region Methods

    /// <summary>
    /// Loads the mapping rules, then the options, then the Forms assembly name; CreateControl
    /// depends on all three.
    /// </summary>
    public ResxControlFactory() {
      mappingReader.Load();

      options = MappingFileReader.LoadMappingOptions();

      formsAssemblyFullName = ControlFunctions.GetFormsAssemblyFullName();
    }

    /// <summary>
    /// Backing delegate for OnMapped; it stays null while nobody subscribes, which RaizeOnMapped
    /// checks.
    /// </summary>
    private event EventHandler<MappingEventArgs> mappingHandler;

    public event EventHandler<MappingEventArgs> OnMapped {
      add { mappingHandler += value; }
      remove { mappingHandler -= value; }
    }

    /// <summary>
    /// Reports one mapping outcome to OnMapped subscribers, but only when ShowMappingLog is on;
    /// otherwise nothing is raised even with subscribers attached.
    /// </summary>
    private void RaizeOnMapped(string sourceControlType, string destControlType, string controlName, MappingType mappingType) {
      if (!options.ShowMappingLog) {
        return;
      }

      if (mappingHandler != null) {
        mappingHandler(this, new MappingEventArgs(sourceControlType, destControlType, controlName, mappingType));
      }
    }

    /// <summary>
    /// With UseFallbackClass on, overwrites the caller's control with a fallback panel and logs it
    /// as mapped to Panel. Otherwise it sets the control to null and logs mtNone with an empty
    /// destination. The invisible flag picks FallBackInvisiblePanel; FallBackPanel is the other
    /// choice and receives the source type name.
    /// </summary>
    private void CreatePanelControl(ref Component control, string controlTypeName, string controlName, bool invisible) {
      if (options.UseFallbackClass) {
        if (invisible) {
          control = new FallBackInvisiblePanel();
        } else {
          control = new FallBackPanel(controlTypeName);
        }
        RaizeOnMapped(controlTypeName, "System.Windows.Forms.Panel", controlName, MappingType.mtFallback);
      } else {
        control = null;
        RaizeOnMapped(controlTypeName, string.Empty, controlName, MappingType.mtNone);
      }
    }

    /// <summary>
    /// Maps an exact full type name to a new standard control, or returns null for any name not
    /// listed, which sends CreateControl into the mapping path. Parts that already exist inside
    /// their container are not created but taken from parentControl, which must then be that
    /// container.
    /// </summary>
    private static Component CreateDefaultControl(string controlTypeName, Component parentControl, string controlName) {
      Component control;

      switch (controlTypeName) {
        case "System.Windows.Forms.Label":
          control = new System.Windows.Forms.Label();
          break;
        case "System.Windows.Forms.TextBox":
          control = new System.Windows.Forms.TextBox();
          break;
        case "System.Windows.Forms.Button":
          control = new System.Windows.Forms.Button();
          break;
        case "System.Windows.Forms.CheckBox":
          control = new System.Windows.Forms.CheckBox();
          break;
        case "System.Windows.Forms.ComboBox":
          control = new System.Windows.Forms.ComboBox();
          break;
        case "System.Windows.Forms.RadioButton":
          control = new System.Windows.Forms.RadioButton();
          break;
        case "System.Windows.Forms.ListView":
          control = new System.Windows.Forms.ListView();
          break;
        case "System.Windows.Forms.Panel":
          control = new System.Windows.Forms.Panel();
          break;
        case "System.Windows.Forms.ListBox":
          control = new System.Windows.Forms.ListBox();
          break;
        case "System.Windows.Forms.GroupBox":
          control = new System.Windows.Forms.GroupBox();
          break;
        case "System.Windows.Forms.CheckedListBox":
          control = new System.Windows.Forms.CheckedListBox();
          break;
        case "System.Windows.Forms.TabControl":
          control = new System.Windows.Forms.TabControl();
          break;
        case "System.Windows.Forms.TabPage":
          control = new System.Windows.Forms.TabPage();
          break;
        case "System.Windows.Forms.DateTimePicker":
          control = new System.Windows.Forms.DateTimePicker();
          break;
        case "System.Windows.Forms.DomainUpDown":
          control = new System.Windows.Forms.DomainUpDown();
          break;
        case "System.Windows.Forms.LinkLabel":
          control = new System.Windows.Forms.LinkLabel();
          break;
        case "System.Windows.Forms.MaskedTextBox":
          control = new System.Windows.Forms.MaskedTextBox();
          break;
        case "System.Windows.Forms.NumericUpDown":
          control = new System.Windows.Forms.NumericUpDown();
          break;
        case "System.Windows.Forms.PictureBox":
          control = new System.Windows.Forms.PictureBox();
          break;
        case "System.Windows.Forms.ProgressBar":
          control = new System.Windows.Forms.ProgressBar();
          break;
        case "System.Windows.Forms.MonthCalendar":
          control = new System.Windows.Forms.MonthCalendar();
          break;
        case "System.Windows.Forms.RichTextBox":
          control = new System.Windows.Forms.RichTextBox();
          break;
        case "System.Windows.Forms.TreeView":
          control = new System.Windows.Forms.TreeView();
          break;
        case "System.Windows.Forms.PropertyGrid":
          control = new System.Windows.Forms.PropertyGrid();
          break;
        case "System.Windows.Forms.HScrollBar":
          control = new System.Windows.Forms.HScrollBar();
          break;
        case "System.Windows.Forms.VScrollBar":
          control = new System.Windows.Forms.VScrollBar();
          break;
        case "System.Windows.Forms.TrackBar":
          control = new System.Windows.Forms.TrackBar();
          break;
        case "System.Windows.Forms.WebBrowser":
          control = new System.Windows.Forms.WebBrowser();
          break;
        case "System.Windows.Forms.TableLayoutPanel":
          control = new System.Windows.Forms.TableLayoutPanel();
          break;
        case "System.Windows.Forms.FlowLayoutPanel":
          control = new System.Windows.Forms.FlowLayoutPanel();
          break;
        case "System.Windows.Forms.SplitContainer":
          control = new System.Windows.Forms.SplitContainer();
          break;
        case "System.Windows.Forms.SplitterPanel":
          // A name ending in "Panel1" takes the first panel; any other name, e.g.
          // "splitContainer1.Panel2" or one with no suffix, takes Panel2. parentControl must be a
          // SplitContainer, or the cast throws.
          control = (controlName.EndsWith("Panel1", StringComparison.Ordinal))
              ? ((System.Windows.Forms.SplitContainer)parentControl).Panel1
              : ((System.Windows.Forms.SplitContainer)parentControl).Panel2;
          break;
        case "System.Windows.Forms.DataGrid":
          control = new System.Windows.Forms.DataGrid();
          break;
        case "System.Windows.Forms.StatusBar":
          control = new System.Windows.Forms.StatusBar();
          break;
        case "System.Windows.Forms.StatusStrip":
          control = new System.Windows.Forms.StatusStrip();
          break;
        case "System.Windows.Forms.ToolStrip":
          control = new System.Windows.Forms.ToolStrip();
          break;
        case "System.Windows.Forms.ToolStripDropDownButton":
          control = new System.Windows.Forms.ToolStripDropDownButton();
          break;
        case "System.Windows.Forms.ToolStripSplitButton":
          control = new System.Windows.Forms.ToolStripSplitButton();
          break;
        case "System.Windows.Forms.ToolStripButton":
          control = new System.Windows.Forms.ToolStripButton();
          break;
        case "System.Windows.Forms.ToolStripLabel":
          control = new System.Windows.Forms.ToolStripLabel();
          break;
        case "System.Windows.Forms.ToolStripSeparator":
          control = new System.Windows.Forms.ToolStripSeparator();
          break;
        case "System.Windows.Forms.ToolStripComboBox":
          control = new System.Windows.Forms.ToolStripComboBox();
          break;
        case "System.Windows.Forms.ToolStripTextBox":
          control = new System.Windows.Forms.ToolStripTextBox();
          break;
        case "System.Windows.Forms.ToolStripProgressBar":
          control = new System.Windows.Forms.ToolStripProgressBar();
          break;
        case "System.Windows.Forms.ToolStripStatusLabel":
          control = new System.Windows.Forms.ToolStripStatusLabel();
          break;
        case "System.Windows.Forms.ToolBar":
          control = new System.Windows.Forms.ToolBar();
          break;
        case "System.Windows.Forms.DataGridView":
          control = new System.Windows.Forms.DataGridView();
          break;
        case "System.Windows.Forms.ToolStripContainer":
          control = new System.Windows.Forms.ToolStripContainer();
          break;
        case "System.Windows.Forms.ToolStripPanel":
          // Substrings are tested in the order Top, Left, Right, Bottom, and a name holding none
          // of them gives null. parentControl must be a ToolStripContainer.
          if (controlName.Contains("TopToolStripPanel")) {
            control = ((System.Windows.Forms.ToolStripContainer)parentControl).TopToolStripPanel;
          } else {
            if (controlName.Contains("LeftToolStripPanel")) {
              control = ((System.Windows.Forms.ToolStripContainer)parentControl).LeftToolStripPanel;
            } else {
              control = (controlName.Contains("RightToolStripPanel"))
                            ? ((System.Windows.Forms.ToolStripContainer)parentControl).RightToolStripPanel
                            : ((controlName.Contains("BottomToolStripPanel"))
                                   ? ((System.Windows.Forms.ToolStripContainer)parentControl).BottomToolStripPanel
                                   : null);
            }
          }
          break;
        case "System.Windows.Forms.ToolStripContentPanel":
          // Only names containing "ContentPanel" get the container's content panel; all others
          // give null.
          control = (controlName.Contains("ContentPanel"))
                        ? ((System.Windows.Forms.ToolStripContainer)parentControl).ContentPanel
                        : null;
          break;
        default:
          control = null;
          break;
      }

      return control;
    }

    /// <summary>
    /// Builds the component for one resource entry. If it is a Control, the component is named
    /// after the entry key and added to parentControl when ControlFunctions allows. The out flag
    /// invisible is set only when an invisible fallback panel was chosen. A null type name or an
    /// unmappable type yields null.
    /// </summary>
    public Component CreateControl(ResxEntity entity, Component owner, out bool invisible, Component parentControl) {
      string controlName = entity.Key;
      string controlTypeName = entity.TypeName;
      invisible = false;

      Component control = null;

      if (controlTypeName != null) {
        control = CreateDefaultControl(controlTypeName, parentControl, controlName);
        // step stays 0 only for type names outside the standard table. Step 1 matches no case, so
        // known controls skip the mapping block entirely.
        int step = 0;

        if (control != null) {
          step = 1;
        }

        switch (step) {
          case 0: {
              // With mapping disabled, the unknown type is only reported and control stays null.
              if (!options.EnableMapping) {
                RaizeOnMapped(controlTypeName, string.Empty, controlName, MappingType.mtNone);
              } else {
                string typeFullName = entity.AssemblyFullPath;

                ExclusionMappingData exclusion = mappingReader.GetExclusion(controlTypeName);
                string destAssembly = string.Empty;

                // An exclusion whose SourceType is "*" supplies no assembly path, only a DestType.
                if (exclusion != null && string.Compare(exclusion.SourceType, "*", StringComparison.Ordinal) != 0) {
                  destAssembly = exclusion.DestPath;
                }

                string destType = string.Empty;

                if (exclusion != null) {
                  destType = exclusion.DestType;
                }

                KeywordMappingData keyWordType = null;
                // A keyword match on the control name replaces both the destination type and the
                // assembly. Clearing exclusion sends the code past the exclusion branch below, so
                // typeFullName is loaded directly. When no keyword matches, destType and
                // destAssembly keep the exclusion's values, but typeFullName is still rebuilt from
                // them.
                if (exclusion != null && options.UseSmartKeyWords && exclusion.ForAnyAbsentType) {
                  keyWordType = mappingReader.GetKeywordMapping(controlName, controlTypeName);

                  if (keyWordType != null) {
                    destAssembly = keyWordType.DestAssembly;
                    destType = keyWordType.DestType;
                  }
                  typeFullName = string.Format("{0}, {1}", destType, destAssembly);
                  exclusion = null;
                }

                // noAssembly is true when GetAssemblies returns an empty array, leaving nothing to
                // scan.
                bool noAssembly = mappingReader.GetAssemblies().Length <= 0;
                // Without a keyword match or assemblies, an exclusion whose DestType is
                // "FallBackPanel" or "FallBackInvisiblePanel" builds that panel. The break leaves
                // the switch and goes on to the naming step.
                if (keyWordType == null && noAssembly && string.Compare(destType, "FallBackPanel", StringComparison.Ordinal) == 0) {
                  CreatePanelControl(ref control, controlTypeName, controlName, false);
                  break;
                }

                if (keyWordType == null && noAssembly && string.Compare(destType, "FallBackInvisiblePanel", StringComparison.Ordinal) == 0) {
                  invisible = true;
                  CreatePanelControl(ref control, controlTypeName, controlName, true);
                  break;
                }

                // With no keyword, no exclusion and nothing to scan, there is no route to a type,
                // so null is returned at once. No OnMapped event is raised and no name is set.
                if (keyWordType == null && exclusion == null) {
                  if (noAssembly) {
                    return null;
                  }
                }

                // Once assemblies are listed they take precedence: any path from the exclusion or
                // keyword is dropped, so the scan below decides the assembly.
                if (!noAssembly) {
                  destAssembly = string.Empty;
                }

                AssemblyTypesReader typeReader = new AssemblyTypesReader();

                // Scan path: the source type name itself is looked up among the types found in the
                // listed assemblies. A missing key throws KeyNotFoundException and leads to a
                // fallback panel. An empty scan result does the same, since destAssembly then
                // stays empty. E.g. "My.Grid" found in "My.dll" gives typeFullName "My.Grid,
                // My.dll".
                if (destAssembly.Length == 0) {
                  typeReader.Load(mappingReader.GetAssemblies());

                  if (typeReader.ControlTypes.Count > 0) {
                    try {
                      destAssembly = typeReader.ControlTypes[controlTypeName];
                      typeFullName = string.Format("{0}, {1}", controlTypeName, destAssembly);
                    } catch (KeyNotFoundException) {
                      CreatePanelControl(ref control, controlTypeName, controlName, false);
                      break;
                    }
                  }

                  if (destAssembly.Length == 0) {
                    CreatePanelControl(ref control, controlTypeName, controlName, false);
                    break;
                  }
                } else if (exclusion != null) {
                  if (string.Compare(exclusion.SourceType, "*", StringComparison.Ordinal) == 0) {
                    CreatePanelControl(ref control, controlTypeName, controlName, false);
                    break;
                  }

                  // The short name "System.Windows.Forms" is swapped for the full assembly name, which
                  // the retry below loads by name.
                  destAssembly = (string.Compare(exclusion.DestPath, "System.Windows.Forms", StringComparison.Ordinal) == 0) ? formsAssemblyFullName : exclusion.DestPath;
                  typeFullName = string.Format("{0}, {1}", exclusion.DestType, formsAssemblyFullName);
                }

                // Only the part before the first comma is used, as the type name to look up; e.g.
                // "My.Grid, My.dll" gives "My.Grid". The assembly itself comes from destAssembly.
                string[] assemblyInfo = typeFullName.Split(',');
                Assembly assembly;
                try {
                  // destAssembly is first tried as a file path.
                  assembly = Assembly.LoadFrom(destAssembly);
                } catch (FileNotFoundException) {
                  // Not a file: loaded by its assembly name, the "System.Windows.Forms" short name as the
                  // full name. A second FileNotFoundException propagates to the caller.
                  destAssembly = (string.Compare(destAssembly, "System.Windows.Forms", StringComparison.Ordinal) == 0) ? formsAssemblyFullName : destAssembly;
                  assembly = Assembly.Load(destAssembly);
                }

                // GetType returns null when the assembly lacks the type, which leads to a fallback
                // panel rather than an exception.
                Type assemblyType = assembly.GetType(assemblyInfo[0]);

                if (assemblyType != null) {
                  // The found type must derive from Control, or the cast throws. It also needs a
                  // public parameterless constructor for Activator.CreateInstance.
                  control = (Control)Activator.CreateInstance(assemblyType);
                  RaizeOnMapped(controlTypeName, assemblyInfo[0], controlName, MappingType.mtMapping);
                } else {
                  CreatePanelControl(ref control, controlTypeName, controlName, false);
                }
              }
              break;
            }
        }
      }

      // Only Control instances get a name and a parent. Toolstrip items and other plain components
      // are returned unattached.
      if (control != null && control is Control) {
        ((Control)control).Name = controlName;
        if (ControlFunctions.IsParentSupportsAddMethod(control) && parentControl != null)
          ((Control)parentControl).Controls.Add((Control)control);
      }

      return control;
    }

    /// <summary>
    /// Returns the stored size string for the control. At the first descriptor named "Size" or
    /// "ClientSize", it returns that entry's value if the list has it, else the other name's value,
    /// else empty. E.g. descriptor "Size" with only "ClientSize" = "300, 200" in the list returns
    /// "300, 200". A control with neither property returns empty.
    /// </summary>
    public string GetControlSize(Control control, List<ResxProperty> propertyList) {
      PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(control);
      int propertyCount = properties.Count;

      for (int i = 0; i < propertyCount; i++) {
        PropertyDescriptor descriptor = properties[i];

        propertyName = descriptor.Name;

        if (string.Compare(propertyName, "Size", StringComparison.Ordinal) == 0 || string.Compare(propertyName, "ClientSize", StringComparison.Ordinal) == 0) {
          // propertyName is restored in finally, so the field holds the descriptor name again
          // whichever return is taken.
          string originalName = propertyName;
          try {
            ResxProperty sizeProperty = propertyList.Find(FindProperty);
            if (sizeProperty != null) {
              return propertyList.Find(FindProperty).PropertyValue;
            }
            propertyName = (string.Compare(propertyName, "ClientSize", StringComparison.Ordinal) == 0) ? "Size" : "ClientSize";
            sizeProperty = propertyList.Find(FindProperty);
            return sizeProperty != null ? sizeProperty.PropertyValue : string.Empty;
          } finally {
            propertyName = originalName;
          }
        }
      }

      return string.Empty;
    }

    /// <summary>
    /// True for every type name except exactly "System.Windows.Forms.Form", including a null
    /// TypeName, since string.Compare orders null before any string.
    /// </summary>
    public static bool IsContainer(ResxEntity entity) {
      return string.Compare(entity.TypeName, "System.Windows.Forms.Form", StringComparison.Ordinal) != 0;
    }

    /// <summary>
    /// Walks every property descriptor of the control and applies the list entry of the same name,
    /// converted from its string by the property type's TypeConverter. A control whose Text is
    /// "EditorContainer" takes its Size from the ClientSize entry. Entries with no matching
    /// descriptor are ignored, and a failing assignment is traced and skipped.
    /// </summary>
    public void SetControlProperties(Component control, List<ResxProperty> propertyList, ResxLayouts layouts) {
      PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(control);
      bool isForm = false;
      if (control is System.Windows.Forms.Control) {
        isForm = string.Compare(((Control)control).Text, "EditorContainer", StringComparison.Ordinal) == 0;
      }

      foreach (PropertyDescriptor descriptor in properties) {
        propertyName = descriptor.Name;
        ResxProperty property = propertyList.Find(FindProperty);

        if (isForm && string.Compare(propertyName, "Size", StringComparison.Ordinal) == 0) {
          propertyName = "ClientSize";
          property = propertyList.Find(FindProperty);
        }
        if (property != null) {
          // The raw LayoutSettings string is also handed to layouts, before and regardless of
          // conversion.
          if (string.Compare(propertyName, "LayoutSettings", StringComparison.Ordinal) == 0) {
            layouts.LayoutValue = property.PropertyValue;
          }
          object value = StringToPropertyType(control, propertyName, property.PropertyValue);
          try {
            // When the descriptor is an Items property, the items are added to the list, and both
            // SetValue and the image step are skipped for it.
            if (!AddColletionItems(control, propertyList)) {
              // A value that could not be converted (null) is not assigned, so the property keeps
              // its value.
              if (value != null) {
                descriptor.SetValue(control, value);
              }
              SetImageValue(control, property);
            }
          } catch (Exception ex) {
            // Only this property is left unset; the loop goes on with the others.
            Trace.WriteLine(ex.StackTrace);
            continue;
          }
        }
      }
    }

    /// <summary>
    /// Runs when propertyName starts with "Items" on a ToolStripComboBox, a ListBox (CheckedListBox
    /// included) or a ComboBox. It adds the value of every entry whose name contains "Items", since
    /// the regex is not anchored; e.g. "Items", "Items1" and "Items2" are added as strings in list
    /// order. Returns true only if something was added; other control types return false and take
    /// the normal assignment path.
    /// </summary>
    private bool AddColletionItems(Component control, IEnumerable<ResxProperty> propertyList) {
      bool isItems = false;
      if (propertyName.StartsWith("Items", StringComparison.Ordinal)) {
        // ToolStripComboBox is tested on its own because it is a toolstrip item hosting a combo
        // box, not a ComboBox.
        if (control is System.Windows.Forms.ToolStripComboBox) {
          foreach (ResxProperty property in propertyList)
            if (Regex.IsMatch(property.Name, "Items[0-9]?")) {
              ((System.Windows.Forms.ToolStripComboBox)control).Items.Add(property.PropertyValue);
              isItems = true;
            }
        } else if (control is System.Windows.Forms.ListBox) {
          foreach (ResxProperty property in propertyList)
            if (Regex.IsMatch(property.Name, "Items[0-9]?")) {
              ((System.Windows.Forms.ListBox)control).Items.Add(property.PropertyValue);
              isItems = true;
            }
        } else if (control is System.Windows.Forms.ComboBox) {
          foreach (ResxProperty property in propertyList)
            if (Regex.IsMatch(property.Name, "Items[0-9]?")) {
              ((System.Windows.Forms.ComboBox)control).Items.Add(property.PropertyValue);
              isItems = true;
            }
        }
      }
      return isItems;
    }

    /// <summary>
    /// Runs after the normal assignment. An "Image" entry is decoded from base64 and assigned by
    /// reflection, replacing whatever the converter produced; an empty value assigns null.
    /// </summary>
    private void SetImageValue(Component control, ResxProperty property) {
      Argument.NotNull(control, "control");
      Argument.NotNull(property, "property");
      Argument.NotNull(propertyName, "this.propertyName");

      if (string.Compare(propertyName, "Image", StringComparison.Ordinal) == 0) {
        PropertyInfo info = control.GetType().GetProperty("Image");
        if (info != null) {
          info.SetValue(control, Base64StringToImage(property.PropertyValue), null);
        }
      }
    }

    /// <summary>
    /// Decodes base64 to bytes and builds an image over a MemoryStream. The stream stays open
    /// because Image.FromStream needs it for the image's lifetime. Invalid base64 throws
    /// FormatException, which the try in SetControlProperties catches.
    /// </summary>
    private static Image Base64StringToImage(string base64ImageString) {
      if (string.IsNullOrEmpty(base64ImageString))
        return null;

      byte[] imageBytes = Convert.FromBase64String(base64ImageString);
      MemoryStream ms = new MemoryStream(imageBytes);
      return Image.FromStream(ms);
    }

    /// <summary>
    /// Predicate for List.Find: an ordinal, case-sensitive match of the entry name against the
    /// propertyName field.
    /// </summary>
    private bool FindProperty(ResxProperty resourceProperty) {
      return string.Compare(resourceProperty.Name, propertyName, StringComparison.Ordinal) == 0;
    }

    /// <summary>
    /// Looks up the property by reflection and converts the string with its type's converter. Any
    /// failure, including a property that reflection cannot find, is traced and gives null.
    /// </summary>
    private static object StringToPropertyType(Component control, string propertyName, string value) {
      object rVal = null;

      try {
        rVal = TypeDescriptor.GetConverter(control.GetType().GetProperty(propertyName).PropertyType).ConvertFrom(value);

      } catch (Exception ex) {
        Trace.WriteLine(ex.StackTrace);
      }
      return rVal;
    }
    #endregion

  }

  /// <summary>
  /// Collects control property changes and writes them out as XML.
  /// </summary>
  public sealed class TranslationLog {
    public readonly TranslationLogList Log = new TranslationLogList();

    /// <summary>
    /// Writes nothing for a null or empty file name or an empty log. Otherwise it writes a target
    /// element holding one native element per record, e.g. name "button1.Text" with val set to the
    /// new value. No XML declaration is written.
    /// </summary>
    public void Save(string fileName) {
      if (String.Compare(fileName, String.Empty, StringComparison.Ordinal) == 0 || fileName == null)
        return;

      if (Log.LogData.Count <= 0)
        return;

      XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8);
      try {
        writer.WriteStartElement("target");

        foreach (TranslationLogData recordData in Log.LogData) {
          writer.WriteStartElement("native");

          writer.WriteStartAttribute("name", null);
          writer.WriteString(String.Format("{0}.{1}", recordData.ControlName, recordData.PropertyName));
          writer.WriteEndAttribute();

          writer.WriteStartAttribute("val", null);
          writer.WriteString(recordData.NewValue);
          writer.WriteEndAttribute();

          // WriteFullEndElement writes an explicit closing tag instead of the self-closing form.
          writer.WriteFullEndElement();
        }
        writer.WriteFullEndElement();
      } finally {
        // Closing in finally releases the file even if a write throws.
        writer.Close();
      }
    }
  }

  /// <summary>
  /// Immutable carrier for one mapping outcome: the source type, the destination type (empty when
  /// nothing was created), the control name and the mapping kind.
  /// </summary>
  public class MappingEventArgs : EventArgs {
    private readonly string controlName;
    private readonly string destControlType;
    private readonly MappingType mappingType;
    private readonly string sourceControlType;

    public MappingEventArgs(string sourceControlType, string destControlType, string controlName, MappingType mappingType) {
      this.sourceControlType = sourceControlType;
      this.destControlType = destControlType;
      this.controlName = controlName;
      this.mappingType = mappingType;
    }

    #region Properties
    public string SourceControlType { get { return sourceControlType; } }

    public string DestControlType { get { return destControlType; } }

    public MappingType MappingType { get { return mappingType; } }

    public string ControlName { get { return controlName; } }

    #endregion
  }
}
