/*
 * Imports purchase positions from the source system's EK tables into the target document model.
 * Create_BAP_EK turns a source position row into a saved base article position, resolving the
 * article or supplier article, tax key, price unit and stock place. Create_FAP_EK derives a
 * follow-up position from an earlier position, folds any over-delivery into the earlier one, and
 * writes stock movements for goods-receipt and cash-sale documents. Lonely_Wareneingang_2 picks
 * source documents by their reference rows and passes commands for them to Lonely_WE_Helper. Both
 * create methods record source-to-target position pairs in dtBelegPos.
 */
namespace Import.KHK_Sage
{
	using WindowsControlLibrary;
	using System;
	using System.Data;
	using System.Windows.Forms;
	using System.Data.SqlClient;
	using System.Collections.Generic;
	using DatabaseLibrary;
	using WaWi.Belege.Base;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.Base.Helper;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Belege;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Misc;

	public partial class KHKImportDialog : System.Windows.Forms.Form
	{
		#region Lieferantenübernahme
		/// <summary>
		/// Returns null without saving anything unless the source position has PosType 1, so
		/// callers must handle null. A match in dtLfArtikel on supplier (A0Empfaenger) plus article
		/// number yields a supplier-article position; otherwise a plain article position is built.
		/// </summary>
		WaWi.Belege.Base.BasisArtikelPosition Create_BAP_EK(BelegBase Beleg, privoTor.KHKEKBelegeRow ekBeleg, privoTor.KHKEKBelegePositionenRow ekBelegPos)
		{
			WaWi.Belege.Base.BasisArtikelPosition bap = null;
			if (ekBelegPos.PosType == 1)
			{
				System.Data.DataRow liefArtRow = dtLfArtikel.Rows.Find(new object[] { ekBeleg.A0Empfaenger, ekBelegPos.Artikelnummer });
				if (liefArtRow == null)
				{
					bap = new WaWi.Belege.Base.BasisArtikelPosition(Beleg, WindowsControlLibrary.Belege.PositionsTyp.Artikelposition);
					// ArtikelID is set only when the article number exists in dtArtikel; otherwise
					// the position carries just the number.
					System.Data.DataRow artRow = dtArtikel.Rows.Find(ekBelegPos.Artikelnummer);
					if (artRow != null)
					{
						bap.ArtikelID = (int)artRow["ZpAvVariantenID"];
					}
					bap.ArtikelNummer = ekBelegPos.Artikelnummer;
				}
				else
				{
					bap = new WaWi.Belege.Base.BasisArtikelPosition(Beleg, WindowsControlLibrary.Belege.PositionsTyp.Lieferantenartikelpos);
					bap.Lieferantenartikel = new WaWi.Artikel.Lieferantenkatalog.Lieferantenkatalog((int)liefArtRow["ZpAvLfArtikelID"]);
					// A non-blank article number present after the catalog entry is assigned is
					// kept; the source number only fills a blank one.
					if (bap.ArtikelNummer.Trim() == "")
					{
						bap.ArtikelNummer = ekBelegPos.Artikelnummer;
					}
				}
				if (ekBelegPos.IsBestellnummerNull() == false)
					if (bap.Bestellnummer != ekBelegPos.Bestellnummer)
					{
						bap.Bestellnummer = ekBelegPos.Bestellnummer;
					}
				bap.Bezeichnung1 = ekBelegPos.Bezeichnung1;
				if (ekBelegPos.IsBezeichnung2Null() == false)
					bap.Bezeichnung2 = ekBelegPos.Bezeichnung2;
				// RTF text from the source wins; plain dimension text is converted to RTF with the
				// document text-line font only when no RTF is present.
				if (ekBelegPos.IsDimensionstextRTFNull() == false)
				{
					bap.KurzText = ekBelegPos.DimensionstextRTF;
				}
				else if (ekBelegPos.IsDimensionstextNull() == false)
				{
					bap.KurzText = WindowsControlLibrary.Misc.Converter.ConvertTextToRtf(ekBelegPos.Dimensionstext, WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.BelegTextzeilen);
				}
				bap.BelegPosition = ekBelegPos.Index;
				bap.BelegPositionsNummer = ekBelegPos.Position;
				bap.Menge = ekBelegPos.Menge;
				bap.WaWiEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WaWiEinheit(WindowsControlLibrary.SpecialControls.Einheiten.EinheitenTabelle.GetEinheitByMatchCode(ekBelegPos.Mengeneinheit), WindowsControlLibrary.SpecialControls.Einheiten.WaWiEinheitModus.ArtikelModus);
				bap.Rabatt = ekBelegPos.Rabatt;
				bap.EinzelPreis = ekBelegPos.Einzelpreis;
				#region Steuerschlüssel
				FiBuModul.Steuerschlüssel.Steuerschlüssel st;
				// Tax keys are resolved once per Steuercode and cached in dictSteuerschlüssel, so
				// the database lookup runs only for the first position with a given code.
				if (!dictSteuerschlüssel.TryGetValue(ekBelegPos.Steuercode, out st))
				{
					// Codes 0 and 10 map to an active zero-rate key of type 2 with an input-tax
					// account, and 101 maps to the standard purchase key. Any other code throws
					// ArgumentException before the position is saved.
					if (ekBelegPos.Steuercode == 0 || ekBelegPos.Steuercode == 10)
					{
						object result = dbConn.getScalar("SELECT SteuerschluesselID FROM steuerschluessel WHERE bAktiv=1 AND fpSteuersatz=0 AND eSchluesselart=2 AND VStKonto IS NOT NULL");
						st = new FiBuModul.Steuerschlüssel.Steuerschlüssel(User.Current, System.Convert.ToInt32(result));
					}
					else if (ekBelegPos.Steuercode == 101)
					{
						st = FiBuModul.Steuerschlüssel.Steuerschlüssel.GetStandardSchlüsselEK(User.Current);
					}
					else throw new System.ArgumentException("Create_BAP_EK: Steuercode=" + ekBelegPos.Steuercode.ToString());
					dictSteuerschlüssel.Add(ekBelegPos.Steuercode, st);
				}
				bap.Steuerschlüssel = st;
				// Every resolved key, cached or new, is passed to the document's
				// SteuerschlüsselTest.
				Beleg.SteuerschlüsselTest(st.ID);
				#endregion
				#region Gesamtpreis prüfen
				// Runs only when the computed total matches neither the internal nor the source
				// total.
				if (bap.GesamtPreis != ekBelegPos.GesamtpreisIntern && bap.GesamtPreis != ekBelegPos.Gesamtpreis)
				{
					byte PE = ekBelegPos.Preiseinheit;
					decimal d1, d2;
					// d2 is the price-unit divisor 10^(PE-1): PE 1 gives 1, PE 3 gives 100.
					d2 = System.Convert.ToDecimal(Math.Pow(10, PE - 1));
					// Ratio of computed to source total gives the price unit. Computed 1000
					// against source 10 gives MengeProPreis = 100.
					// A zero source total gives no ratio; MengeProPreis is then left as it is.
					if (ekBelegPos.Gesamtpreis != 0)
					{
						d1 = bap.GesamtPreis / ekBelegPos.Gesamtpreis;
						bap.MengeProPreis = Math.Round(d1);
					}
					//Werte-Prüfung
					if (bap.GesamtPreis != ekBelegPos.GesamtpreisIntern && bap.GesamtPreis != ekBelegPos.Gesamtpreis)
					{
						if (bap.LieferantenartikelID != 0)
						{
							bap.MengeProPreis = bap.Lieferantenartikel.MengeProPreis;
							Decimal d3 = Math.Round(ekBelegPos.Gesamtpreis / bap.GesamtPreis);
							bap.EinzelPreis = bap.EinzelPreis * d3;
						}
						else
						{
							bap.EinzelPreis = bap.EinzelPreis / d2;
						}
					}
				}
				#endregion
				#region Platz / Ausgangslager
				int platzid = ekBelegPos.PlatzID;
				if (platzid != 0)
				{
					if (ekBelegPos.PlatzID == 3) platzid = 204;
					else if (ekBelegPos.PlatzID == 4) platzid = 205;
					else platzid = 205;
					bap.Ausgangslager = WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(platzid);
					bap.ZielLager = bap.Ausgangslager;
				}
				#endregion
				#region Artikelmemo
				if (ekBelegPos.IsArtikelmemoNull() == false)
				{
					bap.Notizen = ekBelegPos.Artikelmemo;
				}
				#endregion
				#region Liefertermin
				bap.FälligkeitsDatum = ekBelegPos.Liefertermin;
				#endregion

				// EKP is copied from the unit price only when Rohertrag is nonzero.
				if (bap.Rohertrag != 0)
				{
					bap.EKP = bap.EinzelPreis;
				}

				// Saved before the mapping row is written, so the row records the position's ID as
				// it stands after the save.
				bap.Save();
				// Writes one mapping row per source position ID, tagged 'B' for a base position;
				// an existing row for the same ID is left untouched.
				if (dtBelegPos.Rows.Contains(ekBelegPos.BelPosID) == false)
				{
					var row = dtBelegPos.NewRow();
					row["KHKBelegID"] = ekBeleg.BelID;
					row["KHKBelegPosID"] = ekBelegPos.BelPosID;
					row["ZpAvBelegID"] = Beleg.ID;
					row["ZpAvBelegPosID"] = bap.ID;
					row["ZpAvBelegPosTyp"] = 'B';
					dtBelegPos.Rows.Add(row);
				}
			}
			return bap;
		}
		/// <summary>
		/// Creates, saves and returns a follow-up position for the document from an earlier
		/// position, and records the pair in dtBelegPos tagged 'F'. A base earlier position and the
		/// whole document are saved along the way.
		/// </summary>
		WaWi.Belege.Base.FolgeArtikelPosition Create_FAP_EK(
		  BelegController bc
		, BelegBase Beleg
		, WaWi.Belege.Interfaces.IArtikelPosition vorBelegPos
		, privoTor.KHKEKBelegePositionenRow ekBelegPos
		)
		{
			// Except on proforma invoices, the earlier position is flagged through
			// Only4Import_SetData, whether it is a base or a follow-up position.
			if (!BelegTypen.IsProformarechnung(Beleg.BelegTyp))
			{
				if ((vorBelegPos is WaWi.Belege.Base.BasisArtikelPosition))
				{
					(vorBelegPos as BasisArtikelPosition).Only4Import_SetData(true, null, null, null, null);
				}
				else if ((vorBelegPos is WaWi.Belege.Base.FolgeArtikelPosition))
				{
					(vorBelegPos as FolgeArtikelPosition).Only4Import_SetData(true, null, null, null, null);
				}
			}
			if (vorBelegPos is BasisArtikelPosition)
			{
				BasisArtikelPosition bvbp = vorBelegPos as BasisArtikelPosition;
				// Over-delivery is the source quantity minus the earlier position's open quantity.
				// For example, 10 ordered, 4 called off and 8 delivered gives 8 - 6 = 2.
				var dec_Prozess4Ümbuchung = ekBelegPos.Menge - (vorBelegPos.Menge - vorBelegPos.AbgerufeneMenge);
				bool Prozess4Überlieferung = dec_Prozess4Ümbuchung > 0;
				if (Prozess4Überlieferung)
				{
					// A text position recording the surplus is added to the earlier position's
					// document.
					var textpos = new WaWi.Belege.Base.BestellungTextPosition(bvbp.Beleg);
					textpos.Rtf = Converter.ConvertTextToRtf(String.Format("Überlieferung: Menge {0}; Art.Nr. {1}; Pos. {2}", dec_Prozess4Ümbuchung, bvbp.ArtikelNummer, bvbp.BelegPosition), WindowsControlLibrary.ZephirEinrichtung.SchriftartVoreinstellungen.BelegTextzeilen);
					textpos.Save();

					Decimal originalValue = bvbp.GesamtPreisNetto;
					// The surplus is added to the earlier position's quantity, and the discount is
					// then recomputed so its net total stays at originalValue.
					bvbp.Menge += dec_Prozess4Ümbuchung;


					var originalAfterValue = bvbp.GesamtPreisNetto;
					if (originalAfterValue != 0)
					{
						// Example: a net total of 100 before and 120 after the quantity rise gives
						// Rabatt 100 - 100*100/120 = 16.6667. Rounding to 4 places can leave up to
						// a cent off, which is corrected once below.
						bvbp.Rabatt = FMath.Round(100 - originalValue * 100 / originalAfterValue, 4);
						var diffValue = bvbp.GesamtPreisNetto - originalValue;
						if (diffValue != 0 && Math.Abs(diffValue) <= 0.01m)
						{
							bvbp.Rabatt += FMath.Round(100 - originalValue * 100 / bvbp.GesamtPreisNetto, 4);
						}
					}

					// If a difference still remains, the discount is taken directly from the net
					// unit price and the new quantity, without rounding.
					if (bvbp.GesamtPreisNetto != originalValue)
					{
						bvbp.Rabatt = (1 - (originalValue / (bvbp.EinzelPreisNetto * bvbp.Menge))) * 100;
					}

				}

				bvbp.Only4Import_SetData(true, null, null, null, null);
				bvbp.Save();
			}
			// The follow-up takes the smaller of the source quantity and the earlier position's
			// quantity, which already includes any over-delivery.
			decimal m2 = ekBelegPos.Menge; //Menge
			var menge1 = vorBelegPos.Menge;
			var menge2 = ekBelegPos.Menge;
			if (menge1 < menge2)
			{
				m2 = menge1;
			}

			FolgeArtikelPosition bapAbg = new FolgeArtikelPosition(Beleg, vorBelegPos, m2);
			bapAbg.BelegPositionsNummer = (ekBelegPos.IsPositionNull()) ? "" : ekBelegPos.Position;
			bapAbg.Rabatt = ekBelegPos.Rabatt;
			// For gross documents the unit price is the internal gross total divided by the
			// quantity, rounded to 4 places; for example, 100 over 3 gives 33.3333. A zero
			// quantity keeps the derived price.
			if (Beleg.BruttoNetto == BruttoNetto.Brutto)
			{
				if (ekBelegPos.Menge != 0)
				{
					var p = ekBelegPos.GesamtpreisInternBrutto / ekBelegPos.Menge;
					bapAbg.EinzelPreis = FMath.Round(p, 4);
					var g = FMath.Round_1c(bapAbg.EinzelPreis * bapAbg.Menge);
					// A mismatch between the source gross total and the recomputed total is only
					// shown to the user, and the import continues.
					if (ekBelegPos.GesamtpreisInternBrutto != g)
					{
						{
							MessageBox.Show(ZephirBaseForm4.MainWindow, Sprachtools.Translate("Wertdifferenz {0} gefunden", ekBelegPos.GesamtpreisInternBrutto - g), Sprachtools.Translate("Import"));
						}
					}
				}
			}
			// For net documents a differing net unit price from the source replaces the derived
			// one.
			if (Beleg.BruttoNetto != BruttoNetto.Brutto && bapAbg.EinzelPreisNetto != ekBelegPos.Einzelpreis)
			{
				bapAbg.EinzelPreis = ekBelegPos.Einzelpreis;
			}
			// If the gross total still differs and the quantity is unchanged, a zero discount is
			// tried. The original discount is restored if that does not match either.
			if (bapAbg.GesamtPreisBrutto != ekBelegPos.GesamtpreisInternBrutto)
			{
				var menge = bapAbg.Menge;
				var mengeOriginal = ekBelegPos.Menge;
				if (menge == mengeOriginal)
				{
					var rabtt = bapAbg.Rabatt;
					bapAbg.Rabatt = 0;
					if (bapAbg.GesamtPreisBrutto != ekBelegPos.GesamtpreisInternBrutto)
					{
						bapAbg.Rabatt = rabtt;
					}
				}
			}
			bapAbg.Save();
			// Goods-receipt delivery notes are flagged as booked to stock before the document is
			// saved; the stock movement itself is inserted below.
			if (Beleg.BelegTyp == BelegTyp.WareneingangLieferschein)
			{
				bapAbg.Only4Import_SetLagerBebucht(true);
			}
			Beleg.Save();
			// A stock movement row is written only for goods-receipt delivery notes and cash sales
			// with a nonzero source place, using the same 3→204, else 205 mapping. The quantity is
			// stored as its absolute value, and its sign picks bBewegungTyp: a positive quantity
			// gives 0 on goods receipt and 1 on cash sale, and a negative one the reverse.
			if (Beleg.BelegTyp == BelegTyp.WareneingangLieferschein)
			{
				if (ekBelegPos.PlatzID != 0)
				{
					decimal m = bapAbg.Menge;
					int pID = ekBelegPos.PlatzID == 3 ? 204 : 205;
					dbConn.InsertValues("lagerbewegung", new DatabaseLibrary.Parameter("aArtikelnummer", bapAbg.ArtikelNummer)
					  , new DatabaseLibrary.Parameter("VariantenID", bapAbg.ArtikelID)
					  , new DatabaseLibrary.Parameter("LagerplatzID", pID)
					  , new DatabaseLibrary.Parameter("aLagerBez", WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(pID).FullName)
					  , new DatabaseLibrary.Parameter("aText", "")
					  , new DatabaseLibrary.Parameter("bBewegungTyp", m > 0 ? 0 : 1)
					  , new DatabaseLibrary.Parameter("fpMenge", Math.Abs(m))
					  , new DatabaseLibrary.Parameter("eBewegungsBereich", 1)
					  , new DatabaseLibrary.Parameter("BelegID", Beleg.ID)
					  , new DatabaseLibrary.Parameter("aBelegNr", Beleg.BelegNummer)
					  , new DatabaseLibrary.Parameter("aBelegTyp", Beleg.BelegTyp.TypName())
					  , new DatabaseLibrary.Parameter("aUsername", User.Current.Username)
					  );
				}
			}
			else if (Beleg.BelegTyp == BelegTyp.VerkaufBarverkauf)
			{
				if (ekBelegPos.PlatzID != 0)
				{
					decimal m = bapAbg.Menge;
					int pID = ekBelegPos.PlatzID == 3 ? 204 : 205;
					dbConn.InsertValues("lagerbewegung", new DatabaseLibrary.Parameter("aArtikelnummer", bapAbg.ArtikelNummer)
					  , new DatabaseLibrary.Parameter("VariantenID", bapAbg.ArtikelID)
					  , new DatabaseLibrary.Parameter("LagerplatzID", pID)
					  , new DatabaseLibrary.Parameter("aLagerBez", WaWi.Artikel.Lagerverwaltung.LagerManager.GetLagerPlatz(pID).FullName)
					  , new DatabaseLibrary.Parameter("aText", "")
					  , new DatabaseLibrary.Parameter("bBewegungTyp", m > 0 ? 1 : 0)
					  , new DatabaseLibrary.Parameter("fpMenge", Math.Abs(m))
					  , new DatabaseLibrary.Parameter("eBewegungsBereich", 1)
					  , new DatabaseLibrary.Parameter("BelegID", Beleg.ID)
					  , new DatabaseLibrary.Parameter("aBelegNr", Beleg.BelegNummer)
					  , new DatabaseLibrary.Parameter("aBelegTyp", Beleg.BelegTyp.TypName())
					  , new DatabaseLibrary.Parameter("aUsername", User.Current.Username)
					  );
				}
			}

			// The mapping row takes the source document ID from ekBelegPos.BelID here, where
			// Create_BAP_EK uses the document row's BelID.
			if (dtBelegPos.Rows.Contains(ekBelegPos.BelPosID) == false)
			{
				var row = dtBelegPos.NewRow();
				row["KHKBelegID"] = ekBelegPos.BelID;
				row["KHKBelegPosID"] = ekBelegPos.BelPosID;
				row["ZpAvBelegID"] = Beleg.ID;
				row["ZpAvBelegPosID"] = bapAbg.ID;
				row["ZpAvBelegPosTyp"] = 'F';
				dtBelegPos.Rows.Add(row);
			}
			return bapAbg;
		}
		/// <summary>
		/// Imports goods-receipt source documents of the given kind in two passes. At the end it
		/// writes the datasets to XML when file names were returned.
		/// </summary>
		void Lonely_Wareneingang_2(string Belegkennzeichen)
		{
			Create_DS_Artikel();
			var strFilenameBelege = Create_DS_Belege(true);
			var strFilenameBelegPos = Create_DS_BelegPos(true);

			// Finds reference rows whose Referenz1 position lies in a document of this kind from
			// 2013 on. HAVING COUNT(*)=1 keeps only groups matched by exactly one joined row.
			string cmdtxt = @"SELECT r.BelPosID,r.Referenz1,r.BelID,b.BelID AS VBelID
 FROM KHKEKBelegePositionenReferenz r
 JOIN KHKEKBelegePositionen p on r.Referenz1=p.BelPosID
 JOIN KHKEKBelege b ON p.BelID=b.BelID AND b.Belegjahr>=2013 AND b.Belegkennzeichen=@Belegkennzeichen
 JOIN KHKEKBelege b2 ON r.BelID=b2.BelID
 WHERE p.BelPosID IN (r.BelPosID,r.Referenz1,r.Referenz2,r.Referenz3)
 GROUP BY r.BelPosID,r.Referenz1,r.BelID,b.BelID
 HAVING COUNT(*)=1";
			var dict_kl_r1 = new Dictionary<int, ZSortedList<int>>();
			var cmd = GetCommand(kHKEKBelegeTableAdapter.Connection, cmdtxt);
			cmd.Parameters.AddWithValue("@Belegkennzeichen", Belegkennzeichen ?? string.Empty);
			using (var reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					var key = reader.GetInt32(reader.GetOrdinal("VBelID"));
					// Only earlier documents already present in dtBelege are collected, with the
					// referenced position IDs grouped per document ID.
					if (dtBelege.Rows.Find(key) != null)
					{
						ZSortedList<int> listReferenz1;
						if (dict_kl_r1.TryGetValue(key, out listReferenz1) == false)
						{
							listReferenz1 = new ZSortedList<int>();
							dict_kl_r1.Add(key, listReferenz1);
						}
						listReferenz1.Add(reader.GetInt32(reader.GetOrdinal("Referenz1")));
					}
				}
			}

			const string query = @"SELECT b.BelID,b.Belegnummer,b.Belegjahr,p.*
 FROM KHKEKVorgaengePositionen vp
 JOIN KHKEKBelegePositionen p ON vp.VorPosID=p.VorPosID
 JOIN KHKEKBelege b ON p.BelID=b.BelID AND b.Belegkennzeichen=@Belegkennzeichen
 LEFT JOIN KHKEKBelegePositionenReferenz bpr ON vp.VorPosID=bpr.VorPosID
 WHERE b.BelID={0} AND p.BelPosID IN({1})";
			var helper = new WindowsControlLibrary.Base.Helper.Token();
			var bc = BelegController.CreateBelegControllerStrong("Lonely_Wareneingang");
			var dictBelegBasis = new Dictionary<int, BelegBase>();
			foreach (var ekbID in dict_kl_r1.Keys)
			{
				var r1L = dict_kl_r1[ekbID];
				int i = 0;
				var bpIDs = new System.Text.StringBuilder();
				// Joins the position IDs into a comma-separated list for the IN clause. The
				// document ID and the list are formatted into the SQL text, while the kind is
				// passed as a parameter.
				foreach (var r1 in r1L.Keys)
				{
					if (i > 0)
						bpIDs.Append(',').Append(r1);
					else bpIDs.Append(r1);
					i++;
				}
				cmd = GetCommand(kHKEKBelegeTableAdapter.Connection, string.Format(query, ekbID, bpIDs.ToString()));
				cmd.Parameters.AddWithValue("@Belegkennzeichen", Belegkennzeichen ?? string.Empty);
				Lonely_WE_Helper(helper, bc, dictBelegBasis, Belegkennzeichen, cmd, strFilenameBelege, strFilenameBelegPos, false);
			}
			cmdtxt = @"SELECT r.*
  FROM KHKEKBelegePositionenReferenz r
  LEFT JOIN KHKEKBelegePositionen p ON r.Referenz1=p.BelPosID
  LEFT JOIN KHKEKBelegePositionen p1 ON r.BelPosID=p1.BelPosID
  LEFT JOIN KHKEKBelege b ON p.BelID=b.BelID
  LEFT JOIN KHKEKBelege b1 ON p1.BelID=b1.BelID
  WHERE {0} IN (b.BelID,b1.BelID)";
			string cmdtxt2 = @"SELECT b.BelID,b.Belegnummer,b.Belegjahr,p.*
  FROM KHKEKBelegePositionen p
  JOIN KHKEKBelege b ON p.BelID=b.BelID
  WHERE p.BelID={0}";

			// Second pass: the target document type is chosen by whether the kind is ELL.
			var belegIDs = dbConn.getSingleColumn_Raw("SELECT BelegID FROM einkaufbeleg WHERE BelegTyp=" + ((Belegkennzeichen == "ELL") ? 1073741827 : 1073741833));
			var dict_kl_r1_22 = new Dictionary<int, int>();
			// Maps target document IDs back to source IDs for rows of this kind; Add throws if two
			// rows share a target ID.
			foreach (DataRow rw in dtBelege.Rows)
			{
				if ((string)rw["KHKBelegTyp"] == Belegkennzeichen)
				{
					dict_kl_r1_22.Add((int)rw["ZpAvBelegID"], (int)rw["KHKBelegID"]);
				}
			}
			foreach (var vl in belegIDs)
			{
				int ID = Convert.ToInt32(vl);
				// A target document of this type without a mapping row for this identifier is
				// skipped.
				int khkId;
				if (!dict_kl_r1_22.TryGetValue(ID, out khkId))
					continue;
				cmd = GetCommand(kHKEKBelegeTableAdapter.Connection, string.Format(cmdtxt, khkId));
				using (var reader = cmd.ExecuteReader())
				{
					// Only documents with no reference rows on either side are imported, with all
					// their positions. Any exception from that import is discarded and the loop
					// goes on.
					if (reader.Read() == false)
					{
						cmd = GetCommand(kHKEKBelegeTableAdapter.Connection, string.Format(cmdtxt2, khkId));
						try
						{
							Lonely_WE_Helper(helper, bc, dictBelegBasis, Belegkennzeichen, cmd, strFilenameBelege, strFilenameBelegPos, false);
						}
						catch (Exception)
						{
						}
					}
				}
			}
			// Each dataset is written with its schema only if both the dataset and its file name
			// are non-null.
			if (dsBelege != null)
			{
				if (strFilenameBelege != null)
				{
					dsBelege.WriteXml(strFilenameBelege, System.Data.XmlWriteMode.WriteSchema);
				}
			}
			if (dsBelegPos != null)
			{
				if (strFilenameBelegPos != null)
				{
					dsBelegPos.WriteXml(strFilenameBelegPos, System.Data.XmlWriteMode.WriteSchema);
				}
			}
		}
		#endregion
	}
}
