#region using directives

using System;
using System.Collections;

#endregion

namespace ResxReader40
{
    /// <summary>
    /// Represents a TranslationLogList collection
    /// </summary>
    public sealed class TranslationLogList : IEnumerable
    {
        #region private instance fields

        /// <summary>
        /// Holds TranslationLogData items, in insertion order.
        /// </summary>
        private readonly ArrayList logData = new ArrayList();

        #endregion


        #region public instance

        /// <summary>
        /// Log data
        /// </summary>
        public ArrayList LogData
        {
			// The live list, used directly by CoordLog for lookup and updates.
			get{ 				return logData; }
        }

        /// <summary>
        /// Count Log Data
        /// </summary>
        public int Count
        {
            // Counts every item, whatever its type.
            get { return LogData.Count; }
        }

        #endregion


        #region Implementation of IEnumerable

        ///<summary>
        ///Returns an enumerator that can iterate through a collection.
        ///</summary>
        ///
        ///<returns>
        ///An <see cref="T:System.Collections.IEnumerator"></see> that can be used to iterate through the collection.
        ///</returns>
        ///<filterpriority>2</filterpriority>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Items come out in insertion order.
            return LogData.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Adds a translation log data
        /// </summary>
        /// <param name="controlName">control name</param>
        /// <param name="propertyName">property</param>
        /// <param name="previousValue">old value</param>
        /// <param name="newValue">new value</param>
        public void Add(string controlName, string propertyName, string previousValue, string newValue)
        {
            // No check for duplicates; CoordLog.Add does that before calling here.
            var translationLogData = new TranslationLogData(controlName, propertyName,previousValue,newValue);
            // add entry.
            LogData.Add(translationLogData);
        }

        /// <summary>
        /// Adds a translation log data
        /// </summary>
        /// <param name="p"></param>
        public void Add(Object p)
        {
            // Adds any object; reading code casts items to TranslationLogData and throws on
            // anything else.
            LogData.Add(p);
        }
    }
}
