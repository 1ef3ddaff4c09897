using DatabaseLibrary;
using DatabaseLibrary.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Steuerschlüssel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Artikel.Lagerverwaltung.Lagerplanung;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WaWi.Geschäftspartner.Ansprechpartner;
using WindowsControlLibrary;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WährungsModul;

namespace WaWi.Belege.Base
{
	public abstract partial class BelegBase : WaWi.Belege.Base.BelegExt, IBeleg, ILockableDatensatz2, ILagerbewegung
	{
		public void SetTempEditiermodus(IArtikelPosition ReferenzPosition)
		{
			SetTempEditiermodus(ReferenzPosition, rowLocker.Version + 1);
		}

		public void SetTempEditiermodus(IBeleg Hauptbeleg)
		{
			SetTempEditiermodus(Hauptbeleg, rowLocker.Version + 1);
		}

		public void SetTempEditiermodus(IArtikelPosition ReferenzPosition, int Version)
		{
			SetTempEditiermodus((ReferenzPosition is BasisArtikelPosition) ? ReferenzPosition.Beleg : ReferenzPosition.BestellungsPosition.Beleg, Version);
		}

		public void SetTempEditiermodus(IBeleg Hauptbeleg, bool NurFürKomplettPrüfung)
		{
			if (NurFürKomplettPrüfung)
			{
				rowLocker.SetTempEditiermodus(true, Version);
			}
			else
			{
				SetTempEditiermodus(Hauptbeleg, rowLocker.Version + 1);
			}
		}

		public void SetTempEditiermodus(IBeleg Hauptbeleg, int Version)
		{
			if (!BelegTypen.IsHauptbeleg(Hauptbeleg.BelegTyp))
			{
				throw new ApplicationException(Sprachtools.Translate("SetTempEditiermodus: Der Beleg ist kein Hauptbeleg."));
			}
			else if (!Hauptbeleg.RealEditiermodus)
			{
				throw new ApplicationException(Sprachtools.Translate("Der Beleg kann nicht gespeichert werden, da er nicht im Bearbeitungsmodus ist."));
			}
			else
			{
				rowLocker.SetTempEditiermodus(true, Version);
			}
		}

		internal void Setze_nur_Geschäftspartner_für_Lieferschein(WaWi.Geschäftspartner.Geschäftspartner GP, Ansprechpartner LSAnsprechpartner, string LSAnsprechpartnerName)
		{
			if (belegTyp == BelegTyp.Einkauf_Zugang_Lieferschein)
			{
				if (!DatensatzToolkit.Vergleich(firma, GP))
				{
					History.OnUpdateValue(Sprachtools.Translate("Geschäftspartner"), firma, GP);
				}
				firma = GP;
				geschäftspartnerID = DatensatzToolkit.GetNullSafeID(GP);
				if (firma != null)
				{
					lieferantennummer = firma.Nummer;
				}
				else
				{
					lieferantenBez = "";
					lieferantenBez2 = "";
					lieferantenBez3 = "";
					lieferantenAnsp = "";
					lieferantennummer = 0;
				}
				Ansprechpartner = LSAnsprechpartner;
				LieferantenAnsp = LSAnsprechpartnerName;
			}
		}

		internal void Setzte_komplette_LieferantenBezeichnung(IBeleg Beleg, string Bez1, string Bez2, string Bez3)
		{
			if (Beleg.BelegTyp == BelegTyp.Einkauf_Zugang_Lieferschein)
			{
				(lieferantenBez, lieferantenBez2, lieferantenBez3) = (Bez1, Bez2, Bez3);
			}
		}

		/// <summary>
		/// Setzt einen neuen Belegtyp, sofern der Beleg noch keine Artikelpositionen
		/// enthält und die Belegart gleich bleibt.
		/// </summary>
		/// <param name="Belegtyp">Der neue Belegtyp, wie sie in BelegTypen angegeben sind.</param>
		/// <returns>
		/// True, wenn der neue Belegtyp gesetztwerden konnte, False, sonst.
		/// </returns>
		public bool SetzteBelegTyp(BelegTyp Belegtyp)
		{
			// Only the low 5 bits of the type are compared, so a new type is accepted only if it
			// keeps the same document kind in those bits; any existing article position blocks the
			// change.
			if (artikelPositionen.Count == 0 && ((int)belegTyp & 31) == ((int)Belegtyp & 31))
			{
				belegTyp = Belegtyp;
				// The new type is persisted at once, so the in-memory value and the stored record
				// stay in step without a full save.
				QuickSave(QuickSaveEnumBeleg.BelegTyp);
				return true;
			}
			else
			{
				return false;
			}
		}

		public Steuerschlüssel SteuerschlüsselTest(int StSchlID)
		{
			// An ID of 0 and the ID of the null tax key both mean no tax key, and both return null
			// without taking a slot.
			if (StSchlID == 0)
			{
				return null;
			}
			else if (StSchlID == FiBuModul.Steuerschlüssel.Steuerschlüssel.SteuerschlüsselLaden(User.Current, FiBuModul.Steuerschlüssel.Steuerschlüssel.NullSchlüsselNummer).ID)
			{
				return null;
			}
			for (int j = 0; j < stSchl.Length; j++)
			{
				if (stSchl[j] != null)
				{
					if (stSchl[j].ID == StSchlID)
					{
						return stSchl[j];
					}
				}
			}
			// The search runs over the stSchl array, but empty slots are checked and filled
			// through the Steuerschlüssel property; both are treated here as the same three slots.
			for (int j = 0; j < stSchl.Length; j++)
			{
				if (Steuerschlüssel[j] == null)
				{
					Steuerschlüssel[j] = FiBuModul.Steuerschlüssel.Steuerschlüssel.LoadSpeicherobjekt(StSchlID);
					return Steuerschlüssel[j];
				}
			}
			// All slots are taken and none matches, so a fourth distinct tax key on one document
			// is refused with an exception.
			throw new ArgumentOutOfRangeException(Sprachtools.Translate("Es dürfen maximal {0} Steuerschlüssel pro Beleg existieren!", 3));
		}
		public override int StSchlIndex(Steuerschlüssel SS)
		{
			for (int j = 0; j < Steuerschlüssel.Length; j++)
			{
				if (DatensatzToolkit.Vergleich(Steuerschlüssel[j], SS))
				{
					return j;
				}
			}
			// An unknown tax key yields index 0, so a caller cannot tell "not found" from "first
			// slot".
			return 0;
		}

		internal void Sync_Belegpositionen_Intern()
		{
			// With no positions loaded yet there is nothing to match against, so a full load
			// replaces the incremental sync.
			if (this.positionen == null || this.artikelPositionen == null || this.positionen.Count == 0)
			{
				Load_Belegpositionen_Intern();
				return;
			}

			// These lists start with every ID known in memory; each ID found again in the database
			// is removed below, so what is left at the end are positions that were deleted in the
			// database.
			List<int> karteile_positionen = new List<int>();
			List<int> fapositionen = new List<int>();
			List<int> bTextPos = new List<int>();
			List<int> bTextPos2 = new List<int>();
			foreach (IPosition pos in this.positionen)
			{
				if (pos is BasisArtikelPosition)
				{
					karteile_positionen.Add(pos.ID);
				}
				else if (pos is FolgeArtikelPosition)
				{
					fapositionen.Add(pos.ID);
				}
				else if (pos is BestellungTextPosition)
				{
					bTextPos.Add(pos.ID);
				}
				else if (pos is BelegTextPosition)
				{
					bTextPos2.Add(pos.ID);
				}
			}

			// Article positions of the main document, joined with the predecessor position's
			// document ID and the location name so that new positions can be built from this one
			// row.
			string sql = "SELECT bap.*,bapv.BestellungID AS VgBelegID,o.aOrt " +
				" FROM bestellungartikelpositionen bap " +
				" LEFT JOIN bestellungartikelpositionen bapv ON bap.VorgaengerArtikelPositionenID=bapv.BestellungArtikelPositionenID" +
				" LEFT JOIN ort o " +
				" ON o.OrtID=bap.OrtID" +
				" WHERE bap.BestellungID=" + belegID.ToString();
			using (DataReaderEx dr = dbConn.getResultReaderEx(sql))
			{
				while (dr.Read())
				{
					int karteiID = dr.GetInt32("BestellungArtikelPositionenID");
					//gibt es das Karteiteil bereits?
					BasisArtikelPosition karteileiteil = this.artikelPositionen.GetByID(karteiID, true) as BasisArtikelPosition;
					if (karteileiteil == null)
						//new
						artikelPositionen.Add(new BasisArtikelPosition(this, dr));
					else
					{
						//Update
						karteileiteil.Sync_mit_BelegController(dr);
						// The ID was seen in the database, so this position is kept.
						karteile_positionen.Remove(karteiID);
					}
				}
			}

			sql = "SELECT * FROM bestellungtextpositionen WHERE BestellungID=" + belegID;
			using (DataReaderEx dr = dbConn.getResultReaderEx(sql))
			{
				while (dr.Read())
				{
					int karteiID = dr.GetInt32("BestellungTextPositionenID");
					//gibt es das Karteiteil bereits?
					BestellungTextPosition textPos = this.positionen.GetByID(karteiID) as BestellungTextPosition;
					if (textPos == null)
						//new
						this.positionen.Add(new BestellungTextPosition(this, dr));
					else
					{
						//Update
						textPos.Sync_mit_BelegController(dr);
						bTextPos.Remove(karteiID);
					}
				}
			}

			// Follow-up article positions are read through their main-document position;
			// fpPosMengeImHB carries that position's quantity with each row.
			sql = "SELECT eap.*,bap.BestellungID,bap.fpMenge AS fpPosMengeImHB,eapv.BelegID AS VgBelegID,o.aOrt" +
				" FROM einkaufartikelpositionen eap JOIN bestellungartikelpositionen bap" +
				" ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID " +
				" LEFT JOIN einkaufartikelpositionen eapv ON eap.VorgaengerPositionID=eapv.EinkaufArtikelPositionenID " +
				" LEFT JOIN ort o " +
				" ON o.OrtID=bap.OrtID" +
				" WHERE eap.BelegID=" + belegID.ToString();
			using (DataReaderEx dr = dbConn.getResultReaderEx(sql))
			{
				while (dr.Read())
				{
					int fapID = dr.GetInt32("EinkaufArtikelPositionenID");
					//gibt es das Karteiteil bereits?
					FolgeArtikelPosition fapPos = this.artikelPositionen.GetByID(fapID, false) as FolgeArtikelPosition;
					if (fapPos == null)
						//new
						this.artikelPositionen.Add(new FolgeArtikelPosition(this, dr));
					else
					{
						//Update
						fapPos.Sync_mit_BelegController(dr);
						fapositionen.Remove(fapID);
					}
				}
			}

			sql = "SELECT et.*,bt.aText AS aBestellungPosText FROM einkauftextpositionen et" +
				" LEFT JOIN bestellungtextpositionen bt ON bt.BestellungTextPositionenID=et.BestellungTextPositionenID WHERE et.aText IS NULL AND et.BelegID=" + belegID.ToString();
			using (DataReaderEx dr = dbConn.getResultReaderEx(sql))
			{
				while (dr.Read())
				{
					int etpID = dr.GetInt32("EinkaufTextPositionenID");
					//gibt es das Karteiteil bereits?
					BelegTextPosition etPos = this.positionen.GetByID(etpID) as BelegTextPosition;
					if (etPos == null)
						//new
						this.positionen.Add(new BelegTextPosition(this, dr));
					else
					{
						//Update
						etPos.Sync_mit_BelegController(dr);
						bTextPos2.Remove(etpID);
					}
				}
			}

			//Alle gelöschten Karteiteile entfernnen
			foreach (int cpID in karteile_positionen)
			{
				// The bool flag picks the base-article position list, matching the GetByID(...,
				// true) lookup above; false picks follow-up positions.
				artikelPositionen.RemoveID(cpID, true);
			}
			foreach (int fapID in fapositionen)
			{
				artikelPositionen.RemoveID(fapID, false);
			}
			foreach (int ID in bTextPos)
			{
				positionen.RemoveID(ID);
			}
			foreach (int ID in bTextPos2)
			{
				positionen.RemoveID(ID);
			}

			//Eine Neu-Sortierung ist zwingend erforderlich
			positionen.Sort(IPositionsSorter.Compare);

		}

		public void SynchronisiereLieferanschriften(LieferanschriftCollection Lanschriften)
		{
			// For a document with no delivery addresses yet, addresses that already belong to this
			// document are taken over directly and all others are copied onto it.
			if (Lieferanschriften.Count == 0)
			{
				foreach (Lieferanschrift laSchr in Lanschriften)
				{
					if (laSchr.Beleg != null && laSchr.Beleg.ID == ID)
					{
						lieferAnschriften.Add(laSchr);
					}
					else
					{
						laSchr.Clone(this);
					}
				}

			}
			else
			{
				foreach (Lieferanschrift laSchr in Lanschriften)
				{
					var bGefunden = false;
					var bVorhanden = false;

					for (int i = lieferAnschriften.Count - 1; i >= 0; i--)
					{
						if (laSchr.LieferanschriftenGleich(lieferAnschriften[i]))
						{
							// An incoming address that already exists is skipped, and processing
							// goes on with the addresses after it.
							bVorhanden = true;
							break;
						}
					}
					if (bVorhanden)
					{
						continue;
					}

					// An address is copied only if some article position of this document uses it.
					for (int i = 0; i < Positionen.Count; i++)
					{
						if (Positionen[i] is IArtikelPosition)
						{
							IArtikelPosition pos = Positionen[i] as IArtikelPosition;

							if (laSchr.LieferanschriftenGleich(pos.Lieferanschrift))
							{
								bGefunden = true;
								break;
							}
						}
					}
					if (bGefunden)
					{
						laSchr.Clone(this);
					}
				}
			}
		}

		internal void SyncPosition(IArtikelPosition APos)
		{
			foreach (IArtikelPosition a in ArtikelPositionen)
			{
				if (a.ID == APos.ID)
				{
					artikelPositionen.UpdateItem(a.ID, APos);
					return;
				}
			}
		}

		public IPosition TextPositionsÜberführung(ITextPosition QuellPos)
		{
			BestellungTextPosition NeuePos = new BestellungTextPosition(this, QuellPos);
			// Add returns the zero-based list index, so the position number is index + 1, for
			// example 4 for the fifth entry.
			NeuePos.BelegPosition = Positionen.Add(NeuePos) + 1;
			NeuePos.Save();
			return NeuePos;
		}

		public IArtikelPosition GetVerknüpftePosition(IArtikelPosition ausgangsposition)
		{
			IArtikelPosition verknüpftePosition = null;
			bool PositionVorhanden = false;
			foreach (IArtikelPosition ap in ArtikelPositionen)
			{
				// Only a position that belongs to this document is resolved; for any other, or for
				// null, the result is null.
				if (ausgangsposition != null && ap.ID == ausgangsposition.ID)
				{
					PositionVorhanden = true;
					break;
				}
			}
			if (!PositionVorhanden) { return verknüpftePosition; }

			if (ausgangsposition != null)
			{
				IArtikelPosition position = ausgangsposition;
				if (position.VerknuepftePosition == null)
				{
					// A packaging-carrier position stores no link itself; the link is found
					// through the position that points back to it.
					if (position.Positionstyp == PositionsTyp.Eingehend_Gebindeträger)
					{
						verknüpftePosition = GetVerknüpftePositionZuGebindeträger(position);
					}
				}
				else
				{
					verknüpftePosition = position.VerknuepftePosition;
				}
			}
			return verknüpftePosition;
		}

		private IArtikelPosition GetVerknüpftePositionZuGebindeträger(IArtikelPosition gebindeträgerPosition)
		{
			if (gebindeträgerPosition.Positionstyp == PositionsTyp.Eingehend_Gebindeträger)
			{
				foreach (IArtikelPosition pos in ArtikelPositionen)
				{
					// The first position whose link ID equals the carrier's ID wins; more than one
					// such position is not detected.
					if (pos.VerknuepftePositionID == gebindeträgerPosition.ID)
					{
						return pos;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gibt Kurzinformationen über den Beleg aus.
		/// </summary>
		/// <returns>Kurzinformationen über den Beleg</returns>
		public override string ToString()
		{
			// With a debugger attached the text adds type and ID, so the string differs between
			// debug sessions and normal runs.
			if (Debugger.IsAttached)
				return BelegeToolkit.BelegTypKurzzeichen(belegTyp) + " " + belegnummer.ToString() + " (ID=" + belegID.ToString() + ")";
			else
				return BelegNummer.ToString();
		}

		/// <summary>
		/// Gibt eine verbose Kennung für Tracing-Zwecke zurück. 
		/// </summary>
		/// <returns>Eine verbose Kennung für Tracing-Zwecke.</returns>
		public string TRACE_Kennung()
		{
			return string.Format(
				"{0} {1} (ID={2}, UID={3})",
				BelegeToolkit.BelegTypKurzzeichenExt(belegTyp),
				belegnummer, belegID, UID);

		}
		/// <summary>
		/// Methode zum Hinzufügen einer Steuerschlüssels gemäß dem noch freien Slot
		/// oder dem vorhanden Slot.
		/// </summary>
		/// <param name="StSchlID">Zur StSchlID zugehörigen Steuerschlüssel.</param> 
		/// <param name="Variantenid">Die Variante, deren Artikel-Steuerschlüssel ersatzweise verwendet wird.</param>
		/// <returns>
		/// Der ID passende Steuerschlüssel
		/// </returns>
		public Steuerschlüssel TrySteuerschlüsselHinzufügen(int StSchlID, int Variantenid)
		{
			Steuerschlüssel s = null;
			int i;

			// An existing slot holding the same ID is reused, so the same key never takes two
			// slots.
			for (i = 0; i < Steuerschlüssel.Length; i++)
			{
				if (Steuerschlüssel[i] != null)
				{
					if (Steuerschlüssel[i].ID == StSchlID)
					{
						return Steuerschlüssel[i];
					}
				}
			}

			for (i = 0; i < Steuerschlüssel.Length; i++)
			{
				if (Steuerschlüssel[i] == null)
				{
					s = new Steuerschlüssel(User.Current, StSchlID);
					// A key is accepted for a free slot only if it has the account its side needs:
					// a cost account for purchase documents, a revenue account for sales
					// documents.
					if ((BelegTypen.IsEinkaufbeleg(belegTyp) && s.Kostenkonto != null) || //EK-Konstenkonto x oder VK-Erlöskonto vorhanden, dann passt der Steuerschlüssel
						(BelegTypen.IsVerkaufbeleg(belegTyp) && s.Erlöskonto != null))
					{
						return Steuerschlüssel[i] = s;
					}
					else
					{
						// Failing that, the variant's base article supplies the purchase or sales
						// key, depending on the document side; variant IDs of 1 or less skip this
						// lookup.
						if (Variantenid > 1)
						{
							//Einkauf oder Verkauf?
							string key = BelegTypen.IsEinkaufbeleg(belegTyp) ? "stschlekid" : "stschlvkid";
							using (IDataReaderEx r = User.Current.Datenbankverbindung.getResultReaderEx("SELECT ba." + key + " FROM varianten v " +
								" join basisartikel ba on ba.basisartikelid=v.basisartikelid " +
								" and v.variantenid=" + Variantenid.ToString()))
							{
								if (r.Read())
								{
									if (!r.IsDBNull(key))
									{
										for (int a = 0; a < Steuerschlüssel.Length; a++)
										{
											if (Steuerschlüssel[a] != null)
											{
												if (r.GetInt32(key) == Steuerschlüssel[a].ID)
												{
													return Steuerschlüssel[a];
												}
											}
										}
										return Steuerschlüssel[i] = new Steuerschlüssel(User.Current, r.GetInt32(key));
									}
								}
							}
						}
						// Only the first free slot is tried; if neither key fits, the search for
						// free slots ends here.
						break;
					}
				}
			}

			// As a fallback, the first key already on the document is returned, even if its ID
			// differs from the one requested.
			for (int j = 0; j < Steuerschlüssel.Length; j++)
			{
				if (Steuerschlüssel[j] != null)
				{
					return Steuerschlüssel[j];
				}
			}

			// With no key on the document at all, slot 0 is filled with the default purchase or
			// sales key from the accounting parameters.
			return Steuerschlüssel[0] = BelegTypen.IsEinkaufbeleg(belegTyp) ? FiBuParameter.GetFibuParameter().SteuerschlüsselEinkauf :
				FiBuParameter.GetFibuParameter().SteuerschlüsselVerkauf;
		}

		private bool ÜberprüfeBelegnummer()
		{
			string sBelegTypZugang = "";

			// Cash sale and delivery note share a number range, so a number counts as taken if it
			// is used by the partner type: a cash sale is checked against delivery notes and the
			// other way round, for returns as well as for outgoing goods.
			if (BelegTypen.IstRückgabeauftrag(belegTyp))
			{
				if (belegTyp == BelegTyp.Verkauf_Zugang_Rückgabe_Barverkauf)
				{
					sBelegTypZugang = ((int)BelegTyp.Verkauf_Zugang_Rückgabe_Lieferschein).ToString();
				}
				else
				{
					sBelegTypZugang = ((int)BelegTyp.Verkauf_Zugang_Rückgabe_Barverkauf).ToString();
				}
			}
			else
			{
				if (belegTyp == BelegTyp.Verkauf_Abgang_Barverkauf)
				{
					sBelegTypZugang = ((int)BelegTyp.Verkauf_Abgang_Lieferschein).ToString();
				}
				else
				{
					sBelegTypZugang = ((int)BelegTyp.Verkauf_Abgang_Barverkauf).ToString();
				}
			}

			IList Belegnummer =
				dbConn.getSingleColumn("SELECT e2.Belegnummer " +
				" FROM einkaufbeleg e2" +
				" WHERE e2.Belegnummer AND e2.Belegnummer = " + belegnummer.ToString() +
				" AND e2.Belegtyp = " + sBelegTypZugang);

			// A null result and an empty result both mean the number is free.
			if (Belegnummer != null)
			{
				if (Belegnummer.Count != 0)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			else
			{
				return true;
			}
		}
		public void UpdateStats()
		{
			if (needStatsUpdate)
			{
				// The flag is cleared before recalculating, so a recalculation that triggers
				// another update request does not recurse.
				needStatsUpdate = false;
				UpdateStats(false);
			}
		}

		public void UpdateStats(bool Verify)
		{
			bool rockme = ArtikelPositionen.ROCK_ME_AMADEUS;

			// Statistik neu berechnen
			stats = GesamtWerteAktualisieren(artikelPositionen.Items);

			// Ergebnis prüfen...
			if (Verify)
			{
				warningMessage = "";
				// Only the first stats entry is checked against the stored totals.
				int iChk = 0;
				KonsistenzFehlerTyp fault;
				// Gesamt-Netto-Wert prüfen
				for (int i = 0; i < stSchl.Length; i++)
				{
					// Stored totals are compared before they are overwritten below, so the
					// warnings report the differences that existed before the update.
					fault = WertÜberprüfen(stats[iChk].StSchlGesamtWert[i], stSchlGesamtWert[i], KonsistenzFehlerTyp.Anderes);
					if (fault != KonsistenzFehlerTyp.Fehlerfrei)
					{
						AddWarning(Sprachtools.Translate("Die Steuerschl.-Gesamtwerte stimmen nicht. " +
							"Errechnet: ") + stats[iChk].StSchlGesamtWert[i].ToString("n" + NksBelegwährung) +
							Sprachtools.Translate(" Gefunden: ") + stSchlGesamtWert[i].ToString("n" + NksBelegwährung), fault);
					}
				}
				// Gesamt-Steuer-Betrag prüfen
				for (int i = 0; i < stSchl.Length; i++)
				{
					fault = WertÜberprüfen(stats[iChk].StSchlSteuerBetrag[i], stSchlSteuerBeträge[i], KonsistenzFehlerTyp.Anderes);
					if (fault != KonsistenzFehlerTyp.Fehlerfrei)
					{
						AddWarning(Sprachtools.Translate("Die Steuerbeträge für Steuerschl. {0} stimmen nicht. " +
							"Errechnet: ", i + 1) + stats[iChk].StSchlSteuerBetrag[i].ToString("n" + NksBelegwährung) +
							Sprachtools.Translate(" Gefunden: ") + stSchlSteuerBeträge[i].ToString("n" + NksBelegwährung), fault);
					}
				}
				// NettoGesamtwert-Überprüfung
				fault = WertÜberprüfen(stats[iChk].NettoGesamtWert, nettoGesamtWert, KonsistenzFehlerTyp.Anderes);
				if (fault != KonsistenzFehlerTyp.Fehlerfrei)
				{
					AddWarning(Sprachtools.Translate("Der Nettogesamtwert stimmt nicht. Errechnet: ") +
						stats[iChk].NettoGesamtWert.ToString("n" + NksBelegwährung) +
						Sprachtools.Translate(" Gefunden: ") + nettoGesamtWert.ToString("n" + NksBelegwährung), fault);
				}
				// Steuerbetrag-Überprüfung
				fault = WertÜberprüfen(stats[iChk].SteuerBetrag, steuerBetrag, KonsistenzFehlerTyp.Anderes);
				if (fault != KonsistenzFehlerTyp.Fehlerfrei)
				{
					AddWarning(Sprachtools.Translate("Der Steuerbetrag stimmt nicht. Errechnet: ") +
						stats[iChk].SteuerBetrag.ToString("n" + NksBelegwährung) +
						Sprachtools.Translate(" Gefunden: ") + steuerBetrag.ToString("n" + NksBelegwährung), fault);
				}
				//Rohgewinn überprüfen
				if (BelegTypen.IsVerkaufbeleg(BelegTyp))
				{
					fault = WertÜberprüfen(stats[iChk].Rohgewinn, rohgewinn, KonsistenzFehlerTyp.Rohgewinn);
					if (fault != KonsistenzFehlerTyp.Fehlerfrei)
					{
						AddWarning(Sprachtools.Translate("Der Rohertrag stimmt nicht. Errechnet: ") +
							stats[iChk].Rohgewinn.ToString("n" + NksBelegwährung) +
							Sprachtools.Translate(" Gefunden: ") + rohgewinn.ToString("n" + NksBelegwährung), fault);
					}
				}
			}

			//Statistik neu setzen
			nettoGesamtWert = stats[0].NettoGesamtWert;
			bruttoGesamtWert = stats[0].BruttoGesamtWert;
			rohGesamtWertNetto = stats[0].RohGesamtWertNetto;
			rohGesamtWertBrutto = stats[0].RohGesamtWertBrutto;
			steuerBetrag = stats[0].SteuerBetrag;
			skontoBetrag1 = stats[0].Skontobetrag1;
			skontoBetrag2 = stats[0].Skontobetrag2;
			stSchlSteuerBeträge = stats[0].StSchlSteuerBetrag;
			stSchlGesamtWert = stats[0].StSchlGesamtWert;
			rohgewinn = stats[0].Rohgewinn;
			marge = stats[0].Marge;
			skontiert1 = stats[0].Skontiert1;
			skontiert2 = stats[0].Skontiert2;
			qStGewinnBetrag = stats[0].QStGewinnSteuerBetrag;
			qStMwStBetrag = stats[0].QStMwStSteuerBetrag;
			qStGwStBetrag = stats[0].QStGwStSteuerBetrag;

			//In den Artikelpositionen nachsehen, welche Steuerschlüssel tatsächlich genutzt werden. Die anderen Steuerschlüssel der Belege verwerfen
			bool[] belegenutzt = new bool[3];
			foreach (IArtikelPosition pos in this.ArtikelPositionen)
			{
				if (DatensatzToolkit.Vergleich(pos.Steuerschlüssel, stSchl[0]))
				{
					belegenutzt[0] = true;
				}
				else if (DatensatzToolkit.Vergleich(pos.Steuerschlüssel, stSchl[1]))
				{
					belegenutzt[1] = true;
				}
				else if (DatensatzToolkit.Vergleich(pos.Steuerschlüssel, stSchl[2]))
				{
					belegenutzt[2] = true;
				}
			}

			// The business partner's tax key stays on the document even when no position uses it,
			// so it is still there for new positions.
			if(Geschäftspartner != null && Geschäftspartner.Steuerschlüssel != null)
			{
				if (belegenutzt[0] == false
					&& DatensatzToolkit.Vergleich(stSchl[0],
					Geschäftspartner.Steuerschlüssel))
				{
					belegenutzt[0] = true;
				}
				if (belegenutzt[1] == false
					&& DatensatzToolkit.Vergleich(stSchl[1],
					Geschäftspartner.Steuerschlüssel))
				{
					belegenutzt[1] = true;
				}
				if (belegenutzt[2] == false
					&& DatensatzToolkit.Vergleich(stSchl[2],
					Geschäftspartner.Steuerschlüssel))
				{
					belegenutzt[2] = true;
				}
			}

			for (int i = 0; i < stSchl.Length; i++)
			{
				// Unused slots are set to null so that TrySteuerschlüsselHinzufügen can fill them
				// again.
				stSchl[i] = belegenutzt[i] ? stSchl[i] : null;
			}
		}

		#region KPruefung

		private void VorgängerBelegeAufKomplettPrüfen(IList<int> VorgängerBelegeIDs)
		{
			//zuerst relevante Vorgängerbelege
			foreach (int BelegID in VorgängerBelegeIDs)
			{
				KomplettPrüfung(belegController.Lade_Beleg(BelegID));
			}

			//dann die anderen Hauptbelege
			foreach (int BelegID in HauptBelege.BelegIDs)
			{
				if (!VorgängerBelegeIDs.Contains(BelegID))
				{
					KomplettPrüfung(belegController.Lade_Beleg(BelegID));
				}
			}
		}

		#endregion

		public BelegTyp[] VorgängerBelegTypen()
		{
			// A cash sale is looked up as its delivery-note type, only for this lookup.
			BelegTyp typ = belegTyp;
			if (typ == BelegTyp.Verkauf_Zugang_Rückgabe_Barverkauf)
			{
				typ = BelegTyp.Verkauf_Zugang_Rückgabe_Lieferschein;
			}
			else if (typ == BelegTyp.Verkauf_Abgang_Barverkauf)
			{
				typ = BelegTyp.Verkauf_Abgang_Lieferschein;
			}
			return Belege.VorgängerBelegTypen(typ);
		}

		#region WertFunktionen

		/// <summary>
		/// Rechnet einen Wert aus der Datenbankwährung in die Anzeigewährung um (Berücksichtigt, ob mit Belegwährung gearbeitet wird oder nicht).
		/// Zusätzlich wird das Ergebnis um den Fremdwährungskurs der gewählten Anzeigewährung umgerechnet.
		/// </summary>
		/// <param name="Wert">Die Wertzahl</param> 
		/// <returns>Den Wert in der Anzeigewährung</returns>
		public decimal WertAnzeigen(decimal Wert)
		{
			// Two decimal places is the default rounding for display.
			return WertAnzeigen(Wert, 2);
		}

		/// <summary>
		/// Rechnet einen Wert aus der Datenbankwährung in die Anzeigewährung um (Berücksichtigt, ob mit Belegwährung gearbeitet wird oder nicht).
		/// Zusätzlich wird das Ergebnis um den Fremdwährungskurs der gewählten Anzeigewährung umgerechnet.
		/// </summary>
		/// <param name="Wert">Die Wertzahl</param> 
		/// <param name="AnzNKS">Die Anzahl der Nachkommastellen mit denen gerechnet wird</param>
		/// <returns>Den Wert in der Anzeigewährung</returns>
		public decimal WertAnzeigen(decimal Wert, int AnzNKS)
		{
			return BW_zu_GUI(Wert, AnzNKS, null);
		}

		/// <summary>
		/// Rechnet einen Wert aus der Datenbankwährung in die Anzeigewährung um (Berücksichtigt, ob mit Belegwährung gearbeitet wird oder nicht).
		/// Zusätzlich wird das Ergebnis um den Fremdwährungskurs der gewählten Anzeigewährung umgerechnet.
		/// </summary>
		/// <param name="Wert">Die Wertzahl</param>
		/// <param name="Währung">Die Währung in die der Wert umgerechnet wird</param>
		public decimal WertAnzeigen(decimal Wert, Währung Währung)
		{
			return WertAnzeigen(Wert, 2, Währung);
		}

		/// <summary>
		/// Rechnet einen Wert aus der Datenbankwährung in die Anzeigewährung um (Berücksichtigt, ob mit Belegwährung gearbeitet wird oder nicht).
		/// Zusätzlich wird das Ergebnis um den Fremdwährungskurs der gewählten Anzeigewährung umgerechnet.
		/// </summary>
		/// <param name="Wert">Die Wertzahl</param>
		/// <param name="AnzNKS">Die Anzahl der Nachkommastellen mit denen gerechnet wird</param>
		/// <param name="Währung">Die Währung in die der Wert umgerechnet wird</param>
		public decimal WertAnzeigen(decimal Wert, int AnzNKS, Währung Währung)
		{
			if (Währung == null)
			{
				// With no target currency, a value printed in the document currency is only
				// rounded; otherwise it is divided by the document rate, for example 110 at rate
				// 1.1 gives 100; a rate of 0 leaves the value unchanged.
				if (DruckInBelegwährung)
				{
					return FMath.Round(Wert, AnzNKS);
				}
				else if (kurs != 0)
				{
					return FMath.Round((Wert / kurs), AnzNKS);
				}
				else
				{
					return FMath.Round(Wert, AnzNKS);
				}
			}
			else if (Währung.ID == this.Währung.ID || Währung.ID == user.Mandant.WährungID)
			{
				return FMath.Round(Wert, AnzNKS);
			}
			else if (DruckInBelegwährung)
			{
				// A target currency without its own rate falls back to the document rate; both
				// branches below behave the same whether or not printing is in the document
				// currency.
				if (Währung.FremdwährungsKurs == 0)
				{
					return FMath.Round((Wert / kurs), AnzNKS);
				}
				else
				{
					return FMath.Round((Wert / Währung.FremdwährungsKurs), AnzNKS);
				}
			}
			else
			{
				if (Währung.FremdwährungsKurs == 0)
				{
					return FMath.Round((Wert / kurs), AnzNKS);
				}
				else
				{
					return FMath.Round((Wert / Währung.FremdwährungsKurs), AnzNKS);
				}
			}
		}

		/// <summary>
		/// Rechnet einen Wert aus der Datenbankwährung in die Anzeigewährung um (Berücksichtigt, ob mit Belegwährung gearbeitet wird oder nicht).
		/// Zusätzlich wird das Ergebnis um den Fremdwährungskurs der gewählten Anzeigewährung umgerechnet.
		/// </summary>
		/// <param name="Wert">Die Wertzahl</param> 
		/// <returns>Den Wert in der Anzeigewährung</returns>
		public decimal WertAnzeigen2(decimal Wert)
		{
			return WertAnzeigen2(Wert, 2);
		}

		/// <summary>
		/// Rechnet einen Wert aus der Datenbankwährung in die Anzeigewährung um (Berücksichtigt, ob mit Belegwährung gearbeitet wird oder nicht).
		/// Zusätzlich wird das Ergebnis um den Fremdwährungskurs der gewählten Anzeigewährung umgerechnet.
		/// </summary>
		/// <param name="Wert">Die Wertzahl</param>
		/// <param name="AnzNKS">Die Anzahl der Nachkommastellen mit denen gerechnet wird</param>
		/// <returns>Den Wert in der Anzeigewährung</returns>
		public decimal WertAnzeigen2(decimal Wert, int AnzNKS)
		{
			return MW_zu_GUI(Wert, AnzNKS, null);
		}


		/// <summary>
		/// Rechnet einen Wert aus der Anzeigewährung in die Datenbankwährung um (Berücksichtigt, ob mit Belegwährung gearbeitet wird oder nicht).
		/// </summary>
		/// <param name="Wert">Die Wertzahl</param> 
		public decimal WertEingeben(decimal Wert)
		{
			return WertEingeben(Wert, 2);
		}

		#endregion

	}
}
