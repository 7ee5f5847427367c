/*
 * Reads an XML translation file and records, for each row element, which control and property it
 * translates, then answers which properties of a given control were recorded. LoadStrings must run
 * first. It adds to the shared list without clearing it, so loading twice accumulates entries.
 * GetProparties filters that list by exact control name.
 */
namespace NetFormEditor {
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Contains results of reading a translation file.
    /// </summary>
    public sealed class TranslatedStringsReader {
        readonly List<TranslatedStringsReaderData> TranslatedStringsList = new List<TranslatedStringsReaderData>();

        /// <summary>
        /// Loads translation.
        /// </summary>
        /// <param name="fileName">Data filename.</param>
        public void LoadStrings(string fileName) {
            bool success = true;
            var plainDoc = new XmlDocument();
            // Disables external resource resolution, so referenced DTDs or entities are not
            // fetched.
            plainDoc.XmlResolver = null;
            try {
                using (var plainFileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read)) {
                    plainDoc.Load(plainFileStream);
                }
            } catch (XmlException) {
                success = false;
            }

            if (!success) {
                return;
            }

            XmlNodeList xnl = plainDoc.GetElementsByTagName("row");
            foreach (XmlNode xn in xnl) {
                // The row's first attribute is a dotted name; for "x.y.Button1.Text" the third and
                // fourth segments give control Button1 and property Text.
                string rowName = xn.Attributes[0].Value;
                var res = new TranslatedStringsReaderData();
                string[] splitted = rowName.Split('.');
                res.ControlName = splitted[2];
                res.PropertyName = splitted[3];
                TranslatedStringsList.Add(res);
            }
        }

        /// <summary>
        /// Returns names of coped properties.
        /// </summary>
        /// <param name="controlName">Control name.</param>
        /// <returns>Result.</returns>
        public string[] GetProparties(string controlName) {
            var res = new StringBuilder(string.Empty);
            foreach (TranslatedStringsReaderData item in TranslatedStringsList) {
                // Ordinal comparison is case-sensitive. For rows Button1.Text and Button1.Font
                // this builds "Text,Font", which is split back into two names; duplicates are
                // kept.
                if (string.Compare(item.ControlName, controlName, System.StringComparison.Ordinal) == 0) {
                    if (res.ToString().Length > 0) {
                        res.AppendFormat("{0}{1}", ",", item.PropertyName);
                    } else {
                        res.AppendFormat("{0}", item.PropertyName);
                    }
                }
            }

            // No entries give an empty array, not one empty name.
            return res.Length == 0 ? new string[0] : res.ToString().Split(',');
        }
    }
}
