/*
 * Lists the stock objects of one article that can be withdrawn for, or returned from, a production
 * order position, and turns what the user enters into withdrawal/storage assignments. Init must
 * run first: it stores the order context, builds the columns and context menu, and creates the
 * unit editor that floats over the movement quantity column. Aktualisieren or FillListView then
 * loads either a single placeholder row or one row per stock object. For serial-numbered articles
 * rows are ticked; otherwise a typed amount is validated when the editor loses focus and kept as
 * an assignment in the movement cell's Tag, which DurchzuführendeMaterialbewegungen later
 * collects.
 */
using WindowsControlLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using PPS.Einrichtung;
using PPS.Fertigungsaufträge.Disposition.Programmgesteuert;
using PPS.Planung.Technologien.PositionenUndCollections.MaterialZuordnung;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.SpecialControls.Einheiten;
using WindowsControlLibrary.SpecialControls.ProgressDialoge;
using WindowsControlLibrary.ZephirEinrichtung;

namespace PPS.Fertigungsaufträge.Lagerverwaltung
{
	/// <summary>
	/// Each row's Tag holds either a LagerEinzelobjekt or a TempObjekt. The movement quantity
	/// sub-item's Tag holds the EntnahmeEinlagerungZuo made for that row, and the storage
	/// sub-item's Tag holds its LagerPlatz. Most helpers below read these Tags rather than the cell
	/// texts.
	/// </summary>
	public class MaterialBewegungObjektMengenListView : EditableListView
	{
		#region Spaltenköpfe

		private ColumnHeader chEntnahme;
		private ColumnHeader chArtikelnummer;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chMengeLagerPPS;
		private ColumnHeader chMengeBewegung;
		private ColumnHeader chLänge;
		private ColumnHeader chBreite;
		private ColumnHeader chHöhe;
		private ColumnHeader chTyp;
		private ColumnHeader chSeriennummer;
		private ColumnHeader chChargennummer;
		private ColumnHeader chZeichnungsnummer;
		private ColumnHeader chEinkauf;
		private ColumnHeader chLagerNummer;
		private ColumnHeader chLagerBezeichnung;

		#endregion

		#region Steuerelemente

		/// <summary>
		/// Single shared editor; it is moved over the selected row's movement cell, shown on item
		/// activation and hidden again after validation.
		/// </summary>
		private EinheitenControl ecBewegungsmenge;

		#endregion

		#region Kontextmenü

		/// <summary>
		/// These three items are created only for serial-numbered articles, so they stay null
		/// otherwise; ProcessCmdKey and the paste handler check for that.
		/// </summary>
		private MenuItem miInsertFromClipboard;
		private MenuItem miAlleMarkieren;
		private MenuItem miMarkierungUmkehren;
		private readonly MenuItem miSep = new MenuItem("-");

		#endregion

		#region Member

		private Artikel aktArtikel;
		private Fertigungsauftrag aktAuftrag;
		private FertigungsauftragPosition aktFertigungsauftragPosition;
		private Materialentnahmeschein aktMaterialschein;
		/// <summary>
		/// True when the article's serial number handling is LagerPlusVerkauf. It is set in
		/// SpaltenFestlegen and switches the list to checkbox mode.
		/// </summary>
		private bool seriennummer;
		private MaterialEntnahmeObjektModus verwendung;
		private MatZuordnungBase aktMatPos;
		private readonly List<LagerEinzelobjekt> entnahmeEinzelobjekte = new List<LagerEinzelobjekt>();
		/// <summary>
		/// Used for loading only in withdrawal mode; Aktualisieren ignores the passed ID for
		/// returns.
		/// </summary>
		private int lagerplatzid;
		private bool leereLeoAnzeigen;
		/// <summary>
		/// Index of the row whose quantity is being edited; -1 means none. Validation writes back
		/// to this row even if the selection has moved.
		/// </summary>
		private int lastSelectedIndex = -1;
		/// <summary>
		/// Background of the movement cell for checked rows or rows with a quantity above zero;
		/// LightSalmon marks the other rows.
		/// </summary>
		private Color ItemCheckColor = Color.FromArgb(255, 128, 255, 128);
		/// <summary>
		/// Set when the article ID is 1; such articles, like those without stock keeping, get a
		/// single placeholder row instead of stock objects.
		/// </summary>
		private bool bDirektArtikel;
		private bool bBestandsführung;
		/// <summary>
		/// False in serial-number mode, where quantities come from the checkboxes and the editor is
		/// never shown.
		/// </summary>
		private bool enableTextBox = true;
		private System.ComponentModel.IContainer components;

		#endregion

		#region Events

		/// <summary>
		/// Raised with null event args after each validation of the editor, whether the amount was
		/// accepted or reset.
		/// </summary>
		public event EventHandler MengeGeändert;

		#endregion

		#region Konstruktor

		public MaterialBewegungObjektMengenListView()
		{
			InitializeComponent();
		}

		#endregion

		#region Methoden / Funktionen

		#region Init

		/// <summary>
		/// Returns without doing anything when no user is logged in, so columns and the editor are
		/// then never created. All other arguments must be non-null or a
		/// ZephirIllegalOperationException is thrown.
		/// </summary>
		public void Init(MaterialEntnahmeObjektModus verwendung, Fertigungsauftrag auftrag, FertigungsauftragPosition fap, Artikel artikel, Materialentnahmeschein materialschein, MatZuordnungBase matpos)
		{
			if (User.Current == null)
			{
				return;
			}

			if (auftrag == null)
			{
				throw new ZephirIllegalOperationException("Initialisierung Materialbewegungsliste: Kein gültiger Auftrag wurde übergeben.");
			}

			if (fap == null)
			{
				throw new ZephirIllegalOperationException("Initialisierung Materialbewegungsliste: Keine gültige Auftragsposition wurde übergeben.");
			}

			if (artikel == null)
			{
				throw new ZephirIllegalOperationException("Initialisierung Materialbewegungsliste: Kein gültiger Artikel wurde übergeben.");
			}

			if (materialschein == null)
			{
				throw new ZephirIllegalOperationException("Initialisierung Materialbewegungsliste: Kein gültiger Materialschein wurde übergeben.");
			}

			if (matpos == null)
			{
				throw new ZephirIllegalOperationException("Initialisierung Materialbewegungsliste: Keine gültige Materialposition wurde übergeben.");
			}

			this.verwendung = verwendung;
			aktAuftrag = auftrag;
			aktFertigungsauftragPosition = fap;
			aktArtikel = artikel;
			aktMaterialschein = materialschein;
			aktMatPos = matpos;

			// Stock keeping is read only for non-direct articles, so a direct article always
			// counts as having none.
			bDirektArtikel = aktArtikel.ID == 1;
			bBestandsführung = !bDirektArtikel && aktArtikel.BasisArtikel.Bestandführung;

			// SpaltenFestlegen sets seriennummer, which ContextMenuFestlegen reads, so this order
			// has to stay. It also reads Verwendung, whose getter throws for any mode other than
			// withdrawal or return.
			SpaltenFestlegen();
			ContextMenuFestlegen();


			AllowColumnReorder = true;
			FullRowSelect = true;
			GridLines = true;
			HideSelection = false;
			ItemActivateAktion = ItemActivateAktion.EditierenErsteSpalte;
			UseCompatibleStateImageBehavior = false;
			View = View.Details;

			// The editor is created hidden and added as a child control so it can be placed over a
			// cell in list coordinates.
			ecBewegungsmenge = new EinheitenControl { ShowBerechnenButton = false };
			ecBewegungsmenge.Hide();

			Controls.Add(ecBewegungsmenge);

			ecBewegungsmenge.Validating += ecBewegungsmenge_Validating;
			ecBewegungsmenge.Validated += ecBewegungsmenge_Validated;
			ecBewegungsmenge.KeyDown += ecBewegungsmenge_KeyDown;

			// The editor is repositioned on scrolling because its location includes the horizontal
			// scroll offset.
			IsScrolled += MaterialEntnahmeMengenListView_IsScrolled;
		}

		private void ContextMenuFestlegen()
		{
			// The menu is extended only in serial-number mode, because pasting and bulk selection
			// work on the checkboxes. It adds to the ContextMenu the base list already provides.
			if (seriennummer)
			{
				ContextMenu.MenuItems.Add(miSep);
				miInsertFromClipboard = new MenuItem(Sprachtools.Translate("Einfügen"), miInsertFromClipboard_Click) { Shortcut = Shortcut.ShiftIns };
				miAlleMarkieren = new MenuItem(Sprachtools.Translate("Alle auswählen"), miAlleMarkieren_Click);
				miMarkierungUmkehren = new MenuItem(Sprachtools.Translate("Auswahl umkehren"), miMarkierungUmkehren_Click);
				ContextMenu.MenuItems.Add(miInsertFromClipboard);
				ContextMenu.MenuItems.Add(miAlleMarkieren);
				ContextMenu.MenuItems.Add(miMarkierungUmkehren);

				// Paste stays hidden and disabled until ContextMenu_Popup finds rows to match.
				miSep.Visible = false;
				miInsertFromClipboard.Visible = false;
				miInsertFromClipboard.Enabled = false;

				ContextMenu.Popup += ContextMenu_Popup;
			}
		}

		private void SpaltenFestlegen()
		{
			chEntnahme = new ColumnHeader();
			chArtikelnummer = new ColumnHeader();
			chBezeichnung = new ColumnHeader();
			chMengeLagerPPS = new ColumnHeader();
			chMengeBewegung = new ColumnHeader();
			chLänge = new ColumnHeader();
			chBreite = new ColumnHeader();
			chHöhe = new ColumnHeader();
			chTyp = new ColumnHeader();
			chSeriennummer = new ColumnHeader();
			chChargennummer = new ColumnHeader();
			chZeichnungsnummer = new ColumnHeader();
			chEinkauf = new ColumnHeader();
			chLagerNummer = new ColumnHeader();
			chLagerBezeichnung = new ColumnHeader();

			chArtikelnummer.Text = Sprachtools.Translate("Artikelnr.");

			chBezeichnung.Text = Sprachtools.Translate("Bezeichnung");
			chBezeichnung.Width = 100;

			// In return mode the stock column shows the quantity already withdrawn, since that is
			// the upper limit for a return.
			if (Verwendung == MaterialEntnahmeObjektModus.Materialentnahme)
			{
				chMengeBewegung.Text = Sprachtools.Translate("Entnahmemenge");
				chEntnahme.Text = Sprachtools.Translate("Entnehmen");
				chMengeLagerPPS.Text = Sprachtools.Translate("Lagermenge");
			}
			else if (Verwendung == MaterialEntnahmeObjektModus.Materialrückgabe)
			{
				chMengeBewegung.Text = Sprachtools.Translate("Rückgabemenge");
				chEntnahme.Text = Sprachtools.Translate("Rückgabe");
				chMengeLagerPPS.Text = Sprachtools.Translate("Entnahmemenge");
			}
			else
			{
				chMengeBewegung.Text = Sprachtools.Translate("Entnahmemenge");
				chEntnahme.Text = Sprachtools.Translate("Entnehmen");
				chMengeLagerPPS.Text = Sprachtools.Translate("Lagermenge");
			}

			chMengeBewegung.TextAlign = HorizontalAlignment.Right;
			chMengeLagerPPS.TextAlign = HorizontalAlignment.Right;

			chLänge.Text = Sprachtools.Translate("Länge");
			chBreite.Text = Sprachtools.Translate("Breite");
			chHöhe.Text = Sprachtools.Translate("Höhe");
			chTyp.Text = Sprachtools.Translate("Typ");
			chTyp.Width = 120;
			chSeriennummer.Text = Sprachtools.Translate("Seriennr.");
			chSeriennummer.Width = 120;
			chChargennummer.Text = Sprachtools.Translate("Chargennr.");
			chChargennummer.Width = 120;
			chZeichnungsnummer.Text = Sprachtools.Translate("Zeichnungsnr.");
			chZeichnungsnummer.Width = 120;
			chEinkauf.Text = Sprachtools.Translate("Lagereingangsdatum");
			chLagerNummer.Text = Sprachtools.Translate("Lager-Nr.");
			chLagerNummer.Width = 60;
			chLagerBezeichnung.Text = Sprachtools.Translate("Lager");
			chLagerBezeichnung.Width = 150;

			seriennummer = aktArtikel.BasisArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf;

			// With serial numbers each stock object is moved as a whole, so checkboxes replace the
			// quantity editor.
			CheckBoxes = seriennummer;
			enableTextBox = !seriennummer;

			// Column indices follow this order; every later SubItems[ch….Index] access relies on
			// these headers being part of Columns.
			Columns.AddRange(new[] { chEntnahme, chArtikelnummer, chBezeichnung, chMengeLagerPPS, chMengeBewegung,
			chLänge, chBreite, chHöhe, chTyp, chSeriennummer, chChargennummer, chZeichnungsnummer, chEinkauf, chLagerNummer, chLagerBezeichnung });

			if (!seriennummer)
			{
				// The checkbox column is hidden and protected when there are no checkboxes to
				// show.
				HideColumn(chEntnahme);
				SpaltenGeschützt[chEntnahme.Index] = 1;
			}

			// The type array is sized by the real column count and indexed by each header's Index,
			// so it follows the order of AddRange.
			ZephirColumnTypes[] columntypes = new ZephirColumnTypes[Columns.Count];
			columntypes[chArtikelnummer.Index] = ZephirColumnTypes.String;
			columntypes[chBezeichnung.Index] = ZephirColumnTypes.String_Link;
			columntypes[chMengeLagerPPS.Index] = ZephirColumnTypes.Double;
			columntypes[chMengeBewegung.Index] = ZephirColumnTypes.Double;
			columntypes[chLänge.Index] = ZephirColumnTypes.Double;
			columntypes[chBreite.Index] = ZephirColumnTypes.Double;
			columntypes[chHöhe.Index] = ZephirColumnTypes.Double;
			columntypes[chTyp.Index] = ZephirColumnTypes.String_Link;
			columntypes[chSeriennummer.Index] = ZephirColumnTypes.String;
			columntypes[chChargennummer.Index] = ZephirColumnTypes.String;
			columntypes[chZeichnungsnummer.Index] = ZephirColumnTypes.String;
			columntypes[chEinkauf.Index] = ZephirColumnTypes.DateTime;
			columntypes[chLagerNummer.Index] = ZephirColumnTypes.String_Link;
			columntypes[chLagerBezeichnung.Index] = ZephirColumnTypes.String_Link;

			SetColumnTypes(columntypes);
			SetListViewColumns();
		}

		#endregion

		#region Aktualisieren

		public void Aktualisieren(int LagerplatzID)
		{
			// For returns the objects come from the order position itself, so a storage location
			// ID is not needed.
			if (Verwendung == MaterialEntnahmeObjektModus.Materialentnahme)
			{
				lagerplatzid = LagerplatzID;
			}

			FillListView();
		}

		private void LadeLagerEinzelobjekte()
		{
			if (aktArtikel == null)
			{
				return;
			}

			LEOList list = null;

			// Withdrawal loads the article's neutral stock objects at the chosen storage location
			// in the order of the configured stocking strategy; return takes the position's own
			// stock objects, keeping only entries that are LagerEinzelobjekt.
			if (Verwendung == MaterialEntnahmeObjektModus.Materialentnahme)
			{
				list = LagerEinzelobjekt.GetLagereinzelobjekte(aktArtikel.ID, LagerManager.GetLagerPlatz(lagerplatzid), LEOTyp.Neutral, PPSEinrichtung.GetEinrichtung().Lagerhaltungsstrategie);
			}
			else if (Verwendung == MaterialEntnahmeObjektModus.Materialrückgabe)
			{
				list = new LEOList();

				foreach (object obj in aktFertigungsauftragPosition.LagerEinzelObjekte)
				{
					if (obj is LagerEinzelobjekt)
					{
						list.Add((LagerEinzelobjekt)obj);
					}
				}
			}

			// An empty or missing list returns before the progress dialog is created, leaving the
			// list empty.
			if (list == null || list.Count == 0)
			{
				return;
			}

			ProgressDialog3 pd = InitProgressDialog();

			pd.SetText("Die Lagereinzelobjekte werden geladen.\r\nDies kann einen Moment dauern.");
			pd.Show();
			// DoEvents lets the dialog paint before the loop; the loop calls it again for each row
			// so the UI keeps updating.
			Application.DoEvents();
			pd.SetMaximum(list.Count);
			pd.Focus();


			foreach (LagerEinzelobjekt lagereinzelobjekt in list)
			{
				// Objects in auxiliary storage locations are left out, except those in a supplier
				// consignment store.
				if (!lagereinzelobjekt.Lagerplatz.Lager.IstHilfslagerOrt || lagereinzelobjekt.Lagerplatz.LagerBereich.LagerTyp == LagerTyp.Lieferantenkonsignationslager)
				{
					// Objects with zero quantity are shown only when LeereLeoAnzeigen is set. The
					// progress bar steps only for shown rows, so it can stop short of its maximum.
					if (LeereLeoAnzeigen || lagereinzelobjekt.Menge != 0)
					{
						Application.DoEvents();
						pd.PerformStep();

						ListViewItem item = new ListViewItem(new String[Columns.Count]) { UseItemStyleForSubItems = false };

						item.Tag = lagereinzelobjekt;

						item.SubItems[chBezeichnung.Index].Text = lagereinzelobjekt.Bezeichnung;
						// The stock quantity is converted from the sales unit into the PPS unit,
						// and the PPS unit is used for display in every row.
						item.SubItems[chMengeLagerPPS.Index].Text = Format.NKSMinAnzeige(aktArtikel.BasisArtikel.VkEinheitZuPpsEinheit(lagereinzelobjekt.Menge)) + " " + aktArtikel.BasisArtikel.PPSEinheit;
						item.SubItems[chMengeBewegung.Index].Text = Format.NKSMinAnzeige(0) + " " + aktArtikel.BasisArtikel.PPSEinheit;
						item.SubItems[chMengeBewegung.Index].BackColor = Color.LightSalmon;
						item.SubItems[chSeriennummer.Index].Text = lagereinzelobjekt.Serial;
						item.SubItems[chChargennummer.Index].Text = lagereinzelobjekt.Charge;
						item.SubItems[chZeichnungsnummer.Index].Text = lagereinzelobjekt.Zeichnungsnummer;
						// Falls back from purchase date to manufacturing date, and to an empty
						// cell if neither is present.
						item.SubItems[chEinkauf.Index].Text = lagereinzelobjekt.EinkaufsDatum != null ? lagereinzelobjekt.EinkaufsDatum.Date.ToShortDateString() : lagereinzelobjekt.HerstellungsDatum != null ? lagereinzelobjekt.HerstellungsDatum.Date.ToShortDateString() : "";

						if (Columns.Contains(chArtikelnummer))
						{
							item.SubItems[chArtikelnummer.Index].Text = aktArtikel.Artikelnummer;
						}

						// Serial number takes precedence over batch, and batch over drawing
						// number, when more than one handling mode is LagerPlusVerkauf.
						if (aktArtikel.BasisArtikel.SerienNrVerw == SerienNrVerw.LagerPlusVerkauf)
						{
							item.SubItems[chTyp.Index].Text = Sprachtools.Translate("Seriennummer");
						}
						else if (aktArtikel.BasisArtikel.ChargenNrVerw == ChargenNrVerw.LagerPlusVerkauf)
						{
							item.SubItems[chTyp.Index].Text = Sprachtools.Translate("Charge");
						}
						else if (aktArtikel.BasisArtikel.ZeichnungsNrVerw == ZeichnungsNrVerw.LagerPlusVerkauf)
						{
							item.SubItems[chTyp.Index].Text = Sprachtools.Translate("Zeichnungsnummer");
						}

						// If the storage location lookup fails the two storage cells stay empty
						// and no LagerPlatz Tag is set; ItemHatLagerplatz then returns false for
						// the row, so a typed quantity for it is never committed.
						try
						{
							LagerPlatz lagerplatz = LagerManager.GetLagerPlatz(lagereinzelobjekt.LagerplatzID);
							item.SubItems[chLagerNummer.Index].Text = lagerplatz.FullNumber;
							item.SubItems[chLagerBezeichnung.Index].Text = lagerplatz.FullName;
							item.SubItems[chLagerBezeichnung.Index].Tag = lagerplatz;
						}
						catch { }

						// Rows are queued with AddOptimiert and appear only when FillListView
						// calls ShowAddedListViewItems.
						Items.AddOptimiert(item);
					}
				}
			}
			pd.Close();
		}

		private void LadeTempItem()
		{
			if (aktArtikel == null)
			{
				return;
			}

			ListViewItem item = new ListViewItem(new String[Columns.Count]) { UseItemStyleForSubItems = false };
			TempObjekt tempObj = null;

			if (Verwendung == MaterialEntnahmeObjektModus.Materialentnahme)
			{
				// For withdrawal the placeholder starts at zero in the unit of the position's
				// target quantity; for return it carries the position's actual quantity, the most
				// that can be returned.
				tempObj = new TempObjekt(new WertEinheit(0, aktFertigungsauftragPosition.SollMenge.AktEinheit));
			}
			else if (Verwendung == MaterialEntnahmeObjektModus.Materialrückgabe)
			{
				tempObj = new TempObjekt(aktFertigungsauftragPosition.IstMenge);
			}

			item.Tag = tempObj;

			// Material positions use their print name and number; other allocations use
			// Bezeichnung for both columns.
			item.SubItems[chBezeichnung.Index].Text = aktMatPos is MaterialPosition ? ((MaterialPosition)aktMatPos).PrintBezeichnung : aktMatPos.Bezeichnung;
			item.SubItems[chMengeLagerPPS.Index].Text = Format.NKSMinAnzeige(tempObj.Menge.Wert) + " " + tempObj.Menge.AktEinheit;
			item.SubItems[chMengeBewegung.Index].Text = Format.NKSMinAnzeige(0) + " " + tempObj.Menge.AktEinheit;
			item.SubItems[chMengeBewegung.Index].BackColor = Color.LightSalmon;

			if (Columns.Contains(chArtikelnummer))
			{
				item.SubItems[chArtikelnummer.Index].Text = aktMatPos is MaterialPosition ? ((MaterialPosition)aktMatPos).PrintNummer : aktMatPos.Bezeichnung;
			}

			if (bDirektArtikel)
			{
				item.SubItems[chTyp.Index].Text = Sprachtools.Translate("Direktartikel");
			}
			else if (!bBestandsführung)
			{
				item.SubItems[chTyp.Index].Text = Sprachtools.Translate("Artikel ohne Bestandsführung");
			}

			Items.AddOptimiert(item);
		}

		/// <summary>
		/// Clears the list and reloads it in one update block. Requires User.Current, whose
		/// database connection is used to restore the saved sort column.
		/// </summary>
		public void FillListView()
		{
			Empty();

			BeginUpdate();

			// Direct articles and articles without stock keeping have no stock objects to list, so
			// a single placeholder row stands in for them.
			if (bDirektArtikel || !bBestandsführung)
			{
				LadeTempItem();
			}
			else
			{
				LadeLagerEinzelobjekte();
			}

			Load_CustomSortColumn(User.Current.Datenbankverbindung, true);

			Items.ShowAddedListViewItems();

			EndUpdate();
		}

		#endregion

		#region InitProgressDialog

		/// <summary>
		/// Creates a dialog counting one step per row, starting at zero and with no cancel button;
		/// the LostFocus handler pulls focus back to it while loading.
		/// </summary>
		private ProgressDialog3 InitProgressDialog()
		{
			ProgressDialog3 pd = new ProgressDialog3();
			pd.LostFocus += pd_lostfocus;
			pd.AutoSize = true;
			pd.SetStep(1);
			pd.SetValue(0);
			pd.ShowCancelButton = false;

			return pd;
		}

		#endregion

		#region ProcessCmdKey

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Shift+Insert and Ctrl+V are taken only while the list itself has focus and offers
			// paste.
			if (Focused && miInsertFromClipboard != null && (keyData == (Keys.Shift | Keys.Insert) ||
				keyData == (Keys.Control | Keys.V)))
			{
				miInsertFromClipboard_Click(null, null);
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion

		#region UpdateEinheitenControlLocation

		/// <summary>
		/// Places the editor over the movement cell of the first selected row. It walks the columns
		/// in the order GetColumnOrder returns and sums the widths of those shown before the
		/// movement column, then subtracts the horizontal scroll offset. Example: widths 60, 100
		/// and 80 before it and a scroll of 40 give x = 200.
		/// </summary>
		private void UpdateEinheitenControlLocation()
		{
			if (!enableTextBox || SelectedItems.Count == 0)
			{
				return;
			}

			int x = 0;
			int y = 0;

			int[] columnOrder = GetColumnOrder();

			for (int i = 0; i < Columns.Count && Columns[columnOrder[i]] != chMengeBewegung; i++)
			{
				x += Columns[columnOrder[i]].Width;
			}

			x -= ScrollBarOffsetX();
			y = SelectedItems[0].Bounds.Y;

			ecBewegungsmenge.Location = new Point(x, y);
			// The movement column is set to the editor's width so the editor covers the cell
			// exactly.
			chMengeBewegung.Width = ecBewegungsmenge.Width;
			ecBewegungsmenge.Height = ItemHeight;
		}

		#endregion
		#endregion

		#region Overrides

		#region OnHeaderTracking

		/// <summary>
		/// While a column is being resized the editor is moved along and its pending value is
		/// handled by the editor's own validation.
		/// </summary>
		protected override void OnHeaderTracking()
		{
			base.OnHeaderTracking();
			UpdateEinheitenControlLocation();
			ecBewegungsmenge.ValidateAndAcceptChanges();
		}

		#endregion
		#region OnItemActivate

		protected override void OnColumnOrderChanged()
		{
			base.OnColumnOrderChanged();
			UpdateEinheitenControlLocation();
		}

		/// <summary>
		/// The editor opens only for an unprotected list outside serial-number mode and only on
		/// rows tagged with a stock object or placeholder. It is preloaded with the row's current
		/// assignment quantity, or zero.
		/// </summary>
		protected override void OnItemActivate(EventArgs e)
		{
			base.OnItemActivate(e);

			if (!ItemAusgewählt() || Protected || !enableTextBox)
			{
				return;
			}

			if (!ItemIstMaterialentnahmePosition(SelectedItems[0]))
			{
				return;
			}

			Controls.Add(ecBewegungsmenge);
			UpdateEinheitenControlLocation();
			lastSelectedIndex = SelectedIndices[0];
			ecBewegungsmenge.Show();
			ecBewegungsmenge.WertEinheit = GetAusgewählteEntnahmemenge();
			ecBewegungsmenge.Focus();
		}

		#endregion
		#region OnItemChecked

		/// <summary>
		/// Colours only the movement cell, which works because the rows were created with
		/// UseItemStyleForSubItems set to false.
		/// </summary>
		private void CheckItem(ListViewItem item, bool farbe)
		{
			if (item != null)
			{
				item.SubItems[chMengeBewegung.Index].BackColor = farbe ? ItemCheckColor : Color.LightSalmon;
			}
		}

		/// <summary>
		/// Returns null when no material row is selected. Without an assignment yet it returns zero
		/// in the unit of the row's BewegungsMengeObjekt, so the editor shows the right unit.
		/// </summary>
		private WertEinheit GetAusgewählteEntnahmemenge()
		{
			if (!ItemAusgewählt())
			{
				return null;
			}

			ListViewItem item = SelectedItems[0];

			if (!ItemIstMaterialentnahmePosition(item))
			{
				return null;
			}

			EntnahmeEinlagerungZuo entnahmeEinlagerungZuo = GetEntnahmeEinlagerungZuoAusItem(item);

			if (entnahmeEinlagerungZuo == null)
			{
				BewegungsMengeObjekt bwgsObj = new BewegungsMengeObjekt(item.Tag, aktArtikel);
				return new WertEinheit(0, bwgsObj.Menge.AktEinheit);
			}

			return entnahmeEinlagerungZuo.Menge;
		}

		/// <summary>
		/// A checked row shows the full quantity of its object as the movement, an unchecked row
		/// shows zero. In serial-number mode the totals come from the check state, not from this
		/// text.
		/// </summary>
		protected override void OnItemChecked(ItemCheckedEventArgs e)
		{
			if (e.Item != null)
			{
				CheckItem(e.Item, e.Item.Checked);
			}

			BewegungsMengeObjekt bwgsObj = new BewegungsMengeObjekt(e.Item.Tag, aktArtikel);

			if (e.Item.Checked)
			{
				// The number of decimals comes from the PPS quantity setting of the global
				// configuration.
				e.Item.SubItems[chMengeBewegung.Index].Text = bwgsObj.Menge.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
			}
			else
			{
				e.Item.SubItems[chMengeBewegung.Index].Text = new WertEinheit(0, bwgsObj.Menge.AktEinheit).ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
			}

			base.OnItemChecked(e);
		}

		#endregion


		#endregion

		#region Liste

		private bool ItemAusgewählt()
		{
			return SelectedItems.Count > 0 || SelectedIndices.Count > 0;
		}

		private bool ItemIstLagerEinzelObjekt(ListViewItem item)
		{
			if (item == null)
			{
				return false;
			}

			return item.Tag is LagerEinzelobjekt;
		}

		private bool ItemIstTempObjekt(ListViewItem item)
		{
			if (item == null)
			{
				return false;
			}

			return item.Tag is TempObjekt;
		}

		/// <summary>
		/// A row counts as having an assignment only once validation has stored one in the movement
		/// cell's Tag.
		/// </summary>
		private bool ItemIstEntnahmeEinlagerungZuordnung(ListViewItem item)
		{
			if (item == null || chMengeBewegung == null)
			{
				return false;
			}

			return item.SubItems[chMengeBewegung.Index].Tag is EntnahmeEinlagerungZuo;
		}

		private bool ItemIstMaterialentnahmePosition(ListViewItem item)
		{
			return ItemIstLagerEinzelObjekt(item) || ItemIstTempObjekt(item);
		}

		private bool ItemHatLagerführung(ListViewItem item)
		{
			return ItemIstLagerEinzelObjekt(item);
		}

		/// <summary>
		/// Rows with stock objects need a stored LagerPlatz; placeholder rows always pass, and
		/// their storage location is then taken from a withdrawal proposal.
		/// </summary>
		private bool ItemHatLagerplatz(ListViewItem item)
		{
			if (item == null || chLagerBezeichnung == null)
			{
				return false;
			}

			if (ItemHatLagerführung(item))
			{
				return item.SubItems[chLagerBezeichnung.Index].Tag is LagerPlatz;
			}

			if (ItemIstTempObjekt(item))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Returns true when the amount is invalid. Negative amounts are always rejected. Too much
		/// is accepted for withdrawal when the article has no stock keeping or allows negative
		/// stock; a return may never exceed the withdrawn quantity. Example: stock 5 kg, input 7
		/// kg, negative stock not allowed gives an error and true.
		/// </summary>
		private bool MengeValidieren(BewegungsMengeObjekt entnahmeobjekt, WertEinheit menge)
		{
			bool zu_niedrig = menge.Wert < 0;
			bool zu_hoch = menge > entnahmeobjekt.Menge;

			if (Verwendung == MaterialEntnahmeObjektModus.Materialentnahme)
			{
				if (zu_hoch)
				{
					if (!bBestandsführung || aktArtikel.BasisArtikel.NegativbestandZulassen)
					{
						zu_hoch = false;
					}

					// The negative stock warning is shown whenever the flag is set for a
					// stock-kept article, whether or not the amount is then accepted.
					if (bBestandsführung && aktArtikel.BasisArtikel.Negativbestandwarnung)
					{
						string s = Sprachtools.Translate("Sie haben eine Entnahmemenge eingegeben, die größer ist, als die ausgewählte Lagermenge.\r\n");
						s += Sprachtools.Translate("Dadurch würde die entsprechende Lagermenge negativ werden.");
						MessageBox.Show(FindForm(), s, Sprachtools.S_Warnung, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
				}
			}

			if (zu_niedrig)
			{
				string text = string.Empty;

				if (Verwendung == MaterialEntnahmeObjektModus.Materialentnahme)
				{
					text = Sprachtools.Translate("Die Entnahmemenge darf nicht kleiner sein als {0}.", 0);
				}
				else if (Verwendung == MaterialEntnahmeObjektModus.Materialrückgabe)
				{
					text = Sprachtools.Translate("Die Rückgabemenge darf nicht kleiner sein als {0}.", 0);
				}

				MessageBox.Show(FindForm(), text, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else if (zu_hoch)
			{
				string text = string.Empty;

				if (Verwendung == MaterialEntnahmeObjektModus.Materialentnahme)
				{
					text = Sprachtools.Translate("Die Entnahmemenge darf nicht größer sein als ihr Lagerbestand.");
				}
				else if (Verwendung == MaterialEntnahmeObjektModus.Materialrückgabe)
				{
					text = Sprachtools.Translate("Die Rückgabemenge darf nicht größer sein als die entnommene Menge.");
				}

				MessageBox.Show(FindForm(), text, Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}

			return zu_niedrig || zu_hoch;
		}

		/// <summary>
		/// Its result is used as the Cancel flag of the editor's Validating event: true keeps focus
		/// in the editor, false lets it close. No row or no stock object or placeholder row also
		/// returns false.
		/// </summary>
		private bool ecBewegungsmengeValidieren()
		{
			if (!enableTextBox || lastSelectedIndex == -1 || lastSelectedIndex >= Items.Count || !ItemAusgewählt())
			{
				return false;
			}

			ListViewItem item = Items[lastSelectedIndex];

			if (!ItemIstMaterialentnahmePosition(item))
			{
				return false;
			}

			if (!ItemHatLagerplatz(item))
			{
				return false;
			}

			BewegungsMengeObjekt entnahmeobjekt = new BewegungsMengeObjekt(item.Tag, aktArtikel);
			LagerPlatz lagerplatz = GetLagerplatzAusItem(item);

			try
			{
				if (!MengeValidieren(entnahmeobjekt, ecBewegungsmenge.WertEinheit))
				{
					EntnahmeEinlagerungZuo zuordnung = GetEntnahmeEinlagerungZuoAusItem(item);

					// Zero or less removes an existing assignment, a positive amount on a row
					// without one creates it, and otherwise the existing assignment takes the new
					// quantity. Zero on a row without an assignment changes nothing.
					if (zuordnung == null)
					{
						if (ecBewegungsmenge.WertEinheit.Wert > 0)
						{
							zuordnung = GenerateEntnahmeEinlagerungZuordnung(lagerplatz != null ? lagerplatz.ID : 0, entnahmeobjekt);
						}
					}
					else if (zuordnung != null && ecBewegungsmenge.WertEinheit.Wert <= 0)
					{
						zuordnung.Delete();
						zuordnung = null;
					}
					else
					{
						zuordnung.Menge = ecBewegungsmenge.WertEinheit;
					}

					// The assignment, or null after a deletion, is stored back in the movement
					// cell's Tag, where DurchzuføhrendeMaterialbewegungen looks for it.
					Items[lastSelectedIndex].SubItems[chMengeBewegung.Index].Tag = zuordnung;
					Items[lastSelectedIndex].SubItems[chMengeBewegung.Index].Text = ecBewegungsmenge.WertEinheit.ToString("n" + ZephirEinrichtung.GetEinrichtung().MengenAngabenNKS_PPS);
					ecBewegungsmenge.Hide();
					Refresh();

					Items[lastSelectedIndex].Selected = true;
					CheckItem(item, ecBewegungsmenge.WertEinheit.Wert > 0);

					Focus();

					if (MengeGeändert != null)
					{
						MengeGeändert(this, null);
					}

					return false;
				}
				else
				{
					// A rejected negative value is reset to zero; a rejected positive value is
					// reset to the row's full object quantity, the largest allowed amount.
					if (ecBewegungsmenge.WertEinheit.Wert < 0)
					{
						ecBewegungsmenge.WertEinheit = new WertEinheit(0, ecBewegungsmenge.WertEinheit.AktEinheit);
					}
					else if (ecBewegungsmenge.WertEinheit.Wert > 0)
					{
						ecBewegungsmenge.WertEinheit = entnahmeobjekt.Menge;
					}

					ecBewegungsmenge.Focus();

					Items[lastSelectedIndex].Selected = true;

					if (MengeGeändert != null)
					{
						MengeGeändert(this, null);
					}

					return true;
				}
			}
			catch (ZephirIllegalOperationException z)
			{
				ecBewegungsmenge.WertEinheit = entnahmeobjekt.Menge;
				ecBewegungsmenge.Focus();
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Unerlaubter Vorgang :\n\n") + z);
			}
			catch (ApplicationException ex)
			{
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Fehler:\n\n") + ex);
			}
		}

		private EntnahmeEinlagerungZuo GetEntnahmeEinlagerungZuoAusItem(ListViewItem item)
		{
			if (item == null || !ItemIstEntnahmeEinlagerungZuordnung(item))
			{
				return null;
			}

			return (EntnahmeEinlagerungZuo)item.SubItems[chMengeBewegung.Index].Tag;
		}

		private LagerPlatz GetLagerplatzAusItem(ListViewItem item)
		{
			if (item == null || !ItemHatLagerplatz(item))
			{
				return null;
			}

			return (LagerPlatz)item.SubItems[chLagerBezeichnung.Index].Tag;
		}

		/// <summary>
		/// Adds the stock objects of the row's BewegungsMengeObjekt to a new assignment.
		/// </summary>
		private EntnahmeEinlagerungZuo GenerateEntnahmeEinlagerungZuordnung(int lagerplatzid, BewegungsMengeObjekt eo)
		{
			EntnahmeEinlagerungZuo zuo = GenerateEntnahmeEinlagerungZuordnung(lagerplatzid);
			zuo.EntnahmeEinzelobjekte = eo.Lagereinzelobjekte;
			return zuo;
		}

		/// <summary>
		/// Builds an assignment for the current position and order with the editor's current value
		/// as quantity. A withdrawal proposal is required: the one for the given storage location,
		/// else the first; when none is stored, automatic disposition runs and the proposals are
		/// reloaded, and an exception is thrown if disposition fails.
		/// </summary>
		private EntnahmeEinlagerungZuo GenerateEntnahmeEinlagerungZuordnung(int lagerplatzid)
		{
			if (Verwendung != MaterialEntnahmeObjektModus.Materialentnahme && Verwendung != MaterialEntnahmeObjektModus.Materialrückgabe)
			{
				return null;
			}

			EntnahmeEinlagerungZuo zuo = new EntnahmeEinlagerungZuo(aktFertigungsauftragPosition, aktAuftrag.ID, lagerplatzid, ecBewegungsmenge.WertEinheit);

			Entnahmevorschlag vorschlag = null;

			EntnahmevorschlagCollection dispos = EntnahmevorschlagCollection.Load(aktFertigungsauftragPosition.TechPosMatzuordnung);

			if (dispos.Count > 0)
			{
				foreach (Entnahmevorschlag vs in dispos)
				{
					if (vs.LagerPlatzID == lagerplatzid)
					{
						vorschlag = vs;
						break;
					}
				}

				if (vorschlag == null)
				{
					vorschlag = dispos[0];
				}
			}
			else
			{
				if (!AutoDispo.Disponieren(aktAuftrag, aktFertigungsauftragPosition, null, true))
				{
					throw new Exception(Sprachtools.Translate("Es existiert kein gültiger Entnahmevorschlag."));
				}

				dispos = EntnahmevorschlagCollection.Load(aktFertigungsauftragPosition.TechPosMatzuordnung);
				vorschlag = dispos[0];
			}

			// A storage location ID of 0, as passed for placeholder rows, is replaced by the
			// chosen proposal's location. Example: proposals for locations 12 and 30 and ID 0 give
			// the proposal for 12 and location 12.
			if (lagerplatzid == 0)
			{
				lagerplatzid = vorschlag.LagerPlatzID;
			}

			zuo.Bezeichnung = aktFertigungsauftragPosition.Bezeichnung;

			if (Verwendung == MaterialEntnahmeObjektModus.Materialentnahme)
			{
				zuo.IstEntnahme = true;
			}
			else if (Verwendung == MaterialEntnahmeObjektModus.Materialrückgabe)
			{
				zuo.IstEntnahme = false;
			}


			zuo.Materialschein = aktMaterialschein;
			zuo.LagerplatzID = lagerplatzid;
			zuo.EntnahmeVorschlagID = vorschlag.ID;
			zuo.Positionsnummer = aktFertigungsauftragPosition.PositionsNummer;
			zuo.Auftragsposition = aktFertigungsauftragPosition;

			return zuo;
		}


		#endregion

		#region Kontextmenü

		/// <summary>
		/// NeuItem is skipped so the base list's new item row is never checked.
		/// </summary>
		private void miAlleMarkieren_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < Items.Count; i++)
			{
				if (Items[i] != NeuItem)
				{
					Items[i].Checked = true;
				}
			}
		}

		private void miMarkierungUmkehren_Click(object sender, EventArgs e)
		{
			for (int i = 0; i < Items.Count; i++)
			{
				if (Items[i] != NeuItem)
				{
					Items[i].Checked = !Items[i].Checked;
				}
			}
		}

		private void miInsertFromClipboard_Click(object sender, EventArgs e)
		{
			// Also reached through the keyboard. It only acts when the menu item exists and was
			// enabled by the popup.
			if (miInsertFromClipboard == null || !miInsertFromClipboard.Enabled || Protected)
			{
				return;
			}

			if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
			{
				// CR becomes a space, LF separates lines and a tab becomes a comma, so each pasted
				// spreadsheet row is one line and each cell one token; semicolons and commas in
				// the text split as well.
				string[] lines = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString().Replace('\r', ' ').Replace('\n', ';').Replace('\t', ',').Split(';');

				foreach (string line in lines)
				{
					if (line.Trim() != "")
					{
						string[] match = line.Split(',');
						List<string> list = new List<string>();

						foreach (string s in match)
						{
							// At most the first three non-empty tokens of a line are kept,
							// lowercased to match the rows' lowercased numbers.
							if (!String.IsNullOrEmpty(s.Trim()) && list.Count < 3)
							{
								list.Add(s.Trim().ToLower());
							}
						}

						if (list.Count > 0)
						{
							foreach (ListViewItem item in Items)
							{
								// Only unchecked rows are tested, so pasting never unticks
								// anything. A row is ticked when every token equals its serial,
								// batch or drawing number; rows without any of these numbers are
								// left alone. Example: "SN1<tab>CH7" ticks a row with serial SN1
								// and batch CH7, but not one with only SN1.
								if (!item.Checked)
								{
									bool allTrue = true;
									List<string> itemList = new List<string>();

									if (!string.IsNullOrEmpty(item.SubItems[chSeriennummer.Index].Text))
									{
										itemList.Add(item.SubItems[chSeriennummer.Index].Text.Trim().ToLower());
									}

									if (!string.IsNullOrEmpty(item.SubItems[chChargennummer.Index].Text))
									{
										itemList.Add(item.SubItems[chChargennummer.Index].Text.Trim().ToLower());
									}

									if (!string.IsNullOrEmpty(item.SubItems[chZeichnungsnummer.Index].Text))
									{
										itemList.Add(item.SubItems[chZeichnungsnummer.Index].Text.Trim().ToLower());
									}

									if (itemList.Count != 0)
									{
										foreach (string str in list)
										{
											bool found = false;

											foreach (string str1 in itemList)
											{
												if (str == str1)
												{
													found = true;
													break;
												}
											}

											if (!found)
											{
												allTrue = false;
												break;
											}
										}

										item.Checked = allTrue;
									}
								}
							}
						}
					}
				}
			}
			else
			{
				ZephirEvents.Notification(Sprachtools.Translate("Die Zwischenablage enthält keinen Text."));
			}
		}

		/// <summary>
		/// Paste is offered only when there are rows to match; the separator is shown together with
		/// it.
		/// </summary>
		private void ContextMenu_Popup(object sender, EventArgs e)
		{
			miInsertFromClipboard.Visible = Items.Count > 0;
			miInsertFromClipboard.Enabled = Items.Count > 0;
			miSep.Visible = miInsertFromClipboard.Enabled;
		}

		#endregion

		#region Events

		/// <summary>
		/// Refocuses the progress dialog as soon as one top-level form is open, then stops looking.
		/// </summary>
		private void pd_lostfocus(object sender, EventArgs e)
		{
			foreach (object o in Application.OpenForms)
			{
				if (((Form)o).TopLevel)
				{
					if (sender is ProgressDialog3)
					{
						((ProgressDialog3)sender).Focus();
					}
					return;
				}
			}
		}

		private void MaterialEntnahmeMengenListView_IsScrolled(object sender, ScrollEventArgs e)
		{
			UpdateEinheitenControlLocation();
		}

		private void ecBewegungsmenge_Validated(object sender, EventArgs e)
		{
			ecBewegungsmenge.Visible = false;
		}

		private void ecBewegungsmenge_Validating(object sender, CancelEventArgs e)
		{
			e.Cancel = ecBewegungsmengeValidieren();
		}

		/// <summary>
		/// The configured validate key runs the same validation as leaving the editor, but its
		/// cancel result is ignored here.
		/// </summary>
		private void ecBewegungsmenge_KeyDown(object sender, KeyEventArgs args)
		{
			if (args.KeyData == ZephirTastenBelegung.GetKey(ZephirKeyActions.Validate))
			{
				ecBewegungsmengeValidieren();
			}
		}

		#endregion

		#region Überschreibungen

		/// <summary>
		/// The editor is repositioned before every paint so it follows row and column changes.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			UpdateEinheitenControlLocation();
			base.OnPaint(e);
		}

		#endregion

		#region Properties

		public bool LeereLeoAnzeigen
		{
			get
			{
				return leereLeoAnzeigen;
			}
			set
			{
				leereLeoAnzeigen = value;
			}
		}

		/// <summary>
		/// In serial-number mode the checked stock objects are grouped by storage location: one new
		/// assignment per location, with the objects' quantities converted to the PPS unit and
		/// summed and those objects attached. Example: two objects of 1 at location 5 and one at 9
		/// give two assignments, location 5 with 2. Each read builds new assignments. Otherwise the
		/// assignments stored by validation are returned.
		/// </summary>
		public List<EntnahmeEinlagerungZuo> DurchzuführendeMaterialbewegungen
		{
			get
			{
				List<EntnahmeEinlagerungZuo> returnList = new List<EntnahmeEinlagerungZuo>();

				if (seriennummer)
				{
					if (NummernObjekteAngehakt)
					{
						// SortedList returns the assignments in ascending storage location ID.
						SortedList<int, EntnahmeEinlagerungZuo> dict = new SortedList<int, EntnahmeEinlagerungZuo>();
						SortedList<int, ArrayList> listOfEOs = new SortedList<int, ArrayList>();

						foreach (LagerEinzelobjekt leo in AusgewählteEinzelobjekte)
						{
							EntnahmeEinlagerungZuo ez;
							ArrayList arrayList;

							if (!dict.TryGetValue(leo.LagerplatzID, out ez))
							{
								ez = GenerateEntnahmeEinlagerungZuordnung(leo.LagerplatzID);
								dict.Add(leo.LagerplatzID, ez);
							}

							if (!listOfEOs.TryGetValue(leo.LagerplatzID, out arrayList))
							{
								arrayList = new ArrayList();
								listOfEOs.Add(leo.LagerplatzID, arrayList);
							}

							WertEinheit wert = new WertEinheit(aktArtikel.BasisArtikel.VkEinheitZuPpsEinheit(leo.Menge), aktArtikel.BasisArtikel.PPSEinheit);

							if (ez.Menge == null)
							{
								ez.Menge = wert;
							}
							else
							{
								ez.Menge += wert;
							}

							arrayList.Add(leo);
						}

						foreach (int key in dict.Keys)
						{
							EntnahmeEinlagerungZuo item = dict[key];
							ArrayList obj = listOfEOs[key];
							item.EntnahmeEinzelobjekte = obj;

						}

						returnList.AddRange(dict.Values);
					}
				}
				else
				{
					foreach (ListViewItem item in Items)
					{
						if (ItemIstEntnahmeEinlagerungZuordnung(item))
						{
							returnList.Add(GetEntnahmeEinlagerungZuoAusItem(item));
						}
					}
				}

				return returnList;
			}
		}

		/// <summary>
		/// Sums all movements from DurchzuführendeMaterialbewegungen, starting from zero in the
		/// position's target unit for direct articles and in the PPS unit otherwise.
		/// </summary>
		public WertEinheit EntnahmeRückgabeMenge
		{
			get
			{
				Einheit einheit = bDirektArtikel ? aktFertigungsauftragPosition.SollMenge.AktEinheit : aktArtikel.BasisArtikel.PPSEinheit;
				WertEinheit w = new WertEinheit(0, einheit);

				foreach (EntnahmeEinlagerungZuo zuordnung in DurchzuführendeMaterialbewegungen)
				{
					w += zuordnung.Menge;
				}

				return w;
			}
		}

		public List<LagerEinzelobjekt> AusgewählteEinzelobjekte
		{
			get
			{
				List<LagerEinzelobjekt> retVal = new List<LagerEinzelobjekt>();

				foreach (ListViewItem item in Items)
				{
					if (item.Checked)
					{
						if (item.Tag is LagerEinzelobjekt)
						{
							retVal.Add((LagerEinzelobjekt)item.Tag);
						}
					}
				}

				return retVal;
			}
		}

		/// <summary>
		/// True when at least one checked row holds a stock object.
		/// </summary>
		public bool NummernObjekteAngehakt
		{
			get
			{
				return AusgewählteEinzelobjekte.Count > 0;
			}
		}

		/// <summary>
		/// Accepts only withdrawal and return, so every mode check in this class throws for any
		/// other mode.
		/// </summary>
		private MaterialEntnahmeObjektModus Verwendung
		{
			get
			{
				if (verwendung == MaterialEntnahmeObjektModus.Materialentnahme)
				{
					return verwendung;
				}
				if (verwendung == MaterialEntnahmeObjektModus.Materialrückgabe)
				{
					return verwendung;
				}
				throw new ZephirIllegalOperationException(Sprachtools.Translate("Ungültiger Verwendungsmodus"));
			}
		}

		#endregion

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
