/*
 * Declares a contract whose only member is a read-only Token property.
 */
using WindowsControlLibrary.Base.Helper;

namespace WaWi.Belege.Interfaces
{
    public interface IBelegFormular
    {
        Token Token { get; }
    }
}
