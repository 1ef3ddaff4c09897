/*
 * Tracks one named property's value against its starting value and turns the outcome into a
 * translated message. The constructor sets the old value, ChangeProperty and RemoveProperty update
 * the new value and changed flag, and the state properties classify the entry as new, changed or
 * removed for ToString and ToShortString. A removed entry also satisfies IsNew, so both renderers
 * must test IsRemoved first.
 */
using System;
using Globalization = WindowsControlLibrary.Globalization;

namespace PPS.Planung.Arbeitsgänge
{
    public class PropertyHistoryEntry
    {
        #region Public Properties

        public bool HasChanged
        {
            get
            {
                return oldvalue != null && changed;
            }
        }

        /// <summary>
        /// This is also true for removed entries, because removal clears oldvalue; code that must
        /// tell the two apart has to check IsRemoved first.
        /// </summary>
        public bool IsNew
        {
            get
            {
                return (changed && oldvalue == null);
            }
        }

        public bool IsRemoved
        {
            get
            {
                return (changed && oldvalue == null && newvalue == null);
            }
        }
		 
        /// <summary>
        /// Equal to the changed flag alone, since IsNew and HasChanged together cover changed with
        /// both a null and a non-null oldvalue.
        /// </summary>
        public bool HasMessage
        {
            get
            {
                return IsNew || IsRemoved || HasChanged;
           }
        }
        #endregion

        #region Private Properties

        private string propertyname;
        private string oldvalue;
        private string newvalue;
        private bool changed;
        #endregion

        #region Constructors

        public PropertyHistoryEntry(string pname)
        {
            this.Initialize(pname);
        }

        public PropertyHistoryEntry(string pname, string oldvalue)
        {
            this.Initialize(pname);
            // Passing null here gives the same state as the one-argument constructor, so any later
            // change counts as new.
            this.oldvalue = oldvalue;
        }
        private void Initialize(string pname)
        {
            this.propertyname = pname;
            this.changed = false;
            this.oldvalue = null;
            this.newvalue = null;
        }
        #endregion

        #region Public Methods

        public void ChangeProperty(string newvalue)
        {
            // The comparison is string.Equals, so it is ordinal and case-sensitive; old "A", then
            // "B", then "A" clears the flag again and the entry produces no message.
            if (this.oldvalue != null && !this.oldvalue.Equals(newvalue))
            {
                this.newvalue = newvalue;
                this.changed = true;
            }
            else if (this.oldvalue != null && this.oldvalue.Equals(newvalue))
            {
                this.newvalue = null;
                this.changed = false;
            }
            else if (this.oldvalue == null)
            {
                // With no old value every call marks the entry new; a null argument leaves
                // newvalue null, which IsRemoved then reports.
                this.newvalue = newvalue;
                this.changed = true;
            }
        }

        public void RemoveProperty()
        {
            this.changed = true;
            // Clearing oldvalue sends a later ChangeProperty into the no-old-value branch, so the
            // property is then reported as new.
            this.oldvalue = null;
            this.newvalue = null;
        }

        public override string ToString()
        {
            if (this.IsRemoved)
            {
                return this.propertyname + Globalization.Sprachtools.Translate(" wurde entfernt");
            }
            else if (this.IsNew)
            {
                return this.propertyname + Globalization.Sprachtools.Translate(" wurde mit \"{0}\" angelegt", this.newvalue);
            }
            else if (this.HasChanged)
            {
                return this.propertyname + Globalization.Sprachtools.Translate(" wurde von \"{0}\" auf \"{1}\" geändert", this.oldvalue, this.newvalue);
            }
            else
            {
                // Unchanged entries yield an empty string, matching HasMessage being false.
                return "";
            }
        }

        /// <summary>
        /// Follows the same order of checks as ToString but leaves out the values.
        /// </summary>
        public string ToShortString()
        {
            if (this.IsRemoved)
            {
                return this.propertyname + Globalization.Sprachtools.Translate(" wurde entfernt");
            }
            else if (this.IsNew)
            {
                return this.propertyname + Globalization.Sprachtools.Translate(" wurde angelegt");
            }
            else if (this.HasChanged)
            {
                return this.propertyname + Globalization.Sprachtools.Translate(" wurde geändert");
            }
            else
            {
                return "";
            }
        }

        #endregion
    }
}
