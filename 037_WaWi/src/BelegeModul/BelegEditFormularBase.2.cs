/*
 * Sets up the edit window for one business document and keeps its total weight in step with the
 * document's positions. The full constructor formats amount fields to the currency's decimal
 * places and adds toolbar buttons and menus according to document type, licence counts and role
 * permissions. It then calls Laden with the document, installs change handlers, and finishes by
 * wiring the weight control. GesamtGewichtberechnen sums weights with SQL queries, either from
 * variants or from bill-of-material components. The field eOldEinheit is shared with
 * ucGewichtGesamt_ContentChanged, which converts the shown weight whenever the user picks another
 * unit.
 */
using System;
using WindowsControlLibrary.Misc;
using System.Windows.Forms;
using System.Data;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using LagerModul;
using WindowsControlLibrary;
using FiBuModul.Base;
using WindowsControlLibrary.Belege;
using WaWi.Pakete;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.SpecialControls.Einheiten;


namespace BelegeModul
{
	public partial class BelegEditFormularBase : ZephirBaseForm
	{
		#region CALL API
		#endregion
		#region Constructors & Desctructors
		/// <summary>
		/// Parameterless constructor: passes no licence type and role "00" to the base form, and
		/// only builds the designer controls.
		/// </summary>
		public BelegEditFormularBase() : base( CallaTia.LizenzTyp.Keine, "00" )
		{
			InitializeComponent();
			if( User.Current == null )
				return ;
		}

		/// <summary>
		/// Prepares the form for the given document: currency decimals, buttons and menus allowed
		/// by licences and permissions, loading the document, and position, contract and shipping
		/// information.
		/// </summary>
		public BelegEditFormularBase( IBeleg beleg, CallaTia.LizenzTyp lztp, string Rolle, BelegeFormularBase belegeFormular, bool IstVerkaufsbelegeAufrufer) : base( (User)User.Current, lztp, Rolle )
		{
			// Taken from the document's currency before any control exists, because every amount
			// format below is built from it.
			this.wnks = beleg.Währung.Nachkommastellen;
			this.IstVerkaufsbelegeAufrufer = IstVerkaufsbelegeAufrufer;
			this.belegeFormular = belegeFormular;
			if(this.belegeFormular != null)
			{
				// Subscribed before InitializeComponent so the parent list form is told whenever
				// this editor closes.
				this.Closed += new EventHandler(belegeFormular.EditForm_Closed);
			}
			InitializeComponent();
			ucProjekt.TextBoxWidth = 40;
			// The format is "n" plus the currency's decimal places, so two decimals give "n2" and
			// zero decimals give "n0".
			tbNettoGesamtwert.Format = "n"+ this.wnks;
			tbSteuer.Format = "n"+ this.wnks;
			tbBruttoGesamtwert.Format = "n"+ this.wnks;
			tbStSchlGesamtwertNetto2.Format = "n"+ this.wnks;
			tbStSchlGesamtwertBrutto1.Format = "n"+ this.wnks;
			tbStSchlGesamtwertNetto1.Format = "n"+ this.wnks;
			tbStSchlGesamtwertBrutto3.Format = "n"+ this.wnks;
			tbStSchlGesamtwertBrutto2.Format = "n"+ this.wnks;
			tbSteuerschlüsselbetrag1.Format = "n"+ this.wnks;
			tbSteuerschlüsselbetrag2.Format = "n"+ this.wnks;
			tbSteuerschlüsselbetrag3.Format = "n"+ this.wnks;
			tbStSchlGesamtwertNetto3.Format = "n"+ this.wnks;
			tbSkontobetrag2.Format = "n"+ this.wnks;
			tbSkontobetrag1.Format = "n"+ this.wnks;
			tbSkontiert2.Format = "n"+ this.wnks;
			tbSkontiert1.Format = "n"+ this.wnks;
			tbRohgewinnPos.Format = "n"+ this.wnks;
			tbMargePos.Format = "n"+ this.wnks;
			tbMarge.Format = "n"+ this.wnks;
			tbRohgewinn.Format = "n"+ this.wnks;
			tbBelegpreis.Format = "n"+ this.wnks;

			ucAnschrift.cobLand.DropDownClosed += new EventHandler(cobland_DropDownClosed);

			miGAEBXML = new System.Windows.Forms.MenuItem(Sprachtools.Translate( "GAEB-Datei" ),  new System.EventHandler( miGAEBXML_Click ));
			miExportXML = new System.Windows.Forms.MenuItem(Sprachtools.Translate( "Export XML" ),  new System.EventHandler( miExportXML_Click ));

			AutoLeaveEditiermodus = false;

			ucGeschäftspartner.GeschäftspartnerTyp = GetGeschäftspartnerTyp();

			lvPositionen.Name = "lv" + BelegTypenEnum.GetByID(beleg.BelegTyp).Bezeichnung;

			InitZephirBaseClass( null, tcFormular, false );

			if( ( beleg.BelegTyp == BelegTyp.Gutschrift ) || ( beleg.BelegTyp == BelegTyp.Rücklieferschein ) )
			{
				focusableGroupBox1.Text = "Absenderanschriften";
			}

		
			cobZahlungsart.Items.AddRange( ZahlungsArt.GetValues() );

			// Reloaded first so the price list choices come from the current store settings and
			// not from an older copy.
			LagerEinrichtung.GetEinrichtung().Reload();
			cobPreisliste.Items.AddRange( LagerEinrichtung.GetEinrichtung().Preislisten );
			
			buNeu.Style = ToolBarButtonStyle.DropDownButton;
			buNeu.DropDownMenu = menuNeu;

			buÜbernehmen = new ToolBarButton( "Übernahme" );
			buÜbernehmen.ImageIndex = AddImageToImageList( imageList2.Images[ 1 ] );
			// Insert positions matter: Übernahme goes to 7 and Übergabe to 8, and the buttons
			// added later at 9 move whatever already sits there one place to the right.
			toolBar.Buttons.Insert( 7, buÜbernehmen );
			buÜbernehmen.ToolTipText = Sprachtools.Translate( "Übernimmt Positionen von einem anderen Beleg in diesen Beleg - {0}", ZephirTastenBelegung.GetKey( ZephirKeyActions.Übernehmen ) );
			buÜbernehmen.Enabled = PermSet.Edit;

			buÜberführen = new ToolBarButton( "Übergabe" );
			buÜberführen.ImageIndex = AddImageToImageList( imageList2.Images[ 3 ] );
			toolBar.Buttons.Insert( 8, buÜberführen );
			buÜberführen.ToolTipText = Sprachtools.Translate( "Überführt diesen Beleg komplett - {0}", ZephirTastenBelegung.GetKey( ZephirKeyActions.Abschließen ) );
			buÜberführen.Style = ToolBarButtonStyle.DropDownButton;
			buÜberführen.DropDownMenu = ÜberführungsMenu;
			buÜberführen.Enabled = PermSet.Edit;

			// Bills of material and revisions are not invoiced, so billing and posting tabs and
			// payment terms are disabled or hidden for them.
			if( beleg != null )
				if( beleg.BelegTyp == BelegTyp.Stückliste || beleg.BelegTyp == BelegTyp.Revision)
				{
					tabPageFaktura.Enabled = false;
					tabPageVerbuchungsschema.Enabled = false;
					ucZahlungbedingungen.Visible = false;
					label19.Visible = false;

				}
			// The provision menu item is shown only when at least one licence of that type exists.
			miBeistellung.Visible = CallaTia.Lizenzen.GetLicenseCount(CallaTia.LizenzTyp.Beistellung) > 0;

			miBelegDrucken = new MenuItem( Sprachtools.Translate( "Belegdruck" ) );
			miEtikettDrucken = new MenuItem( Sprachtools.Translate( "Etikettendruck..." ) );

			miBelegDrucken.Click += new EventHandler( miBelegDrucken_Click );
			miEtikettDrucken.Click += new EventHandler( miEtikettDrucken_Click );


			cmDrucken = new ContextMenu();
			cmDrucken.MenuItems.Add( miBelegDrucken );
			cmDrucken.MenuItems.Add( miEtikettDrucken );
			
			buDrucken.Style = ToolBarButtonStyle.DropDownButton;
			buDrucken.DropDownMenu = cmDrucken;

			// Repair is enabled only for two fixed user names and not through role permissions.
			miReparieren.Enabled = user.Username == "boss" || user.Username == "admin";

			// The shipping button needs edit rights on role "C9" and a logistics setup that
			// reports itself as set up, and it is added only for customer orders, delivery notes,
			// invoices, credit notes and return delivery notes.
			if (user.RolePermission("C9", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.Edit))
			{
				var dbLogic = new Logistik.LogistikEinrichtung();
				if (dbLogic.Eingerichtet)
				{
					if((beleg.BelegTyp == BelegTyp.AuftragKunde)||(beleg.BelegTyp == BelegTyp.Lieferschein)||(beleg.BelegTyp == BelegTyp.Rechnung)||(beleg.BelegTyp == BelegTyp.Gutschrift)||(beleg.BelegTyp == BelegTyp.Rücklieferschein))
					{
						buSenden = new ToolBarButton("Versand");
						buSenden.ImageIndex = AddImageToImageList(imageList.Images[20]);
						toolBar.Buttons.Insert(9, buSenden);
						buSenden.ToolTipText = Sprachtools.Translate("Übergibt den Beleg an die Transportdienstsoftware");
						// The button is clickable only when the document passes the package test;
						// otherwise it is shown but disabled.
						if (WaWi.Pakete.Senden.BelegPaketTest(beleg, dbConn, false))
							buSenden.Enabled = true;
						else
							buSenden.Enabled = false;
						dateVersendet.Visible = true;
						zlbVersendet.Visible = true;
					}
				}
			}
			
			ucAnschrift.User = user;
			ucZahlungbedingungen.User = user;
			ucBetreuer.User = user;
			ucBearbeiter.User = user;
			ucGeschäftspartner.User = user;
			ucGeschäftspartner.AnspVorauswahl += new GeschäftspartnerModul.AnspVorauswahlEventHandler(AnspVorauswahl);
			ucSteuerSchlüssel1.User = user;
			ucSteuerSchlüssel2.User = user;
			ucSteuerSchlüssel3.User = user;
			ucDefaultKostenstelle.user = user;
			ucDefaultKostenträger.user = user;
			ucDefaultLager.User = user;
			ucVertreter1.User = user;
			ucVertreter2.User = user;

			ucBelegDruckeinstellungen.FillBelegKopfDruckAnsicht(beleg.BelegTyp);

			ucDefaultKostenstelle.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle;
			ucDefaultKostenstelle2.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle;
			ucDefaultKostenstelle3.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenstelle;
			ucDefaultKostenträger.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger;
			ucDefaultKostenträger2.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger;
			ucDefaultKostenträger3.Typ = FiBuModul.Kostenstelle.KstKtrTyp.Kostenträger;
			cobBruttoNetto.Items.AddRange( BruttoNetto.GetValues() );

			cobWährung.SetContent("Währung", dbConn, "waehrung", "waehrungID", "aKuerzel");
			cobWährung.AllowEmpty = false;

			cobAngebotsstatus.SetContent("Anbebotsstatus", dbConn, Fenvito.Dal.Schema.Tables.Angebotablehnungsgrund.TableName, Fenvito.Dal.Schema.Tables.Angebotablehnungsgrund.PrimaryKey.ColumnName, Fenvito.Dal.Schema.Tables.Angebotablehnungsgrund.aBez.ColumnName);


			// The document is loaded before change handlers are installed, and the two checkboxes
			// for closed and archived are then taken out of change tracking again.
			Laden( beleg );

			if(this.beleg.BelegTyp == BelegTyp.Bestellung || this.beleg.BelegTyp == BelegTyp.Anfrage)
				ucGeschäftspartner.BestellungOffen = true;

			ChangedHandlerInstallieren( this );
			ChangedHandlerDeinstallieren( cbAbgeschlossen );
			ChangedHandlerDeinstallieren( cbArchiv );

			this.lvPositionen.MultiSelect = true;

			buAbschließen = new ToolBarButton( "Funktionen" );
			buAbschließen.ImageIndex = AddImageToImageList( imageList2.Images[ 2 ] );
			buAbschließen.Style = ToolBarButtonStyle.DropDownButton;
			buAbschließen.DropDownMenu = menuFunktionen;
			// Inserted at 9 after the optional shipping button, so Funktionen comes before Versand
			// whenever both are present.
			toolBar.Buttons.Insert( 9, buAbschließen );
			buAbschließen.Enabled = true;

			ContextMenu menuÜbernehmen = new ContextMenu();
			// Only enquiries get items in the takeover menu: taking over from a document and
			// reading a GAEB file.
			if( beleg.BelegTyp == BelegTyp.Anfrage )
			{
				menuÜbernehmen.MenuItems.Add( new MenuItem( Sprachtools.Translate( "Beleg" ), new EventHandler( miÜbernehmen_Click ) ) );
				
				menuÜbernehmen.MenuItems.Add( miGAEBXML );
			}
			if( beleg.BelegTyp == BelegTyp.Shopbestellung || beleg.BelegTyp == BelegTyp.Bestellung)
			{
				// Needs view rights on role "65" and an XML export licence; the new item replaces
				// the miExportXML created earlier in this constructor.
				if( User.Current.RolePermission("65", WindowsControlLibrary.Benutzerverwaltung.RoleAccess.View) && CallaTia.Lizenzen.GetLicenseCount( CallaTia.LizenzTyp.ExportierenXML ) > 0 )
				{
					menuFunktionen.MenuItems.Add( "-" );

					menuFunktionen.MenuItems.Add( miExportXML = new MenuItem(Sprachtools.Translate("Export XML"), new EventHandler( miExportXML_Click )));
				}

			}
			// The takeover button becomes a dropdown only when the menu has items, so for all
			// other types it stays a plain button.
			if( menuÜbernehmen.MenuItems.Count > 0 )
			{
				buÜbernehmen.Style = ToolBarButtonStyle.DropDownButton;
				buÜbernehmen.DropDownMenu = menuÜbernehmen;
			}

			MaskeAnpassen();
			// For every type except enquiries, the billing notes of the parent documents are
			// listed by description and note.
			if( beleg.BelegTyp != BelegTyp.Anfrage )
			{
				//Beispiel Anfrage - Angebot - Auftrag
				lvFakturaHinweis.Items.Clear();
				foreach( BelegeFakturahinweis elternBeleg in BelegeFakturahinweis.GetElternBelegFakturahinweise(beleg.ID) )
				{
					ListViewItem lvi = new ListViewItem( new string[]{ elternBeleg.Bezeichnung, elternBeleg.FakturaHinweis } );
					lvFakturaHinweis.Items.Add( lvi );
				}
			}
			PositionsanzahlGeändert();

			if( User.Current.Konfig.ImmerletztenPositionsTyp == true )
			{
				buNeu.ToolTipText = Sprachtools.Translate( "Erstellt eine neue Artikel-Position - F7" );
			}

			buNeu.Text = Sprachtools.Translate("Neu");
			// The single miNeu entry is replaced by clones of every menuNeu item, each put at its
			// own index; the clones are made before the text change below, so they keep their
			// original text.
			itemMenu2.MenuItems.Remove(miNeu);
			for(int i = 0; i < menuNeu.MenuItems.Count; i++ )
			{
				itemMenu2.MenuItems.Add(i, menuNeu.MenuItems[i].CloneMenu() );
			}
			foreach( MenuItem item in menuNeu.MenuItems ) {
                if (item.Text != "-")
                {
                    item.ShowShortcut = false;

                    // Separators are skipped. Each other item hides its shortcut and shows it in
                    // its text instead: for Shortcut.Alt1 the last character of "Alt1" is '1',
                    // giving "text\t Alt1".
                    item.Text = Sprachtools.Translate("{0}\t Alt{1}", item.Text, item.Shortcut.ToString()[item.Shortcut.ToString().Length - 1]);
                }
			}
			Verträge.Vertrag vertrag = Verträge.Vertrag.GetVertragFromHauptBeleg(beleg.ID);
			// A document that is the main document of a contract cannot be transferred, and the
			// user is told the contract number.
			if(vertrag != null)
			{
				buÜberführen.Enabled = false;
				ZephirEvents.Notification(Sprachtools.Translate("Achtung das ist ein Vertragsbeleg zu Vertrag Nr. {0}.",vertrag.Vertragsnummer));
			}


			ucGewichtGesamt.EinheitKategorie = EinheitKategorie.Gewicht;
			// eOldEinheit remembers the unit now shown, or the configured default weight unit, so
			// the ContentChanged handler can convert from it later.
			if(ucGewichtGesamt != null && ucGewichtGesamt.WertEinheit.AktEinheit != null)
				eOldEinheit = ucGewichtGesamt.WertEinheit.AktEinheit;
			else
				eOldEinheit = EinheitenTabelle.GetEinheitByID(WaWiEinrichtung.GetEinrichtung().GewichtseinheitID);
			this.ucGewichtGesamt.ContentChanged += new System.EventHandler(this.ucGewichtGesamt_ContentChanged);

			// For customer orders, the shipping info of each delivery address with a non-empty
			// note is collected with its recipient and contact. An exception while reading one
			// address only skips that address, and the dialog opens only when some text was
			// collected.
			if (beleg.BelegTyp == BelegTyp.AuftragKunde)
			{
				string sanspRecip = "";
				foreach (Lieferanschrift lieferanschrift in beleg.Lieferanschriften)
				{
					if (lieferanschrift.VersandInfo != "")
					{
						try
						{
							GeschäftspartnerModul.Ansprechpartner ansp = lieferanschrift.Ansprechpartner;
							string sTemp = ansp == null || ansp.VollName == "" ? "" : Sprachtools.Translate(", Ansprechpartner: {0}", ansp.VollName);
							sanspRecip += Sprachtools.Translate("Empfänger: {0}{1}\r\nVersandinfo: {2}\r\n\r\n", lieferanschrift.Bezeichnung, sTemp, lieferanschrift.VersandInfo);
						}
						catch {}
					}
				}
				if (sanspRecip != "")
				{
					EventLogWindow wndEvents = new EventLogWindow(sanspRecip, Sprachtools.Translate("Versandinfo - {0}", BelegTypenEnum.GetByID(beleg.BelegTyp).Bezeichnung + " #" + beleg.BelegNummer));
					wndEvents.ShowDialog();
					wndEvents.Dispose();
				}
			}
		}
		#endregion
		
		#region UI
		/// <summary>
		/// Copies the document's article positions into a list for the label dialog and prints the
		/// chosen ones only when the dialog closes with OK.
		/// </summary>
		private void miEtikettDrucken_Click(object sender, EventArgs e)
		{
			List<IArtikelPosition> lPos = new List<IArtikelPosition>( beleg.ArtikelPositionen.Count );
			Etikettendruck dlgEtiketten = new Etikettendruck();
			foreach( IArtikelPosition pos in beleg.ArtikelPositionen )
				lPos.Add( pos );

			dlgEtiketten.ArtikelPositionen = lPos;

			if( dlgEtiketten.ShowDialog() == DialogResult.OK )
			{
				dlgEtiketten.AusgewaehltePositionenDrucken( this );
			}
			dlgEtiketten.Dispose();
		}
		private void miBelegDrucken_Click(object sender, EventArgs e)
		{
			BelegDrucken();
		}
		#endregion

		/// <summary>
		/// When the user picks another weight unit, the shown number is read as a value in the
		/// previous unit and converted into the new one. For example, 1500 read in grams becomes
		/// 1.5 once kilograms are chosen. The handler unsubscribes itself while it runs, so
		/// assigning WertEinheit cannot re-enter it, and it subscribes again at the end.
		/// </summary>
		private void ucGewichtGesamt_ContentChanged(object sender, System.EventArgs e)
		{
			this.ucGewichtGesamt.ContentChanged -= new System.EventHandler(this.ucGewichtGesamt_ContentChanged);
			//Muss hier erfolgen, weil ucGewichtGesamt.Wert == 0 wird und er von einer Änderung ausgeht
			if(this.eOldEinheit != ucGewichtGesamt.WertEinheit.AktEinheit)
			{
				WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit weZ = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(ucGewichtGesamt.WertEinheit.Wert,this.eOldEinheit);
				weZ.ConvertTo(this.ucGewichtGesamt.WertEinheit.AktEinheit);
				ucGewichtGesamt.WertEinheit = new WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit(weZ.Wert, weZ.AktEinheit);
				eOldEinheit = ucGewichtGesamt.WertEinheit.AktEinheit;
			}
			this.ucGewichtGesamt.ContentChanged += new System.EventHandler(this.ucGewichtGesamt_ContentChanged);
		}

		/// <summary>
		/// Sets the total weight control. With bNeuePosition false, it only resets a zero total to
		/// an empty value or to zero in the configured unit, and a non-zero total is left as it is.
		/// With true, it sums the weights of all positions and converts the sum to the configured
		/// unit.
		/// </summary>
		private void GesamtGewichtberechnen(bool bNeuePosition)
		{
			WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit weGes = new WertEinheit();
			WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit weTemp = new WertEinheit();
			WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit weTemp2 = new WertEinheit();
			if(bNeuePosition == false)
			{
				if(Convert.ToInt32(ucGewichtGesamt.Wert) == 0)
				{
					int iWE = WaWiEinrichtung.GetEinrichtung().GewichtseinheitID;
					if(weGes.Wert != 0.0M && iWE != 0)
					{
						ucGewichtGesamt.WertEinheit = new WertEinheit(weGes).Convert( EinheitenTabelle.GetEinheitByID(iWE) );
						return;
					}
					else if(iWE == 0)
					{
						ucGewichtGesamt.WertEinheit = new WertEinheit();
						return;
					}
					else
					{
						ucGewichtGesamt.WertEinheit = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(iWE));
						return;
					}
				}
			}
			//Struktur erstellen
			else
			{
				// A position without an article ID counts only if it is a bill of material. Its
				// components are looked up by the bill number, and only the base bill
				// (BaseStklstID 0) is used.
				for(int i = 0;i<Beleg.ArtikelPositionen.Count;i++)
				{
					if(beleg.ArtikelPositionen[i].ArtikelID == 0)
					{
						if(beleg.ArtikelPositionen[i].PositionsTyp == PositionsTyp.Stueckliste)
						{
							IDataReaderEx reader = dbConn.getResultReaderEx("Select StuecklistenID from stuecklisten where aNummer='" + SqlText(beleg.ArtikelPositionen[i].ArtikelNummer) + "' and BaseStklstID=0");
							while(reader.Read())
							{
							
								int iStuecklistenID = reader.GetInt32("StuecklistenID");

								IDataReaderEx reader2 = dbConn.getResultReaderEx("Select aArtikelnummer,fpMenge from stklst_positionen where StuecklistenID="+iStuecklistenID+" and Art="+(int)Artikeltypen.StuecklistenArtikel+" and aArtikelnummer!=''");
								while(reader2.Read())
								{
									string sSTKLArtikelnummer = reader2.GetString("aArtikelnummer"); ;
									// One component row can match several variants. weTemp keeps
									// only the last computed weight, and it starts empty for each
									// component, so a component without a usable weight adds nothing.
									weTemp = new WertEinheit();
									IDataReaderEx reader3 = dbConn.getResultReaderEx( "SELECT v.fpGewicht,v.fpGewichtWE, f.fpFaktorEkZuVk, f.bFaktorVkZuEk FROM varianten v, basisartikel ba, einkauffaktor f WHERE v.BasisArtikelID=ba.BasisArtikelID AND aArtikelnummer='" + SqlText(sSTKLArtikelnummer) + "' AND ba.EKFaktorID=f.EKFaktorID" );
									while(reader3.Read())
									{	
										WertEinheit pweHK = WE.GetWertEinheit(reader3,"fpGewicht");
										if( pweHK != (WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit)null && pweHK.AktEinheit.ID != 0)
										{
											decimal dMenge = reader2.GetDecimal("fpMenge");

											decimal dFaktor = reader3.GetNullsafeDecimal ( "fpFaktorEkZuVk" );
											bool bDevidieren = false;
											// A purchase factor of zero counts as 1. When
											// bFaktorVkZuEk is set the factor is inverted, so 4
											// becomes 0.25.
											if(dFaktor == decimal.Zero)
												dFaktor = 1;
											if(!reader3.IsDBNull( "bFaktorVkZuEk" ) )
												bDevidieren = reader3.GetBoolean ( "bFaktorVkZuEk" );

											//In das EK umrechnen!
											if(bDevidieren)
												//bDevidieren == true heisst EK-PF
												dFaktor = 1 / dFaktor;

											// Only purchase documents apply the factor. For a
											// sales document, a component of 2 kg with quantity 3
											// gives 6 kg.
											if(BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
												weTemp = pweHK * dMenge * dFaktor;
											else
												weTemp = pweHK * dMenge;
										}
									}
									reader3.Close();
									weTemp2 = weTemp2 + weTemp;
								}
								reader2.Close();
							}

							reader.Close();
							// The summed component weight is multiplied by the position quantity:
							// components of 6 kg and 4 kg with quantity 5 add 50 kg. weTemp2 is
							// then set to zero for the next bill of material.
							weGes = weGes + weTemp2 * beleg.ArtikelPositionen[i].Menge;
							weTemp2 = weTemp2 * 0;
						}
					}
					else
					{
						// A position with an article ID takes the weight of its variant, times the
						// quantity and, on purchase documents, also times the article's
						// purchase-to-sale factor.
						IDataReaderEx reader = User.Current.Datenbankverbindung.getResultReaderEx( "Select fpGewicht,fpGewichtWE from Varianten where VariantenID="+Beleg.ArtikelPositionen[i].ArtikelID );
						while(reader.Read())
						{
							WertEinheit pweHK = WE.GetWertEinheit(reader,"fpGewicht");
							if( pweHK != (WindowsControlLibrary.SpecialControls.Einheiten.WertEinheit)null && pweHK.AktEinheit.ID != 0)
							{
								if(BelegTypen.IsEinkaufbeleg(beleg.BelegTyp))
								{
									pweHK = pweHK * beleg.ArtikelPositionen[i].Artikel.BasisArtikel.FaktorEkZuVKZurBerechnung * beleg.ArtikelPositionen[i].Menge;
								}
								else
									pweHK = pweHK * beleg.ArtikelPositionen[i].Menge;
								weGes = weGes + pweHK;
							}
						}
						reader.Close();
					}
				}
				// A non-zero sum is converted to the configured weight unit. An unset unit (ID 0)
				// gives an empty value, and a zero sum gives zero in that unit.
				int iWE = WaWiEinrichtung.GetEinrichtung().GewichtseinheitID;
				if( weGes.Wert != 0.0M && iWE != 0 )
				{
					ucGewichtGesamt.WertEinheit = new WertEinheit(weGes).Convert( EinheitenTabelle.GetEinheitByID(iWE) );
					return;
				}
				else if(iWE == 0)
				{
					ucGewichtGesamt.WertEinheit = new WertEinheit();
					return;
				}
				else
				{
					ucGewichtGesamt.WertEinheit = new WertEinheit(0.0M, EinheitenTabelle.GetEinheitByID(iWE));
					return;
				}
			}
		}

		/// <summary>
		/// Doubles each single quote for use inside an SQL string literal, so 12'5 becomes 12''5. A
		/// null text gives an empty string.
		/// </summary>
		private static string SqlText(string text)
		{
			return text == null ? "" : text.Replace("'", "''");
		}

		/// <summary>
		/// The second document number label depends on the document type. When that label is empty,
		/// both the label and its text box are hidden.
		/// </summary>
		private void BelegnummernEingabeAnpassen()
		{
			laBelegnummer2.Text = BelegDruckeinstellungen.Belegnummer2.BelegSpezifischeBezeichnung( beleg.BelegTyp );
			if( laBelegnummer2.Text == "" )
			{
				laBelegnummer2.Hide();
				tbBelegnummer2.Hide();
			}
		}

		#region Instanzvariablen
		/// <summary>
		/// Decimal places for amounts; the full constructor overwrites it with the document
		/// currency's decimal places.
		/// </summary>
		private int wnks = 2;
		private int StSchlMaskeLadenID =1;
		private int PostMsgID = 0x400 + 1;
		#endregion
		#region api functions
		#endregion
	}

}
