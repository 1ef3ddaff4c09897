/*
 * Material is a read-only detail record whose article data (number, description, validity dates,
 * standard supplier, purchase price and its date) is read from a linked WaWi article, with "",
 * null or 0 returned when none is linked. It is built from a variant ID, from an article number
 * that is first resolved to a VariantenID through the Varianten table, or from an Artikel object
 * passed in directly. The IDatensatz persistence members all throw, and ZuordnungAufheben is the
 * only member that writes to the database.
 */
using System;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Stammdaten;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using WindowsControlLibrary.Strukturen;
using ArtikelModul;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace PPS.Stammdaten
{
    public class Material : AbstractDetaildatensatz, IMaterialInterface, ITechnologiePositionInterface, IDatensatz, IDatabaseRow
    {
		/// <summary>
		/// Taken from User.Current by every constructor, together with its connection in dbConn,
		/// which ZuordnungAufheben later uses for its delete.
		/// </summary>
		private User user;
		private DB_Connection dbConn = null;
		
		#region Überschriebene Eigenschaften des Artikels.
		
		/// <summary>
		/// Artikelnummer aus WaWi-Datenbank.
		/// </summary>
        public override string Nummer
        {
            get
            {
                // An unlinked material yields an empty string rather than null, so callers can
                // compare or concatenate without a null check.
                if (WaWiArtikel != null)
                    return WaWiArtikel.Artikelnummer;
                return "";
            }
        }
		
		/// <summary>
		/// Bezeichnung des Artikels aus WaWi-Datenbank.
		/// </summary>
        public override string Bezeichnung
        {
            get
            {
                // The getter always reads the WaWi article, so a value written through the setter
                // into the base class is not what this getter returns.
                if (WaWiArtikel != null)
                    return WaWiArtikel.Bezeichnung;
                return "";
            }
            set
            {
                base.Bezeichnung = value;
            }
        }

        public override DatabaseLibrary.FenvitoDate GültigVon
        {
            get
            {
                if (WaWiArtikel != null)
                    return WaWiArtikel.GültigAb;
                return null;
            }
        }

        public override DatabaseLibrary.FenvitoDate GültigBis
        {
            get
            {
                if (WaWiArtikel != null)
                    return WaWiArtikel.GültigBis;
                return null;
            }
        }

        public override Struktur Typ
        {
            get
            {
                // Created on first access with Struktur(User.Current, 1) and cached in typ, so
                // later reads return the same instance.
                if (typ == null)
                    typ = new Struktur(User.Current, 1);
                return typ;
            }
            set
            {
				
            }
        }
		
		#endregion
		
		/// <summary>
		/// Erstellt das Objekt für ein vorhandenes Material.
		/// </summary>
		/// <param name="variantenID">ID des Materials</param>
		public Material(int variantenID) : base()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;

			this.variantenID = variantenID;

			Load();
		}
		
		/// <summary>
		/// Lädt ein schon vorhandenes Material aus dem System.
		/// </summary>
		public Material(string materialNummer) : base()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			
			// Bestimmen, welche VariantenID die in diesem ganzen System benutzt wird.
			string strSql = "SELECT v.aArtikelNummer,v.VariantenID FROM Varianten v WHERE v.aArtikelNummer = '" + (materialNummer ?? "").Replace("'", "''") + "'";
			using (IDataReaderEx reader = dbConn.getResultReaderEx(strSql))
			{
				// Wenn dieser Datensatz nicht vorhanden ist, wird eine Ausnahme ausgelöst.
				if (reader.Read() == false)
					throw new FenvitoRecordNotFoundException(WindowsControlLibrary.Globalization.Sprachtools.Translate("Das Betriebsmittel wurde nicht gefunden!"));
				
				// variantenID must be set here before Load runs, because the WaWi data is loaded
				// for this variant.
				variantenID = reader.GetInt32("VariantenID");
			}
			
			// Datenbankfelder für diese Variante in die lokale Datenstruktur laden.
			Load();
		}
		
		#region Externe Referenz auf den WaWi-Artikel
		public Material(Artikel artikel) : base()
		{
			user = User.Current;
			dbConn = user.Datenbankverbindung;
			
			// Unlike the other constructors, this one does not call Load and takes the article and
			// its VorlaufBestellung straight from the object; a null artikel fails on the next
			// line.
			WaWiArtikel = artikel;
			vorlaufBestellung = artikel.VorlaufBestellung;
		}
		
		/// <summary>
		/// Lädt den gesamten Datensatz der ausgewählten Variante in die lokalen Klassenvariablen.
		/// </summary>
		private void Load()
		{
			// Verknüpfte WaWi-Artikeldaten.
			WaWiArtikeldatenLaden();
		}
		#endregion
		
		#region IDatensatz implementations...
		/// <summary>
		/// Gibt die interne ID der Variante zurück.
		/// </summary>
		/// <returns>Id der Variante in dieser Datenbank.</returns>
        public int ID
        {
            get
            {
                // ID simply forwards VariantenID, so a material and its variant share one
                // identifier.
                return VariantenID;
            }
        }

        public void Delete()
        {
            // Delete, Save, SetModified, Reject and the Modified and IsNew getters all throw
            // InvalidOperationException with a translated message.
            throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!"));
        }

        public void Save()
        {
            throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!"));
        }

        public void SetModified()
        {
            throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!"));
        }

        public bool Modified
        {
            get { throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!")); }
        }

        public void Reject()
        {
            throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!"));
        }

        public bool IsNew
        {
            get { throw new InvalidOperationException(Sprachtools.Translate("Wird nicht vom Material unterstützt!")); }
        }

        #endregion
        #region IMaterialInterface-Implementierung
        public LieferantenModul.Lieferant StandardLieferant
        {
            get
            {
                if (WaWiArtikel != null)
                    return (this.WaWiArtikel.BasisArtikel.Lieferant);
                return null;
            }
        }
        public DatabaseLibrary.FenvitoDate EKPDatum
        {
            get
            {
                if (WaWiArtikel != null)
                    return WaWiArtikel.DateLetzterEKP;
                return null;
            }
        }
        public decimal EKP
        {
            get
            {
                if (WaWiArtikel != null)
                    return WaWiArtikel.EKP;
                // Without a linked article the price is 0, which callers cannot tell apart from a
                // real zero price.
                return 0;
            }
        }
        #endregion

		/// <summary>
		/// Löschen der Zuordnung der Artikel-Id zur Betriebsmittel-ID
		/// </summary>
        public void ZuordnungAufheben(int id)
        {
            try
            {
                // The delete runs in its own transaction; for example, ID 42 and id 7 give the
                // condition "VariantenID =42 and MaschinenID =7".
                dbConn.BeginTransaction();
                dbConn.DeleteRow("BetriebsmittelZuordnung", "VariantenID =" + ID + " and " + "MaschinenID =" + id);
                dbConn.Commit();
            }
            catch (Exception ex)
            {
                // On any failure the transaction is rolled back first, then an
                // ApplicationException is thrown that carries only the original message.
                dbConn.Rollback();
                throw new System.ApplicationException(ex.Message);
            }
        }
    }
}
