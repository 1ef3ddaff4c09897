/*
 * Defines an exception that carries a DB_EXCEPTIONS value and a native error number alongside its
 * message.
 */
using System;

namespace DatabaseLibrary
{
    public class ZephirException : Exception
    {
        public readonly DB_EXCEPTIONS dbException;
        public readonly int nativeError;

        /// <summary>
        /// nativeError becomes 0 and dbException keeps its type's default.
        /// </summary>
        public ZephirException(string Message) : base(Message)
        {
            this.nativeError = 0;
        }

        public ZephirException(string Message, int NativeError, DB_EXCEPTIONS DbException) : base(Message)
        {
            this.nativeError = NativeError;
            this.dbException = DbException;
        }
    }
}
