/*
 * Holds one soft license stored in mandanten.seckeytable under Key1 and Key2. The constructor
 * builds a feature key, asks Lizenzen.CheckExtendedFeature with id -3 for the initial status, and
 * then copies the validity date from the shared Lizenzen.helperSoftLizenz_ValidTo.
 * CheckExtendedFeature and RefreshLicense update the status later. The insert, update and delete
 * methods write table rows and refresh the cached date or status for this instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DatabaseLibrary;

namespace CallaTia
{
    using DbTools = DatabaseLibrary.DbTools;

    public sealed class SoftLizenz
    {

        public readonly string Key1 = "";
        public readonly int Key2;
        public readonly string Name = "";
        /// <summary>
        /// Format "DB;Key1;Key2;Name", so Key1 "A", Key2 7 and Name "X" give "DB;A;7;X".
        /// Lizenz.CheckExtendedFeature requires at least four ';' parts with "DB" first.
        /// </summary>
        public readonly string FeatureKey;
        private DateTime validTo = DateTime.MinValue;

        public SoftLizenz(string Key1 , int Key2, string Name)
        {
            // A null or empty Key1 throws before any field is set.
            if (String.IsNullOrEmpty(Key1))
                throw new ArgumentNullException();
            this.Key1 = Key1;
            this.Key2 = Key2;
            FeatureKey = "DB;" + Key1 + ';' + Key2.ToString() + ';' + Name;
            // This reads the field back into itself, so it is still DateTime.MinValue here.
            validTo = this.ValidTo;
            
            this.Name = Name;
            // FeatureKey always starts with "DB;" and is never empty, so the status ends up
            // AktivWarnung or Ungültig.
            this.lizenzStatus = string.IsNullOrEmpty(FeatureKey) ? SoftLizenzStatus.Unbekannt :
                    (Lizenzen.CheckExtendedFeature(-3, FeatureKey) ? SoftLizenzStatus.AktivWarnung : SoftLizenzStatus.Ungültig);
            // The date is taken from a shared static right after the check, so these two steps
            // must keep this order.
            validTo = Lizenzen.helperSoftLizenz_ValidTo;
        }

        private SoftLizenzStatus lizenzStatus;



        /// <summary>
        /// Only ids -2 and -3 change the status. Success gives Aktiv for -2 and AktivWarnung for
        /// -3, and failure gives Ungültig. Any other id returns false and leaves the status
        /// unchanged.
        /// </summary>
        public bool CheckExtendedFeature(int FeatureID)
        {
            bool ret = Lizenzen.CheckExtendedFeature(FeatureID, FeatureKey, (string)null);
            if (FeatureID == -2)
                this.lizenzStatus = ret ? CallaTia.SoftLizenzStatus.Aktiv : CallaTia.SoftLizenzStatus.Ungültig;
            else if (FeatureID == -3)
                this.lizenzStatus = ret ? CallaTia.SoftLizenzStatus.AktivWarnung : CallaTia.SoftLizenzStatus.Ungültig;
            else
                ret = false;
            return ret;
        }
        

        public bool InsertSoftLicense(DB_Connection DbConn, string Key1, int Key2, string Name, DateTime ValidTo, byte[] DataArray)
        {
            try
            {
                // DateTime.MaxValue is written as NULL, and any exception from the insert returns
                // false.
                DbConn.InsertValues(
                    "mandanten.seckeytable",
                    new Parameter("Key1", Key1),
                    new Parameter("Key2", Key2),
                    new Parameter("dateValidTo", ValidTo == DateTime.MaxValue ? DBNull.Value : (object)ValidTo),
                    new Parameter("aName", Name),
                    new Parameter("blobLicense", DataArray)
                );
                // The cached date changes only when the written row has this instance's keys.
                if (this.Key1 == Key1 && this.Key2 == Key2)
                    this.validTo = ValidTo;
                return true;
            }
            catch { return false; }
        }

        public bool UpdateSoftLicense(DB_Connection DbConn, string Key1, int Key2, string Name, DateTime ValidTo, byte[] DataArray)
        {
            try
            {
                // Rows are matched by Key1 and Key2, and MaxValue becomes NULL as in the insert.
                DbConn.UpdateValues(
                    "mandanten.seckeytable", String.Format(
                    "Key1={0} AND Key2='{1}'", DbTools.ValueToDBValue(Key1), Key2),
                    new Parameter("dateValidTo", ValidTo == DateTime.MaxValue ? DBNull.Value : (object)ValidTo),
                    new Parameter("aName", Name),
                    new Parameter("blobLicense", DataArray)

                );
                if (this.Key1 == Key1 && this.Key2 == Key2)
                    this.validTo = ValidTo;
                return true;
            }
            catch { return false; }
        }

        public bool DeleteSoftLicense(DB_Connection DbConn)
        {
            try
            {
                DbConn.DeleteRow("mandanten.seckeytable", "Key1=" + DbTools.ValueToDBValue(Key1)
                    + " AND Key2=" + DbTools.ValueToDBValue(Key2));
                // The status turns Ungültig only after the delete returns without throwing, while
                // ValidTo keeps its old value.
                this.lizenzStatus = SoftLizenzStatus.Ungültig;
                return true;
            }
            catch { return false; }
        }

        public DateTime ValidTo
        {
            get
            {
                return validTo;
            }
        }

        public SoftLizenzStatus LizenzStatus
        {
            get
            {
                return this.lizenzStatus;
            }
        }

        /// <summary>
        /// Falls back to the client connection when the given one is not open. Returns null if
        /// neither is open or no row exists, MaxValue for a null date, and MinValue on any
        /// exception.
        /// </summary>
        public FenvitoDate GetValidTo(DB_Connection DbConn, string Key1, int Key2)
        {
            try
            {
                DB_Connection db = DbConn;
                if (db==null || db.State!= System.Data.ConnectionState.Open)
                {
                    db = Lizenzen.GetClientDbConn();
                    if (db==null || db.State!= System.Data.ConnectionState.Open)
                        return null;
                }

                IList lst = db.getSingleRow_Raw("SELECT dateValidTo,Key1 FROM mandanten.seckeytable WHERE Key1=? AND Key2=?",
                    new Parameter("Key1", Key1), new Parameter("Key2", Key2));
                if (lst == null || lst.Count == 0)
                    return null;
                return new FenvitoDate(lst[0] == null ? DateTime.MaxValue : Convert.ToDateTime(lst[0]));

            }
            catch (Exception ex) { System.Diagnostics.Trace.WriteLine(ex.Message);
                return (FenvitoDate)DateTime.MinValue;
            }
        }

        /// <summary>
        /// Rechecks with id -2, so success now yields Aktiv instead of AktivWarnung.
        /// </summary>
        public SoftLizenzStatus RefreshLicense()
        {
            CheckExtendedFeature(-2);
            return this.LizenzStatus;
        }




    }

}
