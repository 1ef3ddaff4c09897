using System;

namespace BcdScanner
{
    /// <summary>
    /// CommPortException wird verwendet, wenn ein Fehler im Kommunikationscode auftrat
    /// </summary>
    public class CommPortException : ApplicationException
    {
        /// <summary>
        /// Creates an exception with the given description
        /// </summary>
        /// <param name="desc"></param>
        public CommPortException(string desc)
            : base(desc)
        { }

        /// <summary>
        /// Creates an exception for the receive thread that wraps an inner exception
        /// </summary>
        /// <param name="e"> inner exception </param>
        public CommPortException(Exception e)
            : base("Receive Thread Exception", e)
        { }

    }
}
