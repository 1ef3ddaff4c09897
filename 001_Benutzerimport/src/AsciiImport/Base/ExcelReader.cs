/*
 * Declares ExcelReader, a stateless class whose only member is an empty constructor.
 */
namespace AsciiImport.Base
{
    public class ExcelReader
    {
        public ExcelReader()
        {
        }
    }
}
