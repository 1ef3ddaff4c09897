/*
 * Exception whose constructors show the no-license message box; the array overload uses only the
 * first element.
 */
using System;

namespace CallaTia
{
    public class LicenseException : ApplicationException
    {
        public LicenseException(LizenzTyp lzt)
        {
            Lizenzen.KeineLizenz_MsgBox(lzt);
        }
        public LicenseException(LizenzTyp[] lzt)
        {
            Lizenzen.KeineLizenz_MsgBox(lzt[0]);
        }    
    }

}
