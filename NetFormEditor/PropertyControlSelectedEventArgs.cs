/*
 * Carries the name of a selected control as event data, fixed when the event arguments are
 * created.
 */
namespace NetFormEditor {
    using System;

    public class PropertyControlSelectedEventArgs : EventArgs {
        readonly string controlName;

        public PropertyControlSelectedEventArgs(string controlName) {
            this.controlName = controlName;
        }

        public string ControlName {
            get {
                return controlName;
            }
        }
    }
}
