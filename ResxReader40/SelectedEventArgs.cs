#region using directives

using System;
using System.Windows.Forms;

#endregion

namespace ResxReader40
{
    /// <summary>
    /// Represents a SelectedEventArgs
    /// </summary>
    public class SelectedEventArgs : EventArgs
    {
        #region private instance fields

        /// <summary>
        /// Fixed at construction; may be null when the sender was not a Control.
        /// </summary>
        private readonly Control selectedControl;

        #endregion

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="control"></param>
        public SelectedEventArgs(Control control)
        {
            selectedControl = control;
        }

        #region public instance properties

        /// <summary>
        /// Selcted Control
        /// </summary>
        public Control SelectedControl
        {
			// The control given to the constructor, returned unchanged.
			get{ 				return selectedControl; }
        }

        #endregion
    }
}
