using System.Collections;
using DatabaseLibrary.Base;
using FiBuModul.FiBuEinrichtung;
using WaWi.Belege.Interfaces;
using WaWi.MehrwertsteuerUmstellung;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Globalization;

namespace WaWi.Belege.Base
{
	using Steuerschlüssel = FiBuModul.Steuerschlüssel.Steuerschlüssel;

	/// <summary>
	/// Die Mehrwertsteuerprüfung der Überführung für beliebige Umstellungen: die Steuersätze und das Datum kommen aus
	/// der Gesamtmehrwertumstellung (Tabelle mwstumstellung), nicht fest aus der Umstellung 2007 der Instanzmethoden.
	/// </summary>
	public partial class Belegüberführung
	{
		// Prüft, ob nach der Mehrwertsteuerumstellung Positionen mit altem Steuersatz überführt werden,
		// und fragt in diesem Fall nach, ob diese Positionen umgestellt werden sollen.
		public static bool Mehrwertsteueränderung(IBeleg quellBeleg, IBeleg zielBeleg, BelegTyp[] typen, Gesamtmehrwertumstellung gesamtMwSt, FiBuParameter fiBuParam)
		{
			// Ohne Umstellung oder vor dem Umstellungsdatum keine Prüfung, ebenso wenn der Standardschlüssel noch den alten Satz hat.
			if (gesamtMwSt.Umstellungsdatum == null || zielBeleg.BelegDatum.Date < gesamtMwSt.Umstellungsdatum.Date)
				return false;

			if (BelegTypen.IsVerkaufbeleg(zielBeleg.BelegTyp) && gesamtMwSt.LiegtAlterSteuersatzVor(fiBuParam.SteuerschlüsselVerkauf.Steuersatz))
				return false;

			if (BelegTypen.IsEinkaufbeleg(zielBeleg.BelegTyp) && gesamtMwSt.LiegtAlterSteuersatzVor(fiBuParam.SteuerschlüsselEinkauf.Steuersatz))
				return false;

			// Nur die Belege, an denen die Überführung den Steuersatz prüft (ohne Reparaturen).
			if (!BelegTypen.IsAktualisierungsbelegNichtKonsignation(zielBeleg.BelegTyp))
				return false;

			IArtikelPosition altePosition = null;
			foreach (IArtikelPosition pos in quellBeleg.ArtikelPositionen)
			{
				if (gesamtMwSt.LiegtAlterBelegSteuersatzVor(pos.Steuerschlüssel.Steuersatz) && pos.TempÜberführungsMenge != 0 && pos.Menge == pos.BestellungsPosition.Menge)
				{
					altePosition = pos;
					break;
				}
			}

			if (altePosition != null)
			{
				decimal alt = altePosition.Steuerschlüssel.Steuersatz;
				if (System.Windows.Forms.MessageBox.Show(Sprachtools.Translate("Achtung es wurden vom Vorgängerbeleg Steuerschlüssel mit {0}% übernommen. Die betreffenden Positionen jetzt auf {1}% umstellen?", alt, NeuerSteuersatz(gesamtMwSt, alt)), Sprachtools.Translate("Alter Steuerschlüssel gefunden"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
				{
					// Testen, ob Vorgänger teilweise überführt wurden.
					foreach (IArtikelPosition pos in quellBeleg.ArtikelPositionen)
					{
						if (gesamtMwSt.LiegtAlterBelegSteuersatzVor(pos.Steuerschlüssel.Steuersatz) && pos.TempÜberführungsMenge != 0 && pos.AbgerufeneMenge != 0)
						{
							throw new ZephirIllegalOperationException(Sprachtools.Translate("Achtung die Position {0} kann nicht auf den neuen Mehrwertsteuersatz umgestellt werden da die dazugehörige Quellposition bereits teilweise in einen Lieferschein gezogen wurde."
								+ "\r\n\r\nGehen Sie bitte folgendermaßen vor:\r\n\r\nKopieren Sie die Position im Quellbeleg und ändern Sie die Menge der Originalposition sodass keine Restmenge verbleibt.\r\nZiehen sie dann die kopierte Position wie gewohnt in den Lieferschein.", pos.BelegPositionsNummer));
						}
					}
					return true;
				}
			}
			return false;
		}

		// Der neue Satz zu einem alten Belegsteuersatz (ermäßigt oder normal).
		private static decimal NeuerSteuersatz(Gesamtmehrwertumstellung gesamtMwSt, decimal alterSatz)
		{
			return alterSatz == gesamtMwSt.ReferenzAlterSteuersatzErmäßigt ? gesamtMwSt.ReferenzNeuerSteuersatzErmäßigt : gesamtMwSt.ReferenzNeuerSteuersatzNormal;
		}

		/// <summary>
		/// Durchläuft den Quellbeleg und die Überführungsbelege und stellt die Positionen, deren Bestellposition der
		/// Zielbeleg verbraucht und die noch einen alten Steuersatz tragen, auf den Schlüssel des neuen Satzes um.
		/// </summary>
		public static void MehrwertsteuerPrüfung(IBeleg quellBeleg, IBeleg zielBeleg, Gesamtmehrwertumstellung gesamtMwSt, FiBuParameter fiBuParam, IBeleg[] überführungsBelege)
		{
			IBeleg[] alleBelege = new IBeleg[überführungsBelege.Length + 1];
			System.Array.Copy(überführungsBelege, 0, alleBelege, 1, überführungsBelege.Length);
			alleBelege[0] = quellBeleg;

			// Hashtable mit allen verbrauchten Quellpositionen füllen
			Hashtable positionenHashtable = new Hashtable();
			foreach (IArtikelPosition pos in zielBeleg.ArtikelPositionen)
			{
				positionenHashtable[pos.BestellungsPosition.ID] = pos.BestellungsPosition.ID;
			}

			foreach (IBeleg beleg in alleBelege)
			{
				foreach (IArtikelPosition pos in beleg.ArtikelPositionen)
				{
					if (positionenHashtable.ContainsKey(pos.BestellungsPosition.ID))
					{
						IBeleg check;
						IArtikelPosition artPos;
						if (BelegTypen.IsHauptbeleg(zielBeleg.BelegTyp))
						{
							check = zielBeleg;
							artPos = pos;
						}
						else
						{
							check = pos.BestellungsPosition.Beleg;
							artPos = pos.BestellungsPosition;
						}
						if (!gesamtMwSt.LiegtAlterBelegSteuersatzVor(artPos.Steuerschlüssel.Steuersatz))
							continue;

						bool einkauf = BelegTypen.IsEinkaufbeleg(artPos.Beleg.BelegTyp);
						Steuerschlüssel neu = gesamtMwSt.Steuerschlüsselsuchen(NeuerSteuersatz(gesamtMwSt, artPos.Steuerschlüssel.Steuersatz), einkauf);
						if (neu == null)
							neu = einkauf ? fiBuParam.SteuerschlüsselEinkauf : fiBuParam.SteuerschlüsselVerkauf;
						artPos.Steuerschlüssel = check.SteuerschlüsselTest(neu.ID);

						artPos.Save();
						check.Save();
						pos.Save();
						beleg.Save();
					}
				}
			}
		}
	}
}
