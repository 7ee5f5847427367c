/*
 * Builds the About dialog entirely in code, taking the title and version text from the executing
 * assembly's name. The one OK button serves as both Accept and Cancel button.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace NetFormEditor
{
    /// <summary>
    /// Help > About: the program's name and version.
    /// </summary>
    public sealed class AboutBox : Form
    {
        public AboutBox()
        {
            AssemblyName name = Assembly.GetExecutingAssembly().GetName();
            Text = "About " + name.Name;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 110);

            var lblProduct = new Label();
            lblProduct.Name = "lblProduct";
            lblProduct.Text = name.Name + "  Version " + name.Version;
            lblProduct.SetBounds(12, 15, 276, 40);

            var btnOk = new Button();
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnOk.SetBounds(213, 75, 75, 23);
            btnOk.Click += delegate { Close(); };

            Controls.Add(lblProduct);
            Controls.Add(btnOk);
            // With the same button as Accept and Cancel, Enter and Escape both close the dialog
            // with DialogResult.OK.
            AcceptButton = btnOk;
            CancelButton = btnOk;
        }
    }
}
