/*
 * Holds a savepoint's generated name, its given transaction number, and a mutable transaction
 * level this class never sets itself.
 */
using System;

namespace DatabaseLibrary
{
    /// <summary>
    /// Savepoint
    /// </summary>
    public class Savepoint
    {
        public int TransactionLevel;
        public readonly int TransactionNumber;
        private readonly string name;
        public Savepoint(int TransactionNumber)
        {
            // Format "N" gives 32 hex digits without hyphens, so each name is "SP_" plus 32
            // characters.
            name = "SP_" + Guid.NewGuid().ToString("N");
            this.TransactionNumber = TransactionNumber;
        }

        public string Name
        {
            get
            {
                return name;
            }
        }
    }
}
