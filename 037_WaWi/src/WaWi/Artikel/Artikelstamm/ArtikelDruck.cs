/*
 * Builds label data for articles and sends it either straight to the printer or to a preview
 * window. Etikettendruck fills a table for one article and repeats one row per requested copy.
 * EtikettendruckMitSn fills a table from an array of label entries that carry their own serial,
 * batch and drawing numbers. Both open the ZephirEvents cache while the table is built, wrap the
 * table in a DataSet named Etiketten, and pass it to Drucken with a list of generated barcode
 * image files. Drucken chooses quick print or preview and reports exceptions through
 * ZephirEvents.Notification instead of throwing them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using WaWi.Belege.BaseGUI;

using WindowsControlLibrary.Base;

using FormularModul;

using WindowsControlLibrary.Misc;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;
using Fenvito.Mailing;

using Stammdaten;


using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.SpecialControls.Einheiten;

namespace WaWi.Artikel.Artikelstamm {

	/// <summary>
	/// Every member is static and the class holds no fields, so each call works only on its
	/// arguments and the shared ZephirEvents and report services.
	/// </summary>
	class ArtikelDruck {
		/// <summary>
		/// Sends a finished DataSet to output. With Quick, the form identity is packed into one ID
		/// by Tools.EncodeID and printed through the report kernel; otherwise a PreviewForm opens
		/// as an MDI child of Parent. PictureFiles lists the temporary barcode images that the
		/// report uses.
		/// </summary>
		private static void Drucken( DataSet DS,
		                             ModulNummer ModulID, Formular.Maske MaskeID, Formular.SubMaske SubmaskeID, int VarianteID,
		                             Form Parent,
		                             ArrayList DocParams, bool Quick, string Parameter, List<string> PictureFiles ) {
			try {
				if( Quick ) {
					// The encoded ID is built from ModulNummer.Benutzerlisten rather than from
					// ModulID, so this path does not read the ModulID argument.
					int DennSo = Tools.EncodeID( ModulNummer.Benutzerlisten, MaskeID, SubmaskeID, VarianteID );
					try {
						CRXI_R2.KernelBase.CreateKernel( User.Current ).QuickPrint(
							DennSo,
							null,
							DocParams,
							true, true,
							null,
							DS,
							null );
					} finally {
						// The finally block deletes the barcode image files whether QuickPrint
						// returns or throws, so they do not outlive the print job; an exception
						// still reaches the outer catch afterwards.
						CRXI_R2.KernelBase.DeleteTempFiles( PictureFiles );
					}

				} else {
					PreviewForm Preview = new PreviewForm( User.Current,
					                                       ModulID, MaskeID, SubmaskeID, VarianteID,
					                                       DocParams,
					                                       Parameter,
					                                       DS,
					                                       null,
					                                       true, true, true,
					                                       null );

					// In the preview path the files are not deleted here; the list is handed to
					// the preview through TempPictureFiles, because the preview still shows the
					// report after this method returns.
					Preview.TempPictureFiles = PictureFiles;
					MdiHelper.AddChild( Preview,Parent );
				}
			} catch( Exception ex ) {
				// A failure in either path ends here as a notification, including failures in
				// kernel creation or in the PreviewForm constructor, so callers never get an
				// exception from Drucken.
				ZephirEvents.Notification( ex );
			}
		}

		/// <summary>
		/// Prints labels for one article. DocParams, when given, holds the values entered in the
		/// dialog, and Quick chooses direct print over preview. A null Artikel returns at once and
		/// prints nothing.
		/// </summary>
		public static void Etikettendruck( Artikel Artikel,
		                                   Form Parent,
		                                   ArrayList DocParams, bool Quick ) {
			if( Artikel == null ) {
				return;
			}

			// The sub-mask starts as Manuell and switches to Dialog2 as soon as any parameter is
			// named Einheit or Menge. For example, parameters [Menge, Einheit, Anzahl] switch at
			// the first entry. The sub-mask selects both the form variant and the title passed to
			// Drucken.
			Formular.SubMaske SubMaske = Formular.SubMaske.Manuell;

			if( DocParams != null ) {
				// The foreach casts every element to FormParam, so each entry in DocParams must be
				// one.
				foreach( FormParam Param in DocParams ) {
					if( Param.name=="Einheit" ) {
						SubMaske = Formular.SubMaske.Dialog2;
						break;
					} else if( Param.name=="Menge" ) {
						SubMaske = Formular.SubMaske.Dialog2;
						break;
					}
				}
			}

			DataSet DS = new DataSet( "Etiketten" );

			List<string> PictureFiles = new List<string>();

			// The flag is requested for the same module, mask and sub-mask that are printed, so it
			// matches the form in use; when it is true, the table builder creates no barcode image
			// files.
			bool NewBarcodeMode = BarcodeHelper.OnlyBarcodeDataSets( ModulNummer.Benutzerlisten,
			                      Formular.Maske.Konfektionierung,SubMaske, 0 );

			// ClearCache first drops events left over from earlier work. The context text is set
			// before the table is built, so events raised while filling the table are collected
			// under it until EndCacheEvents.
			ZephirEvents.ClearCache();
			ZephirEvents.BeginCacheEvents();
			ZephirEvents.SetKontext( "Folgende Ereignisse können die Anzeige des Berichtes verhindern:" );
			DataTable Table = EtikettenInDataTable( Artikel, NewBarcodeMode, ref PictureFiles, DocParams );
			ZephirEvents.EndCacheEvents( null );
			DS.Tables.Add( Table );

			// The title passed as Parameter is translated and depends only on the sub-mask chosen
			// above.
			Drucken( DS,
			         ModulNummer.Benutzerlisten, Formular.Maske.Konfektionierung, SubMaske, 0,
			         Parent,
			         DocParams, Quick,
			         SubMaske==Formular.SubMaske.Manuell ? Sprachtools.Translate( "Artikeletikett: Menge manuell" ) : Sprachtools.Translate( "Artikeletikett: Menge aus Dialog" ),
			         PictureFiles );
			// Disposed after Drucken returns; in the preview path the PreviewForm was given this
			// same DataSet reference.
			DS.Dispose();

		}

		/// <summary>
		/// Prints labels from an array of prepared entries, each bringing its article and its own
		/// values such as serial, batch and drawing number. Null array entries pass the check below
		/// and are skipped by the table builder.
		/// </summary>
		public static void EtikettendruckMitSn( EtikettenDruckDaten[] Daten,
		                                        Form Parent,
		                                        bool Quick ) {
			// Any non-null entry without an article stops the whole print before anything is
			// built. For example, three entries where the second has a null Artikel print nothing.
			foreach( EtikettenDruckDaten Art in Daten ) {
				if( Art != null && Art.Artikel == null ) {
					return;
				}
			}

			DataSet DS = new DataSet( "Etiketten" );

			List<string> PictureFiles = new List<string>();

			// Always checked for the Manuell sub-mask, which matches the sub-mask passed to
			// Drucken below.
			bool NewBarcodeMode = BarcodeHelper.OnlyBarcodeDataSets( ModulNummer.Benutzerlisten,
			                      Formular.Maske.Konfektionierung, Formular.SubMaske.Manuell, 0 );

			// Same event-cache sequence as in Etikettendruck, so events from building this table
			// are collected under the same context text.
			ZephirEvents.ClearCache();
			ZephirEvents.BeginCacheEvents();
			ZephirEvents.SetKontext( "Folgende Ereignisse können die Anzeige des Berichtes verhindern:" );
			DataTable Table = EtikettenInDataTableMitSn( Daten, NewBarcodeMode, ref PictureFiles );
			ZephirEvents.EndCacheEvents( null );
			DS.Tables.Add( Table );

			// DocParams is null here because quantity, unit and copy count come from each entry
			// rather than from dialog parameters.
			Drucken( DS,
			         ModulNummer.Benutzerlisten, Formular.Maske.Konfektionierung, Formular.SubMaske.Manuell, 0,
			         Parent,
			         null, Quick,
			         "Artikeletikett: mit Obj.daten",
			         PictureFiles );
			DS.Dispose();
		}

		/// <summary>
		/// Builds the single-article table: one row is filled from the article and its
		/// BasisArtikel, then copied until the table holds the requested number of labels.
		/// </summary>
		private static DataTable EtikettenInDataTable( Artikel Artikel, bool NewBarcodeGfxMode,
		        ref List<string> PictureFiles,
		        ArrayList DocParams ) {
			// The columns match those in EtikettenInDataTableMitSn by name, with some differences.
			// Here Belegdatum and Herstellungsdatum are DateTime, and the drawing-number Code 128
			// column is named Zeichnungsnummer_CN_C128. There is no SerienNr_C128 column.
			DataTable Result = new DataTable( "Artikel" );

			DataColumn Bezeichnung = new DataColumn( "Bezeichnung",typeof( string ) );
			DataColumn BezeichnungC128 = new DataColumn( "Bezeichnung_C128",typeof( string ) );
			DataColumn Bezeichnung2 = new DataColumn( "Bezeichnung2",typeof( string ) );
			DataColumn Barcode = new DataColumn( "Barcode",typeof( string ) );
			DataColumn Herstellernr = new DataColumn( "Herstellernr",typeof( string ) );
			DataColumn Seriennr = new DataColumn( "Seriennr",typeof( string ) );
			DataColumn Chargennr = new DataColumn( "Chargennr",typeof( string ) );
			DataColumn Zeichnungsnr = new DataColumn( "Zeichnungsnr",typeof( string ) );
			DataColumn Artikelnummer = new DataColumn( "Artikelnummer",typeof( string ) );
			DataColumn Artikelnummer2 = new DataColumn( "Artikelnummer2",typeof( string ) );
			DataColumn Artikelnummer_C128 = new DataColumn( "Artikelnummer_C128",typeof( string ) );
			DataColumn Artikelnummer2_C128 = new DataColumn( "Artikelnummer2_C128",typeof( string ) );
			DataColumn Barcode_C128 = new DataColumn( "Barcode_C128",typeof( string ) );
			DataColumn ChargenNr_C128 = new DataColumn( "ChargenNr_C128",typeof( string ) );
			DataColumn ZeichnungsNrNC128 = new DataColumn( "Zeichnungsnummer_CN_C128", typeof( string ) );
			DataColumn GrafikpfadCnC128 = new DataColumn( "Grafikpfad_CN_C128",typeof( string ) );
			DataColumn GrafikpfadSnC128 = new DataColumn( "Grafikpfad_SN_C128",typeof( string ) );
			DataColumn GrafikpfadZnC128 = new DataColumn( "Grafikpfad_ZN_C128",typeof( string ) );
			DataColumn Grafikpfad2BezC128 = new DataColumn( "Grafikpfad2_CN_C128",typeof( string ) );
			DataColumn Grafikpfad2ChargeC128 = new DataColumn( "Grafikpfad2_SN_C128",typeof( string ) );
			DataColumn Grafikpfad2ZnC128 = new DataColumn( "Grafikpfad2_ZN_C128",typeof( string ) );
			DataColumn Kundenaufragsnummer = new DataColumn( "Kundenaufragsnummer",typeof( string ) );
			DataColumn Kundenpositionsnummer = new DataColumn( "Kundenpositionsnummer",typeof( string ) );
			DataColumn Herstellungsdatum = new DataColumn( "Herstellungsdatum",typeof( DateTime ) );
			DataColumn Belegdatum = new DataColumn( "Belegdatum",typeof( DateTime ) );
			DataColumn Restmenge = new DataColumn( "Restmenge",typeof( string ) );
			DataColumn Einheit = new DataColumn( "Einheit",typeof( string ) );
			DataColumn Version = new DataColumn( "Version",typeof( string ) );
			DataColumn Lager = new DataColumn( "Lager",typeof( string ) );
			DataColumn Kundenartikelnummer = new DataColumn( "Kundenartikelnummer", typeof( string ) );
			DataColumn KundenArtikelBezeichnung = new DataColumn( "KundenArtikelBezeichnung", typeof( string ) );
			DataColumn ArtikelWarenNummer = new DataColumn( "ArtikelWarenNummer", typeof( string ) );
			DataColumn KundenNummerBeleg = new DataColumn( "KundenNummerBeleg", typeof( int ) );
			DataColumn KundenBezeichnungBeleg = new DataColumn( "KundenBezeichnungBeleg", typeof( string ) );
			DataColumn BelegNummer = new DataColumn( "BelegNummer", typeof( int ) );
			DataColumn GeschäftspartnerBezeichnung = new DataColumn( "GeschäftspartnerBezeichnung", typeof( string ) );
			DataColumn GeschäftspartnerNummer = new DataColumn( "GeschäftspartnerNummer", typeof( int ) );
			DataColumn IstEinkaufBeleg = new DataColumn( "IstEinkaufBeleg", typeof( bool ) );

			Result.Columns.Add( Bezeichnung );
			Result.Columns.Add( BezeichnungC128 );
			Result.Columns.Add( Bezeichnung2 );
			Result.Columns.Add( Barcode );
			Result.Columns.Add( Herstellernr );
			Result.Columns.Add( Seriennr );
			Result.Columns.Add( Chargennr );
			Result.Columns.Add( Artikelnummer );
			Result.Columns.Add( Artikelnummer2 );
			Result.Columns.Add( Artikelnummer_C128 );
			Result.Columns.Add( Artikelnummer2_C128 );
			Result.Columns.Add( Barcode_C128 );
			Result.Columns.Add( ChargenNr_C128 );
			Result.Columns.Add( ZeichnungsNrNC128 );
			Result.Columns.Add( GrafikpfadCnC128 );
			Result.Columns.Add( GrafikpfadSnC128 );
			Result.Columns.Add( GrafikpfadZnC128 );
			Result.Columns.Add( Grafikpfad2BezC128 );
			Result.Columns.Add( Grafikpfad2ChargeC128 );
			Result.Columns.Add( Grafikpfad2ZnC128 );
			Result.Columns.Add( Lager );
			Result.Columns.Add( Kundenaufragsnummer );
			Result.Columns.Add( Kundenpositionsnummer );
			Result.Columns.Add( Zeichnungsnr );
			Result.Columns.Add( Belegdatum );
			Result.Columns.Add( Herstellungsdatum );
			Result.Columns.Add( Restmenge );
			Result.Columns.Add( Einheit );
			Result.Columns.Add( Version );
			Result.Columns.Add( Kundenartikelnummer );
			Result.Columns.Add( KundenArtikelBezeichnung );
			Result.Columns.Add( ArtikelWarenNummer );
			Result.Columns.Add( KundenNummerBeleg );
			Result.Columns.Add( KundenBezeichnungBeleg );
			Result.Columns.Add( BelegNummer );
			Result.Columns.Add( GeschäftspartnerBezeichnung );
			Result.Columns.Add( GeschäftspartnerNummer );
			Result.Columns.Add( IstEinkaufBeleg );

			// Defaults used when no dialog values are given: one label, the article's VKEinheit as
			// unit and a remaining quantity of 1.
			int Anzahl = 1;
			string Einheitdurchreichen = Artikel.BasisArtikel.VKEinheit;
			decimal Restmenge1 = 1;

			// DocParams is read by position, not by name. Index 0 must hold a decimal quantity,
			// index 1 a string unit and index 2 an int copy count. The unboxing casts throw when a
			// value has another type, so the list order matters here although the sub-mask search
			// in Etikettendruck ignores it.
			if( DocParams != null ) {
				Anzahl = (int)((FormParam)DocParams[2]).val;
				Einheitdurchreichen = (string)((FormParam)DocParams[1]).val;
				Restmenge1 = (decimal)((FormParam)DocParams[0]).val;
			}

			DataRow Row = Result.NewRow();

			// Columns this label does not fill are set to empty strings. The customer, document
			// and partner columns are never assigned in this method, so they stay DBNull.
			Row[Seriennr] = "";
			Row[Chargennr] = "";
			Row[ChargenNr_C128] = "";
			Row[ZeichnungsNrNC128] = "";

			Row[GrafikpfadCnC128] = "";
			Row[GrafikpfadSnC128] = "";
			Row[GrafikpfadZnC128] = "";
			Row[Grafikpfad2BezC128] = "";
			Row[Grafikpfad2ChargeC128] = "";
			Row[Grafikpfad2ZnC128] = "";

			// Each code value is stored twice: as plain text and, in the matching _C128 column, as
			// a Code 128 encoded string run through Encode4RTF. A null value leaves both columns
			// empty.
			if( Artikel.Barcode != null ) {
				Row[Barcode] = Artikel.Barcode;
				Row[Barcode_C128] = Misc.Encode4RTF( Code128.Encode( Artikel.Barcode ) );
			} else {
				Row[Barcode] = "";
				Row[Barcode_C128] = "";
			}


			if( Artikel.Artikelnummer != null ) {
				Row[Artikelnummer] = Artikel.Artikelnummer;
				Row[Artikelnummer_C128] = Misc.Encode4RTF( Code128.Encode( Artikel.Artikelnummer ) );
			} else {
				Row[Artikelnummer] = "";
				Row[Artikelnummer_C128] = "";
			}

			if( Artikel.Artikelnummer2 != null ) {
				Row[Artikelnummer2] = Artikel.Artikelnummer2;
				Row[Artikelnummer2_C128] = Misc.Encode4RTF( Code128.Encode( Artikel.Artikelnummer2 ) );
			} else {
				Row[Artikelnummer2] = "";
				Row[Artikelnummer2_C128] = "";
			}

			// A drawing-number barcode image is created only when the old graphics mode is active.
			// The size follows the printer resolution: EtikettenDruckerDPI 203 gives Label70x35mm,
			// and any other value, for example 300, gives Label35x15mm. A non-empty path goes into
			// PictureFiles so that Drucken can delete the file or pass it on.
			if( Artikel.Zeichnungsnummer != null && !NewBarcodeGfxMode ) {
				LabelSize Size = ZephirEinrichtung.GetEinrichtung().EtikettenDruckerDPI == 203 ? LabelSize.Label70x35mm : LabelSize.Label35x15mm;
				string GrafikpfadBarcodeCn = LagerBarcode.GeneriereBarcodeUndGrafik_Code128( Artikel.Zeichnungsnummer, false, Size );
				Row[GrafikpfadZnC128] = GrafikpfadBarcodeCn;
				if( GrafikpfadBarcodeCn != "" && PictureFiles != null ) {
					PictureFiles.Add( GrafikpfadBarcodeCn );
				}
			}

			BasisArtikel BA = Artikel.BasisArtikel;

			Row[Bezeichnung] = Artikel.Bezeichnung ?? "";
			Row[BezeichnungC128] = Misc.Encode4RTF( Code128.Encode( Artikel.Bezeichnung ) );
			Row[Bezeichnung2] = Artikel.Beschreibung ?? "";
			Row[Herstellernr] = Artikel.Herstellernummer ?? "";
			Row[Zeichnungsnr] = BA.Zeichnungsnummer ?? "";
			Row[Version] = BA.Version ?? "";
			// Unit and remaining quantity come from the dialog values when DocParams was given,
			// otherwise from the defaults above.
			Row[Einheit] = Einheitdurchreichen;
			Row[Restmenge] = Restmenge1;
			Row[ArtikelWarenNummer] = BA.WarenNummer;
			// A storage location is shown only for articles with Bestandführung; otherwise, or
			// when TempDefaultLager is null, Lager is an empty string.
			LagerPlatz Lag = Artikel.BasisArtikel.Bestandführung ? Artikel.TempDefaultLager : null;
			Row[Lager] = Lag == null ? "" : Lag.FullName;


			Result.Rows.Add( Row );
			// The first row is added once and Anzahl-1 copies follow, each taking the same
			// ItemArray values. For example, Anzahl 3 gives three identical rows, while Anzahl 0
			// or below still leaves the single row.
			for( int t=0; t<Anzahl-1; t++ ) {
				DataRow Row1 = Result.NewRow();
				Row1.ItemArray = Row.ItemArray;
				Result.Rows.Add( Row1 );
			}
			return Result;
		}

		/// <summary>
		/// Builds the table for EtikettendruckMitSn: each non-null entry adds EtikettenProCharge
		/// rows, and null entries add none. For example, two entries with counts 2 and 3 give five
		/// rows, and a count of 0 or below adds nothing for that entry.
		/// </summary>
		private static DataTable EtikettenInDataTableMitSn(
		    EtikettenDruckDaten[] Daten, bool NewBarcodeGfxMode,
		    ref List<string> PictureFiles ) {
			DataTable Result = new DataTable( "Artikel" );

			DataColumn Bezeichnung = new DataColumn( "Bezeichnung",typeof( string ) );
			DataColumn BezeichnungC128 = new DataColumn( "Bezeichnung_C128",typeof( string ) );
			DataColumn Bezeichnung2 = new DataColumn( "Bezeichnung2",typeof( string ) );
			DataColumn Barcode = new DataColumn( "Barcode",typeof( string ) );
			DataColumn Seriennr = new DataColumn( "Seriennr",typeof( string ) );
			DataColumn Chargennr = new DataColumn( "Chargennr",typeof( string ) );
			DataColumn Herstellernr = new DataColumn( "Herstellernr",typeof( string ) );
			DataColumn Zeichnungsnr = new DataColumn( "Zeichnungsnr",typeof( string ) );
			DataColumn Version = new DataColumn( "Version",typeof( string ) );
			DataColumn Artikelnummer = new DataColumn( "Artikelnummer",typeof( string ) );
			DataColumn Artikelnummer2 = new DataColumn( "Artikelnummer2",typeof( string ) );
			DataColumn Artikelnummer_C128 = new DataColumn( "Artikelnummer_C128",typeof( string ) );
			DataColumn Artikelnummer2_C128 = new DataColumn( "Artikelnummer2_C128",typeof( string ) );
			DataColumn Barcode_C128 = new DataColumn( "Barcode_C128",typeof( string ) );
			DataColumn SerienNr_C128 = new DataColumn( "SerienNr_C128",typeof( string ) );
			DataColumn ChargenNr_C128 = new DataColumn( "ChargenNr_C128",typeof( string ) );
			DataColumn ZeichnungsNr_C128 = new DataColumn( "ZeichnungsNr_C128",typeof( string ) );
			DataColumn GrafikpfadCnC128 = new DataColumn( "Grafikpfad_CN_C128",typeof( string ) );
			DataColumn GrafikpfadSnC128 = new DataColumn( "Grafikpfad_SN_C128",typeof( string ) );
			DataColumn GrafikpfadZnC128 = new DataColumn( "Grafikpfad_ZN_C128",typeof( string ) );
			DataColumn Grafikpfad2BezC128 = new DataColumn( "Grafikpfad2_CN_C128",typeof( string ) );
			DataColumn Grafikpfad2ChargeC128 = new DataColumn( "Grafikpfad2_SN_C128",typeof( string ) );
			DataColumn Grafikpfad2ZnC128 = new DataColumn( "Grafikpfad2_ZN_C128",typeof( string ) );
			DataColumn Lager = new DataColumn( "Lager",typeof( string ) );
			DataColumn Kundenaufragsnummer = new DataColumn( "Kundenaufragsnummer",typeof( string ) );
			DataColumn Kundenpositionsnummer = new DataColumn( "Kundenpositionsnummer",typeof( string ) );
			DataColumn Belegdatum = new DataColumn( "Belegdatum",typeof( string ) );
			DataColumn Herstellungsdatum = new DataColumn( "Herstellungsdatum",typeof( string ) );
			DataColumn Restmenge = new DataColumn( "Restmenge",typeof( string ) );
			DataColumn Einheit = new DataColumn( "Einheit",typeof( string ) );
			DataColumn Kundenartikelnummer = new DataColumn( "Kundenartikelnummer", typeof( string ) );
			DataColumn KundenArtikelBezeichnung = new DataColumn( "KundenArtikelBezeichnung", typeof( string ) );
			DataColumn ArtikelWarenNummer = new DataColumn( "ArtikelWarenNummer", typeof( string ) );
			DataColumn KundenNummerBeleg = new DataColumn( "KundenNummerBeleg", typeof( int ) );
			DataColumn KundenBezeichnungBeleg = new DataColumn( "KundenBezeichnungBeleg", typeof( string ) );
			DataColumn BelegNummer = new DataColumn( "BelegNummer", typeof( int ) );
			DataColumn GeschäftspartnerBezeichnung = new DataColumn( "GeschäftspartnerBezeichnung", typeof( string ) );
			DataColumn GeschäftspartnerNummer = new DataColumn( "GeschäftspartnerNummer", typeof( int ) );
			DataColumn IstEinkaufBeleg = new DataColumn( "IstEinkaufBeleg", typeof( bool ) );

			Result.Columns.Add( Bezeichnung );
			Result.Columns.Add( BezeichnungC128 );
			Result.Columns.Add( Bezeichnung2 );
			Result.Columns.Add( Barcode );
			Result.Columns.Add( Herstellernr );
			Result.Columns.Add( Seriennr );
			Result.Columns.Add( Chargennr );
			Result.Columns.Add( Zeichnungsnr );
			Result.Columns.Add( Version );
			Result.Columns.Add( Artikelnummer );
			Result.Columns.Add( Artikelnummer2 );
			Result.Columns.Add( Artikelnummer_C128 );
			Result.Columns.Add( Artikelnummer2_C128 );
			Result.Columns.Add( Barcode_C128 );
			Result.Columns.Add( SerienNr_C128 );
			Result.Columns.Add( ChargenNr_C128 );
			Result.Columns.Add( ZeichnungsNr_C128 );
			Result.Columns.Add( GrafikpfadCnC128 );
			Result.Columns.Add( GrafikpfadSnC128 );
			Result.Columns.Add( GrafikpfadZnC128 );
			Result.Columns.Add( Grafikpfad2BezC128 );
			Result.Columns.Add( Grafikpfad2ChargeC128 );
			Result.Columns.Add( Grafikpfad2ZnC128 );
			Result.Columns.Add( Lager );
			Result.Columns.Add( Kundenaufragsnummer );
			Result.Columns.Add( Kundenpositionsnummer );
			Result.Columns.Add( Belegdatum );
			Result.Columns.Add( Herstellungsdatum );
			Result.Columns.Add( Restmenge );
			Result.Columns.Add( Einheit );
			Result.Columns.Add( Kundenartikelnummer );
			Result.Columns.Add( KundenArtikelBezeichnung );
			Result.Columns.Add( ArtikelWarenNummer );
			Result.Columns.Add( KundenNummerBeleg );
			Result.Columns.Add( KundenBezeichnungBeleg );
			Result.Columns.Add( BelegNummer );
			Result.Columns.Add( GeschäftspartnerBezeichnung );
			Result.Columns.Add( GeschäftspartnerNummer );
			Result.Columns.Add( IstEinkaufBeleg );
			// row and artikelnummer2Tmp are reused across iterations, but each row is created
			// fresh by NewRow, so no values carry over from a previous label.
			string artikelnummer2Tmp = "";
			Artikel supportArtikel = null;
			DataRow row = null;
			BasisArtikel BA;
			// Entries with a batch or drawing number take the first branch, which can create
			// barcode image files; all other entries take the second branch, which sets the
			// graphic path columns to empty strings.
			foreach( EtikettenDruckDaten Eddat in Daten ) {
				if( Eddat != null ) {
					supportArtikel = Eddat.Artikel;
					// When called from EtikettendruckMitSn, supportArtikel is set here, because
					// that method already returned for any non-null entry with a null Artikel.
					BA = supportArtikel.BasisArtikel;
					if( !String.IsNullOrEmpty( Eddat.Chargennr ) || !String.IsNullOrEmpty( Eddat.Zeichnungsnr ) ) {
						for( int t=1; t<=Eddat.EtikettenProCharge; t++ ) {
							row = Result.NewRow();

							if( String.IsNullOrEmpty( supportArtikel.Barcode ) ) {
								row[Barcode] = "";
								row[Barcode_C128] = "";
							} else {
								row[Barcode] = supportArtikel.Barcode;
								row[Barcode_C128] = Misc.Encode4RTF( Code128.Encode( supportArtikel.Barcode ) );
							}


							if( String.IsNullOrEmpty( supportArtikel.Artikelnummer ) ) {
								row[Artikelnummer] = "";
								row[Artikelnummer_C128] = "";
							} else {
								row[Artikelnummer] = supportArtikel.Artikelnummer;
								row[Artikelnummer_C128] = Misc.Encode4RTF( Code128.Encode( supportArtikel.Artikelnummer ) );
							}

							// An entry's own Artikelnummer2 takes priority over the article's; an
							// empty one falls back to the article value, and an empty result
							// clears both columns.
							artikelnummer2Tmp = String.IsNullOrEmpty( Eddat.Artikelnummer2 ) ? supportArtikel.Artikelnummer2 : Eddat.Artikelnummer2;

							if( String.IsNullOrEmpty( artikelnummer2Tmp ) ) {
								row[Artikelnummer2] = "";
								row[Artikelnummer2_C128] = "";
							} else {
								row[Artikelnummer2] = artikelnummer2Tmp;
								row[Artikelnummer2_C128] = Misc.Encode4RTF( Code128.Encode( artikelnummer2Tmp ) );
							}

							if( String.IsNullOrEmpty( Eddat.Seriennr ) ) {
								row[Seriennr] = "";
								row[SerienNr_C128] = "";
							} else {
								row[Seriennr] = Eddat.Seriennr;
								row[SerienNr_C128] = Misc.Encode4RTF( Code128.Encode( Eddat.Seriennr ) );
							}

							// A batch number fills its text and Code 128 columns. In the old
							// graphics mode it also gets an image file, sized by printer DPI as
							// for the drawing number below, and the file's path goes into
							// PictureFiles.
							if( String.IsNullOrEmpty( Eddat.Chargennr ) ) {
								row[Chargennr] = "";
								row[ChargenNr_C128] = "";
								row[GrafikpfadCnC128] = "";
							} else {
								row[Chargennr] = Eddat.Chargennr;
								row[ChargenNr_C128] = Misc.Encode4RTF( Code128.Encode( Eddat.Chargennr ) );

								if( !NewBarcodeGfxMode ) {
									LabelSize Size = ZephirEinrichtung.GetEinrichtung().EtikettenDruckerDPI == 203 ? LabelSize.Label70x35mm : LabelSize.Label35x15mm;
									string GrafikpfadChargenBarcode = LagerBarcode.GeneriereBarcodeUndGrafik_Code128( Eddat.Chargennr, false, Size );
									row[GrafikpfadCnC128] = GrafikpfadChargenBarcode;
									if( GrafikpfadChargenBarcode != "" && PictureFiles != null ) {
										PictureFiles.Add( GrafikpfadChargenBarcode );
									}
								}
							}

							// Without a drawing number on the entry, drawing number and version
							// fall back to the BasisArtikel values and the Code 128 column stays
							// empty. With one, the entry's Version is used, and a null Version
							// becomes an empty string.
							if( String.IsNullOrEmpty( Eddat.Zeichnungsnr ) ) {
								row[Zeichnungsnr] = BA.Zeichnungsnummer ?? "";
								row[Version] = BA.Version ?? "";
								row[ZeichnungsNr_C128] = "";
							} else {
								row[Zeichnungsnr] = Eddat.Zeichnungsnr;
								row[Version] = Eddat.Version ?? "";
								row[ZeichnungsNr_C128] = Misc.Encode4RTF( Code128.Encode( Eddat.Zeichnungsnr ) );
								if( !NewBarcodeGfxMode ) {
									LabelSize Size = ZephirEinrichtung.GetEinrichtung().EtikettenDruckerDPI == 203 ? LabelSize.Label70x35mm : LabelSize.Label35x15mm;
									string GrafikpfadZeichnungsBarcode = LagerBarcode.GeneriereBarcodeUndGrafik_Code128( Eddat.Zeichnungsnr, false, Size );
									row[GrafikpfadZnC128] = GrafikpfadZeichnungsBarcode;
									if( GrafikpfadZeichnungsBarcode != "" && PictureFiles != null ) {
										PictureFiles.Add( GrafikpfadZeichnungsBarcode );
									}
								}
							}
							// Bezeichnung uses the entry text first; its Code 128 form is encoded
							// from the value already stored in the row, so it matches the text on
							// the label.
							row[Bezeichnung] = String.IsNullOrEmpty( Eddat.Bezeichnung1 ) ? supportArtikel.Bezeichnung ?? "" : Eddat.Bezeichnung1;
							row[BezeichnungC128] = Misc.Encode4RTF( Code128.Encode( row[Bezeichnung] as string ) );
							row[Bezeichnung2] = String.IsNullOrEmpty( Eddat.Bezeichnung2 ) ? supportArtikel.Beschreibung ?? "" : Eddat.Bezeichnung2;
							row[Herstellernr] = supportArtikel.Herstellernummer ?? "";
							LagerPlatz Lag = supportArtikel.BasisArtikel.Bestandführung ? supportArtikel.TempDefaultLager : null;
							row[Lager] = Lag == null ? "" : Lag.FullName;
							// Customer, document and partner values are copied from the entry as
							// they are, with no fallback to the article.
							row[Kundenaufragsnummer] = Eddat.Kundenaufragsnummer;
							row[Kundenpositionsnummer] = Eddat.KundenPositionsNummer;
							row[Belegdatum] = Eddat.Belegdatum;
							row[Herstellungsdatum] = Eddat.Herstellungsdatum;
							// The quantity is stored as text formatted with n2 in the current
							// culture. For example, 1234.5 becomes 1,234.50 under an English
							// culture.
							row[Restmenge] = Eddat.Menge.ToString( "n2" );
							row[Einheit] = Eddat.Einheit;
							row[Kundenartikelnummer] = Eddat.Kundenartikelnummer;
							row[KundenArtikelBezeichnung] = Eddat.Kundenartikelbezeichnung;
							row[KundenBezeichnungBeleg] = Eddat.Kundenbezeichnungbeleg;
							row[KundenNummerBeleg] = Eddat.KundenNummerbeleg;
							row[ArtikelWarenNummer] = Eddat.ArtikelWarenNummer;
							row[BelegNummer] = Eddat.BelegNummer;
							row[GeschäftspartnerBezeichnung] = Eddat.GeschäftspartnerBezeichnung;
							row[GeschäftspartnerNummer] = Eddat.GeschäftspartnerNummer;
							row[IstEinkaufBeleg] = Eddat.IstEinkaufBeleg;
							Result.Rows.Add( row );
						}
					} else {
						// Second branch: the entry has neither a batch nor a drawing number, so
						// rows get the same text and Code 128 fields as above but no image files
						// are created.
						for( int t=1; t<=Eddat.EtikettenProCharge; t++ ) {
							row = Result.NewRow();

							if( String.IsNullOrEmpty( supportArtikel.Barcode ) ) {
								row[Barcode] = "";
								row[Barcode_C128] = "";
							} else {
								row[Barcode] = supportArtikel.Barcode;
								row[Barcode_C128] = Misc.Encode4RTF( Code128.Encode( supportArtikel.Barcode ) );
							}
							if( String.IsNullOrEmpty( supportArtikel.Artikelnummer ) ) {
								row[Artikelnummer] = "";
								row[Artikelnummer_C128] = "";
							} else {
								row[Artikelnummer] = supportArtikel.Artikelnummer;
								row[Artikelnummer_C128] = Misc.Encode4RTF( Code128.Encode( supportArtikel.Artikelnummer ) );
							}

							artikelnummer2Tmp = String.IsNullOrEmpty( Eddat.Artikelnummer2 ) ? supportArtikel.Artikelnummer2 : Eddat.Artikelnummer2;

							if( String.IsNullOrEmpty( artikelnummer2Tmp ) ) {
								row[Artikelnummer2] = "";
								row[Artikelnummer2_C128] = "";
							} else {
								row[Artikelnummer2] = artikelnummer2Tmp;
								row[Artikelnummer2_C128] = Misc.Encode4RTF( Code128.Encode( artikelnummer2Tmp ) );
							}

							if( String.IsNullOrEmpty( Eddat.Seriennr ) ) {
								row[Seriennr] = "";
								row[SerienNr_C128] = "";
							} else {
								row[Seriennr] = Eddat.Seriennr;
								row[SerienNr_C128] = Misc.Encode4RTF( Code128.Encode( Eddat.Seriennr ) );
							}

							if( String.IsNullOrEmpty( Eddat.Chargennr ) ) {
								row[Chargennr] = "";
								row[ChargenNr_C128] = "";
							} else {
								row[Chargennr] = Eddat.Chargennr;
								row[ChargenNr_C128] = Misc.Encode4RTF( Code128.Encode( Eddat.Chargennr ) );
							}

							// In this branch the graphic path columns are set to empty strings
							// explicitly.
							row[GrafikpfadCnC128] = "";
							row[Grafikpfad2BezC128] = "";

							row[GrafikpfadSnC128] = "";
							row[Grafikpfad2ChargeC128] = "";

							if( String.IsNullOrEmpty( Eddat.Zeichnungsnr ) ) {
								row[Zeichnungsnr] = BA.Zeichnungsnummer ?? "";
								row[Version] = BA.Version ?? "";
							} else {
								row[Zeichnungsnr] = Eddat.Zeichnungsnr;
								row[Version] = Eddat.Version ?? "";
								row[ZeichnungsNr_C128] = Misc.Encode4RTF( Code128.Encode( Eddat.Zeichnungsnr ) );
							}

							row[GrafikpfadZnC128] = "";
							row[Grafikpfad2ZnC128] = "";
							row[Bezeichnung] = String.IsNullOrEmpty( Eddat.Bezeichnung1 ) ? supportArtikel.Bezeichnung ?? "" : Eddat.Bezeichnung1;
							row[BezeichnungC128] = Misc.Encode4RTF( Code128.Encode( row[Bezeichnung] as string ) );
							row[Bezeichnung2] = String.IsNullOrEmpty( Eddat.Bezeichnung2 ) ? supportArtikel.Beschreibung ?? "" : Eddat.Bezeichnung2;
							row[Herstellernr] = supportArtikel.Herstellernummer ?? "";
							LagerPlatz Lag = supportArtikel.BasisArtikel.Bestandführung ? supportArtikel.TempDefaultLager : null;
							row[Lager] = Lag == null ? "" : Lag.FullName;
							row[Kundenaufragsnummer] = Eddat.Kundenaufragsnummer;
							row[Kundenpositionsnummer] = Eddat.KundenPositionsNummer;
							row[Belegdatum] = Eddat.Belegdatum;
							row[Herstellungsdatum] = Eddat.Herstellungsdatum;
							row[Restmenge] = Eddat.Menge.ToString( "n2" );
							row[Einheit] = Eddat.Einheit;
							row[Kundenartikelnummer] = Eddat.Kundenartikelnummer;
							row[KundenArtikelBezeichnung] = Eddat.Kundenartikelbezeichnung;
							row[KundenBezeichnungBeleg] = Eddat.Kundenbezeichnungbeleg;
							row[KundenNummerBeleg] = Eddat.KundenNummerbeleg;
							row[ArtikelWarenNummer] = Eddat.ArtikelWarenNummer;
							row[BelegNummer] = Eddat.BelegNummer;
							row[GeschäftspartnerBezeichnung] = Eddat.GeschäftspartnerBezeichnung;
							row[GeschäftspartnerNummer] = Eddat.GeschäftspartnerNummer;
							row[IstEinkaufBeleg] = Eddat.IstEinkaufBeleg;
							Result.Rows.Add( row );
						}
					}
				}
			}
			return Result;
		}

		/// <summary>
		/// Disposes the form that raised FormClosed through its IPreviewForm interface; the sender
		/// must implement IPreviewForm or the cast throws.
		/// </summary>
		private static void pf_FormClosed( object sender, FormClosedEventArgs e ) {
			((IPreviewForm)sender).Dispose();
		}
	}
}
