/*
 * Imports a main document exported as a DataSet into a local purchase or sales document, either
 * creating a new one or updating an existing one. LadeXML must run first: it drains the DataSet's
 * tables into addresses, the source mandant, units, payment terms, the document header and a
 * position list sorted by BelegPosition. The caller can then use FindeGeschäftspartner and
 * FindeBeleg to fill Geschäftspartner and ZielBeleg before calling Importieren. For an existing
 * target, BelegPositionsZuordnungCollection pairs its article positions with the exported ones so
 * they are updated instead of duplicated. With ek2vk set, document types, return position types
 * and the sales/purchase choice are mirrored, and Importieren reports rejections and results as
 * returned text.
 */
namespace BelegeModul
{
	using System;
	using WindowsControlLibrary.Belege;
	using System.Collections;
	using Collections = System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using DatabaseLibrary;
	using ArtikelModul = ArtikelModul;
	using System.Resources;

	using BelegeModul = BelegeModul;
	using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
	using EinkaufsModul = EinkaufsModul;
	using FiBuModul = FiBuModul;
	using GeschäftspartnerModul = GeschäftspartnerModul;
	using KundenModul = KundenModul;
	using LieferantenModul = LieferantenModul;
	using VerkaufsModul = VerkaufsModul;
	using WindowsControlLibrary = WindowsControlLibrary;
	using WindowsControlLibrary.Globalization;

	/// <summary>
	/// Importiert einen Hauptbeleg aus einem XML-Export.
	/// </summary>
	public class HauptBelegImport
	{
		/// <summary>
		/// Pairs one exported article position with one target position; either side is null when
		/// no counterpart was found.
		/// </summary>
		class BelegPositionsZuordnung
		{
			public BasisArtikelPositionXML BasisArtikelPositionXML;
			public BasisArtikelPosition BasisArtikelPosition;
			public BelegPositionsZuordnung(BasisArtikelPositionXML bapXML, BasisArtikelPosition bap)
			{
				BasisArtikelPositionXML = bapXML;
				BasisArtikelPosition = bap;
			}
		}

		/// <summary>
		/// Dies ist die Zuordnung von BasisArtikelPositionXML -> BasisArtikelPosition bzw umgekehrt.
		/// </summary>
		class BelegPositionsZuordnungCollection: List<BelegPositionsZuordnung>
		{
			/// <summary>
			/// Keyed by target position ID and holds the matched export position or null;
			/// BapXML2bap is keyed by the export's BestellungArtikelPositionenID and holds the
			/// matched target position or null.
			/// </summary>
			public SortedList<int,BasisArtikelPositionXML> Bap2bapXML { get { return bap2bapXML; } }
			public SortedList<int,BasisArtikelPosition> BapXML2bap { get { return bapXML2bap; } }
			SortedList<int,BasisArtikelPositionXML> bap2bapXML = new SortedList<int,BasisArtikelPositionXML>();
			SortedList<int,BasisArtikelPosition> bapXML2bap = new SortedList<int,BasisArtikelPosition>();

			/// <summary>
			/// Walks the target's positions in order and gives each BasisArtikelPosition at most
			/// one export position, the first one still unused that passes the tests. Because
			/// SortedList.Add throws on a duplicate key, each target ID and each export ID may
			/// appear only once. After the loop, every export position has an entry in BapXML2bap,
			/// even if it is only null.
			/// </summary>
			public BelegPositionsZuordnungCollection(IList<BasisArtikelPositionXML> positionenXML, ArtikelPositionsCollection positionen, bool ek2vk)
			{
				foreach(IArtikelPosition apos in positionen)
				{
					BasisArtikelPosition bap = apos as BasisArtikelPosition;
					if(bap!=null)
					{
						// Only these position types are matched at all; other article positions
						// are recorded with a null counterpart.
						if((bap.PositionsTyp==PositionsTyp.Artikel)||(bap.PositionsTyp==PositionsTyp.Lieferung)||(bap.PositionsTyp==PositionsTyp.Artikelüberführung)||(bap.PositionsTyp==PositionsTyp.RetoureVerkauf)||(bap.PositionsTyp==PositionsTyp.RetoureEinkauf))
						{
							BasisArtikelPositionXML bapXML = null;
							if((bap.PositionsTyp==PositionsTyp.Artikel)||(bap.PositionsTyp==PositionsTyp.Lieferung))
							{
								// For a direct article with no match by name, the goto still skips
								// the article-number search, so the position stays unmatched.
								if(bap.ArtikelID < 2)
								{
									// Direktartikel: Zuordung über die &Uuml;bereinstimmung der Bezeichnung.
									// Hauptbedingung: Menge muss min. so gross sein wie der Abruf.
									foreach(BasisArtikelPositionXML xa in positionenXML)
									{
										// The quantity test compares absolute values, so an export
										// quantity of -5 can take a target that has called off 3.
										// Exported returns are never paired with direct articles.
										if(xa.aBez1 == bap.Bezeichnung1 && xa.ePositionsTyp!=PositionsTyp.RetoureVerkauf && xa.ePositionsTyp!=PositionsTyp.RetoureEinkauf && (System.Math.Abs(xa.fpMenge) >= System.Math.Abs(bap.AbgerufeneMenge)) && !bapXML2bap.ContainsKey(xa.BestellungArtikelPositionenID))
										{
											bapXML = xa;
											break;
										}
									}
									goto AddRelation;
								}
							}
							// Artikel: Zuordnung über die Artikelnummer und posTyp
							foreach(BasisArtikelPositionXML xa in positionenXML)
							{
								if(xa.aArtikelNummer==bap.ArtikelNummer && (System.Math.Abs(xa.fpMenge)>=System.Math.Abs(bap.AbgerufeneMenge)) && !bapXML2bap.ContainsKey(xa.BestellungArtikelPositionenID))
								{
									if(ek2vk)
									{
										// When mirroring, an exported sales return may pair only
										// with a target purchase return and the reverse.
										// Non-return export positions pass either way, whatever
										// the target type.
										if(xa.ePositionsTyp==PositionsTyp.RetoureVerkauf && bap.PositionsTyp!=PositionsTyp.RetoureEinkauf) continue;
										if(xa.ePositionsTyp==PositionsTyp.RetoureEinkauf && bap.PositionsTyp!=PositionsTyp.RetoureVerkauf) continue;
									}
									else
									{
										// Without mirroring, an exported return pairs only with a
										// target position of the same return type.
										if((xa.ePositionsTyp==PositionsTyp.RetoureVerkauf || xa.ePositionsTyp==PositionsTyp.RetoureEinkauf) && xa.ePositionsTyp != bap.PositionsTyp) continue;
									}
									bapXML = xa;
									break;
								}
							}
							// Both matching paths end here; the reverse map gets an entry only
							// when a match exists, so an unused export position can still be taken
							// by a later target position.
							AddRelation:
							Add(new BelegPositionsZuordnung(bapXML,bap));
							bap2bapXML.Add(bap.ID,bapXML);
							if(bapXML!=null) bapXML2bap.Add(bapXML.BestellungArtikelPositionenID, bap);
						}
						else
						{
							Add(new BelegPositionsZuordnung(null,bap));
							bap2bapXML.Add(bap.ID,null);
						}
					}
				}
				// Adds every export position left unmatched with a null target, so Importieren can
				// index BapXML2bap for every export position without a missing key.
				foreach(BasisArtikelPositionXML bapXML in positionenXML)
				{
					if(!bapXML2bap.ContainsKey(bapXML.BestellungArtikelPositionenID))
					{
						Add(new BelegPositionsZuordnung(bapXML,null));
						bapXML2bap.Add(bapXML.BestellungArtikelPositionenID,null);
					}
				}
			}
		}

		/// <summary>
		/// Set at the end of LadeXML so the loaders, which consume the DataSet rows, run only once.
		/// </summary>
		bool geladen = false;
		IBeleg zielBeleg = null;
		GeschäftspartnerModul.Geschäftspartner  geschäftspartner = null;
		/// <summary>
		/// When true, purchase and sales are swapped between the export and the local document.
		/// </summary>
		bool ek2vk = true;
		/// <summary>
		/// Computed in LadeXML from the exported document type and ek2vk; before that it stays
		/// true.
		/// </summary>
		bool importAlsVKBeleg = true;
		System.Data.DataSet ds = null;
		WindowsControlLibrary.Mandanten.MandantXML mandantXML = null;
		BelegBaseXML belegXML = null;
		FiBuModul.ZahlungsbedingungXML zbedXML = null;
		SortedList<int, WindowsControlLibrary.AnschriftControls.AnschriftXML> listAnschriftenXML = new SortedList<int, WindowsControlLibrary.AnschriftControls.AnschriftXML>();
		/// <summary>
		/// Holds only article positions, keyed by BestellungArtikelPositionenID, so that single
		/// objects can be attached to them; positionen also holds text positions in sorted order.
		/// </summary>
		SortedList<int, BasisArtikelPositionXML> listBasisArtikelPositionXML = new SortedList<int, BasisArtikelPositionXML>();
		List<IPositionXML> positionen = new List<IPositionXML>();
		/// <summary>
		/// Maps unit IDs from the export to local units; only units found locally are stored.
		/// </summary>
		SortedList<int, WindowsControlLibrary.SpecialControls.Einheiten.Einheit> listEinheitenNachImportIDs = new SortedList<int, WindowsControlLibrary.SpecialControls.Einheiten.Einheit>();

		// Properties

		public BelegBaseXML Beleg{get{return belegXML;}}
		public List<IPositionXML> Positionen{get{return positionen;}}
		public bool ImportAlsVKBeleg{get{return importAlsVKBeleg;}}

		/// <summary>
		/// Needs LadeXML to have loaded the mandant; Trim removes only the outer spaces, so
		/// "Muster" and an empty second line give "Muster".
		/// </summary>
		public string GeschäftspartnerName { get { return (mandantXML.aFirm1+"  "+mandantXML.aFirm2).Trim(); }}
		public DateTime ExportErstellt { get { return mandantXML.TimeStamp; }}
		public FiBuModul.ZahlungsbedingungXML Zbed { get {return zbedXML;} }
		public IBeleg ZielBeleg 
		{ 
			get{return zielBeleg;} 
			set {zielBeleg = value;}
		}
		public GeschäftspartnerModul.Geschäftspartner Geschäftspartner { get {return geschäftspartner;} set {geschäftspartner = value;}}
		/// <summary>
		/// An address ID not loaded from the export yields an empty address and no error.
		/// </summary>
		public WindowsControlLibrary.AnschriftControls.Anschrift MandantAnschrift { get {return GetAnschrift(mandantXML.AnschriftID);} }
		public WindowsControlLibrary.AnschriftControls.Anschrift BelegAnschrift { get {return GetAnschrift(belegXML.AnschriftID);} }
		/// <summary>
		/// Without ek2vk the exported type is kept. With ek2vk the six purchase and sales types map
		/// to their counterparts, for example EinkaufBestellung to VerkaufAngebot and back; any
		/// other type passes through unchanged.
		/// </summary>
		public BelegTyp ZielBelegTyp
		{
			get
			{
				BelegTyp bt = belegXML.BelegTyp;
				if(this.ek2vk)
				{
					if(bt == BelegTyp.EinkaufBestellung)							bt = BelegTyp.VerkaufAngebot;
					else if(bt == BelegTyp.EinkaufAuftragsbestätigung)				bt = BelegTyp.VerkaufAuftragsbestätigung;
					else if(bt == BelegTyp.EinkaufLieferschein)						bt = BelegTyp.VerkaufLieferschein;
					else if(bt == BelegTyp.VerkaufAngebot)							bt = BelegTyp.EinkaufBestellung;
					else if(bt == BelegTyp.VerkaufAuftragsbestätigung)				bt = BelegTyp.EinkaufAuftragsbestätigung;
					else if(bt == BelegTyp.VerkaufLieferschein)						bt = BelegTyp.EinkaufLieferschein;
				}
				return bt;
			}
		}
		/// <summary>
		/// Bildet Zephir-Version des Quellmandanten als String.
		/// </summary>
		public string ZephirVersionQuellmandant()
		{
			// Reads the first row still present in the mandant table. LadeMandant removes that
			// row, so the result depends on whether LadeXML has already run. A value that is not a
			// string, such as DBNull, gives null.
			DataTable dt = ds.Tables[WindowsControlLibrary.Mandanten.MandantXML.TableName];
			object tempObject = dt.Rows[0][dt.Columns[WindowsControlLibrary.Mandanten.MandantXML.ColName_aZephirVersion]]; 
			return tempObject as String;
		}

		/// <summary>
		/// Only stores the DataSet and the direction; nothing is read until LadeXML.
		/// </summary>
		public HauptBelegImport(System.Data.DataSet ds, bool EK2VK)
		{
			this.ds = ds;
			ek2vk = EK2VK;
		}

		/// <summary>
		/// Checks an existing target (matching type, not closed, no called-off position without a
		/// counterpart) or creates a new document. It then copies header data and rebuilds the
		/// positions in export order. Every refusal stops before any change and is reported only in
		/// the returned text, which also lists each inserted or updated position.
		/// </summary>
		public string Importieren()
		{
			string info = "";
			bool abbruch = false;
			bool neu = false;
			BelegPositionsZuordnungCollection dict = null;
			if(zielBeleg != null)
			{
				// The target must already have the type that ZielBelegTyp derives from the export.
				if(zielBeleg.BelegTyp != ZielBelegTyp)
				{
					info += Sprachtools.Translate("Zielbeleg {0} hat falschen Belegtyp. Erwarteter Belegtyp: {1}.",zielBeleg.VolleNummer,BelegTypWrapper.GetWrapper(ZielBelegTyp).Bezeichner);
					info += "\r\n" + Sprachtools.Translate("Import abgebrochen.");
					abbruch = true;
				}
				if(!abbruch)
				{
					if(zielBeleg.Abgeschlossen)
					{
						info += Sprachtools.Translate("Zielbeleg {0} wurde bereits abgeschlossen.",zielBeleg.VolleNummer);
						info += "\r\n" + Sprachtools.Translate("Import abgebrochen.");
						abbruch = true;
					}
				}
				if(!abbruch)
				{
					// Leftover export entries have a non-null export side, so the short circuit
					// means the target side is never read there. A target position that was
					// already called off and has no counterpart cannot be removed, so the whole
					// import is refused.
					dict = new BelegPositionsZuordnungCollection(listBasisArtikelPositionXML.Values, zielBeleg.ArtikelPositionen, ek2vk);
					foreach(BelegPositionsZuordnung o in dict)
					{
						if(o.BasisArtikelPositionXML == null && o.BasisArtikelPosition.AbgerufeneMenge!=0)
						{
							info += Sprachtools.Translate("Überführte Position {0} in Zielbeleg {1} kann nicht gelöscht oder aktualisiert werden.",o.BasisArtikelPosition.BelegPositionsNummerAngezeigt+" - "+o.BasisArtikelPosition.ArtikelNummer,zielBeleg.VolleNummer);
							info += "\r\n";
							abbruch = true;
						}
						if(abbruch)
						{
							info += Sprachtools.Translate("Import abgebrochen.");
						}
					}
				}
			}
			else
			{
				// A new document's class follows importAlsVKBeleg and its type follows
				// ZielBelegTyp.
				if(importAlsVKBeleg)
					zielBeleg = new VerkaufsModul.VerkaufsBeleg(ZielBelegTyp);
				else
					zielBeleg = new EinkaufsModul.EinkaufsBeleg(ZielBelegTyp);
				neu = true;
			}

			if(!abbruch)
			{
				// All changes happen between QueryEditmode and the Save and LeaveEditmode at the
				// end.
				zielBeleg.QueryEditmode();
				zielBeleg.Bearbeiter = Benutzerverwaltung.User.Current;
				#region Kontrolleinstellungen
				if(neu)
				{
					// Partner, contact, payment terms and the header fields below are set only on
					// new documents; an existing target keeps its own.
					zielBeleg.Geschäftspartner = this.geschäftspartner;
					// The flag is off only while the contact is set and is then set back to true,
					// not to any earlier value.
					zielBeleg.AnschriftÄnderungsDialogAktiv = false;
					zielBeleg.Ansprechpartner = Belege.AnspVorauswahl(zielBeleg.BelegTyp, this.geschäftspartner, false);
					zielBeleg.AnschriftÄnderungsDialogAktiv = true;
					zielBeleg.Zahlungsbedingung = FiBuModul.Zahlungsbedingung.LadenOderErstellen(Zbed);
				}
				// When mirroring, the exported document address is not copied, because it belongs
				// to the other side.
				if(!ek2vk)
					zielBeleg.Anschrift.Übernehmen(BelegAnschrift);
				if(neu)
				{
					zielBeleg.Chance = belegXML.Chance;
					// Keeps the exported document number; FindeBeleg searches this field to find
					// the document on a later import.
					zielBeleg.BelegNummer2 = belegXML.BelegNummer.ToString();
					zielBeleg.Zahlungsart = belegXML.eZahlungsart;
					zielBeleg.BruttoNetto = belegXML.eBruttoNetto;
				}

				// The document date is always the database server's current date, not the date in
				// the export.
				zielBeleg.BelegDatum = (DatabaseLibrary.ZephirDate)Benutzerverwaltung.User.Current.Datenbankverbindung.GetDate();

				// DateTime.MinValue marks an unset date in the export, and the target's value is
				// then left unchanged.
				if(belegXML.dateFaellig!=DateTime.MinValue)
					zielBeleg.FälligkeitsDatum = new DatabaseLibrary.ZephirDate(belegXML.dateFaellig);
				if(belegXML.dateFaellig2!=DateTime.MinValue)
					zielBeleg.FälligkeitsDatum2 = new DatabaseLibrary.ZephirDate(belegXML.dateFaellig2);
				if(belegXML.dateBestFaellig!=DateTime.MinValue)
					zielBeleg.FälligkeitsDatumBestätigt = new DatabaseLibrary.ZephirDate(belegXML.dateBestFaellig);
				if(belegXML.dateKursVom!=DateTime.MinValue)
					zielBeleg.KursDatum = new DatabaseLibrary.ZephirDate(belegXML.dateKursVom);
				if(belegXML.dateAUbestAm!=DateTime.MinValue)
					zielBeleg.AUbestätigtAm = new DatabaseLibrary.ZephirDate(belegXML.dateAUbestAm);

				#endregion
				#region Kopfbereich
				zielBeleg.Kurs = belegXML.fpKurs;
				zielBeleg.Notizen = belegXML.aNotizen;
				zielBeleg.ChargenAddon = belegXML.ChargenAddon;
				zielBeleg.ChargenVorgabe = belegXML.eChargenVorgabe;
				zielBeleg.SerialAddon = belegXML.SerialAddon;
				zielBeleg.SerialVorgabe = belegXML.eSerialVorgabe;
				// The currency flag compares the target's currency with the mandant's; the
				// exported rate is applied in either case.
				zielBeleg.IsFremdwährung = zielBeleg.Währung.ID != Benutzerverwaltung.User.Current.Mandant.Währung.ID;

				// The export's weight unit must be among the loaded units; otherwise the indexer
				// throws KeyNotFoundException.
				zielBeleg.Gesamtgewicht = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(belegXML.fpGesamtgewicht, listEinheitenNachImportIDs[belegXML.fpGesamtgewichtWE]);
				zielBeleg.TypSchlüssel = belegXML.eTypSchluessel;
				#endregion
				#region Positionen
				// Runs from the last position down. Text positions are always dropped because they
				// are recreated from the export; article positions are dropped only if nothing was
				// called off and no export position matched them.
				if(dict != null)
				{
					int i;
					for(i = zielBeleg.Positionen.Count-1; i>=0; i--)
					{
						IPosition p = zielBeleg.Positionen[i];
						if(p is BestellungTextPosition || ( p is BasisArtikelPosition && ((BasisArtikelPosition)p).AbgerufeneMenge == 0 && dict.Bap2bapXML[p.ID] == null))
							p.Delete();
					}
				}
				// belegPosition counts every position, text included, while belegPositionOhneText
				// counts only article positions for the displayed number. For text, article,
				// article: BelegPosition 1, 2, 3 and article counters 1 and 2.
				int belegPosition = 1;
				int belegPositionOhneText = 1;
				foreach(IPositionXML posXML in positionen)
				{
					if(posXML is BasisArtikelPositionXML)
					{
						BasisArtikelPositionXML bapXML = posXML as BasisArtikelPositionXML; 
						BasisArtikelPosition bap = null;
						if(dict != null)
						{
							// For an existing target this gives the matched position or null; null
							// makes ImportBasisArtikelPosition create a new one.
							bap = dict.BapXML2bap[bapXML.BestellungArtikelPositionenID];
						}
						info += ImportBasisArtikelPosition(bapXML, bap, ref belegPosition,  ref belegPositionOhneText);
					}
					else if(posXML is BestellungTextPositionXML)
					{
						BestellungTextPositionXML botPos = posXML as BestellungTextPositionXML;
						// Text positions are always created new and take the next BelegPosition.
						BestellungTextPosition btp = new BestellungTextPosition(zielBeleg);
						btp.BelegPosition = belegPosition++;
						btp.FormatPositionsTyp = botPos.eFormatPositionsTyp;
						btp.Bezeichnung = botPos.aBezeichnung;
						btp.Rtf = botPos.aText;
						btp.Save();
						zielBeleg.Positionen.Add(btp);
					}
				}
				#endregion

			((BelegBase)zielBeleg).UpdateStats(false);
			// Statistics are recalculated before saving, and edit mode is left only after the
			// save.
			zielBeleg.Save();
			zielBeleg.LeaveEditmode();
			}
			return info;
		}
		/// <summary>
		/// Creates or updates one target article position from an export position. It fills master
		/// data, quantity, prices, dates and numbering, advances both shared counters, saves the
		/// position and then transfers serial or batch numbers. It returns the messages for this
		/// position.
		/// </summary>
		private string ImportBasisArtikelPosition(BasisArtikelPositionXML bapXML, 
			BasisArtikelPosition bap, 
			ref int belegPosition,  
			ref int belegPositionOhneText)
		{
			string info = "";
			bool neu = false;
 
			PositionsTyp pt;
			// Lieferung is kept and returns are swapped under ek2vk; every other type, such as
			// Artikelüberführung, becomes Artikel. The type is used only when a new position is
			// created.
			if(bapXML.ePositionsTyp == PositionsTyp.Lieferung)					pt = PositionsTyp.Lieferung;		
			else if(bapXML.ePositionsTyp == PositionsTyp.RetoureEinkauf)		pt = ek2vk ? PositionsTyp.RetoureVerkauf : PositionsTyp.RetoureEinkauf;	
			else if(bapXML.ePositionsTyp == PositionsTyp.RetoureVerkauf)		pt = ek2vk ? PositionsTyp.RetoureEinkauf : PositionsTyp.RetoureVerkauf;	
			else																pt = PositionsTyp.Artikel;
			#region Stammdaten
			if(bap == null)
			{
				bap = new BasisArtikelPosition(zielBeleg, pt);
				neu = true;
			}
			if(neu)
				bap.Artikel = WaWi.Artikel.Artikelstamm.Artikel.TryLoad(bapXML.aArtikelNummer);
			if(bap.Artikel == null)
			{
				// "*" is written when no local article exists, and the export's second number is
				// kept.
				bap.ArtikelNummer = "*";
				bap.ArtikelNummer2 = bapXML.aArtikelNummer2;
			}
			else
			{
				bap.ArtikelNummer = bap.Artikel.Artikelnummer;
				bap.ArtikelNummer2 = bap.Artikel.Artikelnummer2;
			}

			bap.Bezeichnung1 = bapXML.aBez1;
			bap.Bezeichnung2 = bapXML.aBez2;
			bap.Notizen = bapXML.aNotizen;
			bap.Zeichnungsnummer = bapXML.aZeichnungsnummer;
			bap.Version = bapXML.aVersion;
			#region Menge und Preis
			bap.Einheit = bapXML.Einheit;
			// Quantity is always overwritten, but prices are set only on new positions or those
			// with nothing invoiced (InRechnung 0).
			bap.Menge = bapXML.fpMenge;
			if(neu || bap.InRechnung==0)
			{
				bap.EinzelPreis = bapXML.fpEinzelPreis;
				bap.Rabatt = bapXML.fpRabatt;
				bap.EKP = bapXML.fpEKP;
				bap.PreisProMenge = bapXML.PreisProMenge;
			}
			#endregion
			#region Positionsnummern
			// Position order follows the sorted export list, not the export's own BelegPosition
			// values.
			bap.BelegPosition = belegPosition++;
			#region Wertsicherung
			// version 2.4 hat die Einheitenumrechnungsfaktoren richtig dargestellt. Darum ist keine Invertierung nötig.
			bap.EinheitUmrechnungsFaktor = bapXML.EKFaktor;
			#endregion
			if(bapXML.dateLieferfrist != DateTime.MinValue)
				bap.FälligkeitsDatum = new DatabaseLibrary.ZephirDate(bapXML.dateLieferfrist);
			if(bapXML.dateFaellig2!=DateTime.MinValue)
				bap.FälligkeitsDatum2 = new DatabaseLibrary.ZephirDate(bapXML.dateFaellig2);
			bap.KurzText = bapXML.aKurzText;
			bap.LangText = bapXML.aLangText;
			bap.TeilsummenZugehörigkeit = bapXML.xTeilsumme;
			bap.Skontierbar = bapXML.bSkonto;
			bap.Provisionierbar = bapXML.bProvision;
			bap.Direktlieferung = bapXML.bDirektlieferung;
			#endregion
			#endregion
			// The number is the article counter times the document's step; with step 10 the third
			// article gets "30".
			bap.BelegPositionsNummer = ((belegPositionOhneText++) * zielBeleg.PositionsnummernSchrittweite).ToString();
			bap.BelegPositionsNummerAlternativ = bapXML.aBelegPositionsNummerAlternativ;
			bap.KundenPositionsNummer = bapXML.aKundenpositionsnummer;
			bap.Bestellnummer = bapXML.aLieferantennummer;
			// Only new positions get a tax key, chosen by the exported rate with the standard key
			// as fallback and then passed through SteuerschlüsselTest.
			if(neu)
				bap.Steuerschlüssel = zielBeleg.SteuerschlüsselTest(GetSteuerschlüssel(bapXML.StSchl, BelegTypen.IsEinkaufbeleg(zielBeleg.BelegTyp), true).ID);
			// Any exception from the lookup is discarded and the alternative setting stays
			// unchanged.
			try
			{
				bap.AlternativPosition = BelegeModul.AlternativPosition.GetByID(bapXML.eAlternativPosition);
			}
			catch
			{
			}
			// The position is saved before its single objects are created for it in
			// Nummernbehandlung.
			bap.Save();
			if(neu) zielBeleg.Positionen.Add(bap);

			#region Seriennummernübertragung
			string s = Nummernbehandlung(bapXML, bap);
			info += s;
			if(neu)
				info += Sprachtools.Translate("Position {0} eingefügt.",bap.BelegPositionsNummerAngezeigt)+"\r\n";
			else
				info += Sprachtools.Translate("Position {0} aktualisiert.",bap.BelegPositionsNummerAngezeigt)+"\r\n";
			#endregion

			return info;
		}

		/// <summary>
		/// Transfers serial and batch numbers only when the target's tracking matches the export's.
		/// Tracking counts when it covers stock and sales, or sales only while importing as a sales
		/// document. If the article is missing, the flags differ or the position was called off,
		/// nothing is transferred and one reason is reported. Otherwise the target's objects are
		/// replaced by the exported ones.
		/// </summary>
		private string Nummernbehandlung(BasisArtikelPositionXML bapXML, BasisArtikelPosition bap)
		{
			string info = "";
			if(bapXML.EinzelObjekte.Count>0)
			{
				bool lserial = false, lchar = false, rserial = false, rchar=false;
				if(bap.SerienNrVerwOhneArtikelLaden == ArtikelModul.SerienNrVerw.LagerPlusVerkauf || (bap.SerienNrVerwOhneArtikelLaden == ArtikelModul.SerienNrVerw.Verkauf && this.ImportAlsVKBeleg))
					lserial = true;
				if(bap.ChargenNrVerwOhneArtikelLaden == ArtikelModul.ChargenNrVerw.LagerPlusVerkauf || (bap.ChargenNrVerwOhneArtikelLaden == ArtikelModul.ChargenNrVerw.Verkauf && this.ImportAlsVKBeleg))
					lchar = true;
				if(bapXML.eSerienNrVerw == ArtikelModul.SerienNrVerw.LagerPlusVerkauf || (bapXML.eSerienNrVerw == ArtikelModul.SerienNrVerw.Verkauf && this.ImportAlsVKBeleg))
					rserial = true;
				if(bapXML.eChargenNrVerw == ArtikelModul.ChargenNrVerw.LagerPlusVerkauf || (bapXML.eChargenNrVerw == ArtikelModul.ChargenNrVerw.Verkauf && this.ImportAlsVKBeleg))
					rchar = true;	
				
				// Example: locally serials are tracked for stock and sales, in the export only for
				// sales, and the import creates a purchase document; then lserial is true, rserial
				// is false and the serial-number reason is reported.
				if(bap.Artikel == null || lserial != rserial || lchar != rchar || bap.AbgerufeneMenge!=0)
				{
					info += Sprachtools.Translate("Position {0} : ",bap.BelegPositionsNummerAngezeigt) + Sprachtools.Translate("Serien/Chargen-Nummern nicht übertragen") + " (";
					if(bap.Artikel==null)
					{
						info += Sprachtools.Translate("Direktartikel") + ")\r\n";
					}
					else if(bap.AbgerufeneMenge!=0)
					{
						info += Sprachtools.Translate("Position bereits überführt") + ")\r\n";
					}
					else
					{
						// Only the first reason that applies is reported, in this order: missing
						// serials in the file, missing batches, not serial-tracked locally, not
						// batch-tracked locally.
						if(lserial && !rserial)
							info += Sprachtools.Translate("Position in Datei hat keine Seriennummer(n)") + ")\r\n";
						else if(lchar && !rchar)
							info += Sprachtools.Translate("Position in Datei hat keine Chargennummer(n)") + ")\r\n";
						else if((!lserial) && rserial != false)
							info += Sprachtools.Translate("Artikel ist nicht seriennummernpflichtig") + ")\r\n";
						else if(!lchar)
							if(rchar)
							info += Sprachtools.Translate("Artikel ist nicht chargennummernpflichtig") + ")\r\n";
					}
				}
				else
				{
					int i;
					// Existing objects are deleted from the last one down before the exported set
					// is recreated, so the objects are replaced and not merged.
					for(i=bap.EinzelObjekte.Count-1; i>=0;i--)
						bap.EinzelObjekte[i].Delete();
					foreach(PositionsEinzelObjektXML eo in bapXML.EinzelObjekte)
					{
						PositionsEinzelObjekt peo = new PositionsEinzelObjekt(bap);
						peo.Zeichnungsnummer = eo.aZeichnungsnummer;
						peo.Charge = eo.aCharge;
						peo.Serial = eo.aSerial;
						peo.Version = eo.aVersion;
						peo.Bemerkungen = eo.aBemerkungen;
						peo.Bezeichnung = eo.aBezeichnung;
						// Unset dates (DateTime.MinValue) are not copied to the new object.
						if(eo.dateEinkauf != DateTime.MinValue)
							peo.EinkaufsDatum = new DatabaseLibrary.ZephirDate(eo.dateEinkauf);
						if(eo.dateVerfall !=DateTime.MinValue)
							peo.VerfallsDatum = new DatabaseLibrary.ZephirDate(eo.dateVerfall);
						if(eo.dateHerstellung != DateTime.MinValue)
							peo.HerstellungsDatum = new DatabaseLibrary.ZephirDate(eo.dateHerstellung);
						peo.EKP = eo.fpEKP;
						peo.Menge = eo.fpMenge;
						peo.Save();
					}
				}
			}
			return info;
		}

		/// <summary>
		/// Looks for a local customer or supplier matching the source mandant, searching partners
		/// of the type the import needs and skipping IDs 0 to 2. The own-number and firm-name
		/// queries both run, and a firm-name hit replaces a number hit. VAT ID and tax number are
		/// tried only while nothing was found. The first matching row wins. LadeXML must have
		/// loaded the mandant.
		/// </summary>
		public GeschäftspartnerModul.Geschäftspartner FindeGeschäftspartner()
		{
			#region Vergleich der Schlüsselfelder
			int ccid = 0;
			FiBuModul.Base.GeschäftspartnerTyp gt = 
				importAlsVKBeleg ?	FiBuModul.Base.GeschäftspartnerTyp.Kunde : 
									FiBuModul.Base.GeschäftspartnerTyp.Lieferant;
			if(!string.IsNullOrEmpty(mandantXML.EigeneNummer))
				using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
						  "SELECT kundenid FROM kunden WHERE nummer='"+DbTools.Escape(mandantXML.EigeneNummer)+"' AND "+
						  "eTyp="+gt.ID+" AND kundenid>2"
						  ))
				{
					if (dr.Read())
					{
						ccid = dr.GetInt32("kundenid");
					}
				}
			if(mandantXML.aFirm1 != "")
				using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
						  "SELECT kundenid FROM kunden WHERE aFirm1='"+DbTools.Escape(mandantXML.aFirm1)+"' AND "+
						  "eTyp="+gt.ID+" AND kundenid>2"
						  ))
				{
					if (dr.Read())
					{
						ccid = dr.GetInt32("kundenid");
					}
				}
			if(ccid == 0 && mandantXML.aUmstID != "")
				using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
						  "SELECT kundenid FROM kunden WHERE UST='"+DbTools.Escape(mandantXML.aUmstID)+"' AND "+
						  "eTyp="+gt.ID+" AND kundenid>2"
						  ))
				{
					if (dr.Read())
					{
						ccid = dr.GetInt32("kundenid");
					}
				}
			if(ccid == 0 && mandantXML.aSteuerNr != "")
				using(IDataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
						  "SELECT kundenid FROM kunden WHERE aSteuerNr='"+DbTools.Escape(mandantXML.aSteuerNr)+"' AND "+
						  "eTyp="+gt.ID+" AND kundenid>2"
						  ))
				{
					if (dr.Read())
					{
						ccid = dr.GetInt32("kundenid");
					}
				}
			#endregion
			// The ID is wrapped in a Kunden or Lieferant object depending on importAlsVKBeleg.
			if(ccid != 0)
			{
				if(importAlsVKBeleg)
					return new KundenModul.Kunden(ccid);
				else
					return new LieferantenModul.Lieferant(ccid);
			}
			return null;
		}
		/// <summary>
		/// Only when mirroring, this looks up an earlier import by the stored exported number, the
		/// target type and the partner's ID. It returns a purchase or sales object depending on
		/// that type, and null otherwise or when no row matches; gp must not be null.
		/// </summary>
		public IBeleg FindeBeleg(GeschäftspartnerModul.Geschäftspartner gp)
		{
			if(this.ek2vk)
			{
				BelegTyp bt = this.ZielBelegTyp;
				using(IDataReaderEx dr=Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
					"SELECT belegid FROM einkaufbeleg WHERE belegnummer2='"+DbTools.Escape(belegXML.BelegNummer.ToString())
					+"' AND belegtyp="+(int)bt+" AND geschaeftspartnerid="+gp.ID))
				{
					if(dr.Read())
					{
						if(BelegTypen.IsEinkaufbeleg(bt))
							return new EinkaufsModul.EinkaufsBeleg(dr.GetInt32("belegid"));
						else
							return new VerkaufsModul.VerkaufsBeleg(dr.GetInt32("belegid"));
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets a Steuerschlüssel from database. First approximation.
		/// </summary>
		private FiBuModul.Steuerschlüssel GetSteuerschlüssel(decimal ssatzInProzent, bool einkauf, bool standardStSchl)
		{
			FiBuModul.Steuerschlüssel st = null;
			if(einkauf)
			{
				using(DataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
						  "SELECT steuerschluesselid,kostenkonto FROM steuerschluessel WHERE "+
						  "eschluesselart="+(int)FiBuModul.SchlüsselArt.Vorsteuer+" AND fpsteuersatz='"+ssatzInProzent.ToString(System.Globalization.CultureInfo.InvariantCulture)+"'"
						  ))
				{
					if(dr.Read())
					{
						st = new FiBuModul.Steuerschlüssel(Benutzerverwaltung.User.Current, dr.GetInt32("steuerschluesselid"));
					}
					else
					{
						if(standardStSchl)
							st = FiBuModul.Steuerschlüssel.GetStandardSchlüsselEK(Benutzerverwaltung.User.Current);
					}
				}
			}
			else
			{
				using(DataReaderEx dr = Benutzerverwaltung.User.Current.Datenbankverbindung.getResultReaderEx(
						  "SELECT steuerschluesselid,erloeskonto FROM steuerschluessel WHERE "+
						  "eschluesselart="+(int)FiBuModul.SchlüsselArt.Mehrwertsteuer+" AND fpsteuersatz='"+ssatzInProzent.ToString(System.Globalization.CultureInfo.InvariantCulture)+"'"
						  ))
				{
					if (dr.Read())
					{
						st = new FiBuModul.Steuerschlüssel(Benutzerverwaltung.User.Current, dr.GetInt32("steuerschluesselid"));
					}
					else
					{
						if(standardStSchl)
							st = FiBuModul.Steuerschlüssel.GetStandardSchlüsselVK(Benutzerverwaltung.User.Current);
					}
				}
			}
			return st;
		}

		/// <summary>
		/// The order matters: units must be loaded before Importieren uses them, and LadeBelegBase
		/// throws for a document that is not a main document. Because each loader removes the rows
		/// it reads, geladen blocks a second pass; it is set only when no loader threw.
		/// </summary>
		public void LadeXML()
		{
			if(!geladen)
			{
				LadeAnschriften();
				LadeMandant();
				LadeEinheiten();
				LadeZahlungsbedingung();
				LadeBelegBase();
				LadePositionen();
				// A sales export gives a sales target, inverted under ek2vk; an exported
				// VerkaufAngebot with ek2vk becomes an EinkaufBestellung in a purchase document.
				importAlsVKBeleg = BelegTypen.IsVerkaufbeleg(belegXML.BelegTyp);
				if(this.ek2vk)
					importAlsVKBeleg = !importAlsVKBeleg;
				}
			geladen = true;
		}

		/// <summary>
		/// Reads from the last row upward and removes each row; for duplicate IDs the row read
		/// first, which is the later one in the table, is kept.
		/// </summary>
		private void LadeAnschriften()
		{
			DataTable dt = ds.Tables[WindowsControlLibrary.AnschriftControls.AnschriftXML.TableName];
			if(dt!=null)
			{
				while(dt.Rows.Count > 0)
				{
					WindowsControlLibrary.AnschriftControls.AnschriftXML axml = new WindowsControlLibrary.AnschriftControls.AnschriftXML(dt, dt.Rows.Count - 1);
					if(!listAnschriftenXML.ContainsKey(axml.AnschriftID))
						listAnschriftenXML.Add(axml.AnschriftID, axml);
					dt.Rows.RemoveAt(dt.Rows.Count - 1);
				}
			}
		}
		/// <summary>
		/// Copies only the location fields into a new address; any other fields stay at the
		/// defaults of Anschrift(false).
		/// </summary>
		private WindowsControlLibrary.AnschriftControls.Anschrift GetAnschrift(int id)
		{
			WindowsControlLibrary.AnschriftControls.Anschrift anschrift = new WindowsControlLibrary.AnschriftControls.Anschrift(false);
			if(listAnschriftenXML.ContainsKey(id))
			{
				WindowsControlLibrary.AnschriftControls.AnschriftXML axml = listAnschriftenXML[id];
				anschrift.Bundesland = axml.aBundesland;
				anschrift.Land = axml.Land;
				anschrift.Ort = axml.aOrt;
				anschrift.Plz = axml.aPLZ;
				anschrift.Postfach = axml.aPostfach;
				anschrift.Straße = axml.aStrasse;
			}
			return anschrift;
		}
		/// <summary>
		/// Only the first row is used, and it is removed from the table.
		/// </summary>
		private void LadeMandant()
		{
			DataTable dt = ds.Tables[WindowsControlLibrary.Mandanten.MandantXML.TableName];
			if(dt != null && dt.Rows.Count > 0)
			{
				mandantXML = new WindowsControlLibrary.Mandanten.MandantXML(dt, 0);
				dt.Rows.RemoveAt(0);
			}
		}
		/// <summary>
		/// A unit is matched locally by match code, and by its exported ID only if that fails.
		/// Units found neither way are left out, so a later lookup with their ID fails.
		/// </summary>
		private void LadeEinheiten()
		{
			DataTable dt = ds.Tables[WindowsControlLibrary.EinheitXML.TableName];
			if(dt != null)
			{
				while(dt.Rows.Count > 0)
				{
					WindowsControlLibrary.EinheitXML eh = new WindowsControlLibrary.EinheitXML(dt, dt.Rows.Count - 1);
					WindowsControlLibrary.SpecialControls.Einheiten.Einheit neu = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByMatchCodeAndNothingMore(eh.aMatchCode);
					if(neu == null)
						neu = WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByID(eh.EinheitID);
					if(neu != null)
					{
						if(!listEinheitenNachImportIDs.ContainsKey(eh.EinheitID))
							listEinheitenNachImportIDs.Add(eh.EinheitID, neu);
					}
					dt.Rows.RemoveAt(dt.Rows.Count - 1);
				}
			}
		}
		private void LadeZahlungsbedingung()
		{
			DataTable dt = ds.Tables[FiBuModul.ZahlungsbedingungXML.TableName];
			if(dt != null && dt.Rows.Count > 0)
			{
				zbedXML = new FiBuModul.ZahlungsbedingungXML(dt, 0);
				dt.Rows.RemoveAt(0);
			}
		}

		/// <summary>
		/// Only the first row is read and removed. A document type that is not a main document
		/// aborts loading with an exception.
		/// </summary>
		private void LadeBelegBase()
		{
			DataTable dt = ds.Tables[BelegBaseXML.TableName];
			if(dt != null && dt.Rows.Count > 0)
			{
				belegXML = new BelegBaseXML(dt, 0);
				dt.Rows.RemoveAt(0);
				if(!BelegTypen.IsHauptbeleg(belegXML.BelegTyp))
					throw new ApplicationException(Sprachtools.Translate("Der zu importierende Beleg ist kein Hauptbeleg."));
			}
		}
		/// <summary>
		/// Article positions must be loaded before LadeNummernobjekte so single objects can be
		/// attached by ID. Duplicate article IDs are dropped, and text positions are added without
		/// that check. The combined list is then sorted by BelegPosition.
		/// </summary>
		private void LadePositionen()
		{
			DataTable dt = ds.Tables[BasisArtikelPositionXML.TableName];
			if(dt != null)
			{
				while(dt.Rows.Count > 0)
				{
					BasisArtikelPositionXML bap = new BasisArtikelPositionXML(dt, dt.Rows.Count - 1);
					if(!listBasisArtikelPositionXML.ContainsKey(bap.BestellungArtikelPositionenID))
					{
						listBasisArtikelPositionXML.Add(bap.BestellungArtikelPositionenID, bap);
						positionen.Add(bap);
					}
					dt.Rows.RemoveAt(dt.Rows.Count - 1);
				}
			}
			LadeNummernobjekte();
			dt = ds.Tables[BestellungTextPositionXML.TableName];
			if(dt != null)
			{
				while(dt.Rows.Count > 0)
				{
					BestellungTextPositionXML btp = new BestellungTextPositionXML(dt, dt.Rows.Count - 1);
					positionen.Add(btp);
					dt.Rows.RemoveAt(dt.Rows.Count - 1);
				}
			}
			positionen = QuickSortIPositionXML(positionen);
		}
		private void LadeNummernobjekte()
		{
			DataTable dt = ds.Tables[PositionsEinzelObjektXML.TableName];
			if(dt != null)
			{
				while(dt.Rows.Count > 0)
				{
					PositionsEinzelObjektXML peo = new PositionsEinzelObjektXML(dt, dt.Rows.Count - 1);
					// Single objects whose position ID is not among the loaded article positions
					// are discarded.
					if(listBasisArtikelPositionXML.ContainsKey(peo.BestellungArtikelPositionenID))
					{
						listBasisArtikelPositionXML[peo.BestellungArtikelPositionenID].EinzelObjekte.Add(peo);
					}
					dt.Rows.RemoveAt(dt.Rows.Count - 1);
				}
			}
		}
		/// <summary>
		/// Sortiert die Positionen nach ihrer Belegposition (QuickSort).
		/// </summary>
		/// <param name="list"></param>
		private List<IPositionXML> QuickSortIPositionXML(List<IPositionXML> list)
		{
			if(list.Count < 2) return list;

			List<IPositionXML> radikal = new List<IPositionXML>(list.Count);
			List<IPositionXML> gleich = new List<IPositionXML>(1);
			Collections.Generic.List<IPositionXML> konservativ = new Collections.Generic.List<IPositionXML>(list.Count);

			int vergleichsObjekt = list[list.Count >> 1].BelegPosition;

			foreach(IPositionXML o in list)
			{
				if(o.BelegPosition < vergleichsObjekt)
					radikal.Add(o);
				else if(o.BelegPosition > vergleichsObjekt)
					konservativ.Add(o);
				else
					gleich.Add(o);
			}
			if(radikal.Count > 1) radikal = QuickSortIPositionXML(radikal);
			if(konservativ.Count > 1) konservativ = QuickSortIPositionXML(konservativ);
			radikal.AddRange(gleich);
			radikal.AddRange(konservativ);

			return radikal;
		}
	}
}
