/*
 * Drucken turns one Sendung3 into two DataTables, a header table with a single row and a detail
 * table with several rows, puts both into a DataSet and opens a FormularModul.PreviewForm on it as
 * an MDI child. Header values come from the current user's Mandant, from the first position whose
 * Lieferschein has a non-empty VDAwerk, and from the shipment itself. Positions are first merged
 * into an ordered list of PositionWrapper objects. A position that shares LieferscheinID,
 * FolgebelegPositionID and ColChargennummer with an earlier one is inserted next to it rather than
 * appended. Each wrapper then yields an optional first row (dcTag 0), one row per entry in
 * WarenbegleitscheinArtikelPosition.Zeilen (dcTag 1) and an optional closing row (dcTag 2).
 */
using WindowsControlLibrary.Base;
using System.Collections.Generic;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Data;
using System.Windows.Forms;
using PersonalModul;
using WindowsControlLibrary;
using WindowsControlLibrary.AnschriftControls;
using WaWi.Kisten;
using FormularModul;
using Stammdaten;

namespace WaWi.Pakete.Druck
{
	public class Druck_Warenbegleitschein
	{
		/// <summary>
		/// Builds the data and shows the preview without returning a result. sendung, its
		/// ArtikelPositionen, each position's Lieferschein and the current user's Mandant are all
		/// dereferenced, so none of them may be null.
		/// </summary>
		public static void Drucken( Sendung3 sendung )
		{
			// Header table; exactly one row is added to it further down.
			DataTable table_wbs =
				new DataTable( "Warenbegleitschein" );

			DataColumn dc_wbs_ID =
				table_wbs.Columns.Add( "dchID", typeof( int ) );
			DataColumn dc_wbs_SId =
				table_wbs.Columns.Add( "dchSendungsNr", typeof( string ) );
			DataColumn dc_wbs_Datum =
				table_wbs.Columns.Add( "dchDatum", typeof( string ) );
			DataColumn dc_wbs_Uhrzeit =
				table_wbs.Columns.Add( "dchUhrzeit", typeof( string ) );
			DataColumn dc_wbs_LiefWerk =
				table_wbs.Columns.Add( "dchLiefWerk", typeof( string ) );
			DataColumn dc_wbs_LiefNr =
				table_wbs.Columns.Add( "dchLiefNr", typeof( string ) );
			DataColumn dc_wbs_EmpfWerk =
				table_wbs.Columns.Add( "dchEmpfWerk", typeof( string ) );
			DataColumn dc_wbs_EmpfNr =
				table_wbs.Columns.Add( "dchEmpfNr", typeof( string ) );

			DataColumn dc_wbs_Empf =
				table_wbs.Columns.Add( "dchEmpf", typeof( string ) );
			DataColumn dc_wbs_Empf2 =
				table_wbs.Columns.Add( "dchEmpf2", typeof( string ) );
			DataColumn dc_wbs_Empf3 =
				table_wbs.Columns.Add( "dchEmpf3", typeof( string ) );

			DataColumn dc_wbs_Abl =
				table_wbs.Columns.Add( "dchAbl", typeof( string ) );
			DataColumn dc_wbs_Lagerort =
				table_wbs.Columns.Add( "dchLagerort", typeof( string ) );
			DataColumn dc_wbs_Versandart =
				table_wbs.Columns.Add( "dchVersandart", typeof( string ) );
			DataColumn dc_wbs_FrF =
				table_wbs.Columns.Add( "dchFrF", typeof( string ) );
			DataColumn dc_wbs_FrFNr =
				table_wbs.Columns.Add( "dchFrFNr", typeof( string ) );
			DataColumn dc_wbs_Gewicht =
				table_wbs.Columns.Add( "dchGewicht", typeof( string ) );
			DataColumn dc_wbs_Anschrift_1 =
				table_wbs.Columns.Add( "dchAnschr1", typeof( string ) );
			DataColumn dc_wbs_Anschrift_2 =
				table_wbs.Columns.Add( "dchAnschr2", typeof( string ) );
			DataColumn dc_wbs_Anschrift_3 =
				table_wbs.Columns.Add( "dchAnschr3", typeof( string ) );

			// Detail table; the dcTag column tells the three row kinds apart: 0 for the article
			// row, 1 for a packaging line, 2 for the closing row.
			DataTable table_wbs_zeile =
				new DataTable( "WarenbegleitscheinZeile" );

			DataColumn dc_wbs_zeile_ID =
				table_wbs_zeile.Columns.Add( "dcID", typeof( int ) );
			DataColumn dc_wbs_zeile_No =
				table_wbs_zeile.Columns.Add( "dcTag", typeof( int ) );
			DataColumn dc_wbs_LsNr =
				table_wbs_zeile.Columns.Add( "dcLsNr", typeof( string ) );
			DataColumn dc_wbs_LsDatum =
				table_wbs_zeile.Columns.Add( "dcLsDatum", typeof( string ) );
			DataColumn dc_wbs_Menge =
				table_wbs_zeile.Columns.Add( "dcMenge", typeof( string ) );
			DataColumn dc_wbs_Einheit =
				table_wbs_zeile.Columns.Add( "dcEinheit", typeof( string ) );
			DataColumn dc_wbs_ArtBez =
				table_wbs_zeile.Columns.Add( "dcArtBez", typeof( string ) );
			DataColumn dc_wbs_BestNr =
				table_wbs_zeile.Columns.Add( "dcBestNr", typeof( string ) );
			DataColumn dc_wbs_SachNrKunde =
				table_wbs_zeile.Columns.Add( "dcSachNrKunde", typeof( string ) );
			DataColumn dc_wbs_SachNrLief =
				table_wbs_zeile.Columns.Add( "dcSachNrLief", typeof( string ) );
			DataColumn dc_wbs_LsPos =
				table_wbs_zeile.Columns.Add( "dcLsPos", typeof( string ) );
			DataColumn dc_wbs_Packmittel =
				table_wbs_zeile.Columns.Add( "dcPackmittel", typeof( string ) );
			DataColumn dc_wbs_MengePack =
				table_wbs_zeile.Columns.Add( "dcMengePack", typeof( string ) );
			DataColumn dc_wbs_SachNrPM =
				table_wbs_zeile.Columns.Add( "dcSachNrPM", typeof( string ) );
			DataColumn dc_wbs_LabCode =
				table_wbs_zeile.Columns.Add( "dcLabKennCode", typeof( string ) );
			DataColumn dc_wbs_Fuellmenge =
				table_wbs_zeile.Columns.Add( "dcFuellmenge", typeof( string ) );
			DataColumn dc_wbs_PSNvon =
				table_wbs_zeile.Columns.Add( "dcPSNvon", typeof( string ) );
			DataColumn dc_wbs_PSNbis =
				table_wbs_zeile.Columns.Add( "dcPSNbis", typeof( string ) );
			DataColumn dc_dla_LCharge =
				table_wbs_zeile.Columns.Add( "dcCharge", typeof( string ) );

			List<Sendung3Position> positionen = sendung.ArtikelPositionen;

			// These keep their empty values if no position passes the VDAwerk test in the loop
			// below.
			string von_Werknr = "";
			string von_Abladestelle = "";
			string von_Lager = "";
			#region "Anschrift" "LagerAnschrift"

			// Firma1 is read without a null check, unlike Anschrift below, so the Mandant itself
			// must exist.
			string an_Firma1 = Benutzerverwaltung.User.Current.Mandant.Firma1;
			string an_Straße = "";
			string an_PLZ = "";
			string empf_Straße = "";
			string empf_PLZOrt = "";

			if ( Benutzerverwaltung.User.Current.Mandant.Anschrift != null )
			{
				Anschrift anschrift = Benutzerverwaltung.User.Current.Mandant.Anschrift;

				an_Straße = anschrift.Straße;
				// The test is on Land, but Ländercode is printed; e.g. Ländercode "D", Plz
				// "12345", Ort "Bonn" gives "D-12345 Bonn", and without Land just "12345 Bonn".
				an_PLZ = ( ( anschrift.Land != null )
					? anschrift.Ländercode + "-"
					: "" ) + anschrift.Plz + " " + anschrift.Ort;
			}


			#endregion
			// Only the first matching position supplies plant, unloading point, storage place and
			// receiver address; the break ignores every later one. A null VDAwerk also counts as
			// non-empty, since null != "" is true.
			foreach ( Sendung3Position position in positionen )
			{
				if ( position.Lieferschein.VDAwerk != "" )
				{
					von_Werknr = position.Lieferschein.VDAwerk;
					von_Abladestelle = position.Lieferschein.VDAabladestelle;
					von_Lager = position.Lieferschein.LagerKunde;
					empf_Straße = position.Lieferschein.Straße;
					empf_PLZOrt = position.Lieferschein.PLZ + " " + position.Lieferschein.Ort;

					break;
				}
			}

			DataRow tmprow_wbs = table_wbs.NewRow();

			tmprow_wbs[dc_wbs_ID] = 1;
			tmprow_wbs[dc_wbs_SId] = sendung.Nummer.ToString();
			tmprow_wbs[dc_wbs_Datum] = sendung.Übergabe.ToShortDateString();
			tmprow_wbs[dc_wbs_Uhrzeit] = sendung.Übergabe.ToShortTimeString();
			// The supplier plant is always the fixed text "1", and the receiver number below is
			// always empty.
			tmprow_wbs[dc_wbs_LiefWerk] = "1";
			tmprow_wbs[dc_wbs_LiefNr] = sendung.Verladung.Sendernummer;
			tmprow_wbs[dc_wbs_EmpfWerk] = von_Werknr;
			tmprow_wbs[dc_wbs_EmpfNr] = "";
			tmprow_wbs[dc_wbs_Empf] = sendung.SendungKundeBez;
			tmprow_wbs[dc_wbs_Empf2] = empf_Straße;
			tmprow_wbs[dc_wbs_Empf3] = empf_PLZOrt;
			tmprow_wbs[dc_wbs_Abl] = von_Abladestelle;
			tmprow_wbs[dc_wbs_Lagerort] = von_Lager;
			tmprow_wbs[dc_wbs_Versandart] = sendung.Transportmittel;
			tmprow_wbs[dc_wbs_FrF] = sendung.Verladung.FrachtführerNr;
			tmprow_wbs[dc_wbs_FrFNr] = sendung.Frachtführernummer;
			// "n1" gives one decimal with the current culture's separators, e.g. 1234.56 becomes
			// "1.234,6" under de-DE.
			tmprow_wbs[dc_wbs_Gewicht] = sendung.RekursiveMasse.ToString( "n1" );
			tmprow_wbs[dc_wbs_Anschrift_1] = an_Firma1;
			tmprow_wbs[dc_wbs_Anschrift_2] = an_Straße;
			tmprow_wbs[dc_wbs_Anschrift_3] = an_PLZ;

			table_wbs.Rows.Add( tmprow_wbs );

			#region In der zweiten Tabelle den Positionen anlegen
			// These shared static lists are replaced before any WarenbegleitscheinArtikelPosition
			// is created in this call, so entries from an earlier print do not carry over.
			WarenbegleitscheinArtikelPosition.Einheiten_ = new SortedList<string, string>();
			WarenbegleitscheinArtikelPosition.Warenanhänger_ = new SortedList<int, Druck_Warenanhänger>();
			List<PositionWrapper> positionen_full = new List<PositionWrapper>();

			foreach ( Sendung3Position sendungsposition in positionen )
			{
				#region sendungsposition in den positionen_full einsortieren
				// This list is later trimmed by RemoveAt and stored as the new wrapper's
				// ParentTree.
				List<Sendung3Position> parentlist = sendungsposition.ParentTree( true, false );
				List<int> fundstellen = new List<int>();

				// Collects the indexes of all wrappers already in the list that have the same
				// delivery note, follow-up position and batch number.
				for ( int j = 0; j < positionen_full.Count; j++ )
				{
					PositionWrapper p = positionen_full[j];

					if ( p.Position.LieferscheinID == sendungsposition.LieferscheinID
						&& p.Position.FolgebelegPositionID == sendungsposition.FolgebelegPositionID
						&& p.Position.ColChargennummer == sendungsposition.ColChargennummer )
					{
						fundstellen.Add( j );
					}
				}

				// First occurrence of this key: the position becomes a new entry at the end, with
				// its own fill and total quantity.
				if ( fundstellen.Count == 0 )
				{
					PositionWrapper wrapper = new PositionWrapper();
					wrapper.Füllmenge = sendungsposition.Einzelmenge;
					wrapper.GesamtMenge = sendungsposition.MengeInSendungPosition;
					wrapper.Position = sendungsposition;
					wrapper.ParentTree = parentlist;

					positionen_full.Add( wrapper );
				}
				else
				{
					// Defaults if no shared parent is found below: attach to the most recent match
					// and insert right after it, with lastparent -1 and level 0.
					PositionWrapper parentpw = positionen_full[fundstellen[fundstellen.Count - 1]];

					int newposindex = fundstellen[fundstellen.Count - 1] + 1;
					int lastparent = -1;
					int lastparentlevel = 0;

					#region fundstellen durchgehen
					// Searches the matches from newest to oldest and, within each, this position's
					// parent tree from its last entry backwards. The first parent ID that also
					// occurs in the match's ParentTree decides the attach point, its index k and
					// its Level; the three breaks stop all loops at that hit.
					for ( int j = fundstellen.Count - 1; j >= 0; j-- )
					{
						bool insideFor = false;
						for ( int k = parentlist.Count - 1; k >= 0; k-- )
						{
							foreach ( Sendung3Position x in positionen_full[fundstellen[j]].ParentTree )
							{
								if ( x.ID == parentlist[k].ID )
								{
									parentpw = positionen_full[fundstellen[j]];
									newposindex = fundstellen[j] + 1;
									lastparent = k;
									lastparentlevel = parentlist[k].Level;

									insideFor = true;

									break;
								}
							}

							if ( insideFor )
							{
								break;
							}
						}

						if ( insideFor )
						{
							break;
						}
					}
					#endregion

					// Drops the shared part of the parent tree, up to and including index
					// lastparent. E.g. parentlist [A, B, C] with a hit at k = 1 leaves [C]; with
					// lastparent -1 nothing is removed.
					for ( int k = 0; k <= lastparent; k++ )
					{
						parentlist.RemoveAt( 0 );
					}

					// Moves the insertion point past the following wrappers until one whose first
					// parent has a Level at or above lastparentlevel. Wrappers with an empty
					// ParentTree are passed over. If none stops the loop, newposindex reaches
					// Count and the wrapper is appended.
					for ( ; newposindex < positionen_full.Count; newposindex++ )
					{
						PositionWrapper childpw = positionen_full[newposindex];

						if ( childpw.ParentTree.Count > 0
							&& childpw.ParentTree[0].Level >= lastparentlevel )
						{
							break;
						}
					}

					// neuen Wrapper anlegen
					PositionWrapper newWrapper = new PositionWrapper( parentpw );

					if ( parentpw != null )
					{
						// den ParentWrapper hat eine neue Zeile, also Zeilenumbruch ausschalten
						parentpw.ShowLastRow = false;
					}

					// Gesamtmenge addieren
					newWrapper.GesamtMenge += sendungsposition.MengeInSendungPosition;
					// From here on the new wrapper's values come from the current position, even
					// though it was constructed from parentpw.
					newWrapper.Position = sendungsposition;
					newWrapper.ParentTree = parentlist;

					// An empty list here means the whole parent tree was shared with the attach
					// point.
					if ( parentlist.Count == 0 )
					{
						// Fuellmenge ist 0 bei diesem Wrapper, Fuellmenge neben setzen
						newWrapper.Füllmenge = 0;
						parentpw.Füllmenge += sendungsposition.Einzelmenge;
					}
					else
					{
						// ansonsten die eigene Füllmenge schreiben
						newWrapper.Füllmenge = sendungsposition.Einzelmenge;
					}

					// einsortieren
					positionen_full[newposindex - 1].ShowLastRow = false;
					// The wrapper directly before the insertion point loses its closing row as
					// well, so only the last wrapper of a run keeps it.
					positionen_full.Insert( newposindex, newWrapper );
				}
				#endregion
			}

			// Records each posID that has already printed its pack quantity. Later lines with the
			// same posID, in any wrapper, show "0" instead, so a pack is counted once.
			SortedList<int, int> positionfulllist = new SortedList<int, int>();

			// Wrappers are emitted in their merged order, and each is turned into a
			// WarenbegleitscheinArtikelPosition that supplies the texts and lines.
			foreach ( PositionWrapper wrapper in positionen_full )
			{
				WarenbegleitscheinArtikelPosition pos =
					new WarenbegleitscheinArtikelPosition( wrapper );

				// The article row carries the delivery-note and article fields and leaves all
				// packaging columns empty. Its date is the shipment's handover date, the same as
				// in the header.
				if ( wrapper.ShowFirstRow )
				{
					tmprow_wbs = table_wbs_zeile.NewRow();

					tmprow_wbs[dc_wbs_zeile_ID] = 1;
					tmprow_wbs[dc_wbs_zeile_No] = 0;
					tmprow_wbs[dc_wbs_LsNr] = pos.LsNr;
					tmprow_wbs[dc_wbs_LsDatum] = sendung.Übergabe.ToShortDateString();
					tmprow_wbs[dc_wbs_Menge] = pos.Menge;
					tmprow_wbs[dc_wbs_Einheit] = pos.Einheit_;
					tmprow_wbs[dc_wbs_ArtBez] = pos.ArtBez;
					tmprow_wbs[dc_wbs_BestNr] = pos.BestNr;
					tmprow_wbs[dc_wbs_SachNrKunde] = pos.SachNrKunde;
					tmprow_wbs[dc_wbs_SachNrLief] = pos.SachNrLief;
					tmprow_wbs[dc_wbs_LsPos] = "";
					tmprow_wbs[dc_wbs_Packmittel] = "";
					tmprow_wbs[dc_wbs_MengePack] = "";
					tmprow_wbs[dc_wbs_SachNrPM] = "";
					tmprow_wbs[dc_wbs_LabCode] = "";
					tmprow_wbs[dc_wbs_Fuellmenge] = "";
					tmprow_wbs[dc_wbs_PSNvon] = "";
					tmprow_wbs[dc_wbs_PSNbis] = "";
					tmprow_wbs[dc_dla_LCharge] = "";

					table_wbs_zeile.Rows.Add( tmprow_wbs );
				}

				// One dcTag 1 row per packaging line. Article columns stay empty, so the article
				// row above is the only one that shows them.
				foreach ( WarenbegleitscheinArtikelPositionZeile wapz in
					pos.Zeilen )
				{
					tmprow_wbs = table_wbs_zeile.NewRow();
					tmprow_wbs[dc_wbs_zeile_ID] = 1;
					tmprow_wbs[dc_wbs_zeile_No] = 1;
					tmprow_wbs[dc_wbs_LsNr] = "";
					tmprow_wbs[dc_wbs_LsDatum] = "";
					tmprow_wbs[dc_wbs_Menge] = "";
					tmprow_wbs[dc_wbs_Einheit] = "";
					tmprow_wbs[dc_wbs_ArtBez] = "";
					tmprow_wbs[dc_wbs_BestNr] = "";
					tmprow_wbs[dc_wbs_SachNrKunde] = "";
					tmprow_wbs[dc_wbs_SachNrLief] = "";
					// The line position is printed only when the wrapper also printed its article
					// row.
					tmprow_wbs[dc_wbs_LsPos] = wrapper.ShowFirstRow ? wapz.LsPos : "";
					tmprow_wbs[dc_wbs_Packmittel] = wapz.Packmittel;
					if(positionfulllist.ContainsKey(wapz.posID))
					{
						tmprow_wbs[dc_wbs_MengePack] = "0";
					}
					else
					{
						positionfulllist.Add(wapz.posID, 0);
						tmprow_wbs[dc_wbs_MengePack] = wapz.MengePack;

					}

					tmprow_wbs[dc_wbs_SachNrPM] = wapz.SachNrPM;
					tmprow_wbs[dc_wbs_LabCode] = wapz.LabKennCode;
					tmprow_wbs[dc_wbs_Fuellmenge] = wapz.Fuellmenge;
					tmprow_wbs[dc_wbs_PSNvon] = wapz.PSNvon;
					tmprow_wbs[dc_wbs_PSNbis] = wapz.PSNbis;
					tmprow_wbs[dc_dla_LCharge] = "";

					table_wbs_zeile.Rows.Add( tmprow_wbs );
				}

				// The closing row is empty apart from the batch number.
				if ( wrapper.ShowLastRow )
				{
					tmprow_wbs = table_wbs_zeile.NewRow();

					tmprow_wbs[dc_wbs_zeile_ID] = 1;
					tmprow_wbs[dc_wbs_zeile_No] = 2;
					tmprow_wbs[dc_wbs_LsNr] = "";
					tmprow_wbs[dc_wbs_LsDatum] = "";
					tmprow_wbs[dc_wbs_Menge] = "";
					tmprow_wbs[dc_wbs_Einheit] = "";
					tmprow_wbs[dc_wbs_ArtBez] = "";
					tmprow_wbs[dc_wbs_BestNr] = "";
					tmprow_wbs[dc_wbs_SachNrKunde] = "";
					tmprow_wbs[dc_wbs_SachNrLief] = "";
					tmprow_wbs[dc_wbs_LsPos] = "";
					tmprow_wbs[dc_wbs_Packmittel] = "";
					tmprow_wbs[dc_wbs_MengePack] = "";
					tmprow_wbs[dc_wbs_SachNrPM] = "";
					tmprow_wbs[dc_wbs_LabCode] = "";
					tmprow_wbs[dc_wbs_Fuellmenge] = "";
					tmprow_wbs[dc_wbs_PSNvon] = "";
					tmprow_wbs[dc_wbs_PSNbis] = "";
					tmprow_wbs[dc_dla_LCharge] = pos.Charge;

					table_wbs_zeile.Rows.Add( tmprow_wbs );
				}
			}
			#endregion

			// The header table is added first and the detail table second.
			DataSet ds = new DataSet();
			ds.Tables.Add( table_wbs );
			ds.Tables.Add( table_wbs_zeile );

			#region Formular initialisieren und anzeigen
			// The numeric arguments are passed as they stand, with their parameter names in the
			// inline comments; the DataSet built above is the data source.
			FormularModul.PreviewForm frm =
				new FormularModul.PreviewForm(
					Benutzerverwaltung.User.Current, // User user_
					15, // int mainLook_
					3, // int mainTab_
					1, // int formtype_
					0,	// int addinfo_
					true, // bool showPrintDialog_
					ds // load_
				);

			// The preview is opened inside the main window, and Drucken returns without waiting
			// for it to close.
			MdiHelper.AddChild( frm, ZephirBaseForm.MainWindow );
			#endregion
		}
	}
}
