/*
 * Shows supplier catalog entries in an editable list view, loaded either for one article or for
 * one supplier, with each row's Tag holding its Lieferantenkatalog. The list view's toolbar events
 * open an edit or add dialog or delete the selected entry, and each dialog's Closed event reloads
 * the list in article mode. In article mode, rows of blocked suppliers turn red, and a tooltip
 * comes from a row index worked out from the mouse position. Laden must run before adding, because
 * adding needs the article or supplier it stores.
 */
using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Fenvito;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using WindowsControlLibrary.Interop;
using DatabaseLibrary;
using LieferantenModul;
using WindowsControlLibrary.Benutzerverwaltung;
using ArtikelModul;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace LieferantenkatalogModul
{
	public class LieferantenKatListView : WindowsControlLibrary.FenvitoUserControl, WindowsControlLibrary.BaseControls.IEmptyableControl, WindowsControlLibrary.IProtectableControl
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ColumnHeader chLieferant;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chEinzelpreis;
		private System.Windows.Forms.ColumnHeader chGebinde;
		private System.Windows.Forms.ColumnHeader chPreisVom;
		private System.Windows.Forms.ColumnHeader chEinheit;
		private System.Windows.Forms.ColumnHeader chPreisPro;
		private System.Windows.Forms.ColumnHeader chRabatt;
		private System.Windows.Forms.ColumnHeader chEKP;
		private System.Windows.Forms.ColumnHeader chLieferfrist;
		private System.Windows.Forms.ColumnHeader chWährung;
		private System.Windows.Forms.ColumnHeader chVorschlagspreis;
		private System.Windows.Forms.ColumnHeader chPreisGültigBis;
		private System.Windows.Forms.ColumnHeader chLieferantenartikelnummer;
		private System.Windows.Forms.ColumnHeader chAbMenge;
		private WindowsControlLibrary.SpecialControls.EditableListView lvKatalogartikel;

		/// <summary>
		/// Wird ausgelöst, wenn sich die Sel. innerhalb des Controls ändert.
		/// </summary>
		public event System.EventHandler SelectedIndexChanged;

		/// <summary>
		/// Zurückgelieferter LA (null bei leerer Sel.)
		/// </summary>
		public Lieferantenkatalog Katalogartikel
		{
			get
			{
				// Only the first selected row counts; no selection, or a Tag that is not a
				// Lieferantenkatalog, gives null.
				Lieferantenkatalog l_Lieferantenkatalog= this.lvKatalogartikel.SelectedItems.Count== 0 ?
					null : lvKatalogartikel.SelectedItems[0].Tag as Lieferantenkatalog;

				return l_Lieferantenkatalog;
			}
		}

		private Artikel artikel;
		private Lieferant lieferant;

		/// <summary>
		/// gibt an, ob Auftragsgesperrte Lieferanten beachtet werden sollen.
		/// </summary>
		private bool AuftragssperreBeachten;

		/// <summary>
		/// Dummy-Sender im MouseMove-Verfahren
		/// </summary>
		private object helpsender= new Object();

		/// <summary>
		/// der Index im lv, der "alte" Tooltip-Anzeigerelevant war
		/// </summary>
		private int indexalt= -200;

		#region ctor
		public LieferantenKatListView()
		{
			InitializeComponent();
			
			// Without a current user, the handlers and column types are never set up, and the list
			// stays an inert shell.
			if(Benutzerverwaltung.User.Current== null)
				return;
			
			//EventHandler an die Toolbar
			this.lvKatalogartikel.ItemBearbeiten+= new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.LieferantenKatListView_ItemBearbeiten);
			this.lvKatalogartikel.ItemLöschen+= new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.LieferantenKatListView_ItemLöschen);
			this.lvKatalogartikel.ItemHinzufügen+= new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.LieferantenKatListView_ItemHinzufügen);
			this.lvKatalogartikel.SelectedIndexChanged+= new EventHandler(lvKatalogartikel_SelectedIndexChanged);

			// The array is indexed by each column's Index, so it follows the column order set in
			// InitializeComponent and has one slot per column.
			FenvitoColumnTypes[] T = new FenvitoColumnTypes[lvKatalogartikel.Columns.Count];

			T[chBezeichnung.Index]= FenvitoColumnTypes.Text;
			T[chEinheit.Index]= FenvitoColumnTypes.Text;
			T[chEinzelpreis.Index]= FenvitoColumnTypes.Currency;
			T[chEKP.Index]= FenvitoColumnTypes.Currency;
			T[chGebinde.Index]= FenvitoColumnTypes.Currency;
			T[chAbMenge.Index]= FenvitoColumnTypes.Currency;
			T[chLieferant.Index]= FenvitoColumnTypes.Text;
			T[chLieferantenartikelnummer.Index]= FenvitoColumnTypes.Text;
			T[chLieferfrist.Index]= FenvitoColumnTypes.Text;
			T[chPreisGültigBis.Index]= FenvitoColumnTypes.Date;
			T[chPreisPro.Index]= FenvitoColumnTypes.Currency;
			T[chPreisVom.Index]= FenvitoColumnTypes.Date;
			T[chRabatt.Index]= FenvitoColumnTypes.Currency;
			T[chVorschlagspreis.Index]= FenvitoColumnTypes.Text;
			T[chWährung.Index]= FenvitoColumnTypes.Text;

			lvKatalogartikel.SetColumnTypes(T);
		}
		#endregion

		#region Daten laden
		public void Laden(Artikel artikelParam)
		{
			// Article mode: blocked suppliers are highlighted. The supplier field is left as it
			// was, but the add handler checks the article first.
			AuftragssperreBeachten = true;
			lvKatalogartikel.Empty();

			this.artikel= artikelParam;

			// BeginUpdate/EndUpdate bracket the fill and the custom sort load, so the list redraws
			// once instead of once per row.
			lvKatalogartikel.BeginUpdate();
			foreach(Lieferantenkatalog l_Katalogartikel in Lieferantenkatalog.KatalogartikelFürArtikelLaden(artikelParam.ID))
			{
				//lvLieferantenpreise wird aktualisiert
				InsertLieferantenPreis(l_Katalogartikel);
			}

			this.lvKatalogartikel.Load_CustomSortColumn(Benutzerverwaltung.User.Current.Datenbankverbindung, true);
			lvKatalogartikel.EndUpdate();
		}

		public void Laden(Lieferant lieferantParam)
		{
			AuftragssperreBeachten = false;
			lvKatalogartikel.Empty();

			this.lieferant = lieferantParam;
			// Clearing the article makes the add dialog use the supplier, and makes form_Closed
			// skip its reload.
			this.artikel = null;

			lvKatalogartikel.BeginUpdate();
			foreach(Lieferantenkatalog l_Katalogartikel in Lieferantenkatalog.KatalogartikelFürLieferantLaden(lieferantParam.ID, true))
			{
				//lvLieferantenpreise wird aktualisiert
				InsertLieferantenPreis(l_Katalogartikel);
			}

			this.lvKatalogartikel.Load_CustomSortColumn(Benutzerverwaltung.User.Current.Datenbankverbindung, true);
			lvKatalogartikel.EndUpdate();
		}

		#endregion

		#region Daten in Listview einfügen

		public void InsertLieferantenPreis(Lieferantenkatalog la)
		{
			// Every row gets one empty string per column, so SubItems exist at every column Index
			// before they are filled by index.
			ListViewItem lvi= new ListViewItem(new string[lvKatalogartikel.Columns.Count]);

			//Sperre beachten, d.h. farbige Darstellung
			if(la.Lieferant!= null && la.Lieferant.Auftragssperre && AuftragssperreBeachten)
			{
				lvi.ForeColor= Color.Red;
				lvi.ToolTipText= "Dieser Lieferant unterliegt einer Bestellsperre";
			}

			//Abels für die Lieferantendaten setzen
			try
			{
				lvi.SubItems[this.chLieferant.Index].Text = la.Lieferant!= null ? la.Lieferant.Firmenname : "<nicht zugeordnet>";
				lvi.SubItems[this.chLieferantenartikelnummer.Index].Text = la.Bestellnummer;
				lvi.SubItems[this.chBezeichnung.Index].Text = la.Bezeichnung1;
				lvi.SubItems[this.chEinzelpreis.Index].Text = Fenvito.Format.NKSMinAnzeige(la.Einkaufspreis);
				lvi.SubItems[this.chPreisPro.Index].Text = Fenvito.Format.NKSMinAnzeige(la.PreisPro);
				lvi.SubItems[this.chAbMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(la.MinBestellmenge);
				lvi.SubItems[this.chGebinde.Index].Text = Fenvito.Format.NKSMinAnzeige(la.Gebinde);
				lvi.SubItems[this.chRabatt.Index].Text = Fenvito.Format.NKSMinAnzeige(la.Rabattgruppe);
				// Purchase price per single unit after discount, with Rabattgruppe read as a
				// percent. For example, price 12 for PreisPro 10 with no discount gives 12 / 10 *
				// 1 = 1.2.
				lvi.SubItems[this.chEKP.Index].Text = Fenvito.Format.NKSMinAnzeige(((la.Einkaufspreis/la.PreisPro)*(1-(la.Rabattgruppe/100))));
				lvi.SubItems[this.chWährung.Index].Text = la.Währung.Bezeichnung;
				lvi.SubItems[this.chPreisGültigBis.Index].Text = la.PreisGültigBis != null?la.PreisGültigBis.Date.ToShortDateString():"";
				lvi.SubItems[this.chPreisVom.Index].Text = la.PreisVom != null?la.PreisVom.Date.ToShortDateString():"";
				lvi.SubItems[this.chLieferfrist.Index].Text = la.Lieferzeit.ToString();
				lvi.SubItems[this.chEinheit.Index].Text = la.Einheit;
				lvi.SubItems[this.chVorschlagspreis.Index].Text = la.Preisvorschlagen ? "x" : "";

				// The Tag is set only after every cell is filled, and the row is added only then,
				// so each listed row carries its catalog entry.
				lvi.Tag = la;
				lvKatalogartikel.Items.Add(lvi);
			}
			catch (ArgumentOutOfRangeException)
			{
				// A row that hits ArgumentOutOfRangeException is dropped; the rest of the load
				// goes on.
				MessageBox.Show(Sprachtools.Translate("Der Katalogartikel kann nicht angezeigt werden.\nAuswahl bitte wiederholen."));
			}
		}
		#endregion

		#region Events für die Toolbar
		private void lvLieferantenpreise_UpdateItem(ListViewItem lvi)
		{

		}

		private void LieferantenKatListView_ItemBearbeiten(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			if(this.lvKatalogartikel.SelectedItems.Count != 0)
			{
				// The direct cast expects every row to carry a Lieferantenkatalog, which
				// InsertLieferantenPreis ensures.
				Lieferantenkatalog l_Lieferantenkatalog =(Lieferantenkatalog)this.lvKatalogartikel.SelectedItems[0].Tag;

				using(LieferantenkatalogFormular dlg= new LieferantenkatalogFormular(User.Current, l_Lieferantenkatalog))
				{
					dlg.Owner = ParentForm;
					// The handler is attached only while the modal dialog is open, so the list
					// reloads once after this dialog closes. It is then detached so later closes
					// of the same dialog object don't call it.
					dlg.Closed += new System.EventHandler(this.form_Closed);
					dlg.ShowDialog(); // forms abrufen und anzeigen
					dlg.Closed -= new System.EventHandler(this.form_Closed);
				}
			}
		}

		private void LieferantenKatListView_ItemLöschen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			if(lvKatalogartikel.SelectedItems.Count > 0)
			{
				if(MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diesen Katalogartikel löschen wollen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					try
					{
						Lieferantenkatalog la = (Lieferantenkatalog)lvKatalogartikel.SelectedItems[0].Tag;
						if(la != null)
						{
							// The entry is deleted first and the row removed after, so the row
							// stays if Delete throws.
							la.Delete();
							lvKatalogartikel.Items.Remove(lvKatalogartikel.SelectedItems[0]);
						}
					}
					catch (ApplicationException ex)
					{
						// An ApplicationException from Delete is passed on as a notification, and
						// the row stays visible.
						FenvitoEvents.Notification(ex);
					}
				}
			}
		}

		private void LieferantenKatListView_ItemHinzufügen(object sender, WindowsControlLibrary.SpecialControls.ListViewEditEventArgs e)
		{
			LieferantenkatalogFormular dlgLA = null;
			// An article takes precedence over a supplier; with neither loaded, the add does
			// nothing.
			if(this.artikel != null)
			{
				dlgLA = new LieferantenkatalogFormular(User.Current,  this.artikel);
			}
			else if(this.lieferant != null)
			{
				dlgLA = new LieferantenkatalogFormular(User.Current,  this.lieferant);
			}
			else
				return;

			using(dlgLA)
			{
				dlgLA.Owner = ParentForm;
				dlgLA.Closed += new System.EventHandler(this.form_Closed);
				dlgLA.ShowDialog();
				dlgLA.Closed -= new System.EventHandler(this.form_Closed);
			}
		}
		#endregion
		/// <summary>
		/// wenn bei Artikel ein Katalogartikel dazu geschrieben wird
		/// wird die Laden Methode aufgerufen, damit man das Item dann gleich sieht.
		/// </summary>
		/// <param name="sender">das sendende objekt</param>
		/// <param name="e">das event</param>
		private void form_Closed(object sender, System.EventArgs e)
		{
			// Only article mode reloads here; in supplier mode, added or edited entries don't
			// appear until Laden is called again.
			if(this.artikel != null)
			{
				Laden(this.artikel);
			}
		}

		private void lvKatalogartikel_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Passes on the inner list view's sender and arguments unchanged.
			if(this.SelectedIndexChanged != null)
				this.SelectedIndexChanged(sender, e);
		}

		public void Empty()
		{
			lvKatalogartikel.Empty();
		}

		#region IProtectableControl Member

		public bool Protected
		{
			get
			{
				return this.lvKatalogartikel.Protected;
			}
			set
			{
				this.lvKatalogartikel.Protected= value;
			}
		}

		#endregion

		private void lvKatalogartikel_RequestToolTip(object sender, RequestToolTipEventArgs e)
		{
			// Only rows marked red in article mode show their stored text; every other row clears
			// the tooltip. Oldtext is reset either way.
			if(e.Item.ForeColor== Color.Red && AuftragssperreBeachten)
			{
				e.Oldtext= "";
				e.SetToolTip(e.Item.ToolTipText);
			}
			else
			{
				e.Oldtext= "";
				e.SetToolTip(null);
			}
		}

		/// <summary>
		/// Fängt MouseMove ab und zeigt das Tooltip an, falls erforderlich
		/// </summary>
		/// <param name="e">MouseEventArgs</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

			try
			{
				// Row lookup assumes fixed heights: 21 pixels of header and 17 per row. For
				// example, scroll position 5 and Y = 55 give 5 + (55 - 21) / 17 = 5 + 2 = 7.
				if(this.lvKatalogartikel.Items.Count != 0)
				{
					// get scroll pos
					int iScroll = Win32.GetScrollPos(this.lvKatalogartikel.Handle, Win32.SB_VERT);

					// calculate current visible item (17 is the item height, 21 for the header)
					int item = iScroll + ((e.Y - 21) / 17);

					// display tooltip only if different from previous
					if (((item > -1) && (item < this.lvKatalogartikel.Items.Count)) && (item != indexalt))
					{
						ListViewItem it = this.lvKatalogartikel.Items[item];

						RequestToolTipEventArgs showtt= new RequestToolTipEventArgs(it);
                        
						this.lvKatalogartikel_RequestToolTip(helpsender, showtt);
					}

					// save index for next event; helps to avoid slow tooltip processing
					indexalt = item;
				}
			}
			catch{}
		}

		private void lvKatalogartikel_MouseMove(object sender, MouseEventArgs e)
		{
			helpsender= sender;			// save sender
			// The list view fills the control from its top-left corner, so its mouse coordinates
			// can be reused unchanged by the override.
			this.OnMouseMove(e);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// The order of AddRange fixes each column's Index, which the constructor's type table and
		/// InsertLieferantenPreis rely on. The tooltip and mouse handlers are wired here, even when
		/// there is no current user.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvKatalogartikel = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chLieferant = new System.Windows.Forms.ColumnHeader();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chLieferantenartikelnummer = new System.Windows.Forms.ColumnHeader();
			this.chEinzelpreis = new System.Windows.Forms.ColumnHeader();
			this.chPreisPro = new System.Windows.Forms.ColumnHeader();
			this.chAbMenge = new System.Windows.Forms.ColumnHeader();
			this.chRabatt = new System.Windows.Forms.ColumnHeader();
			this.chGebinde = new System.Windows.Forms.ColumnHeader();
			this.chPreisVom = new System.Windows.Forms.ColumnHeader();
			this.chPreisGültigBis = new System.Windows.Forms.ColumnHeader();
			this.chEinheit = new System.Windows.Forms.ColumnHeader();
			this.chEKP = new System.Windows.Forms.ColumnHeader();
			this.chLieferfrist = new System.Windows.Forms.ColumnHeader();
			this.chWährung = new System.Windows.Forms.ColumnHeader();
			this.chVorschlagspreis = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvKatalogartikel
			// 
			this.lvKatalogartikel.AllowColumnReorder = true;
			this.lvKatalogartikel.BackColor = System.Drawing.SystemColors.Window;
			this.lvKatalogartikel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.chLieferant,
				this.chBezeichnung,
				this.chLieferantenartikelnummer,
				this.chEinzelpreis,
				this.chPreisPro,
				this.chAbMenge,
				this.chRabatt,
				this.chGebinde,
				this.chPreisVom,
				this.chPreisGültigBis,
				this.chEinheit,
				this.chEKP,
				this.chLieferfrist,
				this.chWährung,
				this.chVorschlagspreis});
			this.lvKatalogartikel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvKatalogartikel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvKatalogartikel.FullRowSelect = true;
			this.lvKatalogartikel.GridLines = true;
			this.lvKatalogartikel.HideSelection = false;
			this.lvKatalogartikel.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
			this.lvKatalogartikel.Location = new System.Drawing.Point(0, 0);
			this.lvKatalogartikel.Name = "lvKatalogartikel";
			this.lvKatalogartikel.Protected = false;
			this.lvKatalogartikel.Size = new System.Drawing.Size(1000, 312);
			this.lvKatalogartikel.TabIndex = 0;
			this.lvKatalogartikel.UseCompatibleStateImageBehavior = false;
			this.lvKatalogartikel.View = System.Windows.Forms.View.Details;
			this.lvKatalogartikel.RequestToolTip += new WindowsControlLibrary.RequestToolTipEventHandler(this.lvKatalogartikel_RequestToolTip);
			this.lvKatalogartikel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.lvKatalogartikel_MouseMove);
			// 
			// chLieferant
			// 
			this.chLieferant.Text = "Lieferant";
			this.chLieferant.Width = 100;
			// 
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 100;
			// 
			// chLieferantenartikelnummer
			// 
			this.chLieferantenartikelnummer.Text = "Bestellnummer";
			this.chLieferantenartikelnummer.Width = 100;
			// 
			// chEinzelpreis
			// 
			this.chEinzelpreis.Text = "Einzelpreis";
			this.chEinzelpreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chEinzelpreis.Width = 77;
			// 
			// chPreisPro
			// 
			this.chPreisPro.Text = "Preis Pro";
			this.chPreisPro.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chPreisPro.Width = 66;
			// 
			// chAbMenge
			// 
			this.chAbMenge.Text = "Ab Menge";
			this.chAbMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chAbMenge.Width = 70;
			// 
			// chRabatt
			// 
			this.chRabatt.Text = "Rabatt";
			this.chRabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chRabatt.Width = 55;
			// 
			// chGebinde
			// 
			this.chGebinde.Text = "Gebinde";
			this.chGebinde.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chGebinde.Width = 65;
			// 
			// chPreisVom
			// 
			this.chPreisVom.Text = "vom";
			// 
			// chPreisGültigBis
			// 
			this.chPreisGültigBis.Text = "Gültig bis";
			this.chPreisGültigBis.Width = 68;
			// 
			// chEinheit
			// 
			this.chEinheit.Text = "Einheit";
			// 
			// chEKP
			// 
			this.chEKP.Text = "EK-Preis";
			this.chEKP.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chEKP.Width = 67;
			// 
			// chLieferfrist
			// 
			this.chLieferfrist.Text = "Lieferzeit";
			this.chLieferfrist.Width = 66;
			// 
			// chWährung
			// 
			this.chWährung.Text = "Währung";
			this.chWährung.Width = 65;
			// 
			// chVorschlagspreis
			// 
			this.chVorschlagspreis.Text = "Vorschlagspreis";
			this.chVorschlagspreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chVorschlagspreis.Width = 126;
			// 
			// LieferantenKatListView
			// 
			this.Controls.Add(this.lvKatalogartikel);
			this.Name = "LieferantenKatListView";
			this.Size = new System.Drawing.Size(1000, 312);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
