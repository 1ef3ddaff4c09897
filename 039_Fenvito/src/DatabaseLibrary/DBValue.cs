/*
 * Wraps a string given at construction and returns it unchanged from ToString, null included.
 */
namespace DatabaseLibrary
{
    public class DBValue
    {
        private readonly string value;
        public DBValue(string Value)
        {
            this.value = Value;
        }

        public override string ToString()
        {
            return this.value;
        }
    }
}
