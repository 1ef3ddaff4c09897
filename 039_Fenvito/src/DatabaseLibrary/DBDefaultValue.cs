/*
 * Supplies one shared instance, Value, built once by the static constructor, whose ToString yields
 * the text DEFAULT.
 */
namespace DatabaseLibrary
{
    public class DBDefaultValue
    {
        public static readonly DBDefaultValue Value;

        static DBDefaultValue()
        {
            Value = new DBDefaultValue();
        }

        public override string ToString()
        {
            return "DEFAULT";
        }
    }
}
