/*
 * Holds the logistics settings stored in the logistikeinrichtung table: default transport service,
 * transport kind, return transport kind, packer, database path, direct-shipping flag and
 * delivery-call archive path. The constructor loads the row and, if one exists, creates a row
 * locker keyed on the transport service ID. QueryEditmode takes that lock and reloads the values,
 * Save replaces the stored row, and LeaveEditmode releases the lock. Each static method queries a
 * single column on its own, so callers can read one default without building the object.
 */
using System;
using DatabaseLibrary;
using WindowsControlLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

using Logistik.Transportdienste;
using PersonalModul;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;

namespace Logistik
{
    public class LogistikEinrichtung : IDatensatz, ILockableDatensatz
    {
        private Transportart	rückgabeart;
        private Transportart	transportart;
        private Transportdienst	transportdienst;
        private Personal		packer;
        /// <summary>
        /// Stays null when Load found no row, which makes Editiermodus false and turns
        /// QueryEditmode and LeaveEditmode into no-ops.
        /// </summary>
        private DataRowLocker	rowVersionInfo;
        private bool			direktversand;
        /// <summary>
        /// Set by SetModified and cleared by Save, Reject and LeaveEditmode.
        /// </summary>
        private bool			modified;
        private int				id;
        private string			datenbankPfad;
        private string			lieferabrufarchivpfad;

        public Transportart RückgabeArt
        {
            get { return rückgabeart; }
            set { rückgabeart = value; }
        }

        public Transportart TransportArt
        {
            get { return transportart; }
            set { transportart = value; }
        }

        public Transportdienst TransportDienst
        {
            get { return transportdienst; }
            set { transportdienst = value; }
        }

        public Personal Packer
        {
            get { return packer; }
            set { packer = value;}
        }

        public bool Direktversand
        {
            get { return direktversand; }
            set { direktversand = value;}
        }

        // Interface-Properties
        public bool Editiermodus => rowVersionInfo == null ? false : rowVersionInfo.Editiermodus;
        /// <summary>
        /// Only Load assigns id, taking it from the loaded transport service, so this is true once
        /// a row has been read.
        /// </summary>
        public bool Eingerichtet => id != 0;
        /// <summary>
        /// Always false, even when the table is still empty.
        /// </summary>
        public bool IsNew => false;
        public bool Modified => modified;
        public int ID => id;
        public string DatenbankPfad
        {
            get { return datenbankPfad; }
            set { datenbankPfad = value; }
        }

        public string LieferabrufArchivPfad
        {
            get { return lieferabrufarchivpfad; }
            set { lieferabrufarchivpfad = value; }
        }

        public LogistikEinrichtung()
        {
            id = 0;
            Load();
        }

        #region Interface-Methoden

        public void Delete()
        {
            // Always throws, so the settings can be replaced through Save but never removed.
            throw new ZephirIllegalOperationException();
        }

        private DataRowLocker ErzeugeDataRowLocker()
        {
            // Locks the row whose TransportdienstID equals the current ID. Load creates the locker
            // only once, so later reloads keep the ID from the first load.
            return new DataRowLocker(User.Current, "LogistikEinrichtung", "TransportdienstID", ID);
        }

        public void LeaveEditmode()
        {
            if (rowVersionInfo == null)
                return;
            rowVersionInfo.LeaveEditmode();
            modified = false;
        }

        /// <summary>
        /// With an empty table Load returns before touching any field, leaving id at 0 and no
        /// locker.
        /// </summary>
        private void Load()
        {
            ZephirDataTable rt = new ZephirDataTable(User.Current.Datenbankverbindung, "logistikeinrichtung", "SELECT * FROM logistikeinrichtung", null, "TransportdienstID");
            if (rt.RowCount == 0)
                return;

            transportdienst = new Transportdienst(rt.GetInt32("TransportdienstID"));
            transportart    = Transportart.GetByID(rt.GetInt32("TransportartID"));

            // A 0 from GetNullsafeInt means no packer is set and leaves packer null.
            int iPersonalID = rt.GetNullsafeInt("PackerID");
            if (iPersonalID != 0)
                packer = new PersonalModul.Personal(iPersonalID);
            else
                packer = null;

            // The same local now carries the return transport kind ID, where 0 again maps to null.
            iPersonalID = rt.GetNullsafeInt("WrTransportArtID");
            if (iPersonalID != 0)
                RückgabeArt = Transportart.GetByID(iPersonalID);
            else
                RückgabeArt = null;
            // The ID of the settings is the ID of the loaded transport service.
            id	 = transportdienst.ID;

            datenbankPfad = rt.GetString("aDatenbank");
            direktversand = rt.GetBoolean("Direktversand");
            lieferabrufarchivpfad = rt.GetString("aLieferabrufArchivPfad");
            
            // The locker is built only on the first load that finds a row.
            if (rowVersionInfo == null)
                rowVersionInfo = this.ErzeugeDataRowLocker();
        }

        public bool QueryEditmode()
        {
            try
            {
                if (rowVersionInfo == null)
                    return false;
                if (rowVersionInfo.QueryEditmode())
                {
                    // Reloading after the lock is granted starts the edit from the current stored
                    // values rather than those read earlier.
                    Load();
                    return true;
                }
                return false;
            }
            catch (EditmodeFailedException e)
            {
                // A lock held by another user becomes an ApplicationException that names that
                // user.
                throw new ApplicationException(Sprachtools.Translate("Die Einstellungen können nicht bearbeitet werden da sie bereits von {0} bearbeitet wird", e.User.VollName));
            }
        }

        public void Reject()
        {
            // Only the flag is cleared; the fields keep their edited values until the next Load.
            modified = false;
        }

        public void Save()
        {
			// Without a packer, or with a packer whose ID is 0, Save returns without writing, and
			// modified stays set.
			if (Packer == null || Packer.ID == 0)
				return;

			try
			{
				// A missing return kind becomes 0 and is passed through NullsafeInt for the
				// WrTransportArtID column.
				int iRückgabeArtId = rückgabeart == null ? 0 : rückgabeart.ID;
				var conn = User.Current.Datenbankverbindung;

				// Deleting every row before inserting keeps the table at one row. Both
				// transportdienst and transportart must be set, or reading their ID throws a
				// NullReferenceException.
				conn.nonquery("DELETE FROM logistikeinrichtung");
				conn.InsertValues("logistikeinrichtung",
					new Parameter("TransportdienstID", transportdienst.ID),
					new Parameter("TransportArtID", transportart.ID),
					new Parameter("PackerID", Packer.ID),
					new Parameter("aDatenbank", this.DatenbankPfad),
					new Parameter("Direktversand", this.Direktversand ? 1 : 0),
					new Parameter("WrTransportArtID", DB_Connection.NullsafeInt(iRückgabeArtId)),
					new Parameter("aLieferabrufArchivPfad", this.LieferabrufArchivPfad)
					);
				modified = false;
			}
			catch (ZephirIllegalOperationException e)
			{
				// Only the message is carried over into the ApplicationException.
				throw new ApplicationException(e.Message);
			}
        }

        public void SetModified()
        {
            modified = true;
        }
        #endregion

        #region Statische Methoden
        public static string DatenPfad()
        {
            ZephirDataTable rt = new ZephirDataTable(User.Current.Datenbankverbindung, "SELECT aDatenbank FROM logistikeinrichtung");
            if (rt.RowCount == 0)
                return null;
            return rt.GetString("aDatenbank");
        }

        public static bool GetDirektversand()
        {
            ZephirDataTable rt = new ZephirDataTable(User.Current.Datenbankverbindung, "SELECT Direktversand FROM logistikeinrichtung");
            // With no row, direct shipping counts as on.
            return rt.RowCount == 0 ? true : rt.GetBoolean("Direktversand");
        }

        public static string GetLieferabrufArchivPfad()
        {
            ZephirDataTable rt = new ZephirDataTable(User.Current.Datenbankverbindung, "SELECT aLieferabrufArchivPfad FROM LogistikEinrichtung");
            if (rt.RowCount == 0)
                return null;
            return rt.GetString("aLieferabrufArchivPfad");
        }

        public static PersonalModul.Personal StandardPacker()
        {
            DatabaseLibrary.ZephirDataTable rt = new ZephirDataTable(User.Current.Datenbankverbindung, "SELECT PackerID FROM LogistikEinrichtung");
            if (rt.RowCount == 0)
                return null;
            // No row gives null; otherwise a Personal is built from the stored PackerID.
            return new PersonalModul.Personal(rt.GetInt32("PackerID"));
        }

        public static Logistik.Transportdienste.Transportart StandardRückgabeArt()
        {
            ZephirDataTable rt = new ZephirDataTable(User.Current.Datenbankverbindung, "SELECT WrTransportArtID FROM LogistikEinrichtung");
            if (rt.RowCount == 0)
                return null;

            int iRückgabeArtId = rt.GetNullsafeInt("WrTransportArtID");
            if (iRückgabeArtId == 0)
                return null;
            // The transport service comes from StandardTransportDienst, which runs its own query.
            // Load builds the same kind through Transportart.GetByID instead.
            return new Transportart(LogistikEinrichtung.StandardTransportDienst(), iRückgabeArtId);
        }

        public static Logistik.Transportdienste.Transportart StandardTransportArt()
        {
            ZephirDataTable rt = new ZephirDataTable(User.Current.Datenbankverbindung, "SELECT TransportartID FROM LogistikEinrichtung");
            if (rt.RowCount == 0)
                return null;

            // Like StandardRückgabeArt, this pairs the stored ID with the transport service read
            // by a separate query.
            return new Transportart(LogistikEinrichtung.StandardTransportDienst(), rt.GetInt32("TransportartID"));
        }

        public static Logistik.Transportdienste.Transportdienst StandardTransportDienst()
        {
            ZephirDataTable rt = new ZephirDataTable(User.Current.Datenbankverbindung, "SELECT TransportdienstID FROM LogistikEinrichtung");
            if (rt.RowCount == 0)
                return null;

            // No row gives null; otherwise a Transportdienst is built from the stored
            // TransportdienstID.
            return new Transportdienst(rt.GetInt32("TransportdienstID"));
        }
        #endregion
    }
}
