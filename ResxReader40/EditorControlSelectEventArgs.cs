#region using directives

using System;
using System.Windows.Forms;

#endregion

namespace ResxReader40
{
    /// <summary>
    /// Represents a EditorControlSelectEventArgs
    /// </summary>
    public class EditorControlSelectEventArgs : EventArgs
    {
        #region private instance fields

        /// <summary>
        /// Fixed at construction; may be null, since the constructor does not check it.
        /// </summary>
        private readonly Control selectedControl;

        #endregion

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="control"></param>
        public EditorControlSelectEventArgs(Control control)
        {
            selectedControl = control;
        }

        #region public instance properties

        /// <summary>
        /// Selcted Control
        /// </summary>
        public Control SelectedControl
        {
			// The control passed to the constructor, returned as given.
			get{ 				return selectedControl; }
        }

        #endregion
    }
}
