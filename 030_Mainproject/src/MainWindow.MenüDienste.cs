using System;
using CallaTia;

namespace Fenvito
{
    /// <summary>
    /// Handlers of the Datei > Dienste entries (and Datei > Profile verwalten) whose screens stand in
    /// lib/Fenvito/Dienste, in the pattern of their neighbours (BeginAddChild/EndAddChild, a LicenseException
    /// swallowed).
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Datei > Profile verwalten: the users' interface profiles (profiles).
        /// </summary>
        private void miProfile_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::Fenvito.Dienste.ProfileFormular)))
                    return;

                var form = new global::Fenvito.Dienste.ProfileFormular(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        /// <summary>
        /// Datei > Dienste > Customizing > OP-Mahnung-Korrektur: open items whose dunning level does not fit their reminders.
        /// </summary>
        private void miOpMahnungKorrektur_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::Fenvito.Dienste.OPMahnungKorrekturFormular)))
                    return;

                var form = new global::Fenvito.Dienste.OPMahnungKorrekturFormular(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        /// <summary>
        /// Datei > Dienste > Belegsperren freigeben: the locked documents and who holds them.
        /// </summary>
        private void miBelegSperrenFreigeben_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::Fenvito.Dienste.BelegsperrenFormular)))
                    return;

                var form = new global::Fenvito.Dienste.BelegsperrenFormular(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        /// <summary>
        /// Datei > Dienste > Performance-Anzeige: the window times ZephirBaseForm2.PerfLogger writes into perflog.
        /// </summary>
        private void miPerformance_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::Fenvito.Dienste.PerformanceFormular)))
                    return;

                var form = new global::Fenvito.Dienste.PerformanceFormular(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        /// <summary>
        /// Datei > Dienste > Sach- und Personenkonten validieren: accounts against the account numbers of the FiBu setup.
        /// </summary>
        private void miSachkontenAktualisieren_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::Fenvito.Dienste.KontenValidierungFormular)))
                    return;

                var form = new global::Fenvito.Dienste.KontenValidierungFormular(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }

        /// <summary>
        /// Datei > Dienste > DATEV Korrektur: documents and bookings whose DATEV flag does not fit the exported movement data.
        /// </summary>
        private void miDatevKorrektur_Click(object sender, EventArgs e)
        {
            try
            {
                if (!WindowsControlLibrary.Base.MdiHelper.BeginAddChild(typeof(global::Fenvito.Dienste.DatevKorrekturFormular)))
                    return;

                var form = new global::Fenvito.Dienste.DatevKorrekturFormular(user);
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(form);
            }
            catch (Exception ex)
            {
                WindowsControlLibrary.Base.MdiHelper.EndAddChild(null);

                if (ex is LicenseException)
                    return;
                throw;
            }
        }
    }
}
