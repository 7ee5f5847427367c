// SKELETON: replaced by the options window helper.
namespace NetFormEditor
{
    using System.Windows.Forms;

    public class VisualEditorOptionsWindow : Form
    {
    }
}
