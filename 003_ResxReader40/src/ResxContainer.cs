// SKELETON: replaced by the container helper.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ResxReader40
{
    public class ResxContainer : Form, IResxControl
    {
        public CoordLog coordLog = new CoordLog();
        public string translatedFileName;
        public int OwnerHandle { get; set; }
        public bool ViewerMode { get; set; }
        public ResourceReader20 ResourceReader20 { get; set; }
        public event EventHandler<EditorControlSelectEventArgs> OnControlSelected;
        public event EventHandler OnPropertyChanged;
        public ResxControl BaseControl { get; private set; }
        public bool IsSelected { get; set; }
        public Component CreateControl(ResxEntity entity, ResxControlFactory factory, ResxLayouts layouts) { return null; }
        public void SetFormProperties(ResxEntity entity, ResxControlFactory factory, out string defaultKey, out string formSize) { defaultKey = ""; formSize = ""; }
        public void SetSize(string formSize) { }
        public void SelectControlByName(string name) { }
        public Bitmap CaptureScreen() { return null; }
    }
}
