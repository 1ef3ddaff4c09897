/*
 * Represents one booked project-hours entry of a Ressource, holding the date, the number of hours,
 * a remark and a Berechnet flag. The public constructor creates a new entry. The internal one
 * builds an entry from a data reader row, with its ID read from ProjektstundenID. The base class
 * uses CreateEntityParameter to learn the table, GetSaveFields to write the five stored values and
 * LoadFields to read them back. The row is tied to its resource through ProjektRessourcenID.
 */
using System;
using System.Data;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using Fenvito.Dal.Schema;

namespace PersonalModul.Projektstunden
{
    public class Projektstunde : ZephirDatenklasse
    {
        private Ressource ressource = null;
        private ProjektstundenTable t = Tables.Projektstunden;
        /// <summary>
        /// A new entry's date defaults to the date supplied by the current user's database
        /// connection.
        /// </summary>
        private DateTime datum = User.Current.Datenbankverbindung.GetDate();
        private bool berechnet = false;
        /// <summary>
        /// Starts at zero, a value the Stunden setter would reject, until a positive value is
        /// assigned.
        /// </summary>
        private decimal stunden;
        private string bemerkungen = "";

        public Projektstunde(Ressource Ressource)
            : base(null)
        {
            if (Ressource == null)
                throw new ArgumentNullException("ressource");
            this.ressource = Ressource;
        }

        internal Projektstunde(Ressource Ressource, IDataReaderEx RD)
            : base(null, RD, RD.GetInt32("ProjektstundenID"))
        {
            if (Ressource == null)
                throw new ArgumentNullException("ressource");
            if (RD == null)
                throw new ArgumentNullException("rd");
            this.ressource = Ressource;
        }

        public DateTime Datum
        {
            get
            {
                return this.datum;
            }
            set
            {
                // The two boundary dates are rejected, so any other date is accepted.
                if (value == DateTime.MaxValue || value == DateTime.MinValue)
                    throw new ArgumentOutOfRangeException("value");
                this.datum = value;
            }
        }

        public Ressource Ressource
        {
            get
            {
                return this.ressource;
            }
        }

        public bool Berechnet
        {
            get
            {
                return this.berechnet;
            }
            set
            {
                this.berechnet = value;
            }
        }

        public decimal Stunden
        {
            get
            {
                return this.stunden;
            }
            set
            {
                // Zero and negative values are rejected, so any value stored through this setter
                // is greater than 0.
                if (value <= new decimal())
                    throw new ArgumentException(Sprachtools.Translate("Stunden dürfen nicht null oder negativ sein."));
                this.stunden = value;
            }
        }

        public string Bemerkungen
        {
            get
            {
                return this.bemerkungen;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException("value");
                this.bemerkungen = value;
            }
        }

        protected override void CreateEntityParameter(EntityParams Parms)
        {
            Parms.Tabelle = (Table) this.t;
            Parms.EntityBezeichnung = Sprachtools.Translate("Projektstunde");
            Parms.EntityGeschlecht = Geschlecht.Neutrum;
        }

        protected override Parameter[] GetSaveFields()
        {
            // Links the row to its resource by ID. Berechnet is stored as 1 or 0 under a column
            // named by a string rather than the schema table.
            return new Parameter[5]
            {
                new Parameter(this.t.aBemerkungen, (object) this.Bemerkungen),
                new Parameter(this.t.dateDatum, (object) this.Datum),
                new Parameter(this.t.fpStunden, (object) this.Stunden),
                new Parameter(this.t.ProjektRessourcenID, (object) this.ressource.ID),
                new Parameter("bBerechnet",  this.berechnet ? 1 : 0)
            };
        }

        protected override void LoadFields(IDataReaderEx RD)
        {
            // Date and remark pass through their setters' checks, while the hours are written to
            // the field directly, so a stored value is taken without the positive-value check.
            this.Bemerkungen = RD.GetString(this.t.aBemerkungen.ColumnName);
            this.Datum = RD.GetDateTime(this.t.dateDatum.ColumnName);
            this.stunden = RD.GetDecimal(this.t.fpStunden.ColumnName);
            // Any stored value other than 1 reads as false.
            this.berechnet = RD.GetInt16("bBerechnet") == 1;
        }

        protected override void ValidateBeforeSave()
        {
        }
    }
}
