/*
 * Parses command-line arguments into slash-prefixed name/value pairs and plain positional
 * arguments, then copies selected named values into an ExternalTranslationResources object. The
 * constructor does all parsing up front. The typed accessors look up fixed keys such as "/p" or
 * "/f" in the shared hashtable, converting to int where needed. HasRequiredParams reports whether
 * the "/p" value is a nonzero number.
 */
namespace NetFormEditor {
    using System.Collections;
    using System.Collections.Generic;

    sealed internal class CommandLine {
        /// <summary>
        /// Keys keep their leading slash and match case-sensitively; a repeated name keeps the last
        /// value seen.
        /// </summary>
        readonly Hashtable slashedParams = new Hashtable();
        string[] notSlashedParams;

        public CommandLine(IEnumerable<string> args) {
            bool isSlashedParam = false;
            string lastParamName = string.Empty;
            var notSlashedParamsList = new List<string>();

            // Example: "/p 12 a /f" gives /p → "12", /f → "" and plain ["a"]; a slash argument
            // directly after another, or at the end, gets an empty value.
            foreach (var item in args) {
                if (ArgumentStartsWithSlash(item)) {
                    if (isSlashedParam) {
                        slashedParams[lastParamName] = string.Empty;
                    }

                    isSlashedParam = true;
                    lastParamName = item;
                } else if (isSlashedParam) {
                    slashedParams[lastParamName] = item;
                    isSlashedParam = false;
                } else {
                    notSlashedParamsList.Add(item);
                }
            }

            // Flushes a trailing name that never received a value.
            if (isSlashedParam) {
                slashedParams[lastParamName] = string.Empty;
            }

            FillNotSlashedArguments(notSlashedParamsList);
        }

        Hashtable SlashedParams {
            get {
                return slashedParams;
            }
        }

        void FillNotSlashedArguments(ICollection<string> notSlashedParamsList) {
            notSlashedParams = new string[notSlashedParamsList.Count];
            int i = 0;
            foreach (var item in notSlashedParamsList) {
                notSlashedParams[i] = item;
                i++;
            }
        }

        static bool ArgumentStartsWithSlash(string argument) {
            // Only a slash at the very first character counts, so "a/b" stays a plain argument, as
            // does an empty string.
            return argument.IndexOf('/') == 0;
        }

        int FormHandleParam() {
            return GetIntParamValue("/h");
        }

        /// <summary>
        /// Missing or empty values yield 0; any other text goes to int.Parse, which throws
        /// FormatException if it is not an integer.
        /// </summary>
        int GetIntParamValue(string paramName) {
            if ((SlashedParams != null) && (SlashedParams[paramName] != null)) {
                string param = (string)SlashedParams[paramName];
                if (param.Length > 0) {
                    return int.Parse(param);
                }
            }
            return 0;
        }

        int HandleParam() {
            return GetIntParamValue("/p");
        }

        /// <summary>
        /// Returns an empty string when the name was not given.
        /// </summary>
        string GetStringParamValue(string paramName) {
            if ((SlashedParams != null) && (SlashedParams[paramName] != null)) {
                return (string)SlashedParams[paramName];
            }

            return string.Empty;
        }

        string NativeResourceFileNameParam() {
            return GetStringParamValue("/f");
        }

        string TranslatedResourceFileNameParam() {
            return GetStringParamValue("/t");
        }

        string TranslatedPropertiesFileNameParam() {
            return GetStringParamValue("/l");
        }

        string TargetLanguageParam() {
            return GetStringParamValue("/r");
        }

        string TranslatedDataFileNameParam() {
            return GetStringParamValue("/q");
        }

        string CoordDataFileNameParam() {
            return GetStringParamValue("/c");
        }

        public bool HasRequiredParams() {
            // Only "/p" is required: a missing, empty or "0" value makes this false.
            return !(HandleParam() == 0);
        }

        /// <summary>
        /// Every target field is overwritten, with 0 or an empty string for names not on the
        /// command line.
        /// </summary>
        public void SetParams(ExternalTranslationResources resFiles) {
            resFiles.Handle = HandleParam();
            resFiles.FormHandle = FormHandleParam();
            resFiles.NativeResourceFileName = NativeResourceFileNameParam();
            resFiles.TranslatedResourceFileName = TranslatedResourceFileNameParam();
            resFiles.TranslatedPropertiesFileName = TranslatedPropertiesFileNameParam();
            resFiles.TargetLanguage = TargetLanguageParam();
            resFiles.TranslatedDataFileName = TranslatedDataFileNameParam();
            resFiles.CoordDataFileName = CoordDataFileNameParam();
        }
    }
}
