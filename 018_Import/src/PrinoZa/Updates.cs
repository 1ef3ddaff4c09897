/*
 * Implements both row interfaces with fixed answers, never new and always ID 1, keeping only a
 * modified flag.
 */
namespace PrinoZa
{
    public class Updates : DatabaseLibrary.Base.IDatensatz, DatabaseLibrary.IDatabaseRow
    {
        private bool modified;

        /// <summary>
        /// Save and Reject only clear the flag; nothing is written or restored.
        /// </summary>
        public void Save() { modified = false; }
        public void Delete() { }
        public void Reject() { modified = false; }
        public void SetModified() { modified = true; }
        public bool Modified { get { return modified; } }
        public bool IsNew { get { return false; } }
        public int ID { get { return 1; } }
    }
}
