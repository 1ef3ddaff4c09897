using System.Collections.Generic;
using DatabaseLibrary;
using FiBuModul.Base;
using FiBuModul.FiBuEinrichtung;
using FiBuModul.Sachkonto;
using FiBuModul.Steuerschlüssel;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.MehrwertsteuerUmstellung
{
	/// <summary>
	/// Umstellung eines Steuersatzes (normal oder ermäßigt) im Kontenrahmen der FiBu-Parameter: eine Zeile der
	/// Tabelle mwstumstellung (bErmaesigt, eSKR). Die Gesamtmehrwertumstellung hält eine je Steuersatz.
	/// Die Steuerschlüssel werden über ihre Steuersätze gefunden (Einkauf und Verkauf, alter und neuer Satz).
	/// </summary>
	public class Mehrwertsteuerumstellung
	{
		//Datenbankverbindung
		private DB_Connection dbConn;

		//FibuParameter
		private FiBuParameter fibuParam;

		//Zeile steht schon in der Datenbank
		private bool gespeichert;

		//Alte und neue Steuerschlüssel (DatenÜbernehmen)
		private Steuerschlüssel ssekAlt, ssvkAlt, ssekNeu, ssvkNeu;

		public bool Ermäßigt;
		public decimal AlterSteuersatz;
		public decimal NeuerSteuersatz;
		public decimal ReferenzAlterSteuersatz;
		public decimal ReferenzNeuerSteuersatz;
		public ZephirDate Umstellungsdatum;

		//Nummern der neuen Schlüssel (0: die des alten) und Kontonummern alt/neu der Maske (0: keins); fehlt ein neues
		//Konto, wird es als Kopie des alten angelegt (wie die Umstellung 2007) und dem neuen Schlüssel gegeben
		public int StSchlNrEinkaufNeu, StSchlNrVerkaufNeu;
		public int ErlöseAlt, ErlöseNeu, KostenAlt, KostenNeu, MwStAlt, MwStNeu, MwStNFAlt, MwStNFNeu, VorsteuerAlt, VorsteuerNeu,
			SkontiKuAlt, SkontiKuNeu, SkontiLiAlt, SkontiLiNeu;

		public Mehrwertsteuerumstellung(bool ermäßigt, FiBuParameter FibuParam)
		{
			Ermäßigt = ermäßigt;
			fibuParam = FibuParam;
			dbConn = User.Current.Datenbankverbindung;

			//Steuersätze der Umstellung aus der Datenbank laden
			using (IDataReaderEx dr = dbConn.getResultReaderEx("SELECT fpSteuersatzAlt,fpSteuersatzNeu,dateUmstellung,fpSteuersatzAltBeleg,fpSteuersatzNeuBeleg" +
				" FROM mwstumstellung WHERE bErmaesigt = ? AND eSKR = ?", new Parameter("bErmaesigt", ermäßigt), new Parameter("eSKR", fibuParam.SKR.ID)))
			{
				if (dr.Read())
				{
					AlterSteuersatz = dr.GetDecimal("fpSteuersatzAlt");
					NeuerSteuersatz = dr.GetDecimal("fpSteuersatzNeu");
					Umstellungsdatum = dr.GetZephirDate("dateUmstellung");
					ReferenzAlterSteuersatz = dr.GetDecimal("fpSteuersatzAltBeleg");
					ReferenzNeuerSteuersatz = dr.GetDecimal("fpSteuersatzNeuBeleg");
					gespeichert = true;
				}
			}
		}

		//Neue Steuerschlüssel als Kopie der alten mit dem neuen Steuersatz anlegen; bei der normalen Umstellung werden sie die Standardschlüssel
		public void ÜbernehmenInFiBu()
		{
			Steuerschlüssel ek = SchlüsselUmstellen(false);
			Steuerschlüssel vk = SchlüsselUmstellen(true);

			if (!Ermäßigt)
			{
				fibuParam.QueryEditmode();
				if (ek != null && fibuParam.SteuerschlüsselEinkauf != null && fibuParam.SteuerschlüsselEinkauf.Steuersatz == AlterSteuersatz)
					fibuParam.SteuerschlüsselEinkauf = ek;
				if (vk != null && fibuParam.SteuerschlüsselVerkauf != null && fibuParam.SteuerschlüsselVerkauf.Steuersatz == AlterSteuersatz)
					fibuParam.SteuerschlüsselVerkauf = vk;
				if (vk != null && vk.MwStKonto != null && MwStNeu > 0)
					fibuParam.MwStkonto = vk.MwStKonto;
				if (ek != null && ek.VstKonto != null && VorsteuerNeu > 0)
					fibuParam.Vorsteuerkonto = ek.VstKonto;
				fibuParam.Save();
				fibuParam.LeaveEditmode();
			}
		}

		private Steuerschlüssel SchlüsselUmstellen(bool Verkauf)
		{
			Steuerschlüssel alt = Steuerschlüssel.SteuerschlüsselSuchenNachSteuersatz(AlterSteuersatz, Verkauf);
			Steuerschlüssel neu = Steuerschlüssel.SteuerschlüsselSuchenNachSteuersatz(NeuerSteuersatz, Verkauf);
			if (alt == null || neu != null)
				return neu;

			neu = new Steuerschlüssel(alt);
			neu.Steuersatz = NeuerSteuersatz;
			neu.Bezeichnung = (Verkauf ? "Umsatzsteuer " : "Vorsteuer ") + NeuerSteuersatz + "%";
			if ((Verkauf ? StSchlNrVerkaufNeu : StSchlNrEinkaufNeu) > 0)
				neu.StSchlNr = Verkauf ? StSchlNrVerkaufNeu : StSchlNrEinkaufNeu;
			neu.Erlöskonto = Konto(ErlöseNeu, ErlöseAlt, null) ?? neu.Erlöskonto;
			neu.Kostenkonto = Konto(KostenNeu, KostenAlt, null) ?? neu.Kostenkonto;
			neu.MwStKonto = Konto(MwStNeu, MwStAlt, "Umsatzsteuer ") ?? neu.MwStKonto;
			neu.MwStNFKonto = Konto(MwStNFNeu, MwStNFAlt, "Umsatzsteuer n. fällig ") ?? neu.MwStNFKonto;
			neu.VstKonto = Konto(VorsteuerNeu, VorsteuerAlt, "Vorsteuer ") ?? neu.VstKonto;
			neu.SkontoKonto = (Verkauf ? Konto(SkontiKuNeu, SkontiKuAlt, null) : Konto(SkontiLiNeu, SkontiLiAlt, null)) ?? neu.SkontoKonto;
			neu.Save();

			//Sachkonten, die den alten Schlüssel tragen, auf den neuen setzen
			dbConn.nonquery("UPDATE sachkonto SET StSchl = ? WHERE StSchl = ?", new Parameter("neu", neu.ID), new Parameter("alt", alt.ID));
			return neu;
		}

		//Das Sachkonto der neuen Nummer; fehlt es, eine Kopie des alten unter der neuen Nummer (Steuerkonten mit dem neuen Satz
		//in der Bezeichnung). Ohne neue Nummer oder ohne beide Konten null.
		private IKontoInterface Konto(int Neu, int Alt, string Bezeichnung)
		{
			if (Neu <= 0)
				return null;
			if (Vorhanden(Neu))
				return SachKonto.SachKontoLaden(Neu);
			if (!Vorhanden(Alt))
				return null;
			SachKonto konto = new SachKonto(SachKonto.SachKontoLaden(Alt));
			konto.KontoNr = Neu;
			if (Bezeichnung != null)
				konto.Bezeichnung = Bezeichnung + NeuerSteuersatz + "%";
			konto.Save_and_LeaveEditmode();
			return konto;
		}

		private bool Vorhanden(int Nummer)
		{
			return dbConn.getScalar("SELECT SachkontoID FROM sachkonto WHERE Nummer = ? AND SKRNummer = ?", new Parameter("Nummer", Nummer), new Parameter("SKRNummer", fibuParam.SKR.ID)) != null;
		}

		//Alte und neue Steuerschlüssel der Umstellung laden (Einkauf und Verkauf)
		public void DatenÜbernehmen()
		{
			ssekAlt = Steuerschlüssel.SteuerschlüsselSuchenNachSteuersatz(AlterSteuersatz, false);
			ssvkAlt = Steuerschlüssel.SteuerschlüsselSuchenNachSteuersatz(AlterSteuersatz, true);
			ssekNeu = Steuerschlüssel.SteuerschlüsselSuchenNachSteuersatz(NeuerSteuersatz, false);
			ssvkNeu = Steuerschlüssel.SteuerschlüsselSuchenNachSteuersatz(NeuerSteuersatz, true);
		}

		//Artikel, Kunden und ggf. Artikelkonten und Stücklisten auf die neuen Schlüssel setzen (nach DatenÜbernehmen)
		public void ÜbernehmenInArtikelstammUndKunden(bool Artikelkontenändern, bool StücklistenPositionenÄndern)
		{
			if (ssekAlt != null && ssekNeu != null)
			{
				dbConn.nonquery("UPDATE basisartikel SET StSchlEkID = ? WHERE StSchlEkID = ?", new Parameter("neu", ssekNeu.ID), new Parameter("alt", ssekAlt.ID));
				if (Artikelkontenändern && ssekAlt.Kostenkonto != null && ssekNeu.Kostenkonto != null)
					dbConn.nonquery("UPDATE basisartikel SET kostenkontoID = ? WHERE kostenkontoID = ?", new Parameter("neu", ssekNeu.Kostenkonto.ID), new Parameter("alt", ssekAlt.Kostenkonto.ID));
			}

			if (ssvkAlt != null && ssvkNeu != null)
			{
				dbConn.nonquery("UPDATE basisartikel SET StSchlVkID = ? WHERE StSchlVkID = ?", new Parameter("neu", ssvkNeu.ID), new Parameter("alt", ssvkAlt.ID));
				dbConn.nonquery("UPDATE kunden SET StSchlID = ? WHERE StSchlID = ?", new Parameter("neu", ssvkNeu.ID), new Parameter("alt", ssvkAlt.ID));
				if (Artikelkontenändern && ssvkAlt.Erlöskonto != null && ssvkNeu.Erlöskonto != null)
					dbConn.nonquery("UPDATE basisartikel SET erloeskontoID = ? WHERE erloeskontoID = ?", new Parameter("neu", ssvkNeu.Erlöskonto.ID), new Parameter("alt", ssvkAlt.Erlöskonto.ID));
				if (StücklistenPositionenÄndern)
				{
					dbConn.nonquery("UPDATE stuecklisten SET StSchl_VK = ? WHERE StSchl_VK = ?", new Parameter("neu", ssvkNeu.ID), new Parameter("alt", ssvkAlt.ID));
					dbConn.nonquery("UPDATE stklst_positionen SET StSchl_VK = ? WHERE StSchl_VK = ?", new Parameter("neu", ssvkNeu.ID), new Parameter("alt", ssvkAlt.ID));
				}
			}
		}

		//Positionen der Vorlagebelege (Verträge) mit altem Steuersatz auf den neuen Schlüssel stellen
		public void VorlageBelegeUmstellen()
		{
			List<int> belegIDs = dbConn.getSingleColumn_Int32("SELECT VorlageBelegID FROM vertraege WHERE VorlageBelegID > ?", new Parameter("VorlageBelegID", 0));
			foreach (int belegID in belegIDs)
			{
				IBeleg bl = BelegController.BelegLaden(belegID);
				Steuerschlüssel neu = BelegTypen.IsEinkaufbeleg(bl.BelegTyp) ? ssekNeu : ssvkNeu;
				if (neu == null)
					continue;
				bl.QueryEditmode();
				foreach (IArtikelPosition p in bl.ArtikelPositionen)
				{
					if (p.Steuerschlüssel != null && p.Steuerschlüssel.Steuersatz == AlterSteuersatz)
					{
						p.Steuerschlüssel = bl.SteuerschlüsselTest(neu.ID);
						p.Save();
					}
				}
				bl.Save();
				bl.LeaveEditmode();
			}
		}

		//Zuordnung der UStVA-Positionen: das MwSt-Konto des alten Schlüssels bekommt die Position des neuen im laufenden Jahr
		public void UpdateUstVaKontenzuordnung()
		{
			if (ssvkAlt == null || ssvkNeu == null || ssvkAlt.MwStKonto == null || ssvkNeu.MwStKonto == null || ssvkAlt.MwStKonto.ID == ssvkNeu.MwStKonto.ID)
				return;
			int jahr = dbConn.GetDate().Year;
			dbConn.nonquery("UPDATE ustvakontozuordnung kz, UStPositionen up, ustvakontozuordnung kz2, UStPositionen up2 SET kz.UStID = kz2.UStID" +
				" WHERE kz.UStID = up.UStID AND kz.skID = ? AND up.Jahr = ? AND up2.Jahr = ? AND kz2.UStID = up2.UStID AND kz2.skID = ?",
				new Parameter("alt", ssvkAlt.MwStKonto.ID), new Parameter("Jahr", jahr), new Parameter("Jahr2", jahr), new Parameter("neu", ssvkNeu.MwStKonto.ID));
		}

		//Referenzsteuersätze der Belegprüfung speichern
		public void UpdateReferenzSteuersätze()
		{
			dbConn.nonquery("UPDATE mwstumstellung SET fpSteuersatzAltBeleg = ?, fpSteuersatzNeuBeleg = ? WHERE bErmaesigt = ? AND eSKR = ?",
				new Parameter("fpSteuersatzAltBeleg", ReferenzAlterSteuersatz), new Parameter("fpSteuersatzNeuBeleg", ReferenzNeuerSteuersatz),
				new Parameter("bErmaesigt", Ermäßigt), new Parameter("eSKR", fibuParam.SKR.ID));
		}

		public void Save()
		{
			Parameter[] werte = new Parameter[] {
				new Parameter("fpSteuersatzAlt", AlterSteuersatz), new Parameter("fpSteuersatzNeu", NeuerSteuersatz),
				new Parameter("dateUmstellung", Umstellungsdatum == null ? null : Umstellungsdatum.Date),
				new Parameter("fpSteuersatzAltBeleg", ReferenzAlterSteuersatz), new Parameter("fpSteuersatzNeuBeleg", ReferenzNeuerSteuersatz) };
			if (gespeichert)
			{
				dbConn.nonquery("UPDATE mwstumstellung SET fpSteuersatzAlt = ?, fpSteuersatzNeu = ?, dateUmstellung = ?, fpSteuersatzAltBeleg = ?, fpSteuersatzNeuBeleg = ?" +
					" WHERE bErmaesigt = ? AND eSKR = ?", werte[0], werte[1], werte[2], werte[3], werte[4],
					new Parameter("bErmaesigt", Ermäßigt), new Parameter("eSKR", fibuParam.SKR.ID));
			}
			else
			{
				dbConn.InsertValues("mwstumstellung", werte[0], werte[1], werte[2], werte[3], werte[4],
					new Parameter("bErmaesigt", Ermäßigt), new Parameter("eSKR", fibuParam.SKR.ID));
				gespeichert = true;
			}
		}
	}
}
