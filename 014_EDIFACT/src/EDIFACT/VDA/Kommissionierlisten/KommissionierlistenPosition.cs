/*
 * Represents one line of a picking list: an article position's demand, quantity already delivered
 * and chosen delivery quantity, with the customer, article and order data shown for it. Setting a
 * nonzero Liefermenge asks the owning list to lock the position's document through QueryEditMode,
 * which records that document in the list's BetroffeneBelege. Setting it back to zero calls
 * LeaveEditMode, which unlocks the document and removes it again. The article position is loaded
 * lazily through the list's belegController. Three check methods test for a blocked article, a
 * direct delivery and a threatened negative stock, and the last one collects its texts in
 * ÜberführungsMeldungen.
 */
using System;
using System.Text;

using DatabaseLibrary;
using DatabaseLibrary.Base;

using WaWi.Belege.Base;
using WaWi.Belege.Classes;
using WaWi.Belege.Interfaces;
using WaWi.Bestellwesen.Classes;

using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

using static WaWi.Belege.Base.ArtikelPosition;
using static WindowsControlLibrary.Misc.Format;

namespace EDIFACT.VDA.Kommissionierlisten
{
	public class KommissionierlistenPosition
	{
		//----- Eigenschaften
		WindowsControlLibrary.Benutzerverwaltung.User user;
		DatabaseLibrary.DB_Connection dbConn;

		/// <summary>
		/// The owning list. It must be set before Artikelposition, Liefermenge, QueryEditMode or
		/// LeaveEditMode run with a nonzero ArtikelpositionID, because they dereference it.
		/// </summary>
		Kommissionierliste kommissionierliste;
		WaWi.Belege.Base.BasisArtikelPosition artikelposition; // für den Direktzugriff auf den Artikel

        DatabaseLibrary.ZephirDate termin;
        decimal bedarf;
		decimal bereitsgeliefert;
		decimal liefermenge;

		int artikelID;
		int artikelpositionID;
		int belegID;
		int kundenID;
		int kundenNr;
		int liefanID;

		string artikelBezeichnung;
		string artikelNr;
		string auftragsnr;
		string belegnr2;
		string einheit;
		string sachNrBesteller;
		string werk;
        /// <summary>
        /// Gathers the warning and block texts from ÜberprüfeNegativbestand, one line each; a
        /// copied position starts with its own empty builder.
        /// </summary>
        private StringBuilder überführungsmeldung;

        //----- Konstruktor
        public KommissionierlistenPosition(  )
		{
			this.user = User.Current;
			dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;

			artikelpositionID = 0;
			belegID = 0;
			artikelID = 0;
			kundenID = 0;
			liefanID = 0;
			artikelNr = null;
			sachNrBesteller = null;
			artikelBezeichnung = null;
			kundenNr = 0;
			werk = null;

            termin = null;
			bedarf = 0;
			bereitsgeliefert = 0;
			liefermenge = 0;
			einheit = null;
			auftragsnr = null;
			belegnr2 = null;
            überführungsmeldung = new StringBuilder();
		}

        public KommissionierlistenPosition( KommissionierlistenPosition Klpos ) : this()
		{
			// dieser Konstruktor wird benötigt, um mittels beigefügtem Checkbox-Feld
			// auswählbare Liste füllen zu können.

			kommissionierliste = Klpos.Kommissionierliste;

			artikelpositionID = Klpos.ArtikelpositionID;
			belegID = Klpos.BelegID;
			artikelID = Klpos.ArtikelID;
			kundenID = Klpos.KundenID;
			liefanID = Klpos.LiefAnschrID;
			artikelNr = Klpos.ArtikelNr;
			sachNrBesteller = Klpos.SachNrBesteller;
			artikelBezeichnung = Klpos.ArtikelBezeichnung;
			kundenNr = Klpos.KundenNr;
			werk = Klpos.Werk;

            termin = Klpos.Termin;
			bedarf = Klpos.Bedarf;
			bereitsgeliefert = Klpos.Bereitsgeliefert;
			// Assigned through the property so that the value is capped at Restbedarf and a
			// nonzero value may request the edit lock. This relies on the ID, Bedarf and
			// Bereitsgeliefert already copied above.
			this.Liefermenge = Klpos.Liefermenge;
			einheit = Klpos.Einheit;
			auftragsnr = Klpos.AuftragsNr;
			belegnr2 = Klpos.BelegNr2;

			// Discards any article position the Liefermenge assignment cached, so it is loaded
			// again on the next access.
			artikelposition = null;
		}

		//----- Zugriffsmethoden

		public Kommissionierliste Kommissionierliste
        {
			get { return kommissionierliste; }
			set { kommissionierliste = value; }
        }

		/// <summary>
		/// Returns null while ArtikelpositionID is 0; otherwise it loads the position once and
		/// caches it, and a later change of ArtikelpositionID is not reloaded while a cached value
		/// exists.
		/// </summary>
		public BasisArtikelPosition Artikelposition
		{
			get
			{
				if ( artikelposition == null )
				{
					if ( artikelpositionID != 0 )
                    {
						artikelposition = kommissionierliste.belegController.Lade_HauptbelegArtikelPosition( artikelpositionID );
					}
                    else
                    {
						return null;
					}
				}
				return artikelposition;
			}
		}
        public StringBuilder ÜberführungsMeldungen { get => überführungsmeldung; set => überführungsmeldung = value; }
        public ZephirDate Termin { get => termin; set => termin = value; }

        /// <summary>
        /// A position counts as selected exactly when its delivery quantity is positive.
        /// </summary>
        public bool IsChecked => Liefermenge > 0;

        public decimal Bedarf { get => bedarf; set => bedarf = value; }
        public decimal Bereitsgeliefert { get => bereitsgeliefert; set => bereitsgeliefert = value; }
        public decimal Liefermenge 
		{ 
			get => liefermenge; 
			set
            {
				// A nonzero value asks for the edit lock before the quantity is stored. If the lock
				// is requested and refused, the value is not stored.
				if ( value != 0 && this.Artikelposition != null && !kommissionierliste.BelegpositionChecked( Artikelposition.BelegID ) && !QueryEditMode() ) return;
				// Caps the stored value at the remaining demand: with Bedarf 10 and
				// Bereitsgeliefert 4, setting 8 stores 6 and setting 5 stores 5.
				liefermenge = ( value > Restbedarf )? Restbedarf:value;
				// Runs after the zero is stored, so the document lock is released only once this
				// position holds no quantity.
				if ( value == 0 ) LeaveEditMode();
			}
		}

        /// <summary>
        /// Negative when more was delivered than demanded, and Liefermenge is then capped to that
        /// negative value.
        /// </summary>
        public decimal Restbedarf => Bedarf - Bereitsgeliefert;

        public int ArtikelID { get => artikelID; set => artikelID = value; }
        public int ArtikelpositionID { get => artikelpositionID; set => artikelpositionID = value; }
        public int BelegID { get => belegID; set => belegID = value; }
        public int KundenID { get => kundenID; set => kundenID = value; }
        public int KundenNr { get => kundenNr; set => kundenNr = value; }
        public int LiefAnschrID { get => liefanID; set => liefanID = value; }

        public string ArtikelBezeichnung { get => artikelBezeichnung; set => artikelBezeichnung = value; }
        public string ArtikelNr { get => artikelNr; set => artikelNr = value; }
        public string AuftragsNr { get => auftragsnr; set => auftragsnr = value; }
        public string BelegNr2 { get => belegnr2; set => belegnr2 = value; }
        public string Einheit { get => einheit; set => einheit = value; }
        public string SachNrBesteller { get => sachNrBesteller; set => sachNrBesteller = value; }
        public string Werk { get => werk; set => werk = value; }

        /// <summary>
        /// Positions with the same ArtikelpositionID are equal whatever their other fields hold;
        /// otherwise this falls back to reference equality.
        /// </summary>
        public override bool Equals( object Obj )
        {
			var obj = Obj as KommissionierlistenPosition;
			if ( obj == null )
            {
				return false;
			}

			if ( obj.ArtikelpositionID == this.ArtikelpositionID )
            {
				return true;
            }
			else
            {
				return base.Equals( Obj );
            }
        }

        /// <summary>
        /// Matches Equals, which compares only ArtikelpositionID.
        /// </summary>
        public override int GetHashCode()
        {
            return ArtikelpositionID;
        }

		/// <summary>
		/// Unlocks the document only when BelegpositionChecked reports false for its BelegID, then
		/// takes it out of BetroffeneBelege, undoing the Add in QueryEditMode.
		/// </summary>
		public void LeaveEditMode()
		{
			if ( this.Artikelposition == null ) return;
			int belegid = Artikelposition.BelegID;

			if ( kommissionierliste.BelegpositionChecked(belegid) == false )
			{
				var beleg = kommissionierliste.GetBetroffenenBeleg( belegid );
				if ( beleg == null ) return;
				beleg.LeaveEditmode();
				kommissionierliste.BetroffeneBelege.Remove( beleg );

            }
		}

		/// <summary>
		/// Returns false without requesting anything when there is no article position or when
		/// BelegpositionChecked is already true for the document.
		/// </summary>
		public bool QueryEditMode()
		{
			if ( this.Artikelposition == null ) return false;
			if ( kommissionierliste.BelegpositionChecked(Artikelposition.BelegID) == true ) return false; // es gibt bereits einen zugewiesene Position mit gleicher BelegID

			// Beleg editierbar?
			var beleg = Artikelposition.Beleg;
			// The document is registered as affected before the lock is requested and taken off
			// again when QueryEditmode refuses.
			kommissionierliste.BetroffeneBelege.Add( beleg );
			// The list's Token is passed with the lock request.
			bool ok = beleg.QueryEditmode( true, kommissionierliste.Token );
			if ( !ok ) kommissionierliste.BetroffeneBelege.Remove( beleg );
			return ok;
		}

		/// <summary>
		/// Returns false only for a loaded article with ID above 1 whose base article carries the
		/// lock flag. Articles with ID 0 or 1 always pass, and a null position throws.
		/// </summary>
		public bool ÜberprüfeArtikelsperre( IArtikelPosition Pos )
        {
			if ( Pos == null ) throw new ZephirIllegalOperationException( Sprachtools.Translate( "Es wurde keine Belegposition zur Überprüfung übergeben." ) );

			// Artikelsperre: Artikelfreigabe
			if ( Pos is IArtikelPosition && Pos.ArtikelID > 1 && Pos.Artikel != null && Pos.Artikel.BasisArtikel.ArtikelSperreDB == true )
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns false only when the position is marked as a direct delivery; a null position
		/// throws.
		/// </summary>
		public bool ÜberprüfeDirektlieferung( IArtikelPosition Pos )
        {
			if ( Pos == null ) throw new ZephirIllegalOperationException( Sprachtools.Translate( "Es wurde keine Belegposition zur Überprüfung übergeben." ) );

			// Direktlieferung vorhanden
			if ( Pos.Direktlieferung == true ) return false;

			return true;
		}

		public bool ÜberprüfeNegativbestand( IArtikelPosition Pos, ref String Message )
        {
			if ( Pos == null ) throw new ZephirIllegalOperationException( Sprachtools.Translate( "Es wurde keine Belegposition zur Überprüfung übergeben." ) );

			// Cleared first, so after the call it holds only this call's text.
			Message = "";

			// Negativbestand vorhanden
			decimal sell = Liefermenge;
			// Upper bound from BelegBase for moving this position into an accompanying document.
			decimal cmax = BelegBase.MaxÜberführungsMenge( BelegTyp.KommArtikel, BelegTyp.Begleitschein_Angebot, TypSchlüssel.Standard, Pos, keineBegMitTakt:false );
			// Since && binds tighter than ||, cmax below the quantity alone enters the block. For
			// example, cmax 3 with Liefermenge 5 enters even without the warning flag, while the
			// GetMaxLieferMenge test also needs an article with ID above 1 and the warning flag.
			if ( cmax < sell || Pos.GetMaxLieferMenge( LieferbarkeitsTyp.Gesamt, false, false ) < sell &&
				Pos.ArtikelID > 1 && Pos.Artikel != null && Pos.Artikel.BasisArtikel.Negativbestandwarnung )
			{
				if ( Pos.Artikel != null )
				{
					// Warnen
					if ( Pos.Artikel.BasisArtikel.Negativbestandwarnung )
					{
						if ( Message != String.Empty ) Message += "#";
						Message = Sprachtools.Translate( "Es droht ein negativer Lagerbestand für den Artikel {0}\r\nSollmenge: {1}\r\nMax. Liefermenge: {2}#", Pos.Artikel.Bezeichnung + " (" + Pos.Artikel.Artikelnummer + ")", sell.Menge(), cmax.Menge() );
						Message += Sprachtools.Translate( "Warnung: Negativer Lagerbestand" );
						überführungsmeldung.AppendLine( Message );
					}

					// Sperren
					if ( Pos.Artikel.BasisArtikel.NegativbestandZulassen == false )
					{
						if ( Message != String.Empty ) Message += "#";
						Message = Sprachtools.Translate( "Es droht ein negativer Lagerbestand für den Artikel {0}\r\nSollmenge: {1}\r\nMax. Liefermenge: {2}#", Pos.Artikel.Bezeichnung + " (" + Pos.Artikel.Artikelnummer + ")", sell.Menge(), cmax.Menge() );
						Message += Sprachtools.Translate( "Sperre: Negativer Lagerbestand" );
						überführungsmeldung.AppendLine( Message );
						return false;
					}
				}
			}

			return true;
		}
	}
}
