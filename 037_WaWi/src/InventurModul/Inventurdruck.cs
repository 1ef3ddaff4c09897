/*
 * Builds and shows print previews for inventory documents: count lists, difference lists and
 * transfer slips. The two count-list methods query the Inventurvariante rows of one count list,
 * joined to variants and base articles, and sum target values and quantities per group. They copy
 * each result row into an in-memory DataTable with a running index and a computed total value, put
 * it into a DataSet and pass it with header parameters to a PreviewForm shown as a modal dialog.
 * GetOrder turns a free-text sort description into the ORDER BY clause used by both count-list
 * methods. The difference-list and transfer-slip methods pass only parameters and no DataSet.
 */
using WindowsControlLibrary.Base;
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using DatabaseLibrary;
using ProjektModul;
using PersonalModul;
using ArtikelModul;

namespace InventurModul
{
	/// <summary>
	/// Stateless helper; every member is static and each public method ends by showing a modal
	/// preview.
	/// </summary>
	public class Inventurdruck
	{
		/// <summary>
		/// Builds the detailed count list: the three display flags decide which batch, serial and
		/// drawing numbers become separate rows, and wertDruck picks the form variant. The preview
		/// is shown without an owner window.
		/// </summary>
		public static void ZähllisteDrucken(IWin32Window iw,User user,Zählliste zl,
			bool Sollwertdruck, bool Chargennummeranzeige, bool Seriennummeranzeige,
			bool Zeichnungsnummeranzeige, bool wertDruck, string sorting)
		{
			// Both the DataSet and the table are named "zaehlliste", and the table columns below
			// are the fields each result row is copied into.
			DataSet ds = new DataSet("zaehlliste");
			DataTable ztable = new DataTable("zaehlliste");
			DB_Connection vb = User.Current.Datenbankverbindung;
			
			ztable.Columns.Add("lfdnr",typeof(int));
			ztable.Columns.Add("artnr",typeof(string));
			ztable.Columns.Add("artbez",typeof(string));
			ztable.Columns.Add("einzelwert",typeof(decimal));
			ztable.Columns.Add("gesamtwert",typeof(decimal));
			ztable.Columns.Add("chargennummer",typeof(string));
			ztable.Columns.Add("seriennummer",typeof(string));
			ztable.Columns.Add("zeichnungsnummer",typeof(string));
			ztable.Columns.Add("lagerort",typeof(string));
			ztable.Columns.Add("lagerbereich",typeof(string));
			ztable.Columns.Add("lagerplatznummer",typeof(int));
			ztable.Columns.Add("sollmenge",typeof(decimal));
			ztable.Columns.Add("einheit",typeof(string));
			
			// Base query without GROUP BY, so each branch below appends its own extra condition
			// and grouping. The count list ID is concatenated into the text.
			// IF(p.bDefault=1,0,...) reports storage place number 0 for default storage places.
			string cmdtext = @"select iv.VariantenID,iv.LagerBereichID,iv.aVariantenNummer,
			iv.aVariantenBezeichnung,iv.aLagerortBezeichnung,
			iv.aSeriennummer,iv.aChargennummer,iv.aZeichnungsnummer,
			sum(iv.fpSollWert) as sumSollWert, 
			sum(iv.fpSollMenge) AS sumSollMenge,
			iv.aLagerbereich,
			IF(p.bDefault=1,0,iv.LagerplatzNummer) as LagerplatzNummer,
			b.aVKEinheit,b.fpVKMenge
			from Inventurvariante iv 
			JOIN Varianten v ON iv.VariantenId=v.VariantenID 
			JOIN Basisartikel b ON v.BasisartikelID=b.BasisArtikelID
			JOIN lagerplatz p ON p.LagerplatzID=iv.LagerplatzID
			where ZaehllisteID="+zl.ZähllisteID;
			// All three numbers shown: the query becomes a UNION of seven copies of the base
			// query. They cover articles managed with one number kind, with any of two or three
			// kinds, and with none, and each extra grouping column keeps rows with different
			// numbers apart. UNION without ALL drops rows that come out identical in several
			// branches.
			if(Chargennummeranzeige && Seriennummeranzeige && Zeichnungsnummeranzeige)
			{
				cmdtext = "(" + cmdtext +
					" and b.eSerienNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf +
					" group by iv.VariantenID,iv.LagerBereichID,aSeriennummer)union(" +
					cmdtext +
					" and b.eChargenNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf + 
					" group by iv.VariantenID,iv.LagerBereichID,aChargennummer)union(" +
					cmdtext +
					" and b.eZeichnungsNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf + 
					" group by iv.VariantenID,iv.LagerBereichID,aZeichnungsnummer)union(" +
					cmdtext +
					" and (b.eSerienNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf+
					" or b.eChargenNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf +
					" or b.eZeichnungsNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf +
					" )group by iv.VariantenID,iv.LagerBereichID,aChargennummer,aSeriennummer, aZeichnungsnummer)union(" +
					cmdtext +
					" and (b.eSerienNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf +
					" or b.eZeichnungsNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf +
					" )group by iv.VariantenID,iv.LagerBereichID,aZeichnungsnummer,aSeriennummer)union(" +
					cmdtext +
					" and (b.eZeichnungsNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf +
					" or b.eChargenNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf + 
					" )group by iv.VariantenID,iv.LagerBereichID,aChargennummer,aZeichnungsnummer)union(" +
					cmdtext +
					" and (b.eSerienNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf + 
					" or b.eChargenNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf + 
					" )group by iv.VariantenID,iv.LagerBereichID,aChargennummer,aSeriennummer)union(" +
					cmdtext +
					" and not(b.eSerienNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf+
					" or b.eZeichnungsNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf +
					" or b.eChargenNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf + 
					" ) group by iv.VariantenID,iv.LagerBereichID)"; 
			}
			else  if(Chargennummeranzeige && Seriennummeranzeige && !Zeichnungsnummeranzeige)
			{
				// Batch and serial numbers only: four branches covering serial-managed,
				// batch-managed, either one, and neither. The drawing-number grouping is left out.
				cmdtext = "(" + cmdtext +
					" and b.eSerienNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf + 
					" group by iv.VariantenID,iv.LagerBereichID,aSeriennummer)union(" +
					cmdtext +
					" and b.eChargenNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf + 
					" group by iv.VariantenID,iv.LagerBereichID,aChargennummer)union(" +
					cmdtext + 
					" and (b.eSerienNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf +
					" or b.eChargenNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf + 
					" )group by iv.VariantenID,iv.LagerBereichID,aChargennummer,aSeriennummer)union(" +
					cmdtext +
					" and not(b.eSerienNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf+
					" or b.eChargenNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf + 
					" ) group by iv.VariantenID,iv.LagerBereichID)"; 
			}
			else  if(!Chargennummeranzeige && Seriennummeranzeige && Zeichnungsnummeranzeige)
			{
				// Serial and drawing numbers only, with the same four-branch pattern as the batch
				// and serial case.
				cmdtext = "(" + cmdtext +
					" and b.eSerienNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf + 
					" group by iv.VariantenID,iv.LagerBereichID,aSeriennummer)union(" +
					cmdtext +
					" and b.eZeichnungsNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf + 
					" group by iv.VariantenID,iv.LagerBereichID,aZeichnungsnummer)union(" +
					cmdtext +
					" and (b.eSerienNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf +
					" or b.eZeichnungsNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf +
					" )group by iv.VariantenID,iv.LagerBereichID,aZeichnungsnummer,aSeriennummer)union(" +
					cmdtext +
					" and not(b.eSerienNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf+
					" or b.eZeichnungsNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf +
					" ) group by iv.VariantenID,iv.LagerBereichID)"; 
			}
			else  if(Chargennummeranzeige && !Seriennummeranzeige && Zeichnungsnummeranzeige)
			{
				// Batch and drawing numbers only, with the same four-branch pattern.
				cmdtext = "(" + cmdtext +
					" and b.eChargenNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf + 
					" group by iv.VariantenID,iv.LagerBereichID,aChargennummer)union(" +
					cmdtext +
					" and b.eZeichnungsNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf + 
					" group by iv.VariantenID,iv.LagerBereichID,aZeichnungsnummer)union(" +
					cmdtext +
					" and (b.eChargenNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf +
					" or b.eZeichnungsNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf +
					" )group by iv.VariantenID,iv.LagerBereichID,aZeichnungsnummer,aChargennummer)union(" +
					cmdtext +
					" and not(b.eChargenNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf+
					" or b.eZeichnungsNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf +
					" ) group by iv.VariantenID,iv.LagerBereichID)"; 
			}
			else if(Chargennummeranzeige)
			{
				// Reached only when the batch flag is the sole one set, because every pair and the
				// triple were handled above. Batch-managed articles are split per batch number and
				// all others are summed per variant and storage area.
				cmdtext = "(" + cmdtext +
					" and b.eChargenNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf + 
					" group by iv.VariantenID,iv.LagerBereichID,aChargennummer)union(" +
					cmdtext +
					" and b.eChargenNrVerw!=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ChargenNrVerw.LagerPlusVerkauf + 
					" group by iv.VariantenID,iv.LagerBereichID)"; 
			}
			else if(Seriennummeranzeige)
			{
				// Serial flag alone: serial-managed articles are grouped per serial number, all
				// others per variant and storage area.
				cmdtext = "(" + cmdtext +
					" and b.eSerienNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf + 
					" group by iv.VariantenID,aSeriennummer,iv.LagerBereichID)union(" +
					cmdtext +
					" and b.eSerienNrVerw!=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.SerienNrVerw.LagerPlusVerkauf + 
					" group by iv.VariantenID,iv.LagerBereichID)"; 
			}
			else if(Zeichnungsnummeranzeige)
			{
				// Drawing flag alone, with the same two-branch split on drawing-number management.
				cmdtext = "(" + cmdtext +
					" and b.eZeichnungsNrVerw=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf + 
					" group by iv.VariantenID,aZeichnungsnummer,iv.LagerBereichID)union(" +
					cmdtext +
					" and b.eZeichnungsNrVerw!=" + (int)(EnumWrapper)WaWi.Artikel.Artikelstamm.ZeichnungsNrVerw.LagerPlusVerkauf + 
					" group by iv.VariantenID,iv.LagerBereichID)"; 
			}
			else
			{
				// No number columns wanted, so each variant is summed once per storage area.
				cmdtext += " group by iv.VariantenID,iv.LagerBereichID";
			}
			// The sort is appended after the complete union, so it orders the combined result. An
			// empty or null sorting leaves the database order.
			if(!string.IsNullOrEmpty(sorting))
			{
				cmdtext += " ORDER BY "+GetOrder(sorting);
			}
			// Running row index; the first printed row gets 0.
			int lfdnr=0;
			// The using block disposes the reader even if copying a row throws.
			using(IDataReaderEx reader=user.Datenbankverbindung.getResultReaderEx(cmdtext))
			{
				while(reader.Read())
				{
					// Despite its name, sollwert holds the summed target quantity, while artwert
					// holds the summed target value.
					decimal sollwert = reader.GetDecimal("sumSollMenge");
					decimal artwert = reader.GetDecimal("sumSollWert");

					DataRow newrow= ztable.NewRow();

					newrow["lfdnr"] = lfdnr;
					newrow["artnr"] = reader.GetString("aVariantenNummer");

					newrow["artbez"] = reader.GetString("aVariantenBezeichnung");

					newrow["chargennummer"] = reader.GetString("aChargennummer");

					newrow["seriennummer"] = reader.GetString("aSeriennummer");

					newrow["zeichnungsnummer"] = reader.GetString("aZeichnungsnummer");

					newrow["einzelwert"] = artwert;

					// Total = value × quantity ÷ the base article's sales unit quantity, rounded
					// with FMath.Round. For example, value 12, quantity 5 and fpVKMenge 10 give 6.
					// An fpVKMenge of 0 makes the decimal division throw DivideByZeroException.
					newrow["gesamtwert"] = FMath.Round(artwert*sollwert/(decimal)reader.GetDecimal("fpvkmenge"));

					newrow["lagerort"] = reader.GetString("aLagerortBezeichnung");

					newrow["lagerbereich"] = reader.GetString("aLagerbereich");

					newrow["lagerplatznummer"] = reader.GetString("LagerplatzNummer");

					newrow["sollmenge"] = sollwert;

					newrow["einheit"] = reader.GetString("aVKEinheit");


					ztable.Rows.Add(newrow);

					lfdnr++;
				}
			}
			// The table is attached to the DataSet only after it is filled, and the preview
			// receives the DataSet.
			ds.Tables.Add(ztable);
			ArrayList param = new ArrayList();
			param.Add(new FormularModul.FormParam("zähllistennummer",zl.Nummer));
			// The counter's full name is loaded only for a ZählerID above 0; otherwise the field
			// prints empty.
			param.Add(new FormularModul.FormParam("bearbeiter",(( zl.ZählerID > 0 )?new PersonalModul.Personal(zl.ZählerID).VollName:string.Empty)));
			// Number of positions as copied, which is also the final lfdnr value.
			param.Add(new FormularModul.FormParam("positionen", ztable.Rows.Count));
			// Without a count date, the current time from the database connection is printed
			// instead.
			param.Add(new FormularModul.FormParam("datum",zl.Zähldatum == null ? user.Datenbankverbindung.GetDateTime() : zl.Zähldatum.Date));
			param.Add(new FormularModul.FormParam("sollwertdruck",Sollwertdruck));
			param.Add(new FormularModul.FormParam("chargennummeranzeige",Chargennummeranzeige));
			param.Add(new FormularModul.FormParam("serienummeranzeige",Seriennummeranzeige));
			param.Add(new FormularModul.FormParam("zeichnungsnummeranzeige",Zeichnungsnummeranzeige));
			FormularModul.PreviewForm Vorschau;
			// The two previews differ only in the third form argument: 2 when values are printed,
			// 1 otherwise.
			if(wertDruck)
			{
				Vorschau = new FormularModul.PreviewForm(user,3,1,2,0,param,ds);
			}
			else
			{
				Vorschau = new FormularModul.PreviewForm(user,3,1,1,0,param,ds);
			}
			// Blocks until the preview is closed.
			Vorschau.ShowDialog();
		}

		/// <summary>
		/// Maps a free-text sort description to one column with ASC or DESC. The text is
		/// lowercased, and "desc" anywhere in it selects descending. Keywords are tested in the
		/// order below and the first match wins; for example, "Lagerbereich desc" contains "lager"
		/// and yields "aLagerortBezeichnung DESC". Text with no keyword, including an empty string,
		/// falls back to LagerBereichID. A null argument throws at ToLower.
		/// </summary>
		private static string GetOrder(string Sorting)
		{
			string sortvar = Sorting.ToLower();

			bool bAscending = (sortvar.IndexOf("desc") == -1);
			string orderstr = bAscending ? " ASC" : " DESC";

			// Both spellings are accepted, so "Art.-Nr." as well as "artnr" sorts by variant
			// number.
			if(sortvar.IndexOf("artnr") != -1 || sortvar.IndexOf("art.-nr.") != -1)
			{
				return "aVariantenNummer" + orderstr;
			}
			else if(sortvar.IndexOf("artbez") != -1 || sortvar.IndexOf("artikelbezeichnung") != -1)
			{
				return "aVariantenBezeichnung" + orderstr;
			}
			else if(sortvar.IndexOf("seriennummer") != -1)
			{
				return "aSeriennummer" + orderstr;
			}
			else if(sortvar.IndexOf("chargennummer") != -1)
			{
				return "aChargennummer" + orderstr;
			}
			else if(sortvar.IndexOf("zeichnungsnummer") != -1)
			{
				return "aZeichnungsnummer" + orderstr;
			}
			else if(sortvar.IndexOf("sollmenge") != -1)
			{
				return "sumSollMenge" + orderstr;
			}
			else if(sortvar.IndexOf("sollbestand") != -1)
			{
				return "sumSollMenge" + orderstr;
			}
			else if(sortvar.IndexOf("einheit") != -1)
			{
				return "aVKEinheit" + orderstr;
			}
			else if(sortvar.IndexOf("lager") != -1)
			{
				return "aLagerortBezeichnung" + orderstr;
			}
			else
			{
				return "LagerBereichID" + orderstr;
			}
		}

		/// <summary>
		/// Simpler count list without batch, serial, drawing or storage place columns and with no
		/// display flags. The query is assembled from a format template, and the preview is shown
		/// with iwin as owner.
		/// </summary>
		public static void ZähllisteDrucken(IWin32Window iwin, User user, Zählliste zl, string sorting)
		{
			// Named "zaehlliste2", unlike the detailed list.
			DataSet ds = new DataSet("zaehlliste2");
			DataTable ztable = new DataTable("zaehlliste2");
			DB_Connection vb = User.Current.Datenbankverbindung;
			
			ztable.Columns.Add("lfdnr",typeof(int));
			ztable.Columns.Add("artnr",typeof(string));
			ztable.Columns.Add("artbez",typeof(string));
			ztable.Columns.Add("einzelwert",typeof(decimal));
			ztable.Columns.Add("gesamtwert",typeof(decimal));
			ztable.Columns.Add("lagerort",typeof(string));
			ztable.Columns.Add("lagerbereich",typeof(string));
			ztable.Columns.Add("sollmenge",typeof(decimal));
			ztable.Columns.Add("einheit",typeof(string));
			
			// Placeholders: select list, joins, filter and grouping. The space after {2} stays
			// even when {3} is empty, so the ORDER BY appended later is still separated.
			string cmdtext = "SELECT {0} FROM {1} WHERE {2} {3}";
			
			string	selectpart = "iv.VariantenID,iv.LagerBereichID,iv.aVariantenNummer,iv.aVariantenBezeichnung," +
			"iv.aLagerortBezeichnung,SUM(iv.fpSollWert) AS sumSollWert,SUM(iv.fpSollMenge) AS sumSollMenge,iv.aLagerbereich,b.aVKEinheit,b.fpVKMenge";

			string frompart = "Inventurvariante iv JOIN Varianten v ON iv.VariantenId=v.VariantenID " +
			"JOIN Basisartikel b ON v.BasisartikelID=b.BasisArtikelID";

			// The count list ID is concatenated into the filter, as in the other overload.
			string wherepart = "ZaehllisteID=" + zl.ZähllisteID;
			string groupby = "";

			cmdtext = String.Format(cmdtext, selectpart,frompart,wherepart,groupby);


			int lfdnr=0;
			// Unlike the other overload, sorting is not checked here, so a null value throws
			// inside GetOrder and an empty one sorts by LagerBereichID.
			cmdtext += "ORDER BY " + GetOrder(sorting);
			using(IDataReaderEx reader=user.Datenbankverbindung.getResultReaderEx(cmdtext))
			{
				while(reader.Read())
				{
					decimal sollwert = reader.GetDecimal("sumSollMenge");
					decimal artwert = reader.GetDecimal("sumSollWert");

					DataRow newrow= ztable.NewRow();

					newrow["lfdnr"] = lfdnr;
					newrow["artnr"] = reader.GetString("aVariantenNummer");

					newrow["artbez"] = reader.GetString("aVariantenBezeichnung");
					newrow["einzelwert"] = artwert;
					// Same total formula as the detailed list, with the same division by the sales
					// unit quantity.
					newrow["gesamtwert"] = FMath.Round(artwert*sollwert/(decimal)reader.GetDecimal("fpvkmenge"));
					newrow["lagerort"] = reader.GetString("aLagerortBezeichnung");
					newrow["lagerbereich"] = reader.GetString("aLagerbereich");
					newrow["sollmenge"] = sollwert;
					newrow["einheit"] = reader.GetString("aVKEinheit");


					ztable.Rows.Add(newrow);

					lfdnr++;
				}
			}
			ds.Tables.Add(ztable);
			ArrayList param = new ArrayList();
			param.Add(new FormularModul.FormParam("zähllistennummer",zl.Nummer));
			param.Add(new FormularModul.FormParam("bearbeiter",( zl.ZählerID > 0 )?new PersonalModul.Personal(zl.ZählerID).VollName:string.Empty));
			param.Add(new FormularModul.FormParam("positionen", ztable.Rows.Count));
			// Same date fallback as the detailed list.
			param.Add(new FormularModul.FormParam("datum",zl.Zähldatum == null ? user.Datenbankverbindung.GetDateTime() : zl.Zähldatum.Date));
			
			FormularModul.PreviewForm Vorschau;
			// Always uses the form variant with third argument 2, with no value/no-value choice.
			Vorschau = new FormularModul.PreviewForm(user,3,1,2,0,param,ds);
			Vorschau.ShowDialog(iwin);
		}

		/// <summary>
		/// Prints the difference list for a whole inventory. The form gets only the inventory ID
		/// and the flag for hiding zero differences and reads its own data.
		/// </summary>
		public static void DifferenzlisteDrucken(User user, int InventurID, bool NulldifferenzenAusblenden)
		{
			// The initial capacity of 1 is only a hint; the list grows to hold both parameters.
			ArrayList param = new ArrayList(1);
			param.Add(new FormularModul.FormParam("InventurID",InventurID));
			param.Add(new FormularModul.FormParam("NulldifferenzAusblenden",NulldifferenzenAusblenden));

			FormularModul.PreviewForm Vorschau=null;
			Vorschau = new FormularModul.PreviewForm(user,3,2,1,0,param);
			Vorschau.ShowDialog();
		}

		/// <summary>
		/// Prints a transfer slip between the source and target storage of beleg. The three flags
		/// are passed to the form and also choose the form variant.
		/// </summary>
		public static void UmlagerungsBelegDrucken(User user, int inventurID, UmlagerungsBeleg beleg, bool charge, bool serie, bool zeichnung)
		{
			ArrayList param = new ArrayList(3);
			param.Add(new FormularModul.FormParam("InventurID",inventurID));
			param.Add(new FormularModul.FormParam("AusgangsLagerID",beleg.AusgangslagerID));
			param.Add(new FormularModul.FormParam("ZielLagerID",beleg.ZiellagerID));
			param.Add(new FormularModul.FormParam("chargennummeranzeige",charge));
			param.Add(new FormularModul.FormParam("seriennummeranzeige",serie));
			param.Add(new FormularModul.FormParam("zeichnungsnummeranzeige",zeichnung));

			FormularModul.PreviewForm Vorschau=null;
			// Variant selection by the third argument: 3 for all three flags, for every pair and
			// for drawing numbers alone; 4 for serial alone; 2 for batch alone; 1 when no flag is
			// set.
			if(serie && charge && zeichnung)
			{
				Vorschau = new FormularModul.PreviewForm(user,3,3,3,0,param);
			}
			else if(serie && !charge && !zeichnung)
			{
				Vorschau = new FormularModul.PreviewForm(user,3,3,4,0,param);
			}
			else if(charge && !serie && !zeichnung)
			{
				Vorschau = new FormularModul.PreviewForm(user,3,3,2,0,param);
			}
			else if(!charge && !serie && zeichnung)
			{
				Vorschau = new FormularModul.PreviewForm(user,3,3,3,0,param);
			}
			else if(serie && charge && !zeichnung)
			{
				Vorschau = new FormularModul.PreviewForm(user,3,3,3,0,param);
			}
			else if(serie && !charge && zeichnung)
			{
				Vorschau = new FormularModul.PreviewForm(user,3,3,3,0,param);
			}
			else if(!serie && charge && zeichnung)
			{
				Vorschau = new FormularModul.PreviewForm(user,3,3,3,0,param);
			}
			else
			{
				Vorschau = new FormularModul.PreviewForm(user,3,3,1,0,param);
			}
			// Modal and without an owner window, like the other previews except the simple count
			// list.
			Vorschau.ShowDialog();
		}
	}
}
