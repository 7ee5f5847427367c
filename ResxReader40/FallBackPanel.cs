using System.Drawing;
using System.Windows.Forms;

namespace ResxReader40
{
    /// <summary>
    /// Stands in for a control whose type could not be created, and shows that type's name.
    /// </summary>
    public class FallBackPanel : Panel
    {
        public FallBackPanel(string controlTypeName)
        {
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = SystemColors.Info;
            var typeLabel = new Label();
            typeLabel.Dock = DockStyle.Fill;
            typeLabel.Text = controlTypeName;
            Controls.Add(typeLabel);
        }
    }

    /// <summary>
    /// Stands in for a control that is not to be shown.
    /// </summary>
    public class FallBackInvisiblePanel : Panel
    {
        public FallBackInvisiblePanel()
        {
            Visible = false;
        }
    }
}
