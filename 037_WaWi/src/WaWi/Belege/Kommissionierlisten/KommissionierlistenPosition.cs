/*
 * Represents one article line of a picking list: identifiers, texts and quantities, plus a
 * delivery quantity that is capped at the remaining demand. Setting a non-zero delivery quantity
 * asks the owning document for an edit lock under the list's token and records that document in
 * the list's affected documents; setting zero releases the lock again. The underlying article
 * position is loaded lazily through the list's document controller. Equality and hashing go by the
 * article position ID, and three check methods test a position for an article lock, direct
 * delivery and negative stock, with the stock check collecting its messages in the transfer
 * message builder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;
using WaWi.Belege.Interfaces;
using DatabaseLibrary.Base;
using WaWi.Belege.Base;

namespace WaWi.Belege.Kommissionierlisten
{
	public class KommissionierlistenPosition
	{
		WindowsControlLibrary.Benutzerverwaltung.User user;
		DatabaseLibrary.DB_Connection dbConn;
		Kommissionierliste kommissionierliste;
		WaWi.Belege.Base.BasisArtikelPosition artikelposition;
		DatabaseLibrary.ZephirDate termin;
		StringBuilder überführungsmeldung;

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

		#region Konstruktoren

		/// <summary>
		/// Takes the user and database connection from the current user; the list stays null, so it
		/// must be assigned before Artikelposition or Liefermenge is used on a position whose
		/// article position ID is not zero.
		/// </summary>
		public KommissionierlistenPosition()
		{
			user = WindowsControlLibrary.Benutzerverwaltung.User.Current;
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

		/// <summary>
		/// The list, the IDs, Bedarf and Bereitsgeliefert are copied before Liefermenge, because
		/// that value goes through the property setter: it is capped at the copied Restbedarf and
		/// may request an edit lock from the list.
		/// </summary>
		public KommissionierlistenPosition(KommissionierlistenPosition Klpos) : this()
		{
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
			Liefermenge = Klpos.Liefermenge;
			einheit = Klpos.Einheit;
			auftragsnr = Klpos.AuftragsNr;
			belegnr2 = Klpos.BelegNr2;
			artikelposition = null;	// Nachladen!
		}

		#endregion

		#region Properties

		public WaWi.Belege.Kommissionierlisten.Kommissionierliste Kommissionierliste
		{
			get
			{
				return kommissionierliste;
			}
			set
			{
				kommissionierliste = value;
			}
		}

		/// <summary>
		/// Returns the cached position if one exists; otherwise it creates the list's controller
		/// when none is set, so every position of a list loads through the same controller, and
		/// caches the loaded result.
		/// </summary>
		public WaWi.Belege.Base.BasisArtikelPosition Artikelposition
		{
			get
			{
				if(artikelposition == null)
				{
					if(artikelpositionID == 0)
						// Dies ist eine Kommissionierung für noch nicht angelegte Restbestellungen
						return null;
					if(kommissionierliste.Belegcontroller == null)
						kommissionierliste.Belegcontroller = WaWi.Belege.Base.BelegController.CreateBelegControllerStrong(true);
					artikelposition = kommissionierliste.Belegcontroller.Lade_HauptbelegArtikelPosition(artikelpositionID);
				}

				return artikelposition;
			}
		}

		public StringBuilder ÜberführungsMeldungen
		{
			get
			{
				return überführungsmeldung;
			}
			set
			{
				überführungsmeldung = value;
			}
		}

		public ZephirDate Termin
		{
			get
			{
				return termin;
			}
			set
			{
				termin = value;
			}
		}

		/// <summary>
		/// Derived only from Liefermenge, so a position counts as checked exactly while it holds a
		/// positive delivery quantity.
		/// </summary>
		public bool IsChecked
		{
			get
			{
				return Liefermenge > 0;
			}
		}

		public decimal Bedarf
		{
			get
			{
				return bedarf;
			}
			set
			{
				bedarf = value;
			}
		}

		public decimal Bereitsgeliefert
		{
			get
			{
				return bereitsgeliefert;
			}
			set
			{
				bereitsgeliefert = value;
			}
		}

		public decimal Liefermenge
		{
			get
			{
				return liefermenge;
			}
			set
			{
				// The edit lock is requested before the value is stored and released only after a
				// zero is stored, so the lock is held whenever Liefermenge is non-zero. If the lock
				// is requested and refused, the value is not stored.
				if(value != 0 && this.Artikelposition != null && !kommissionierliste.BelegpositionChecked(this.Artikelposition.BelegID) && !QueryEditMode())
					return;
				// Example: Bedarf 10 and Bereitsgeliefert 4 give Restbedarf 6, so setting 8 stores
				// 6 while setting 3 stores 3; values below the remaining demand, negative ones
				// included, are stored unchanged.
				liefermenge = (value > Restbedarf) ? Restbedarf : value;
				if(value == 0)
					LeaveEditMode();
			}
		}

		/// <summary>
		/// Becomes negative when more has been delivered than required, and then every positive
		/// Liefermenge is cut down to that negative value.
		/// </summary>
		public decimal Restbedarf
		{
			get
			{
				return (Bedarf - Bereitsgeliefert);
			}
		}

		public int ArtikelID
		{
			get
			{
				return artikelID;
			}
			set
			{
				artikelID = value;
			}
		}

		public int ArtikelpositionID
		{
			get
			{
				return artikelpositionID;
			}
			set
			{
				artikelpositionID = value;
			}
		}

		public int BelegID
		{
			get
			{
				return belegID;
			}
			set
			{
				belegID = value;
			}
		}

		public int KundenID
		{
			get
			{
				return kundenID;
			}
			set
			{
				kundenID = value;
			}
		}

		public int KundenNr
		{
			get
			{
				return kundenNr;
			}
			set
			{
				kundenNr = value;
			}
		}

		public int LiefAnschrID
		{
			get
			{
				return liefanID;
			}
			set
			{
				liefanID = value;
			}
		}

		public string ArtikelBezeichnung
		{
			get
			{
				return artikelBezeichnung;
			}
			set
			{
				artikelBezeichnung = value;
			}
		}

		public string ArtikelNr
		{
			get
			{
				return artikelNr;
			}
			set
			{
				artikelNr = value;
			}
		}

		public string AuftragsNr
		{
			get
			{
				return auftragsnr;
			}
			set
			{
				auftragsnr = value;
			}
		}

		public string BelegNr2
		{
			get
			{
				return belegnr2;
			}
			set
			{
				belegnr2 = value;
			}
		}

		public string Einheit
		{
			get
			{
				return einheit;
			}
			set
			{
				einheit = value;
			}
		}

		public string SachNrBesteller
		{
			get
			{
				return sachNrBesteller;
			}
			set
			{
				sachNrBesteller = value;
			}
		}

		public string Werk
		{
			get
			{
				return werk;
			}
			set
			{
				werk = value;
			}
		}

		#endregion

		/// <summary>
		/// Positions with the same article position ID are equal even when they are different
		/// objects, which also makes all positions with ID 0 equal to each other.
		/// </summary>
		public override bool Equals(Object Obj)
		{
			KommissionierlistenPosition klp = Obj as KommissionierlistenPosition;
			if(klp == null)
				return false;

			if(klp.ArtikelpositionID == this.ArtikelpositionID)
				return true;

			// trotzdem übergeordnet prüfen für ReferenceEquals
			return base.Equals(Obj);
		}

		// GetHashCode auch überschreiben, weil Equals überschrieben wird
		public override int GetHashCode()
		{
			// Matches Equals, since equal positions share the same article position ID.
			return this.ArtikelpositionID;
		}

		#region EditMode Handling

		/// <summary>
		/// Keeps the lock while the list still marks the position's document as checked; otherwise
		/// the document taken from the list leaves edit mode and is removed from the affected
		/// documents. It returns without action when there is no position or the list does not know
		/// the document.
		/// </summary>
		public void LeaveEditMode()
		{
			if(this.Artikelposition == null)
				return;

			int idx = this.Artikelposition.BelegID;
			if(!kommissionierliste.BelegpositionChecked(idx))
			{
				IBeleg bel = kommissionierliste.GetBetroffenenBeleg(idx);
				if(bel == null)
					return;

				bel.LeaveEditmode();
				kommissionierliste.BetroffeneBelege.Remove(bel);
			}
		}

		/// <summary>
		/// The document is added to the affected documents before the lock is requested and removed
		/// again if the request fails, so the list keeps only documents whose lock was granted.
		/// Returns false without asking when there is no position or the document is already
		/// checked.
		/// </summary>
		public bool QueryEditMode()
		{
			if (this.Artikelposition == null || kommissionierliste.BelegpositionChecked(this.Artikelposition.BelegID))
				return false;

			IBeleg bel = this.Artikelposition.Beleg;
			kommissionierliste.BetroffeneBelege.Add(bel);

			bool ok = bel.QueryEditmode(true, kommissionierliste.Token);
			if(!ok)
				kommissionierliste.BetroffeneBelege.Remove(bel);
			return ok;
		}

		#endregion

		/// <summary>
		/// Blocks only when the article ID is above 1, the article is loaded and its base article
		/// carries the lock flag; a null position throws instead of returning.
		/// </summary>
		public bool ÜberprüfeArtikelsperre(IArtikelPosition Pos)
		{
			if (Pos == null)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Es wurde keine Belegposition zur Überprüfung übergeben."));
			if(Pos != null && Pos.ArtikelID > 1 && Pos.Artikel != null && Pos.Artikel.BasisArtikel.ArtikelSperreDB)
				return false;
			return true;
		}

		/// <summary>
		/// True means the position is not a direct delivery and may therefore be picked.
		/// </summary>
		public bool ÜberprüfeDirektlieferung(IArtikelPosition Pos)
		{
			if (Pos == null)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Es wurde keine Belegposition zur Überprüfung übergeben."));
			return !Pos.Direktlieferung;
		}

		/// <summary>
		/// Message is reset first, so any text passed in is discarded and only text from this call
		/// is returned.
		/// </summary>
		public bool ÜberprüfeNegativbestand(IArtikelPosition Pos, ref string Message)
		{
			if (Pos == null)
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Es wurde keine Belegposition zur Überprüfung übergeben."));

			Message = "";
			decimal MaxMenge = this.Liefermenge;

			decimal menge = WaWi.Belege.Base.BelegBase.MaxÜberführungsMenge(BelegTyp.Kommissionierbeleg, BelegTyp.Lieferschein, TypSchlüssel.Artikelposition, Pos, false);
			// Blocks when the picking quantity exceeds what may be transferred into a delivery
			// note; for articles with the warning flag, it also blocks when that quantity exceeds
			// what can be delivered directly. Example: Liefermenge 5 with a transferable quantity
			// of 3 enters this branch.
			if (menge < MaxMenge || (Pos.GetMaxLieferMenge(WaWi.Belege.Base.LieferbarkeitsTyp.Direkt, false, false) < MaxMenge && Pos.ArtikelID > 1 && Pos.Artikel != null && Pos.Artikel.BasisArtikel.Negativbestandwarnung))
			{
				// Without a loaded article, neither a warning nor a lock can be decided, and the
				// method returns true.
				if (Pos.Artikel != null)
				{
					if (Pos.Artikel.BasisArtikel.Negativbestandwarnung)
					{
						if (Message != string.Empty)
							Message += "#";
						Message = Sprachtools.Translate("Es droht ein negativer Lagerbestand für den Artikel {0}\r\nSollmenge: {1}\r\nMax. Liefermenge: {2}#", Pos.Artikel.Bezeichnung + " (" + Pos.Artikel.Artikelnummer + ")", WindowsControlLibrary.Misc.Format.Menge(MaxMenge), WindowsControlLibrary.Misc.Format.Menge(menge));
						Message += Sprachtools.Translate("Warnung: Negativer Lagerbestand");
						// A warning is only collected in the message builder and does not stop the
						// check.
						überführungsmeldung.AppendLine(Message);
					}
					if (!Pos.Artikel.BasisArtikel.NegativbestandZulassen)
					{
						if (Message != string.Empty)
							Message += "#";
						Message = Sprachtools.Translate("Es droht ein negativer Lagerbestand für den Artikel {0}\r\nSollmenge: {1}\r\nMax. Liefermenge: {2}#", Pos.Artikel.Bezeichnung + " (" + Pos.Artikel.Artikelnummer + ")", WindowsControlLibrary.Misc.Format.Menge(MaxMenge), WindowsControlLibrary.Misc.Format.Menge(menge));
						Message += Sprachtools.Translate("Sperre: Negativer Lagerbestand");
						überführungsmeldung.AppendLine(Message);
						// Only articles that do not allow negative stock make the check fail,
						// after their lock text has been appended.
						return false;
					}
				}
			}

			return true;
		}
	}
}
