#region using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#endregion

namespace ResxReader40
{
    /// <summary>
    /// The window that shows a form rebuilt from its .resx file: the editor, where controls are
    /// selected, moved and resized, or the viewer, which only shows.
    /// </summary>
    public class ResxContainer : Form, IResxControl
    {
        #region public instance fields

        /// <summary>
        /// The moves and resizes made in the editor, saved after each change.
        /// </summary>
        public CoordLog coordLog = new CoordLog();

        public string translatedFileName;

        #endregion

        #region private instance fields

        /// <summary>
        /// Width of the selection frame drawn around a selected control.
        /// </summary>
        private const int FrameWidth = 3;

        private readonly ResxControl baseControl;

        /// <summary>
        /// The created components by entity key; "$this" is the container itself.
        /// </summary>
        private readonly Dictionary<string, Component> createdComponents = new Dictionary<string, Component>(StringComparer.Ordinal);

        /// <summary>
        /// Every control whose mouse events are hooked, with the created control it stands for.
        /// </summary>
        private readonly Dictionary<Control, Control> mouseTargets = new Dictionary<Control, Control>();

        private Control selectedControl;

        /// <summary>
        /// The drag in progress: the mouse position where it started (screen coordinates), the
        /// control's bounds then and the edges it moves (all four for a move).
        /// </summary>
        private bool dragging;
        private Point dragStart;
        private Rectangle startBounds;
        private bool dragLeft;
        private bool dragTop;
        private bool dragRight;
        private bool dragBottom;

        #endregion

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public ResxContainer()
        {
            // The factory takes the form's size from ClientSize while the Text is this.
            Text = "EditorContainer";
            baseControl = new ResxControl(this, string.Empty);
            createdComponents.Add(ResxEntity.FormKey, this);
            MouseDown += ContainerMouseDown;
        }

        #region public instance properties

        public int OwnerHandle { get; set; }

        /// <summary>
        /// True: the window only shows the form, nothing is selected, moved or resized.
        /// </summary>
        public bool ViewerMode { get; set; }

        /// <summary>
        /// The reader whose entities get the new Location and Size values.
        /// </summary>
        public ResourceReader20 ResourceReader20 { get; set; }

        /// <summary>
        /// The selection and paint logic of the form itself.
        /// </summary>
        public ResxControl BaseControl
        {
            get { return baseControl; }
        }

        /// <summary>
        /// Gets or sets whether the form itself is selected.
        /// </summary>
        public bool IsSelected
        {
            get { return baseControl.IsSelected; }
            set { baseControl.IsSelected = value; }
        }

        #endregion

        #region public instance events

        /// <summary>
        /// Raised when a control of the form is selected in the editor.
        /// </summary>
        public event EventHandler<EditorControlSelectEventArgs> OnControlSelected;

        /// <summary>
        /// Raised when a control has been moved or resized.
        /// </summary>
        public event EventHandler OnPropertyChanged;

        #endregion

        #region public instance methods

        /// <summary>
        /// Creates the entity's control under its parent and applies its properties; null when the
        /// factory gives none.
        /// </summary>
        public Component CreateControl(ResxEntity entity, ResxControlFactory factory, ResxLayouts layouts)
        {
            Component parent = null;
            ResxProperty parentProperty = entity.LstProperties.Find(p => string.Compare(p.Name, ResxProperty.MetadataPrefix + "Parent", StringComparison.Ordinal) == 0);
            if (parentProperty != null)
            {
                createdComponents.TryGetValue(parentProperty.PropertyValue, out parent);
            }

            bool invisible;
            Component component = factory.CreateControl(entity, this, out invisible, parent);
            if (component == null)
            {
                return null;
            }

            factory.SetControlProperties(component, entity.LstProperties, layouts);
            createdComponents[entity.Key] = component;

            Control control = component as Control;
            if (control != null)
            {
                TableLayoutPanel table = parent as TableLayoutPanel;
                if (table != null)
                {
                    LayoutData data = layouts.GetLayoutData(control.Name);
                    if (data != null)
                    {
                        table.SetCellPosition(control, new TableLayoutPanelCellPosition(data.Column, data.Row));
                        table.SetRowSpan(control, Math.Max(1, data.RowSpan));
                        table.SetColumnSpan(control, Math.Max(1, data.ColumnSpan));
                    }
                }

                HookMouse(control, control);
                // Draws the frame of a selected child.
                control.Paint += ControlPaintFrame;
            }

            return component;
        }

        /// <summary>
        /// Applies the form's own properties to the container.
        /// </summary>
        public void SetFormProperties(ResxEntity entity, ResxControlFactory factory, out string defaultKey, out string formSize)
        {
            factory.SetControlProperties(this, entity.LstProperties, null);
            // Name and full path make the "name type" key of the form's item in the property window.
            Name = entity.Key;
            baseControl.AssemblyFullPath = entity.TypeName;
            defaultKey = entity.GetKey();
            formSize = factory.GetControlSize(this, entity.LstProperties);
        }

        /// <summary>
        /// Sets the client size from a "width, height" value; an empty value leaves it.
        /// </summary>
        public void SetSize(string formSize)
        {
            if (formSize.Length == 0)
            {
                return;
            }

            ClientSize = (Size)TypeDescriptor.GetConverter(typeof(Size)).ConvertFromInvariantString(formSize);
        }

        /// <summary>
        /// Selects the named control (or the form for "$this") as a click on it does.
        /// </summary>
        public void SelectControlByName(string name)
        {
            Component component;
            if (ViewerMode || !createdComponents.TryGetValue(name, out component))
            {
                return;
            }

            if (component == this)
            {
                SelectForm();
                return;
            }

            Control control = component as Control;
            if (control != null && control != selectedControl)
            {
                SelectControl(control);
            }
        }

        /// <summary>
        /// Returns a picture of the form's client area as shown on the screen.
        /// </summary>
        public Bitmap CaptureScreen()
        {
            // Copied from the screen: Mono's DrawToBitmap leaves out the child controls. Painted
            // first, so that a dialog closed just before is no longer on it.
            Application.DoEvents();
            Refresh();
            Bitmap bitmap = new Bitmap(ClientSize.Width, ClientSize.Height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.CopyFromScreen(PointToScreen(Point.Empty), Point.Empty, ClientSize);
            }
            return bitmap;
        }

        #endregion

        #region protected instance methods

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            baseControl.OnPaint(e);
            DrawFrame(this, e.Graphics);
        }

        #endregion

        #region private instance methods

        /// <summary>
        /// Hooks the mouse events of the control and of the children it already holds.
        /// </summary>
        private void HookMouse(Control control, Control target)
        {
            if (!mouseTargets.ContainsKey(control))
            {
                control.MouseDown += ControlMouseDown;
                control.MouseMove += ControlMouseMove;
                control.MouseUp += ControlMouseUp;
            }

            // A control created later for a child (a SplitterPanel) takes it over.
            mouseTargets[control] = target;
            foreach (Control child in control.Controls)
            {
                HookMouse(child, target);
            }
        }

        private void SelectForm()
        {
            if (IsSelected)
            {
                return;
            }

            ClearControlSelection();
            baseControl.OnClick(this);
        }

        private void SelectControl(Control control)
        {
            ClearControlSelection();
            if (IsSelected)
            {
                IsSelected = false;
                Invalidate();
            }

            selectedControl = control;
            control.Parent.Invalidate();

            if (OnControlSelected != null)
            {
                OnControlSelected(this, new EditorControlSelectEventArgs(control));
            }
        }

        private void ClearControlSelection()
        {
            if (selectedControl == null)
            {
                return;
            }

            Control parent = selectedControl.Parent;
            selectedControl = null;
            parent.Invalidate();
        }

        private void DrawFrame(Control parent, Graphics graphics)
        {
            if (selectedControl == null || selectedControl.Parent != parent)
            {
                return;
            }

            // A hatched frame around the control (Mono does not implement ControlPaint.DrawSelectionFrame).
            Rectangle inside = selectedControl.Bounds;
            using (Region frame = new Region(Rectangle.Inflate(inside, FrameWidth, FrameWidth)))
            using (HatchBrush brush = new HatchBrush(HatchStyle.Percent50, SystemColors.ControlDarkDark, parent.BackColor))
            {
                frame.Exclude(inside);
                graphics.FillRegion(brush, frame);
            }
        }

        /// <summary>
        /// Sets the edges a drag from this point (parent coordinates) moves: one or two for a border
        /// or corner, all four inside the control; false when the point is on neither.
        /// </summary>
        private bool SetDragEdges(Rectangle bounds, Point point)
        {
            ControlBorderRectangle corners = new ControlBorderRectangle(bounds);
            dragLeft = corners.UpperLeftCorner(point) || corners.BottomLeftCorner(point) || corners.PointCloseToLeftBorder(point);
            dragRight = corners.UpperRightCorner(point) || corners.BottomRightCorner(point) || corners.PointCloseToRightBorder(point);
            dragTop = corners.UpperLeftCorner(point) || corners.UpperRightCorner(point) || corners.PointCloseToUpperBorder(point);
            dragBottom = corners.BottomLeftCorner(point) || corners.BottomRightCorner(point) || corners.PointCloseToBottomBorder(point);
            if (dragLeft || dragRight || dragTop || dragBottom)
            {
                return true;
            }

            dragLeft = dragTop = dragRight = dragBottom = corners.PointIsOnRectangleMoveArea(point);
            return dragLeft;
        }

        /// <summary>
        /// Writes the new value into the entity's property (added where it has none) and the
        /// coordinates log.
        /// </summary>
        private void WriteValue(string controlName, string propertyName, string propertyType, string oldValue, string newValue)
        {
            ResxEntity entity = ResourceReader20.LstEntites.Find(item => string.Compare(item.Key, controlName, StringComparison.Ordinal) == 0);
            ResxProperty property = entity.LstProperties.Find(item => string.Compare(item.Name, propertyName, StringComparison.Ordinal) == 0);
            if (property == null)
            {
                entity.LstProperties.Add(new ResxProperty(propertyName, newValue, propertyType, "type"));
            }
            else
            {
                property.PropertyValue = newValue;
            }

            coordLog.Add(controlName, propertyName, oldValue, newValue);
        }

        #endregion

        #region event handlers

        private void ContainerMouseDown(object sender, MouseEventArgs e)
        {
            if (!ViewerMode)
            {
                SelectForm();
            }
        }

        private void ControlMouseDown(object sender, MouseEventArgs e)
        {
            if (ViewerMode)
            {
                return;
            }

            Control control = mouseTargets[(Control)sender];
            if (control != selectedControl)
            {
                SelectControl(control);
            }

            // Panels that belong to their container (SplitterPanel) keep their place.
            dragStart = ((Control)sender).PointToScreen(e.Location);
            dragging = e.Button == MouseButtons.Left && ControlFunctions.IsParentSupportsAddMethod(control)
                       && SetDragEdges(control.Bounds, control.Parent.PointToClient(dragStart));
            startBounds = control.Bounds;
        }

        private void ControlMouseMove(object sender, MouseEventArgs e)
        {
            if (ViewerMode || !dragging)
            {
                return;
            }

            Control control = mouseTargets[(Control)sender];
            Point point = ((Control)sender).PointToScreen(e.Location);
            int dx = point.X - dragStart.X;
            int dy = point.Y - dragStart.Y;
            int x = startBounds.X + (dragLeft ? dx : 0);
            int y = startBounds.Y + (dragTop ? dy : 0);
            int width = startBounds.Width + (dragRight ? dx : 0) - (dragLeft ? dx : 0);
            int height = startBounds.Height + (dragBottom ? dy : 0) - (dragTop ? dy : 0);
            if (width < 1 || height < 1)
            {
                return;
            }

            control.Bounds = new Rectangle(x, y, width, height);
            control.Parent.Invalidate();
        }

        private void ControlMouseUp(object sender, MouseEventArgs e)
        {
            if (ViewerMode || !dragging)
            {
                return;
            }

            dragging = false;
            Control control = mouseTargets[(Control)sender];
            Rectangle bounds = control.Bounds;
            if (bounds == startBounds)
            {
                return;
            }

            if (bounds.Location != startBounds.Location)
            {
                WriteValue(control.Name, "Location", "System.Drawing.Point, System.Drawing",
                           string.Format("{0}, {1}", startBounds.X, startBounds.Y), string.Format("{0}, {1}", bounds.X, bounds.Y));
            }
            if (bounds.Size != startBounds.Size)
            {
                WriteValue(control.Name, "Size", "System.Drawing.Size, System.Drawing",
                           string.Format("{0}, {1}", startBounds.Width, startBounds.Height), string.Format("{0}, {1}", bounds.Width, bounds.Height));
            }
            coordLog.Save();

            if (OnPropertyChanged != null)
            {
                OnPropertyChanged(this, EventArgs.Empty);
            }
        }

        private void ControlPaintFrame(object sender, PaintEventArgs e)
        {
            DrawFrame((Control)sender, e.Graphics);
        }

        #endregion
    }
}
