/*
 * Builds the list of per-article stock deviations for the stock consistency check, and formats
 * document numbers with a short type prefix. GetBestelltVerfügtAbweichnungen first resets the
 * CheckTag column of lagerplanung and runs a fixed sequence of helper steps that fill tmp tables
 * and the zdtLVDiff field. It then collects rows from three sources into one list: the planning
 * difference table, a retoure summary query and the zdtLVDiff table. Finally it hands that list by
 * reference to Make_It_So2 once per quantity kind and returns it as an array.
 */
using DatabaseLibrary;
using Stammdaten;
using System.Collections.Generic;
using System.Windows.Forms;
namespace LagerModul.Konsistenzcheck
{
	public partial class Lagerkonsistenz
	{
		/// <summary>
		/// Each entry carries an Ist and a Soll value per quantity plus a Key that tells which of
		/// the three sources produced it.
		/// </summary>
		public Lagerkonsistenz.BestelltVerfügtAbweichnung[] GetBestelltVerfügtAbweichnungen()
		{
			// The setting is read as text and only the exact value "1" enables the filter; the
			// result goes into a shared field so queries built later in this run can append it,
			// and anything else leaves it empty.
			this.sqlNurAbgeschlosseneBelege = ((this.dbConn.gettext("SELECT bLagerbewegungBeimAbschliessen FROM wawieinrichtung", new Parameter[0]) == "1") ? " AND eb.bGebucht=1" : "");
			// Rows with a negative CheckTag are deleted and every remaining row is reset to 0. The
			// retoure query below only counts rows whose CheckTag is still 0.
			this.dbConn.nonquery("DELETE FROM lagerplanung WHERE CheckTag<0", new Parameter[0]);
			this.dbConn.nonquery("UPDATE lagerplanung SET CheckTag=0", new Parameter[0]);
			// Bestellt and Verfügt are each built with true, reconciled, then built again with
			// false, so the reconciliation sits between the two passes.
			this.Make_TmpBestellt(true);
			this.Make_TmpVerfügt(true);
			this._Bestellt_Verfügt_abgleichen();
			this.Make_TmpBestellt(false);
			this.Make_TmpVerfügt(false);
			this.Make_TmpReserviert();
			this.Make_TmpRetoure();
			this.Make_TmpInProduktion();
			this.Make_TmpLagerplanung();
			this.Make_TmpLagervarianten();
			// The comparison result is kept in a field and only read after both readers below have
			// been consumed.
			this.zdtLVDiff = this.LV_Vergleich(true);
			this.Make_TmpDiffLagerplanung();
			this.Make_Tmp_BV_ohne_offene_Belege();
			List<Lagerkonsistenz.BestelltVerfügtAbweichnung> list = new List<Lagerkonsistenz.BestelltVerfügtAbweichnung>();
			this.Make_ZuoTab_LP();
			// The inner join on varianten drops difference rows whose VariantenID has no variant.
			// LeihSoll2 is always 0 for this source.
			using (DataReaderEx dataReaderEx = this.dbConn.getResultReaderEx("SELECT v.VariantenID,v.aArtikelnummer,v.aBez,tv.* FROM tmp_diff_lagerplanung tv JOIN varianten v on tv.VariantenID=v.VariantenID", new Parameter[0]))
			{
				// The progress step is taken once per query, not once per row.
				LagerKonsistenzForm.PerformStep();
				while (dataReaderEx.Read())
				{
					Lagerkonsistenz.BestelltVerfügtAbweichnung item = new Lagerkonsistenz.BestelltVerfügtAbweichnung
					{
						ArtikelID = dataReaderEx.GetInt32("VariantenID"),
						Artikelnummer = dataReaderEx.GetString("aArtikelnummer"),
						Bezeichnung = dataReaderEx.GetString("aBez"),
						BestelltIst = dataReaderEx.GetDecimal("fpBestellt_Ist"),
						BestelltSoll = dataReaderEx.GetDecimal("fpBestellt_Soll"),
						VerfügtIst = dataReaderEx.GetDecimal("fpVerfuegt_Ist"),
						VerfügtSoll = dataReaderEx.GetDecimal("fpVerfuegt_Soll"),
						LeihSoll1 = dataReaderEx.GetDecimal("fpLeih_Soll"),
						LeihSoll2 = 0m,
						ReserviertIst = dataReaderEx.GetDecimal("fpReserviert_Ist"),
						ReserviertSoll = dataReaderEx.GetDecimal("fpReserviert_Soll"),
						InProduktionIst = dataReaderEx.GetDecimal("fpInProduktion_Ist"),
						InProduktionSoll = dataReaderEx.GetDecimal("fpInProduktion_Soll"),
						RetoureEKIst = dataReaderEx.GetDecimal("fpRetoureEK_Ist"),
						RetoureVKIst = dataReaderEx.GetDecimal("fpRetoureVK_Ist"),
						RetoureEKSoll = dataReaderEx.GetDecimal("fpRetoureEK_Soll"),
						RetoureVKSoll = dataReaderEx.GetDecimal("fpRetoureVK_Soll"),
						LagerplatzID = dataReaderEx.GetNullsafeInt("LagerplatzID"),
						Key = Lagerkonsistenz.LK_LP2
					};
					list.Add(item);
				}
			}
			// Three grouped parts are summed per variant and storage place: lagerplanung rows of
			// type 7 give RetoureEK_Ist, rows of type 6 give RetoureVK_Ist, and tmp_retoure rows
			// with RefLagerplanungID 0 give both Soll values. For example, type-7 rows of 3 and 2
			// plus a tmp_retoure Bestellt_Soll of 4 give EK_Ist 5 and EK_Soll 4. Bestellt, Verfügt
			// and the other quantities stay at their defaults for these entries.
			string sQLCmd = "SELECT VariantenID,aArtikelnummer,aBez,LagerplatzID,\r\n  SUM(fpRetoureEK_Soll) AS fpRetoureEK_Soll,SUM(fpRetoureEK_Ist) AS fpRetoureEK_Ist,\r\n  SUM(fpRetoureVK_Soll) AS fpRetoureVK_Soll,SUM(fpRetoureVK_Ist) AS fpRetoureVK_Ist\r\n FROM\r\n (SELECT v.VariantenID,v.aArtikelnummer,v.aBez,lp.LagerplatzID,\r\n   0 AS fpRetoureEK_Soll,0 AS fpRetoureVK_Soll,\r\n   SUM(lp.fpMenge) AS fpRetoureEK_Ist,0 AS fpRetoureVK_Ist\r\n  FROM lagerplanung lp\r\n  JOIN varianten v ON lp.VariantenID=v.VariantenID\r\n  WHERE lp.ePlanungstyp=7 AND lp.CheckTag=0\r\n  GROUP BY lp.VariantenID,lp.LagerPlatzID\r\n UNION ALL\r\n  SELECT v.VariantenID,v.aArtikelnummer,v.aBez,lp.LagerplatzID,\r\n   0 AS fpRetoureEK_Soll,0 AS fpRetoureVK_Soll,\r\n   0 AS fpRetoureEK_Ist,SUM(lp.fpMenge) AS fpRetoureVK_Ist\r\n  FROM lagerplanung lp\r\n  JOIN varianten v ON lp.VariantenID=v.VariantenID\r\n  WHERE lp.ePlanungstyp=6 AND lp.CheckTag=0\r\n  GROUP BY lp.VariantenID,lp.LagerPlatzID\r\n UNION ALL\r\n  SELECT v.VariantenID,v.aArtikelnummer,v.aBez,tr.LagerplatzID,\r\n   SUM(tr.fpBestellt_Soll) AS fpRetoureEK_Soll,SUM(tr.fpVerfuegt_Soll) AS fpRetoureVK_Soll,\r\n   0 AS fpRetoureEK_Ist,0 AS fpRetoureVK_Ist\r\n  FROM tmp_retoure tr\r\n  JOIN varianten v ON tr.VariantenID=v.VariantenID\r\n  WHERE tr.RefLagerplanungID=0\r\n  GROUP BY tr.VariantenID,tr.LagerPlatzID) a\r\n GROUP BY VariantenID,LagerPlatzID\r\n ORDER BY VariantenID,LagerPlatzID";
			using (DataReaderEx dataReaderEx2 = this.dbConn.getResultReaderEx(sQLCmd, new Parameter[0]))
			{
				LagerKonsistenzForm.PerformStep();
				while (dataReaderEx2.Read())
				{
					Lagerkonsistenz.BestelltVerfügtAbweichnung item2 = new Lagerkonsistenz.BestelltVerfügtAbweichnung
					{
						ArtikelID = dataReaderEx2.GetInt32("VariantenID"),
						Artikelnummer = dataReaderEx2.GetString("aArtikelnummer"),
						Bezeichnung = dataReaderEx2.GetString("aBez"),
						RetoureEKIst = dataReaderEx2.GetDecimal("fpRetoureEK_Ist"),
						RetoureVKIst = dataReaderEx2.GetDecimal("fpRetoureVK_Ist"),
						RetoureEKSoll = dataReaderEx2.GetDecimal("fpRetoureEK_Soll"),
						RetoureVKSoll = dataReaderEx2.GetDecimal("fpRetoureVK_Soll"),
						LagerplatzID = dataReaderEx2.GetNullsafeInt("LagerplatzID"),
						Key = "RT (Retoure)"
					};
					list.Add(item2);
				}
			}
			// The table is walked with First, EOF and Next. The null-safe getters are used for its
			// quantity columns.
			this.zdtLVDiff.First();
			while (!this.zdtLVDiff.EOF)
			{
				Lagerkonsistenz.BestelltVerfügtAbweichnung item3 = new Lagerkonsistenz.BestelltVerfügtAbweichnung
				{
					ArtikelID = this.zdtLVDiff.GetInt32("VariantenID"),
					Artikelnummer = this.zdtLVDiff.GetString("aArtikelnummer"),
					Bezeichnung = this.zdtLVDiff.GetString("aBez"),
					BestelltIst = this.zdtLVDiff.GetNullsafeDecimal("fpBestellt_Ist"),
					BestelltSoll = this.zdtLVDiff.GetNullsafeDecimal("fpBestellt_Soll"),
					VerfügtIst = this.zdtLVDiff.GetNullsafeDecimal("fpVerfuegt_Ist"),
					VerfügtSoll = this.zdtLVDiff.GetNullsafeDecimal("fpVerfuegt_Soll"),
					LeihSoll1 = 0m,
					LeihSoll2 = 0m,
					ReserviertIst = this.zdtLVDiff.GetNullsafeDecimal("fpReserviert_Ist"),
					ReserviertSoll = this.zdtLVDiff.GetNullsafeDecimal("fpReserviert_Soll"),
					RetoureEKIst = this.zdtLVDiff.GetNullsafeDecimal("fpRetoureEK_Ist"),
					RetoureVKIst = this.zdtLVDiff.GetNullsafeDecimal("fpRetoureVK_Ist"),
					RetoureEKSoll = this.zdtLVDiff.GetNullsafeDecimal("fpRetoureEK_Soll"),
					RetoureVKSoll = this.zdtLVDiff.GetNullsafeDecimal("fpRetoureVK_Soll"),
					InProduktionIst = this.zdtLVDiff.GetNullsafeDecimal("fpInProduktion_Ist"),
					InProduktionSoll = this.zdtLVDiff.GetNullsafeDecimal("fpInProduktion_Soll"),
					LagerplatzID = this.zdtLVDiff.GetNullsafeInt("LagerplatzID"),
					Key = Lagerkonsistenz.LK_LV
				};
				list.Add(item3);
				this.zdtLVDiff.Next();
			}
			// These calls run only after all three sources are in the list, and each call gets the
			// same list by reference.
			this.Make_It_So2("bestellt", "fpBestellt_Soll", "fpBestellt", 1, ref list);
			this.Make_It_So2("verfuegt", "fpVerfuegt_Soll", "fpVerfuegt", 2, ref list);
			this.Make_It_So2("retoureek", "fpRetoureEK_Soll", "fpRetoureEK", 7, ref list);
			this.Make_It_So2("retourevk", "fpRetoureVK_Soll", "fpRetoureVK", 6, ref list);
			this.Make_It_So2("reserviert", "fpReserviert_Soll", "fpReserviert", 3, ref list);
			return list.ToArray();
		}
		/// <summary>
		/// Prefixes the document number with the short code for its BelegTyp and a space, for
		/// example "XY 1001".
		/// </summary>
		private string Format_Belegnummer(ZephirDataTable zdt)
		{
			string text = "";
			// If reading BelegTyp or looking up its code throws, the exception is swallowed and
			// only the bare document number is returned.
			try
			{
				int num = zdt.GetInt32("BelegTyp");
				text = WindowsControlLibrary.Belege.BelegeToolkit.BelegTypKurzzeichen(num) + ' ';
			}
			catch
			{
			}
			return text + zdt.GetString("aBelegnummer");
		}
	}
}
