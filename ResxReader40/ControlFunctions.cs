using System.ComponentModel;
using System.Windows.Forms;

namespace ResxReader40
{
    public static class ControlFunctions
    {
        public static string GetFormsAssemblyFullName()
        {
            return typeof(Form).Assembly.FullName;
        }

        /// <summary>
        /// False for the panels that belong to their container from the start (SplitterPanel,
        /// ToolStripPanel, ToolStripContentPanel) and for components that are no controls.
        /// </summary>
        public static bool IsParentSupportsAddMethod(Component control)
        {
            return control is Control && !(control is SplitterPanel || control is ToolStripPanel || control is ToolStripContentPanel);
        }
    }
}
