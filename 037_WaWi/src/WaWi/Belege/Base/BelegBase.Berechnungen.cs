using System;
using System.Collections.Generic;
using System.Data;

using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Lagerverwaltung.Lagerhistory;
using WaWi.Belege.Allgemein;
using WaWi.Belege.Interfaces;
using WaWi.Geschäftspartner;
using WindowsControlLibrary;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WaWi.Belege.WaWiEinrichtung;
using FiBuModul.Zahlungsbedingungen;
using WährungsModul;

namespace WaWi.Belege.Base
{
	///<summary>Basisklasse für alle Belege (speichert Kopfdaten und enthält Artikelpositionen etc.)</summary>
	public abstract partial class BelegBase : BelegExt, IBeleg
	{
		#region Methoden

		/// <summary>Errechnet die FälligkeitsDatum anhand der Eingaben vom Beleg-Typ und der Datum-Felder und trägt sie in das entsprechende Feld ein</summary>
		public void FälligkeitsDatumBerechnen()
		{
			// Auftragsbestätigung and Bestellung set only FälligkeitsDatum2 here. Because the next
			// block starts a new if chain, a Bestellung also gets FälligkeitsDatum from the
			// Bestellung branch further down.
			if (this.belegTyp==BelegTyp.Auftragsbestätigung_C)
			{
				Int32 Frist=0;
				// A nonzero partner value wins over the setup value, and a negative partner value
				// is used as well. If neither applies, the offset is 0 days, which gives the
				// document date.
				if(firma!=null && firma.AuftragsbestätigungsfristTage!=0)
				{
					Frist = firma.AuftragsbestätigungsfristTage;
				}
				else if(Wawieinrichtung.Auftragsbestätigungsfrist>0)
				{
					Frist  =Wawieinrichtung.Auftragsbestätigungsfrist;
				}
				FälligkeitsDatum2  = BelegDatum.AddDays(Frist);

			}
			else if (this.belegTyp==BelegTyp.Bestellung_C)
			{
				Int32 Frist=0;
				// Bestellung also reads the partner's AuftragsbestätigungsfristTage field. Only
				// the fallback differs from the Auftragsbestätigung case.
				if(firma!=null && firma.AuftragsbestätigungsfristTage!=0)
				{
					Frist = firma.AuftragsbestätigungsfristTage;
				}
				else if(Wawieinrichtung.BestellBestätigungsFrist>0)
				{
					Frist  =Wawieinrichtung.BestellBestätigungsFrist;
				}
				FälligkeitsDatum2  = BelegDatum.AddDays(Frist);
			}

			// Angebot
			if (this.belegTyp==BelegTyp.Angebot_C)
			{
				Int32 tage = 0;
				if(firma!=null && firma.AngebotsfristTage!=0)
				{
					tage = firma.AngebotsfristTage;
				}
				else if(Wawieinrichtung.Angebotsfrist>0)
				{
					tage = Wawieinrichtung.Angebotsfrist;
				}
				FälligkeitsDatum  = BelegDatum.AddDays(tage);
				if (Wawieinrichtung.Angebotswiedervorlagefrist>0)
				{
					Int32 WvTage = Wawieinrichtung.Angebotswiedervorlagefrist;
					FälligkeitsDatum2  = BelegDatum.AddDays(WvTage);
				}

			}
			// Preisanfrage
			else if (this.belegTyp==BelegTyp.Preisanfrage_C)
			{
				Int32 tage = 0;
				if(firma!=null && firma.AngebotsfristTage!=0)
				{
					tage = firma.AngebotsfristTage;
				}
				else if(Wawieinrichtung.PreisanfrageBestätigungsFrist>0)
				{
					tage = Wawieinrichtung.PreisanfrageBestätigungsFrist;
				}
				FälligkeitsDatum  = BelegDatum.AddDays(tage);
				// Unlike Angebot, the follow-up date counts from today rather than from
				// BelegDatum, and it is set only for a new document. The backing field is assigned
				// directly, not through the property.
				if (this.isnew && Wawieinrichtung.Preisanfragewiedervorlagefrist>0)
				{
					fälligkeitsDatum2 = new ZephirDate(System.DateTime.Now.Date).AddDays(Wawieinrichtung.Preisanfragewiedervorlagefrist);
				}
			}
			// Rechnung
			else if (BelegTypen.IsRechnungsbeleg(this.belegTyp) && zahlungsbedingung!=null)
			{
				this.FälligkeitsDatum  = Zahlungsbedingung.Fälligkeitsdatumausrechnen(BelegDatum
					, this.zahlungsbedingung.NettoTage
					, this.zahlungsbedingung.FixeTermine
					, this.zahlungsbedingung.Folgemonat
					);
			}
			else if((this.belegTyp==BelegTyp.Lieferung_C || this.belegTyp==BelegTyp.FixupAusgang_C) && zahlungsbedingung!=null)
			{
				this.FälligkeitsDatum  = Zahlungsbedingung.Fälligkeitsdatumausrechnen(
					BelegDatum,zahlungsbedingung.NettoTage,zahlungsbedingung.FixeTermine,zahlungsbedingung.Folgemonat);
			}
			else if (this.belegTyp==BelegTyp.Bestellung_C)
			{
				Int32 tage = 0;
				if(firma!=null && firma.LieferfristTage!=0)
				{
					tage = firma.LieferfristTage;
				}
				else if(Wawieinrichtung.Einlagerungsfrist>0 && this.EinlagerungErzeugen)
				{
					tage = Wawieinrichtung.Einlagerungsfrist;
				}
				else if(Wawieinrichtung.EKLieferfrist>0)
				{
					tage = Wawieinrichtung.EKLieferfrist;
				}
				this.FälligkeitsDatum  = BelegDatum.AddDays(tage);
			}
			else if(this.belegTyp!=BelegTyp.Gutschrift_C && this.belegTyp!=BelegTyp.Anfrage_C && this.belegTyp!=BelegTyp.Wareneingang_B)
			{
				if(firma!=null)
				{
					// A partner value of 0 falls back to the setup Lieferfrist, which is used even
					// if it is 0 or negative. Without a partner the due date equals the document
					// date.
					FälligkeitsDatum = BelegDatum.AddDays(firma.LieferfristTage==0?Wawieinrichtung.Lieferfrist:firma.LieferfristTage);
				}
				else
				{
					FälligkeitsDatum = BelegDatum;
				}
			}
		}

		/// <summary>Sucht nach allen Belegen worin dieser Gefunden wurde.</summary>
		/// <returns>Ein Dictionary(BelegID, null) mit den Vorgängerbelegen und Bestellungen der Artikelpositionen</returns>
		internal Dictionary<Int32, object> FindeVerknüpfteBelegIDs(Boolean NurGeladene)
		{
			var liSeq = new Dictionary<Int32, object>(); Int32 lID;
			// When NurGeladene is true nothing is collected, so the result is always an empty
			// dictionary.
			Boolean lSuch_bestellung = !NurGeladene;
			foreach (IArtikelPosition lAPos in this.ArtikelPositionen)
			{
				// Zero IDs and duplicates are skipped. The dictionary is used only as a set of
				// BelegIDs, so every value is null.
				if (lSuch_bestellung && (lID = lAPos.VorgängerBelegID) != 0 && !liSeq.ContainsKey(lID)) liSeq.Add(lID, null);
				if (lAPos is FolgeArtikelPosition)
					if (lSuch_bestellung && (lID = (lAPos as FolgeArtikelPosition).BestellungID) != 0 && !liSeq.ContainsKey(lID)) liSeq.Add(lID, null);
			}
			return liSeq;
		}

		/// <summary>Repariert Fehler bei einem fehlgeschlagenem Undo. zFkt.
		/// Flag isNew wird nicht gesetzt</summary>
		internal void FixIt_after_Rollback()
		{
			// The order is: remove the document from the controller, resync the positions, then
			// reload the header.
			belegController.Entferne_Belege(belegID);
			Sync_Belegpositionen_Intern();
			LadeBelegkopf(false);
		}

		/// <summary>gibt alle BelegIDs zurück, in denen eine Bestellposition im eingegebenen bestellungsbeleg abgespeichert ist</summary>
		public List<Int32> FolgebelegeAusgeben() {
			return this.dbConn.getSingleColumn_Int32(
				 "SELECT DISTINCT eb.BelegID"
				+" FROM bestellungartikelpositionen bap "
				+" JOIN einkaufartikelpositionen eap ON eap.BestellungArtikelPositionenID=bap.BestellungArtikelPositionenID"
						+ String.Format(" AND bap.bestellungID={0}", ID)
				+" JOIN einkaufbeleg eb ON eb.BelegID=eap.BelegID"
			);
		}

		/// <summary>
		/// This returns the receipt-type purchase documents (Wareneingang, Entgegennahme,
		/// FixupEingang) that hold positions of this order. They are grouped by BelegTyp and keyed
		/// BelegID to BelegNummer.
		/// </summary>
		public Dictionary<BelegTyp, Dictionary<Int32, Int32>> FolgebelegeAusgebenAbhängigVomTyp()
		{
			// welche Belege (BelegID, BelegNr) beziehen sich auf den eingegebenen Bestellungsbeleg und was für welche?
			var res = new Dictionary<BelegTyp, Dictionary<Int32, Int32>>();
			using (var lres = this.dbConn.getResultReaderEx(
				" SELECT Distinct eb.BelegID, eb.BelegTyp, eb.BelegNummer" +
				" FROM bestellungartikelpositionen bap" +
				" JOIN einkaufartikelpositionen eap ON eap.BestellungArtikelPositionenID = bap.BestellungArtikelPositionenID AND bap.bestellungid = " + this.ID +
				" JOIN einkaufbeleg eb ON eb.belegid = eap.belegid" +
				" WHERE eb.BelegTyp IN (" +
					((Int32)BelegTyp.Wareneingang_B) + "," +
					((Int32)BelegTyp.Entgegennahme_B) + "," +
					((Int32)BelegTyp.FixupEingang_B) +
				")", new Parameter[] { }))
			{
				while (lres.Read())
				{
					Int32 belegid = lres.GetInt32("BelegID");
					Int32 belegnr = lres.GetInt32("BelegNummer");
					BelegTyp belegtyp = (BelegTyp)lres.GetInt32("BelegTyp");
					Dictionary<Int32, Int32> dict = new Dictionary<Int32, Int32>();
					dict.Add(belegid, belegnr); //key = belegid, value = belegnr

					// The first row of a type creates that type's inner dictionary. Later rows add
					// to it, and a BelegID already present is skipped.
					if (!res.ContainsKey(belegtyp))
					{
						res.Add(belegtyp, dict); //key = BelegTyp, value = dict
					}
					else if (!res[belegtyp].ContainsKey(belegid)) res[belegtyp].Add(belegid, belegnr);
				}
			}
			return res;
		}

		/// <summary>gerufen von userControls LieferungEingabe und EntgegennahmeEingabe</summary>
		public void ForceLeaveEditmode_DIRTY_()
		{
			rowLocker.ForceLeaveEditmode_DIRTY_();
		}

		/// <summary>Gesamt- und Steuerpositionswerte berechnen</summary>
		/// <param name="Positionen"> Liste der zu benutzenden Positionen</param>
		/// <returns> array aus Basiswährungsstatistik und evtlL. Belegwährungsstatistik</returns>
		public BelegStatistik[] GesamtWerteAktualisieren(IList<IArtikelPosition> Positionen)
		{
			// ----------------------------
			//	Grundwerte berechnen
			// ----------------------------
			BelegStatistik[] s = new BelegStatistik[2];
			s[0] = GesamtWerteAktualisieren_BW(Positionen);
			// ----------------------------
			//	Belegwährungswerte bilden
			// ----------------------------
			s[1] = user.Mandant.WährungID != Währung.ID ? s[1] = GesamtWerteAktualisieren_MW(s[0]) : s[0];
			return s;
		}

		/// <summary>Gesamt- und Steuerpositionswerte berechnen</summary>
		/// <param name="Positionen"> Liste der zu benutzenden Positionen</param>
		/// <returns> Belegstatistik bezogen auf Basiswährung</returns>
		public BelegStatistik GesamtWerteAktualisieren_BW(IList<IArtikelPosition> Positionen)
		{
			BelegStatistik s = new BelegStatistik();

			// For null or empty input the method returns an empty statistic, and the tax and total
			// steps are skipped.
			if (Positionen == null || Positionen.Count == 0) return s;

			decimal lollerGesaemtTotal; lollerGesaemtTotal = 0M;
			decimal rohgewinn; rohgewinn = 0;

			//Summen errechnen. EKP, Wert, RohWert, jeweils auch pro SteuerSatz.
			this.PositionsSummen_Helper(Positionen, ref s);

			decimal steuersatz;
			decimal wert;

			int nks = this.NksBelegwährung;
			// rechnen in dezimal: Rabatt und Nebenkosten bringen ein Ergebnis nicht unbedingt auf ein round(nks), i.a.L.
			decimal faktorGesamtRabatt = 1 - this.belegRabatt / 100;
			decimal faktorEnrgiekostenzuschlag = 1 + this.energiekostenZuschlag / 100;

			// This loop assumes exactly three tax keys, one slot per Steuerschlüssel. A missing
			// key is treated as a 0 % rate.
			for (Int32 i = 0; i < 3; i++)
			{
				rohgewinn += s.StSchlGesamtWert[i]; //s.StSchlGesamtWert[i] = sum wert incl rabatte
				// rohgewinn takes the per-key value before Belegrabatt and Energiekostenzuschlag
				// are applied. The stored key value then gets both factors. Example: 100 with 10 %
				// Rabatt and 2 % Zuschlag gives 100 * 0.9 * 1.02 = 91.80.
				s.StSchlGesamtWert[i] = FMath.Round(s.StSchlGesamtWert[i] * faktorGesamtRabatt * faktorEnrgiekostenzuschlag, nks);
				steuersatz = Steuerschlüssel[i] == null ? 0 : Steuerschlüssel[i].Steuersatz;
				if (BruttoNetto == BruttoNetto.Netto)
				{
					// The tax is the rounded gross minus the net, so net plus tax always equals
					// the rounded gross for this key. Example: 91.80 at 19 % gives round(109.242)
					// = 109.24, so the tax is 17.44.
					s.StSchlSteuerBetrag[i] = (FMath.Round(FMath.NettoSteuernAufschlagen(s.StSchlGesamtWert[i], steuersatz), nks)) - s.StSchlGesamtWert[i];
				}
				else
				{
					// In Brutto mode the key value is gross. The tax is that gross minus the
					// rounded net derived from it.
					s.StSchlSteuerBetrag[i] = s.StSchlGesamtWert[i] - FMath.Round(FMath.BruttoSteuernAbschlagen(s.StSchlGesamtWert[i], steuersatz), nks);
				}
				lollerGesaemtTotal += s.StSchlGesamtWert[i];
				s.SteuerBetrag += s.StSchlSteuerBetrag[i];
			}

			if (BruttoNetto == BruttoNetto.Netto)
			{
				s.NettoGesamtWert = lollerGesaemtTotal;
				s.BruttoGesamtWert = s.NettoGesamtWert + s.SteuerBetrag;
				s.RohGesamtWertNetto = rohgewinn;
			}
			else
			{
				s.BruttoGesamtWert = lollerGesaemtTotal;
				s.NettoGesamtWert = s.BruttoGesamtWert - s.SteuerBetrag;
				s.RohGesamtWertBrutto = rohgewinn;
			}

			// Rohgewinn subtracts EkpTotal scaled by kurs from the net total, and it is rounded to
			// nks_Währung, not to the nks used for the other totals in this method.
			s.Rohgewinn = FMath.Round(s.NettoGesamtWert - (s.EkpTotal * kurs), nks_Währung);
			// The margin is taken from the unrounded net total, because the totals are rounded
			// only after this line.
			s.Marge = FMath.Round(FMath.Marge(s.EkpTotal * kurs, s.NettoGesamtWert));

			// Runden der 10 Einzelsummen auf Anforderung:
			// bei hoheitlichen BelegTypen auf dessen geltenden Wert
			// bei Abfragen und sonstigen auf mandantswährung
			s.NettoGesamtWert = FMath.Round(s.NettoGesamtWert, nks);
			s.BruttoGesamtWert = FMath.Round(s.BruttoGesamtWert, nks);
			s.SteuerBetrag = FMath.Round(s.SteuerBetrag, nks);
			s.RohGesamtWertNetto = FMath.Round(s.RohGesamtWertNetto, nks);
			s.RohGesamtWertBrutto = FMath.Round(s.RohGesamtWertBrutto, nks);

			for (Int32 j = 0; j < s.StSchlSteuerBetrag.Length; j++)
			{
				s.StSchlSteuerBetrag[j] = FMath.Round(s.StSchlSteuerBetrag[j], nks);
			}
			for (Int32 j = 0; j < s.StSchlGesamtWert.Length; j++)
			{
				s.StSchlGesamtWert[j] = FMath.Round(s.StSchlGesamtWert[j], nks);
			}

			return s;
		}

		/// <summary>Gesamt- und Steuerpositionswerte berechnen in Belegwährung</summary>
		/// <param name="BS_BW"> Belegstatistik bezogen auf Basiswährung</param>
		/// <returns> Belegstatistik in Mandantenwährung</returns>
		/// <remarks>Verwendet die Belegstatistik in der Basiswährung zum Umrechnen in Belegwährung.
		/// Dadurch werden die Rabatt- und Nebenkostendifferenzen aus der Umrechung vermieden:
		/// somit handelt es sich im strengsten Sinne nicht um direkte Umrechnung der Positionen.
		/// Dafür wurde einfach die Routine zum Berechnen der Belegsummern hierher kopiert und für Belegwährung parametriert.
		/// </remarks>
		public BelegStatistik GesamtWerteAktualisieren_MW(BelegStatistik BS_BW)
		{
			BelegStatistik s = new BelegStatistik();
			int nks = this.NksBelegwährung;
			s.EkpTotal = BS_BW.EkpTotal;
			// The document-currency figures are derived from the base statistic divided by kurs,
			// not recomputed from the positions. Each key is rounded first and the tax is then
			// derived from the rounded key value.
			s.RohGesamtWertBrutto = FMath.Round(BS_BW.RohGesamtWertBrutto / kurs, nks);
			s.RohGesamtWertNetto = FMath.Round(BS_BW.RohGesamtWertNetto / kurs, nks);
			s.Skontiert1 = FMath.Round(BS_BW.Skontiert1 / kurs, nks);
			s.Skontiert2 = FMath.Round(BS_BW.Skontiert2 / kurs, nks);
			s.Skontobetrag1 = FMath.Round(BS_BW.Skontobetrag1 / kurs, nks);
			s.Skontobetrag2 = FMath.Round(BS_BW.Skontobetrag2 / kurs, nks);

			decimal steuersatz;
			decimal sumnetto = 0;
			decimal steuersum = 0;
			decimal rohgewinn = 0;
			for (int i = 0; i < 3; i++)
			{
				steuersatz = Steuerschlüssel[i] == null ? 0 : Steuerschlüssel[i].Steuersatz;
				if (BruttoNetto == BruttoNetto.Netto)
				{
					s.StSchlGesamtWert[i] = FMath.Round(BS_BW.StSchlGesamtWert[i] / kurs, nks);
					s.StSchlSteuerBetrag[i] = (FMath.Round(FMath.NettoSteuernAufschlagen(s.StSchlGesamtWert[i], steuersatz), nks)) - s.StSchlGesamtWert[i];
				}
				else
				{
					s.StSchlGesamtWert[i] = FMath.Round(BS_BW.StSchlGesamtWert[i] / kurs, nks);
					s.StSchlSteuerBetrag[i] = s.StSchlGesamtWert[i] - FMath.Round(FMath.BruttoSteuernAbschlagen(s.StSchlGesamtWert[i], steuersatz), nks);
				}
				sumnetto += s.StSchlGesamtWert[i];
				steuersum += s.StSchlSteuerBetrag[i];
			}

			// These three fields are read from the base statistic BS_BW and converted with kurs.
			s.QStGewinnSteuerBetrag = FMath.Round(BS_BW.QStGewinnSteuerBetrag / kurs, nks);
			s.QStMwStSteuerBetrag = FMath.Round(BS_BW.QStMwStSteuerBetrag / kurs, nks);
			s.QStGwStSteuerBetrag = FMath.Round(BS_BW.QStGwStSteuerBetrag / kurs, nks);

			if (BruttoNetto == BruttoNetto.Netto)
			{
				s.NettoGesamtWert = sumnetto;
				s.BruttoGesamtWert = sumnetto + steuersum;
			}
			else
			{
				s.NettoGesamtWert = sumnetto - steuersum;
				s.BruttoGesamtWert = sumnetto;
			}
			// EkpTotal is copied from the base statistic and is not divided by kurs, while the net
			// total is.
			s.Rohgewinn = FMath.Round(s.NettoGesamtWert - s.EkpTotal, nks);
			s.Marge = FMath.Round(FMath.Marge(s.EkpTotal, s.NettoGesamtWert));

			s.SteuerBetrag = steuersum;

			return s;
		}

		/// <summary>Gibt eine Basisartikelposition mit der angegebenen ID aus.</summary>
		public BasisArtikelPosition GetBasisArtikelPositionByID(Int32 ArtikelPositionID)
		{
			// This property read is kept for its side effect on the position collection before the
			// lookup; the value itself is not used.
			bool dummy = ArtikelPositionen.ROCK_ME_AMADEUS;
			return artikelPositionen.GetByID(ArtikelPositionID, true) as BasisArtikelPosition;
		}

		/// <summary>Gibt objekt zurück, das Details über den Beleg enthält und an den Lager geschickt oder als Referenz genutzt werden kann</summary>
		public Bewegungsobjekt GetBewegungsObjekt(Bewegungsbereich bereich)
		{
			if (bereich == null) bereich = Bewegungsbereich.Wawi;
			return new Bewegungsobjekt(belegTyp.TypName(), belegnummer.ToString(), belegID, 0, bereich);
		}

		/// <summary> gibt die Standard-Lieferanschrift zurück, ersatzweise die erste Lieferanschrift </summary>
		public Lieferanschrift GetDefaultLieferanschrift()
		{
			Lieferanschrift ls;
			try
			{
				ls = this.GetLieferanschriftFromID(this.DefaultLieferanschriftID);
			}
			catch
			{
				ls = null;
			}
			// If the default cannot be found or the lookup throws, the first delivery address is
			// used. This fails when the list is empty.
			if (ls == null) ls = this.Lieferanschriften[0];

			return ls;
		}

		/// <summary>Gibt eine Folgeartikelposition mit der angegebenen ID aus.</summary>
		public FolgeArtikelPosition GetFolgeArtikelPositionByID(Int32 ArtikelPositionID)
		{
			bool dummy = ArtikelPositionen.ROCK_ME_AMADEUS;
			return artikelPositionen.GetByID(ArtikelPositionID, false) as FolgeArtikelPosition;
		}

		/// <summary>Das noch im Cache befindliche gesperrte Objekt dieser BelegID zurückgeben</summary>
		/// <returns>null wenn dieses Objekt nicht im Cache ist</returns>
		/// <remarks>Bitte lassen Sie die return-null-Möglichkeit drin</remarks>
		public IBeleg GetGesperrtenBeleg(Int32 BelegID)
		{
			if (belegController != null && gesperrteHauptBelege.ContainsKey(BelegID))
				return belegController.Lade_Beleg(BelegID);

			return null;
		}

		/// <summary>Gibt die Lieferanschrift mit der angegebenen ID aus.</summary>
		public Lieferanschrift GetLieferanschriftFromID(Int32 LieferanschriftID)
		{
			if (LieferanschriftID == 0)
				return null;

			foreach (Lieferanschrift la in Lieferanschriften)
			{
				if (la.ID == LieferanschriftID) return la;
			}

			// An ID that is not in the loaded list yields a new Lieferanschrift created with that
			// ID. Only an ID of 0 yields null.
			return new Lieferanschrift(this, LieferanschriftID);
		}

		/// <summary>
		/// Ermittelt einen Positionsnummer um eine neu einzufügende Position einzufügen.
		/// Wird -1 üebergeben, wird die Positionsnummer, die am nähesten an 0 liegt, hinter der Position mit der Positionsnummer 0 verwendet.
		/// Es kann aber auch nach allen Positionen gesucht werden.
		/// </summary>
		/// <param name="EinfügenBeiIndex">Wird -1 übergeben, wird am positionsnummernmäßigen Anfang des Belegs eingefügt.</param>
		/// <returns>Eine Positionsnummer die überschrieben werden kann, wenn keine Artikelpositionen bereits vorhanden sind.</returns>
		public String GetNewPosNumber(Int32 EinfügenBeiIndex)
		{
			if (ArtikelPositionen.Count == 0) return Wawieinrichtung.PositionsnummerFormatieren(PositionsnummernSchrittweite);

			// The insert index is clamped to the range 0 to Count-1 of Positionen.
			Int32 index = EinfügenBeiIndex < 0 ? 0 : EinfügenBeiIndex >= Positionen.Count ? Positionen.Count - 1 : EinfügenBeiIndex;
			Int32 front = index;
			Int32 back = index + 1;
			Boolean success = false;
			Int32 blubb = 0; // awful counter
			while (--front >= 0)
			{
				if (PositionsToolkit.PositionsnummerAnzeigen(Positionen[front]))
				{
					success = true;
					blubb++;
					break;
				}
			}

			success = false;
			for (; back < Positionen.Count; back++) // Positionen.Count ist größer als Count_min_1
			{
				if (PositionsToolkit.PositionsnummerAnzeigen(Positionen[back]))
				{
					success = true;
					blubb--;
					break;
				}
			}
			// If no numbered position follows, back falls back to the insert index itself.
			if (!success) back = index; // den ganzen ekeligen vorherigen Unsinn rückgängig machen falls kein Artikelpos weitweg steht.

			int fontPos = 0;
			int bpos = 0;
			bool userPls = false;
			int intPosNre;
			String PosNreStr = "";

			try
			{
				if (index >= 0)
				{
					IArtikelPosition aktposvon = Positionen[index] as IArtikelPosition;
					// An empty number is replaced by Positionen.Count times the step width. A
					// non-numeric number causes the exception below.
					fontPos = (aktposvon.BelegPositionsNummer == "") ? aktposvon.Beleg.Positionen.Count * PositionsnummernSchrittweite : int.Parse(aktposvon.BelegPositionsNummer);
				}
				if (back > Positionen.Count || back < 0)
				{
					userPls = true;
				}
				else
				{
					// blubb is the counter from the scans above, used as a multiple of the step
					// width in the fallback below. When no numbered neighbour is found, userPls
					// switches to the next-number fallback.
					IArtikelPosition gefundenUntenNextArtikel = Positionen[index < 0 && back == 0 && Positionen.Count > 1 ? 1 : back] as IArtikelPosition;

					if (gefundenUntenNextArtikel.BelegPositionsNummer == "")
					{
						success = false;
						if (blubb < 0) blubb = 0;
						bpos = gefundenUntenNextArtikel.Beleg.Positionen.Count * PositionsnummernSchrittweite;
					}
					else
					{
						bpos = int.Parse(gefundenUntenNextArtikel.BelegPositionsNummer);
					}
					if (!success) userPls = true;
				}
			}
			catch (Exception)
			{
				//Es wurden nicht numerische Positionsnummern angegeben.
				throw new ZephirIllegalOperationException(Sprachtools.Translate(
					"Die letzte Positionsnummer ist nicht numerisch. Sie müssen die Positionsnummer manuell vergeben."));
			}
			// Berechnung des Vorschlags
			PosNreStr = "";
			if (userPls)
			{
				if (!int.TryParse(GetNextPosNumber(), out intPosNre)) // falls da wer noch 'Müll' eingetippt hat
					intPosNre = bpos - bpos % PositionsnummernSchrittweite + blubb * PositionsnummernSchrittweite;
			}
			else
			{
				// The suggestion is the midpoint between the neighbours. Example: 10 and 20 give
				// 15. Adjacent numbers such as 10 and 11 give 10, which is then rejected as a
				// duplicate.
				intPosNre = fontPos + ((bpos - fontPos) / 2);
			}

			if (intPosNre < 1)
				throw new ZephirIllegalOperationException(Sprachtools.Translate(
					"Es können an diese Stelle keine weiteren Positionen eingefügt werden. Sie können sie entweder an einer anderen Stelle einfügen oder den Beleg neu nummerieren."));

			PosNreStr = Wawieinrichtung.PositionsnummerFormatieren(intPosNre);

			// Berechnung, ob der Vorschlag bereits einen Artikelpositionnummerneintrag hat.
			// ist das der Fall wird eine exception geworfen, da eine doppelte Nummerneingabe unzulässig ist.
			foreach (IArtikelPosition iap in ArtikelPositionen)
			{
				// Only positions that show a number are compared, and the comparison is made on
				// the formatted string.
				if (PositionsToolkit.PositionsnummerAnzeigen(iap) && iap.BelegPositionsNummer == PosNreStr)
				{
					throw new ZephirIllegalOperationException(Sprachtools.Translate(
						"Es können an diese Stelle keine weiteren Positionen eingefügt werden. Sie können sie entweder an einer anderen Stelle einfügen oder den Beleg neu nummerieren."));
				}
			}
			return PosNreStr;
		}

		/// <summary>Gibt die nächst mögliche Positionsnummer aus, wenn der Beleg nur im Hauptbereich funktioniert. Nicht mit dem unbenamten im containingForm.</summary>
		public String GetNextPosNumber()
		{
			int knarps;
			ArtikelPositionsCollection aps = ArtikelPositionen;
			Int32 laststep = this.PositionsnummernSchrittweite;

			// The last numeric position number plus the step width is returned. Example: 30 with
			// step 10 gives "40". With no numeric entry, the step width itself is returned.
			if (aps != null)
				for (int i = aps.Count - 1; i >= 0; i--)
					if (int.TryParse(aps[i].BelegPositionsNummer, out knarps))
						return (knarps + laststep).ToString();

			return laststep.ToString();
		}

		/// <summary>Gibt die nächst mögliche Positionsnummer aus, wenn der Beleg nur im Hauptbereich funktioniert. Nicht mit dem unbenamten im containingForm.</summary>
		public String GetNextPosNumber(IArtikelPosition AktPos)
		{
			int knarps;
			ArtikelPositionsCollection aps = ArtikelPositionen;
			Int32 laststep = this.PositionsnummernSchrittweite;

			if (aps != null)
				for (int i = aps.Count - 1; i >= 0; i--)
					if ((aps[i].ArtikelDruckAnsicht & ArtikelDruckAnsicht.DruckUnterdrücken) == 0 && int.TryParse(aps[i].BelegPositionsNummer, out knarps))
						return ((AktPos.ArtikelDruckAnsicht & ArtikelDruckAnsicht.DruckUnterdrücken) != 0 ? knarps + laststep - 1 : knarps + laststep).ToString();

			return laststep.ToString();
		}

		private String GetNummernBez() { return belegTyp.TypName(); }
		#endregion Methoden
	}
}
