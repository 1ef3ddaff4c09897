/*
 * Exception type in the Webshop namespace that carries only a message.
 */
using System;

namespace Webshop
{
    public class WebshopException : Exception
    {
        public WebshopException(string Message)
            : base(Message)
        {
        }
    }
}
