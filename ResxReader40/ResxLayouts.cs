using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace ResxReader40
{
    /// <summary>
    /// The cells of the controls in a form's TableLayoutPanels, read from their LayoutSettings values.
    /// </summary>
    public sealed class ResxLayouts
    {
        private readonly List<LayoutData> layouts = new List<LayoutData>();

        /// <summary>
        /// Takes a TableLayoutPanel's LayoutSettings XML. Its Control entries are added to those of
        /// earlier values, so one instance serves every TableLayoutPanel of a form.
        /// </summary>
        public string LayoutValue
        {
            set
            {
                var document = new XmlDocument();
                document.XmlResolver = null;
                document.LoadXml(value);

                foreach (XmlElement element in document.SelectNodes("/TableLayoutSettings/Controls/Control"))
                {
                    var layout = new LayoutData();
                    layout.ControlName = element.GetAttribute("Name");
                    layout.Row = int.Parse(element.GetAttribute("Row"), CultureInfo.InvariantCulture);
                    layout.RowSpan = int.Parse(element.GetAttribute("RowSpan"), CultureInfo.InvariantCulture);
                    layout.Column = int.Parse(element.GetAttribute("Column"), CultureInfo.InvariantCulture);
                    layout.ColumnSpan = int.Parse(element.GetAttribute("ColumnSpan"), CultureInfo.InvariantCulture);
                    layouts.Add(layout);
                }
            }
        }

        /// <summary>
        /// The cell of the control with this name, or null when no LayoutSettings value named it.
        /// </summary>
        internal LayoutData GetLayoutData(string controlName)
        {
            return layouts.Find(layout => string.Compare(layout.ControlName, controlName, StringComparison.Ordinal) == 0);
        }
    }
}
