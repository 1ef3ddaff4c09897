/*
 * Loads consumption entries from the verbrauchsobjekte table for one sales or purchase position
 * and moves them into or out of the reported state. The constructors work out the position ID,
 * take serial, batch and drawing-number filters from an optional stock object, and then call
 * PositionenLaden. PositionenLaden adds each row to positionen and its quantity to the field
 * menge. PositioneninVerbrauchsmeldungÜberführen spreads a quantity across existing entries and
 * splits an entry when needed; the Rückgängig variant deletes entries or resets them.
 * verbrauchteMengeFinden copies matching entries into another list.
 */
#region
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DatabaseLibrary;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Belege.Base;
using WaWi.Belege.Einkauf;
using WaWi.Belege.Serials;
using WaWi.Artikel.Lagerverwaltung;
using WaWi.Artikel.Serials;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
#endregion

#nullable enable

namespace WaWi.Belege.Konsignation
{
	public class VerbrauchsobjektListe
	{
		#region Felder
		private List<Verbrauchsobjekte> positionen = new();

		private User? user;
		private DB_Connection? dbConn;

		private readonly ILagerObjekt? lagerobjekt;

		private string chargennummer = "";
		private string seriennummer = "";
		private string zeichnungsnummer = "";
		/// <summary>
		/// This is a running total that PositionenLaden and verbrauchteMengeFinden only add to and
		/// never reset.
		/// </summary>
		public decimal menge;
		int einkaufsbelegID;
		int einkaufspositionID;

		int etikettenProCharge;

		/// <summary>
		/// Stays 0 when none of the constructor's cases match, so the query then filters on
		/// VerkaufArtikelPositionenID = 0.
		/// </summary>
		private int verkaufpositionID;

		#endregion
		#region Konstruktoren
		public VerbrauchsobjektListe(User User)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
		}


		public VerbrauchsobjektListe(User User, Bewegungsobjekt Bo, ILagerObjekt? Lo)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			lagerobjekt = Lo;
			// Without a stock object no number filters apply, and every unreported entry of the
			// position is loaded.
			if (Lo is not null)
			{
				Nummernladen();
			}

			if (Bo.ZielBelegTypOriginal == BelegTyp.Zwischenrechnung && (Bo.UrsprungsbelegTyp == BelegTyp.Verkaufsauftrag || Bo.UrsprungsbelegTyp == BelegTyp.Rechnung || Bo.UrsprungsbelegTyp == BelegTyp.Kassenbon || Bo.UrsprungsbelegTyp == BelegTyp.EigenkonsumBeleg))
			{
				verkaufpositionID = ((FolgeArtikelPosition)Bo.ArtPos).ID;
			}
			else if (Bo.ZielBelegTypOriginal == BelegTyp.Rechnung && BelegTypen.IstRücknahmeauftrag(Bo.UrsprungsbelegTyp))
			{
				// Return case: the code walks back the predecessor chain. If the document two
				// steps back is a return delivery note, it goes three steps back, or four when a
				// picking slip adds a link. Otherwise it takes the position two steps back.
				verkaufpositionID = Bo.ArtPos.VorgängerPosition!.VorgängerPosition!.Beleg!.BelegTyp == BelegTyp.Rücknahmelieferschein ?
					(Bo.ArtPos.RüstscheinErzeugen ? Bo.ArtPos.VorgängerPosition!.VorgängerPosition!.VorgängerPosition!.VorgängerPosition!.ID : Bo.ArtPos.VorgängerPosition!.VorgängerPosition!.VorgängerPosition!.ID) :
					((FolgeArtikelPosition)Bo.ArtPos.VorgängerPosition!.VorgängerPosition!).ID;
			}
			else if (Bo.ZielBelegTypOriginal == BelegTyp.Rücknahmelieferschein && Bo.UrsprungsbelegTyp == BelegTyp.Zwischenrechnung)
			{
				// A generated picking slip adds one link, so the code goes two steps back instead
				// of one.
				verkaufpositionID = Bo.ArtPos.RüstscheinErzeugen ? Bo.ArtPos.VorgängerPosition!.VorgängerPosition!.ID : Bo.ArtPos.VorgängerPosition!.ID;
			}

			PositionenLaden(false, false);
		}



		// wenn man eine Liste von Verbrauchsobjekten ohne Lagerbewegung haben will
		public VerbrauchsobjektListe(User User, int BelegID, int Positionsid, bool Verbrauchsmeldunglöschen)
		{
			user = User;
			dbConn = user.Datenbankverbindung;
			einkaufsbelegID = BelegID;
			einkaufspositionID = Positionsid;
			// The flag picks entries that are already reported (true) or not yet reported (false).
			PositionenLaden(true, Verbrauchsmeldunglöschen);
		}
		#endregion
		#region Eigenschaften
		public List<Verbrauchsobjekte> Positionen
		{
			get => positionen;
			set => positionen = value;
		}
		#endregion
		#region Methoden
		private void Nummernladen()
		{
			seriennummer = lagerobjekt!.Serial;
			chargennummer = lagerobjekt.Charge;
			zeichnungsnummer = lagerobjekt.Zeichnungsnummer;
			etikettenProCharge = lagerobjekt.EtikettenProCharge;
		}







		/// <summary>
		/// Deletable entries are deleted, and the others have their report flag cleared. Per-object
		/// lists are used when individual objects exist; otherwise the position's own list is used,
		/// and only when its quantity is positive.
		/// </summary>
		public void PositioneninVerbrauchsmeldungRückgängigÜberführen(FolgeArtikelPosition Artikel)
		{
			if (Artikel.EinzelObjekte != null && Artikel.EinzelObjekte.Count > 0)
			{
				foreach (FolgePositionsObjekt einzelobjekt in Artikel.EinzelObjekte.Cast<FolgePositionsObjekt>())
				{
					if (einzelobjekt.Verbrauchsliste != null && einzelobjekt.Verbrauchsliste.Positionen.Count > 0)
					{
						foreach (Verbrauchsobjekte v in einzelobjekt.Verbrauchsliste.Positionen)
						{
							if (v.Löschbar)
							{
								v.löschen();
							}
							else
							{
								v.aktualisierenVerbrauchsmeldung(false);
							}
						}

					}

				}

			}
			else
			{
				if (Artikel.Menge > 0)
				{
					if (Artikel.Verbrauchsliste != null && Artikel.Verbrauchsliste.Positionen.Count > 0)
					{
						foreach (Verbrauchsobjekte v in Artikel.Verbrauchsliste.Positionen)
						{
							if (v.Löschbar)
							{
								v.löschen();
							}
							else
							{
								v.aktualisierenVerbrauchsmeldung(false);
							}
						}

					}

				}

			}
		}
		public void PositioneninVerbrauchsmeldungÜberführen(FolgeArtikelPosition Artikel)
		{
			// This local shadows the field and holds the quantity still to be assigned.
			decimal menge;

			if (Artikel.EinzelObjekte != null && Artikel.EinzelObjekte.Count > 0)
			{
				foreach (FolgePositionsObjekt einzelobjekt in Artikel.EinzelObjekte.Cast<FolgePositionsObjekt>())
				{
					menge = einzelobjekt.ÜberführungsMenge;
					if (einzelobjekt.ÜberführungsMenge > 0)
					{
						if (einzelobjekt.Verbrauchsliste != null && einzelobjekt.Verbrauchsliste.Positionen.Count > 0)
						{
							int Zähler = 0;
							foreach (Verbrauchsobjekte v in einzelobjekt.Verbrauchsliste.Positionen)
							{
								// Once the quantity reaches 0, every later entry with a positive
								// quantity is left as it is.
								if (menge >= v.Menge)
								{
									v.aktualisierenVerbrauchsmeldung(true);
									menge -= v.Menge;
								}
								else if (menge > 0)
								{
									v.Menge -= menge;
									v.aktualisierenMenge(v.Menge);
									new Verbrauchsobjekte(v) { Löschbar = false, Verbrauchsmeldungerstellt = true, Menge = menge }.speichern();
									menge = 0;
								}
								Zähler++;
								// Any quantity left after the last entry is saved as a deletable,
								// reported copy of it. For example, 10 against 3 and 4 leaves 3.
								if (Zähler == einzelobjekt.Verbrauchsliste.Positionen.Count)
								{
									if (menge > 0)
									{
										new Verbrauchsobjekte(v) { Löschbar = true, Verbrauchsmeldungerstellt = true, Menge = menge }.speichern();
									}
								}
							}
						}
						else
						{
							// With no existing entries, a new entry is made from the stock object
							// found for this object and the predecessor position; nothing happens
							// if none is found.
							LagerEinzelobjekt lo = new(einzelobjekt, Artikel.VorgängerPositionID);
							if (lo.gefunden)
							{
								lo.Menge = einzelobjekt.ÜberführungsMenge;
								new Verbrauchsobjekte(lo, null, true, true);
							}
						}
					}
				}
			}
			else
			{
				// Without individual objects, the position's own quantity is distributed in the
				// same way.
				menge = Artikel.Menge;
				if (Artikel.Menge > 0)
				{
					if (Artikel.Verbrauchsliste != null && Artikel.Verbrauchsliste.Positionen.Count > 0)
					{
						int Zähler = 0;
						foreach (Verbrauchsobjekte v in Artikel.Verbrauchsliste.Positionen)
						{
							if (menge >= v.Menge)
							{
								v.aktualisierenVerbrauchsmeldung(true);
								menge -= v.Menge;
							}
							else if (menge > 0)
							{
								v.Menge -= menge;
								v.aktualisierenMenge(v.Menge);
								new Verbrauchsobjekte(v) { Löschbar = false, Verbrauchsmeldungerstellt = true, Menge = menge }.speichern();
								menge = 0;
							}
							Zähler++;
							if (Zähler == Artikel.Verbrauchsliste.Positionen.Count)
							{
								if (menge > 0)
								{
									new Verbrauchsobjekte(v) { Löschbar = true, Verbrauchsmeldungerstellt = true, Menge = menge }.speichern();
								}
							}
						}
					}
					else
					{
						LagerEinzelobjekt lo = new(null, Artikel.VorgängerPositionID);
						if (lo.gefunden)
						{
							lo.Menge = Artikel.Menge;
							new Verbrauchsobjekte(lo, null, true, true);
						}
					}
				}
			}
		}

		private void PositionenLaden(bool Einkauf, bool Verbrauchsmeldunglöschen)
		{
			// A parameter is added only for a non-empty number, matching the clauses appended to
			// the query, so each placeholder has a value.
			List<Parameter> parameter = new();
			if (seriennummer != "")
			{
				parameter.Add(new Parameter("@Seriennummer", seriennummer));
			}
			if (chargennummer != "")
			{
				parameter.Add(new Parameter("@Chargennummer", chargennummer));
			}
			if (zeichnungsnummer != "")
			{
				parameter.Add(new Parameter("@Zeichnungsnummer", zeichnungsnummer));
			}

			// The position IDs are integers joined straight into the SQL; Einkauf chooses the
			// purchase or the sales position column.
			using (IDataReaderEx reader = dbConn!.getResultReaderEx("SELECT * FROM verbrauchsobjekte WHERE " +
																   (Einkauf ? " EinkaufArtikelPositionenID = " + einkaufspositionID :
																		  " VerkaufArtikelPositionenID = " + verkaufpositionID) +
																	(Verbrauchsmeldunglöschen ? " AND bMeldungerstellt = 1 " : " AND bMeldungerstellt = 0 ") +
																	(seriennummer == "" ? "" : " AND aSeriennummer = @Seriennummer") +
																	(chargennummer == "" ? "" : " AND aChargenNummer = @Chargennummer") +
																	(zeichnungsnummer == "" ? "" : " AND aZeichnungsnummer = @Zeichnungsnummer"),
																	parameter.ToArray()))
			{
				while (reader.Read())
				{
					Verbrauchsobjekte v = new();
					v.ID = reader.GetInt32("ObjektID");
					v.VariantenID = reader.GetInt32("VariantenID");
					v.VerkaufsBelegID = reader.GetNullsafeInt("VerkaufsBelegID");
					v.VerkaufpositionID = reader.GetNullsafeInt("VerkaufArtikelPositionenID");
					v.EinkaufsBelegID = reader.GetNullsafeInt("EinkaufsBelegID");
					v.EinkaufpositionID = reader.GetNullsafeInt("EinkaufArtikelPositionenID");
					v.FapID = reader.GetNullsafeInt("FapID");
					v.Löschbar = reader.GetBoolean("bLoschbar");
					v.Verbrauchsmeldungerstellt = reader.GetBoolean("bMeldungerstellt");
					// Holds the inverse of the stored column.
					v.nullmengenSperrflag = !reader.GetBoolean("xNullMengeFlag");
					v.Seriennummer = reader.GetString("aSeriennummer");
					v.Chargennummer = reader.GetString("aChargenNummer");
					v.Zeichnungsnummer = reader.GetString("aZeichnungsnummer");
					v.Version = reader.GetString("aVersion");
					v.Menge = reader.GetDecimal("fpMenge");
					v.DatumLagerbewegung = reader.GetZephirDate("dateLagerbewegung");
					v.EinkaufsDatum = reader.GetZephirDate("dateEinkauf");
					v.HerstellungsDatum = reader.GetZephirDate("dateHerstellung");
					v.VerfallsDatum = reader.GetZephirDate("dateVerfall");
					v.Ekp = reader.GetDecimal("fpEKP");
					v.EKFaktorID = reader.GetNullsafeInt("EKFaktorID");
					v.Bezeichnung = reader.GetString("aBezeichnung");
					v.Bemerkungen = reader.GetNullsafeString("aBemerkungen");
					v.LieferantId = reader.GetNullsafeInt("LieferantID");
					v.HerstellerID = reader.GetNullsafeInt("herstellerID");

					menge += v.Menge;
					positionen.Add(v);
				}
			}
		}

		/// <summary>
		/// An entry matches by serial number when the object has one. Otherwise it matches by equal
		/// batch, or by drawing number when both serial and batch are empty. An object with no
		/// serial and no batch therefore also matches entries whose batch is empty. Matches are
		/// summed, and each is added to the other list's total and positions, so one entry can sit
		/// in both lists.
		/// </summary>
		public decimal verbrauchteMengeFinden(IPositionsEinzelObjekt Obj, VerbrauchsobjektListe EinzelObjektVerbrauchsliste)
		{
			decimal verbrauchteMenge = 0;
			foreach (Verbrauchsobjekte v in Positionen)
			{
				if ((!string.IsNullOrEmpty(Obj.Serial) && Obj.Serial == v.Seriennummer) || (Obj.Charge == v.Chargennummer && string.IsNullOrEmpty(Obj.Serial)) || (Obj.Zeichnungsnummer == v.Zeichnungsnummer && string.IsNullOrEmpty(Obj.Serial) && string.IsNullOrEmpty(Obj.Charge)))
				{
					verbrauchteMenge += v.Menge;
					EinzelObjektVerbrauchsliste.menge += v.Menge;
					EinzelObjektVerbrauchsliste.positionen.Add(v);
				}
			}
			return verbrauchteMenge;
		}
		#endregion
	}
}
