/*
 * Builds a one-table DataSet of label data for article labels, either for a single article or for
 * a batch of entries that each carry an article plus serial number, batch number, drawing number
 * and version. Each code value is stored twice: once as plain text and once, in the matching _C128
 * column, passed through FormularModul.Code128.Encode and then
 * FormularModul.RtfErweiterungen.Encode4RTF. Both public entry points build the table, wrap it in
 * a DataSet named "Etiketten", hand it to Drucken and then dispose it. Drucken either prints
 * directly through a FormularModul kernel or opens a preview form as an MDI child, and a static
 * close handler disposes that form.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.Data;
using System.Windows.Forms;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace ArtikelModul
{
	/// <summary>
	/// Drucken von Artikeletiketten.
	/// </summary>
	internal class ArtikelDruck
	{
		/// <summary>
		/// Druckt das Artikeletikett für den Artikel, pres. mit dem konfigurierten Drucker.
		/// Oder Schickt ein Fenster, das zeight, wie das ausgedruckte Etikett mit den echten Informationen aussehen wird.
		/// </summary>
		public static void Etikettendruck(Artikel artikel, Form parent, bool quick)
		{
			// A null article prints nothing and opens no preview.
			if(artikel == null) 
				return;

			DataSet dsEtiketten = new DataSet("Etiketten");
			dsEtiketten.Tables.Add(EtikettenInDataTable(artikel));
			// The four IDs 100, 9, 10 and 0 are passed as modulID, maskeID, submaskeID and
			// varianteID; EtikettendruckMitSn passes the same four values.
			Drucken(dsEtiketten,100,9,10,0,parent,quick);	
			dsEtiketten.Dispose();
		}


		/// <summary>
		/// Prints one label row per entry of daten. The daten array itself must not be null,
		/// because the foreach over it would throw.
		/// </summary>
		public static void EtikettendruckMitSn(BelegeModul.EtikettenDruckDaten[] daten, Form parent, bool quick)
		{
            // If any entry has no article, the method returns before building the table, so none
            // of the valid entries are printed either. An empty array passes this check and
            // reaches Drucken with a table that has no rows.
            foreach (BelegeModul.EtikettenDruckDaten d in daten)
            {
                if (d.Artikel == null)
                    return;
            }
			DataSet dsEtiketten = new DataSet("Etiketten");
			dsEtiketten.Tables.Add(EtikettenInDataTableMitSn(daten));
			Drucken(dsEtiketten,100,9,10,0,parent,quick);	
			dsEtiketten.Dispose();
		}


		/// <summary>
		/// Builds a table with exactly one row for a single article. Missing strings are stored as
		/// "", so every column holds a string and none is left as DBNull.
		/// </summary>
		private static DataTable EtikettenInDataTable(Artikel artikel)
		{
			#region Spalten
			//Tabelle
			DataTable etikett = new DataTable("Artikel");

			//Spalten erstellen
			DataColumn dcBezeichnung    = new DataColumn("Bezeichnung" 		, typeof(string));
			DataColumn dcBarcode        = new DataColumn("Barcode" 			, typeof(string));
			DataColumn dcHerstellernr   = new DataColumn("Herstellernr"			, typeof(string));
			DataColumn dcArtikelnummer  = new DataColumn("Artikelnummer" 		, typeof(string));
			DataColumn dcArtikelnummer2 = new DataColumn("Artikelnummer2"		, typeof(string));
			DataColumn dcArtikelnummerC = new DataColumn("Artikelnummer_C128"	, typeof(string));
			DataColumn dcArtikelnummer2C= new DataColumn("Artikelnummer2_C128"	, typeof(string));
			DataColumn dcBarcodeC       = new DataColumn("Barcode_C128"			, typeof(string));
			DataColumn dcLager			= new DataColumn("Lager"				, typeof(string));

			//Spalten hinzufügen
			etikett.Columns.Add(dcBezeichnung);
			etikett.Columns.Add(dcBarcode);
			etikett.Columns.Add(dcHerstellernr);
			etikett.Columns.Add(dcArtikelnummer);
			etikett.Columns.Add(dcArtikelnummer2);
			etikett.Columns.Add(dcArtikelnummerC);
			etikett.Columns.Add(dcArtikelnummer2C);
			etikett.Columns.Add(dcBarcodeC);
			etikett.Columns.Add(dcLager);
			#endregion

			#region Werte setzen
			DataRow dr = etikett.NewRow();

			#region Barcode setzen

			// Only null is tested here, so an empty Barcode still goes through the encoders.
			// EtikettenInDataTableMitSn treats an empty value the same as null.
			if (artikel.Barcode == null)
			{
				dr[dcBarcode] = "";
				dr[dcBarcodeC] = "";
			}
			else
			{
				dr[dcBarcode] = artikel.Barcode;
				// The plain value goes into Barcode and its encoded form into Barcode_C128, both
				// from the same source string; the same pattern repeats for both article numbers.
				dr[dcBarcodeC] = FormularModul.RtfErweiterungen.Encode4RTF(FormularModul.Code128.Encode(artikel.Barcode));
			}

			if (artikel.Artikelnummer == null)
			{
				dr[dcArtikelnummer] = "";
				dr[dcArtikelnummerC] = "";
			}
			else
			{
				dr[dcArtikelnummer] = artikel.Artikelnummer;
				dr[dcArtikelnummerC] = FormularModul.RtfErweiterungen.Encode4RTF(FormularModul.Code128.Encode(artikel.Artikelnummer));
			}

			if (artikel.Artikelnummer2 == null)
			{
				dr[dcArtikelnummer2] = "";
				dr[dcArtikelnummer2C] = "";
			}
			else
			{
				dr[dcArtikelnummer2] = artikel.Artikelnummer2;
				dr[dcArtikelnummer2C] = FormularModul.RtfErweiterungen.Encode4RTF(FormularModul.Code128.Encode(artikel.Artikelnummer2));
			}

			#endregion
			//Werte setzen
			dr[dcBezeichnung]    = artikel.Bezeichnung  == null ? "" : artikel.Bezeichnung;
			dr[dcHerstellernr]   = artikel.Herstellernummer == null ? "" : artikel.Herstellernummer;
			// The storage location is shown only when the base article has Bestandführung set;
			// otherwise, or when TempDefaultLager is null, Lager stays "". BasisArtikel must not
			// be null here.
			WaWi.Artikel.Lagerverwaltung.LagerPlatz lagerPlatz = artikel.BasisArtikel.Bestandführung ? artikel.TempDefaultLager : null;
			dr[dcLager]			 = lagerPlatz == null ? "" : lagerPlatz.FullName;

			//Zeile hinzufügen
			etikett.Rows.Add(dr);
            
            #endregion
			
			return etikett;
		}

		
		/// <summary>
		/// Builds the batch table with the article columns plus serial, batch, drawing and version
		/// columns. The order of the Columns.Add calls, not the order of the declarations, sets the
		/// column positions. For example, Herstellernr is the third column here although it is
		/// declared fifth.
		/// </summary>
		private static DataTable EtikettenInDataTableMitSn(BelegeModul.EtikettenDruckDaten[] daten)
		{
			#region Spalten
			//Tabelle
			DataTable etikett = new DataTable("Artikel");

			//Spalten erstellen
			DataColumn dcBezeichnung    = new DataColumn("Bezeichnung" 			, typeof(string));
			DataColumn dcBarcode        = new DataColumn("Barcode" 				, typeof(string));
			DataColumn dcSeriennr		= new DataColumn("Seriennr"				, typeof(string));
			DataColumn dcChargennr		= new DataColumn("Chargennr"			, typeof(string));
			DataColumn dcHerstellernr   = new DataColumn("Herstellernr"			, typeof(string));
			DataColumn dcZeichnungsnr   = new DataColumn("Zeichnungsnr"			, typeof(string));
			DataColumn dcVersion		= new DataColumn("Version"				, typeof(string));
			DataColumn dcArtikelnummer  = new DataColumn("Artikelnummer" 		, typeof(string));
			DataColumn dcArtikelnummer2 = new DataColumn("Artikelnummer2"		, typeof(string));
			DataColumn dcArtikelnummerC = new DataColumn("Artikelnummer_C128"	, typeof(string));
			DataColumn dcArtikelnummer2C= new DataColumn("Artikelnummer2_C128"	, typeof(string));
			DataColumn dcBarcodeC       = new DataColumn("Barcode_C128"			, typeof(string));
			DataColumn dcSeriennrC		= new DataColumn("SerienNr_C128"		, typeof(string));
			DataColumn dcChargennrC		= new DataColumn("ChargenNr_C128"		, typeof(string));
			DataColumn dcLager			= new DataColumn("Lager"				, typeof(string));

			//Spalten hinzufügen
			etikett.Columns.Add(dcBezeichnung);
			etikett.Columns.Add(dcBarcode);
			etikett.Columns.Add(dcHerstellernr);
			etikett.Columns.Add(dcSeriennr);
			etikett.Columns.Add(dcChargennr);
			etikett.Columns.Add(dcZeichnungsnr);
			etikett.Columns.Add(dcVersion);
			etikett.Columns.Add(dcArtikelnummer);
			etikett.Columns.Add(dcArtikelnummer2);
			etikett.Columns.Add(dcArtikelnummerC);
			etikett.Columns.Add(dcArtikelnummer2C);
			etikett.Columns.Add(dcBarcodeC);
			etikett.Columns.Add(dcSeriennrC);
			etikett.Columns.Add(dcChargennrC);
			etikett.Columns.Add(dcLager);
			#endregion

			#region Werte setzen
			DataRow dr = null;

			// Rows are added in array order with one row per entry, and no entries are merged. Two
			// entries for the same article with different serial numbers therefore give two
			// labels.
			foreach(BelegeModul.EtikettenDruckDaten d in daten)
			{
				Artikel artikel = d.Artikel;
				dr = etikett.NewRow();

				#region Barcode setzen

				// Here null and empty are both treated as missing, so an empty value gives "" in
				// both the plain and the _C128 column without calling the encoders.
				if (string.IsNullOrEmpty(artikel.Barcode))
				{
					dr[dcBarcode] = "";
					dr[dcBarcodeC] = "";
				}
				else
				{
					dr[dcBarcode] = artikel.Barcode;
					dr[dcBarcodeC] = FormularModul.RtfErweiterungen.Encode4RTF(FormularModul.Code128.Encode(artikel.Barcode));
				}

				if (string.IsNullOrEmpty(artikel.Artikelnummer))
				{
					dr[dcArtikelnummer] = "";
					dr[dcArtikelnummerC] = "";
				}
				else
				{
					dr[dcArtikelnummer] = artikel.Artikelnummer;
					dr[dcArtikelnummerC] = FormularModul.RtfErweiterungen.Encode4RTF(FormularModul.Code128.Encode(artikel.Artikelnummer));
				}

				if (string.IsNullOrEmpty(artikel.Artikelnummer2))
				{
					dr[dcArtikelnummer2] = "";
					dr[dcArtikelnummer2C] = "";
				}
				else
				{
					dr[dcArtikelnummer2] = artikel.Artikelnummer2;
					dr[dcArtikelnummer2C] = FormularModul.RtfErweiterungen.Encode4RTF(FormularModul.Code128.Encode(artikel.Artikelnummer2));
				}
				// Serial and batch numbers come from the entry rather than from the article, so
				// each label can carry its own.
				if (string.IsNullOrEmpty(d.Seriennr))
				{
					dr[dcSeriennr] = "";
					dr[dcSeriennrC] = "";
				}
				else
				{
					dr[dcSeriennr] = d.Seriennr;
					dr[dcSeriennrC] = FormularModul.RtfErweiterungen.Encode4RTF(FormularModul.Code128.Encode(d.Seriennr));
				}
				if (string.IsNullOrEmpty(d.Chargennr))
				{
					dr[dcChargennr] = "";
					dr[dcChargennrC] = "";
				}
				else
				{
					dr[dcChargennr] = d.Chargennr;
					dr[dcChargennrC] = FormularModul.RtfErweiterungen.Encode4RTF(FormularModul.Code128.Encode(d.Chargennr));
				}

				#endregion
				//Werte setzen
				dr[dcBezeichnung]    = artikel.Bezeichnung  == null ? "" : artikel.Bezeichnung;
				dr[dcHerstellernr]   = artikel.Herstellernummer == null ? "" : artikel.Herstellernummer;
				// Drawing number and version are stored only as plain text; they have no _C128
				// column.
				dr[dcZeichnungsnr]   = d.Zeichnungsnr  == null ? "" : d.Zeichnungsnr;
				dr[dcVersion]        = d.Version == null ? "" : d.Version;
				WaWi.Artikel.Lagerverwaltung.LagerPlatz lagerPlatz = artikel.BasisArtikel.Bestandführung ? artikel.TempDefaultLager : null;
				dr[dcLager]			 = lagerPlatz == null ? "" : lagerPlatz.FullName;

				//Zeile hinzufügen
				etikett.Rows.Add(dr);
			}
            
			#endregion
			
			return etikett;
		}

		/// <summary>
		/// druckt ein Dataset
		/// </summary>
		private static void Drucken(DataSet ds,int modulID,int maskeID,int submaskeID,int varianteID,Form parent,bool quick)
		{
			//SubReport-DataSets einrichten
			ArrayList SubReportDataSets = new ArrayList();

			// Any exception from kernel creation, printing or opening the preview is caught below,
			// so callers of the public methods never see it.
			try
			{
				if(quick)
				{
					#region quickprint
					// The report ID is computed by FormularModul.Tools.EncodeID from the literal
					// 100 and the mask, submask and variant IDs. It is then passed to QuickPrint
					// together with the empty sub-report list and the label DataSet.
					int ReportID = FormularModul.Tools.EncodeID(100,maskeID,submaskeID,varianteID);
					FormularModul.IKernel ki = FormularModul.KernelBase.CreateKernel(Benutzerverwaltung.User.Current);
					ki.QuickPrint(ReportID, null, SubReportDataSets, true, true , null, ds, null, "");
					#endregion
				}
				else
				{
					#region Preview
					// The preview receives the DataSet and the four IDs and is added as an MDI
					// child of parent, so it stays open after Drucken returns.
					FormularModul.PreviewForm pf = new FormularModul.PreviewForm(Benutzerverwaltung.User.Current,modulID,maskeID,submaskeID,varianteID,true,ds);
					WindowsControlLibrary.Base.MdiHelper.AddChild(pf, parent);
					// The static handler disposes the preview form once the user closes it.
					pf.FormClosed += new FormClosedEventHandler(pf_FormClosed);
					#endregion
				}
			}
			catch(Exception ex)
			{
				// The exception is passed to ZephirEvents.Notification and is not rethrown.
				WindowsControlLibrary.Misc.ZephirEvents.Notification(ex);
			}
		}

		/// <summary>
		/// A single static handler serves every preview form. The sender must implement
		/// FormularModul.IPreviewForm, or the cast throws an InvalidCastException.
		/// </summary>
		private static void pf_FormClosed(object sender, FormClosedEventArgs e)
		{
			((FormularModul.IPreviewForm)sender).Dispose();
		}
	}
}
