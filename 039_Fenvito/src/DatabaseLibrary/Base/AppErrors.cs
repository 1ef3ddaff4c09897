/*
 * Defines exceptions for a cancelled operation and for the demo record limit. Their parameterless
 * constructors take the message from Sprachtools2.Translate, which returns the German key itself
 * when no hook is set. The other constructors pass the message and inner exception straight
 * through.
 */
using System;

namespace DatabaseLibrary.Base
{
    /// <summary>
    /// Custom exception type to return with Operation cancelled
    /// via a select database (new record, etc.).
    /// </summary>
    public class ZephirCancelOperationException : ApplicationException
    {
        public ZephirCancelOperationException() : base(Misc.Sprachtools2.Translate("Die aktuelle Operation wurde abgebrochen."))
        {
        }

        public ZephirCancelOperationException(string Msg) : base(Msg)
        {
        }

        public ZephirCancelOperationException(string Msg, Exception Inner) : base(Msg, Inner)
        {
        }
    }
    public class ZephirDemoException : ApplicationException
    {
        public ZephirDemoException() : base(Misc.Sprachtools2.Translate("Das Datensatzlimit der Demo-Version wurde erreicht."))
        {
        }

        public ZephirDemoException(string Msg) : base(Msg)
        {
        }

        public ZephirDemoException(string Msg, Exception Inner) : base(Msg, Inner)
        {
        }
    }
}
