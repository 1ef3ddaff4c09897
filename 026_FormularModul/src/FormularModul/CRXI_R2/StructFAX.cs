/*
 * Carries the data for sending a fax: subject, sender fax number, file names, target number,
 * printer and layout. The constructor copies the sender's fax number and full name from
 * User.Current only when that is not null; otherwise both stay null.
 */
using System;
using System.Windows.Forms;

namespace FormularModul.CRXI_R2
{
    public class StructFAX
    {
        public String Betreff;
        public String MandFax;
        public String TmpFile;
        public String Filename;
        public String Username;

        public String ZielNummer;

        public String Druckername;
        public String FormatLayout;

        public StructFAX()
        {
            WindowsControlLibrary.Benutzerverwaltung.User User = WindowsControlLibrary.Benutzerverwaltung.User.Current;
            if (User != null)
            {
                this.MandFax = User.Mandant.Fax;
                this.Username = User.VollName;
            }
        }
    }
}
