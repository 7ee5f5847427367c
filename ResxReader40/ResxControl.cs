#region using directives

using System;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace ResxReader40
{
    /// <summary>
    /// Represents a ResxControl
    /// </summary>
    public class ResxControl
    {
        #region private instance fields

        /// <summary>
        /// The container this control belongs to, fixed at construction.
        /// </summary>
        private readonly ResxContainer owner;

        private string assemblyFullPath;
        private bool isSelected;

        #endregion

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="fullPath"></param>
        public ResxControl(ResxContainer owner, string fullPath)
        {
            this.owner = owner;
            assemblyFullPath = fullPath;
        }

        #region public instance properties

        /// <summary>
        /// Gets the owner class
        /// </summary>
        public ResxContainer Owner
        {
			get{ 				return owner; }
        }

        /// <summary>
        /// Gets the assembly full path
        /// </summary>
        public string AssemblyFullPath
        {
            get { return assemblyFullPath; }
            set { assemblyFullPath = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsSelected
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set { isSelected = value; }
        }

        #endregion

        #region public instance events

        /// <summary>
        /// Called when the object is selected.
        /// </summary>
        public event EventHandler<SelectedEventArgs> OnSelected;

        #endregion

        #region internal instance methods

        /// <summary>
        /// This is called when the control has been requested to redraw itself.
        /// </summary>
        /// <param name="e"></param>
        public virtual void OnPaint(PaintEventArgs e)
        {
            // Controls that are not selected paint nothing here.
            if (!IsSelected)
                return;

            // Draw 1 or more rectangles to indicate your control is
            // selected. This can be a fill rectangle, or frame rectangle.
            Rectangle rect = e.ClipRectangle;
            // Shrinks the clip rectangle by the frame border so the frame is drawn between the
            // outer and inner rectangles.
            Size border = SystemInformation.FrameBorderSize;
            rect.Inflate(-border.Width, -SystemInformation.FrameBorderSize.Height);
            // Draws over the clip rectangle, so a partial repaint draws the frame around that
            // region only.
            ControlPaint.DrawSelectionFrame(e.Graphics, true, e.ClipRectangle, rect, SystemColors.ActiveBorder);
        }

        /// <summary>
        /// This is called after the user has clicked on one or more of your controls.
        /// </summary>
        /// <param name="sender"></param>
        public virtual void OnClick(IResxControl sender)
        {
            // The sender may not be a Control; it is then not redrawn and the event carries null.
            var ctl = sender as Control;
            // Selection is set before the repaint so OnPaint draws the frame.
            IsSelected = true;
            if (ctl != null)
            {
                ctl.Invalidate();
                // Update paints at once instead of waiting for the message queue.
                ctl.Update();
            }

            SelectedEventArgs e = new SelectedEventArgs(ctl);
            // Raised only when a handler is attached; the control is marked selected either way.
            if (OnSelected != null)
            {
                OnSelected(this, e);
            }
        }

        #endregion
    }
}
