/*
 * Builds and shows the printable inventory list for one Inventur. The nested printer does all its
 * work in its constructor: it first collects variant IDs from the inventory's assignment list,
 * then adds one table row per ID with stock, unit, unit value and line total, summing the totals
 * into GesamtWert. The report parameters are built only after every row is added, so the
 * Gesamtwert parameter sees the full sum. The preview then opens modally.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using WindowsControlLibrary;
using FormularModul;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;

using WindowsControlLibrary.Globalization;

using Inventur = WaWi.Artikel.Inventur.Inventur;
namespace InventurModul
{
	/// <summary>
	/// Zusammenfassende Beschreibung f?r InventurFormular.
	/// </summary>
	public partial class InventurFormular : ZephirBaseForm
	{
        /// <summary>
        /// These labels are translated once, when the class is first initialized, so a later
        /// language change does not update them.
        /// </summary>
        private static string Normalinventur = Sprachtools.Translate("Normalinventur");
		private static string  Nullinventur = Sprachtools.Translate("Nullinventur");
		private static string  Bewegungsinventur = Sprachtools.Translate("Bewegungsinventur");
		private static string  Lagerbuchung = Sprachtools.Translate("Lagerbuchung");
		public static readonly string[] cobArtString =  {Sprachtools.Translate("Normalinventur"),Sprachtools.Translate("Nullinventur"),Sprachtools.Translate("Bewertungsinventur"),Sprachtools.Translate("Lagerbuchung")};
		private class InventurListenPrinter
		{
			private System.Data.DataColumn dcArtnummer;
			private System.Data.DataColumn dcArtbez;
			private System.Data.DataColumn dcBestand;
			private System.Data.DataColumn dcEinheit;
			private System.Data.DataColumn dcWert;
			private System.Data.DataColumn dcGesamt;

			/// <summary>
			/// Starts at zero and grows by each row's line total in AddRow.
			/// </summary>
			private decimal GesamtWert;

			/// <summary>
			/// May hold the same ID more than once, for example from overlapping ranges or from
			/// several entries without a range; each occurrence yields its own row and adds to the
			/// total again.
			/// </summary>
			ArrayList IDArray = new ArrayList();
			ArrayList ArtikelArray = new ArrayList();

			private System.Data.DataSet ds = new DataSet("InventurListe");
			private System.Data.DataTable dt = new DataTable("InventurListe");

			public InventurListenPrinter(Inventur current)
			{
				GetAllArtikelIDs(current);
				FillDataset(current);

			}

			private void GetAllArtikelIDs(Inventur current)
			{
				foreach(WaWi.Artikel.Inventur.Zuordnungselektionsvorgabe item in current.ZuordList)
				{

					// An entry counts as a range only when both bounds are positive: Von 5, Bis 7
					// adds 5, 6 and 7, while Von 8, Bis 3 adds nothing. If either bound is zero or
					// less, every variant ID from the database is added instead.
					if(item.VonInt > 0 && item.BisInt > 0)
					{
						for(int i = (int)item.VonInt; i <= item.BisInt; i++)
						{
							IDArray.Add(i);
						}
					}

					else
					{
						ArrayList temp = GetallIDs();
						foreach(int chosen in temp)
						{
							IDArray.Add(chosen);
						}
					}
				}
			}

			private ArrayList GetallIDs()
			{
				ArrayList returnArray = new ArrayList();
 
				// Returns every VariantenID above 1, in the order the database yields them.
				DataReaderEx arr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT VariantenID FROM Varianten WHERE VariantenID > 1");

				while(arr.Read())
				{
					returnArray.Add(arr.GetNullsafeInt("VariantenID"));
				}
				return returnArray;
			}

			private void FillDataset(Inventur current)
			{
				dcArtnummer = dt.Columns.Add("Artikelnummer", typeof(string));
				dcArtbez = dt.Columns.Add("Artikelbezeichnung", typeof(string));
				dcBestand = dt.Columns.Add("Bestand", typeof(string));
				dcEinheit = dt.Columns.Add("Einheit", typeof(string));
				dcWert = dt.Columns.Add("Wert", typeof(string));
				dcGesamt = dt.Columns.Add("Gesamt", typeof(string));

				foreach(int id in IDArray)
				{
					AddRow(id);
				}

				PreviewForm form = new PreviewForm();

				ArrayList paraList = new ArrayList();
				FormParam para1 = new FormParam("Reportbez", "Inventurliste");
				FormParam para2 = new FormParam("Inventurbezeichnung", current.Bezeichnung);
				FormParam para3 = new FormParam("CurrentDate", DateTime.Now);
				FormParam para4;
				// BearbeiterID refers to either the User table or the Personal table;
				// CheckIFUserID decides which lookup runs, and both join first and last name with
				// a space.
				if(Inventur.CheckIFUserID(current.BearbeiterID))
					para4 = new FormParam("Bearbeiter", User.Current.Datenbankverbindung.gettext("SELECT concat(u.aVName,' ',u.aName) FROM User u WHERE UserID= " + current.BearbeiterID));
				else
					para4 = new FormParam("Bearbeiter", User.Current.Datenbankverbindung.gettext("SELECT concat(p.aVName,' ',p.aName) FROM Personal p WHERE PersID= " + current.BearbeiterID));
				FormParam para5 = new FormParam("Start", current.start);
				FormParam para6 = new FormParam("Ende", current.abschluss);
				// Read here, after all AddRow calls above, so it holds the sum over every row.
				FormParam para7 = new FormParam("Gesamtwert", GesamtWert);
				FormParam para8 = new FormParam("Waehrung", User.Current.Datenbankverbindung.gettext("SELECT aWKZ FROM waehrung WHERE WaehrungID =" + User.Current.Mandant.WährungID));

				paraList.Add(para1);
				paraList.Add(para2);
				paraList.Add(para3);
				paraList.Add(para4);
				paraList.Add(para5);
				paraList.Add(para6);
				paraList.Add(para7);
				paraList.Add(para8);

				// The table is added to the dataset only after its rows are filled, and the
				// preview gets the whole dataset.
				ds.Tables.Add(dt);

				form.DataSet = ds;

				form.DatenbankAnmeldung = true;
				form.KomplettesDataSet = true;

				form.Laden(FormularModul.ModulNummer.InventurModul,10,1,0,paraList);
				// ShowDialog blocks, so the constructor returns only after the preview is closed.
				form.ShowDialog(); 
			}

			private void AddRow(int id)
			{
				int bestand;

				// LIMIT 1 yields at most one row; if the ID matches no variant, the loop below
				// never runs and no row is added. Bestand is the sum of fpmenge over storage
				// objects whose fapid is null.
				DataReaderEx dr = User.Current.Datenbankverbindung.getResultReaderEx("SELECT v.aArtikelnummer, v.aBez, (SELECT SUM(fpmenge) AS Bestand FROM lagereinzelobjekte WHERE VariantenID = " + id + " AND fapid IS NULL) AS Bestand, ba.aVKEinheit, v.fpInventurWert, ba.fpVKMenge FROM Varianten v JOIN Basisartikel ba ON V.basisartikelID = ba.BasisartikelID WHERE v.VariantenID = " + id + " LIMIT 1");
				DataRow dro = dt.NewRow();
				
				while(dr.Read())
				{
					dro[dcArtnummer] = dr.GetString("aArtikelnummer");
					dro[dcArtbez] = dr.GetString("aBez");
					// A null sum becomes 0; otherwise the decimal is truncated toward zero, so 7.9
					// becomes 7.
					bestand = (dr.IsDBNull("Bestand")) ? 0 : (int)dr.GetDecimal("Bestand");
					dro[dcBestand] = bestand.ToString();
					dro[dcEinheit] = dr.GetString("aVKEinheit");
					decimal wert = dr.GetDecimal("fpInventurWert");
					dro[dcWert] = wert.ToString();
					decimal oneUnits = dr.GetDecimal("fpVKMenge");
					// Line total is stock / fpVKMenge * fpInventurWert; for example, stock 12,
					// fpVKMenge 6 and value 2.50 give 2 * 2.50 = 5.00. A fpVKMenge of zero throws
					// DivideByZeroException.
					wert = ((decimal)bestand/oneUnits) * wert;
					dro[dcGesamt] = wert.ToString();
					GesamtWert += wert;
					
					dt.Rows.Add(dro);
				}
			}
		}
	}
}
