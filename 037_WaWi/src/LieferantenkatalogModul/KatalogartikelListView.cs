/*
 * A user control that lists supplier catalog entries (Lieferantenkatalog) in an editable details
 * list, loaded either for one article or for one supplier. Both Laden overloads clear the list and
 * add one row per entry through InsertLieferantenPreis. That method stores the entry in the row's
 * Tag, where the Katalogartikel property and the edit and delete handlers read it back. Adding and
 * editing open a LieferantenkatalogFormular modally, and its Closed event reloads the list only
 * while an article is loaded. In article mode, rows of suppliers with an order block turn red, and
 * mouse moves estimate the hovered row to show their tooltip.
 */
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using DatabaseLibrary.Base;
using WindowsControlLibrary.Interop;
using WindowsControlLibrary.Benutzerverwaltung;
using ArtikelModul;
using LieferantenModul;
using WindowsControlLibrary.SpecialControls;

using Artikel = WaWi.Artikel.Artikelstamm.Artikel;
namespace LieferantenkatalogModul
{
	public class KatalogartikelListView : ZephirUserControl, IEmptyableControl, IProtectableControl
	{
		private System.ComponentModel.IContainer components;
		private ColumnHeader chBezeichnung;
		private ColumnHeader chEinzelpreis;
		private ColumnHeader chGebinde;
		private ColumnHeader chPreisVom;
		
		private ColumnHeader chEinheit;
		private ColumnHeader chPreisPro;
		private ColumnHeader chRabatt;
		private ColumnHeader chEKP;
		private ColumnHeader chLieferfrist;
		
		private ColumnHeader chWährung;
		private ColumnHeader chVorschlagspreis;
		private ColumnHeader chPreisGültigBis;
		private ColumnHeader chLieferantenartikelnummer;
		private ColumnHeader chAbMenge;
		private EditableListView lvKatalogartikel;
		private ColumnHeader chArtikel;
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvKatalogartikel = new WindowsControlLibrary.SpecialControls.EditableListView();
			this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.chArtikel = new System.Windows.Forms.ColumnHeader();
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
																							   this.chBezeichnung,
																							   this.chArtikel,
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
			this.lvKatalogartikel.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.ItemBearbeiten;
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
			// chBezeichnung
			// 
			this.chBezeichnung.Text = "Bezeichnung";
			this.chBezeichnung.Width = 100;
			// 
			// chArtikel
			// 
			this.chArtikel.Text = "Artikel";
			this.chArtikel.Width = 88;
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
			// KatalogartikelListView
			// 
			this.Controls.Add(this.lvKatalogartikel);
			this.Name = "KatalogartikelListView";
			this.Size = new System.Drawing.Size(1000, 312);
			this.ResumeLayout(false);

		}
		#endregion
		
		/// <summary>
		/// Returns the entry of the first selected row, or null when nothing is selected or that
		/// row's Tag is not a Lieferantenkatalog.
		/// </summary>
		public Lieferantenkatalog Katalogartikel
		{
			get
			{
				return (lvKatalogartikel.SelectedItems.Count == 0)? null : lvKatalogartikel.SelectedItems[0].Tag as Lieferantenkatalog;
			}
		}
		
		/// <summary>
		/// Holds the sender of the last list view MouseMove, so that OnMouseMove can pass it on to
		/// the tooltip handler.
		/// </summary>
		private object helpsender = new object();
		/// <summary>
		/// Row index from the previous mouse move; it starts at -200 so that the first computed
		/// index always differs from it.
		/// </summary>
		private int indexalt = -200;

		public KatalogartikelListView()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			// Without a current user the constructor stops here, so no edit, delete, add or
			// selection handlers are attached and no column types are set.
			if (User.Current == null)
				return;

			lvKatalogartikel.ItemBearbeiten += new ListViewEditEventHandler(LieferantenKatListView_ItemBearbeiten);
			lvKatalogartikel.ItemLöschen += new ListViewEditEventHandler(LieferantenKatListView_ItemLöschen);
			lvKatalogartikel.ItemHinzufügen += new ListViewEditEventHandler(LieferantenKatListView_ItemHinzufügen);
			lvKatalogartikel.SelectedIndexChanged += new EventHandler(lvKatalogartikel_SelectedIndexChanged);
			
			// One slot per column, filled through each header's Index, so the order of the headers
			// in Columns.AddRange does not matter here.
			types = new ZephirColumnTypes[lvKatalogartikel.Columns.Count];
			
			types[this.chArtikel.Index] = ZephirColumnTypes.String;
			types[this.chBezeichnung.Index] = ZephirColumnTypes.String;
			types[this.chEinheit.Index] = ZephirColumnTypes.String;
			types[this.chEinzelpreis.Index] = ZephirColumnTypes.Double;
			types[this.chEKP.Index] = ZephirColumnTypes.Double;
			
			types[this.chGebinde.Index] = ZephirColumnTypes.Double;
			types[this.chAbMenge.Index] = ZephirColumnTypes.Double;
			types[this.chLieferantenartikelnummer.Index] = ZephirColumnTypes.String;
			
			types[this.chLieferfrist.Index] = ZephirColumnTypes.String;
			types[this.chPreisGültigBis.Index] = ZephirColumnTypes.Date;
			types[this.chPreisPro.Index] = ZephirColumnTypes.Double;
			types[this.chPreisVom.Index] = ZephirColumnTypes.Date;
			types[this.chRabatt.Index] = ZephirColumnTypes.Double;
			
			// Typed as String because this cell only ever holds "x" or an empty string.
			types[this.chVorschlagspreis.Index] = ZephirColumnTypes.String;
			types[this.chWährung.Index] = ZephirColumnTypes.String;
	
			lvKatalogartikel.SetColumnTypes(types);
		}

		private bool AuftragssperreBeachten;
		private ZephirColumnTypes[] types;
		
		/// <summary>
		/// Lädt den Katalog des übergebenen Artikels
		/// </summary>
		public void Laden(Artikel artikel)
		{
			// Article mode: supplier order blocks are honored, so the rows of blocked suppliers
			// are drawn red with a tooltip.
			AuftragssperreBeachten = true;
			this.lvKatalogartikel.Empty();
			this.artikel = artikel;
			// Row inserts and Load_CustomSortColumn run between BeginUpdate and EndUpdate.
			this.lvKatalogartikel.BeginUpdate();
			foreach (Lieferantenkatalog la in Lieferantenkatalog.KatalogartikelFürArtikelLaden(artikel.ID))
				InsertLieferantenPreis(la);
			lvKatalogartikel.Load_CustomSortColumn(User.Current.Datenbankverbindung, true);
			this.lvKatalogartikel.EndUpdate();
		}
		
		private Artikel artikel;
		private Lieferant lieferant;
		
		/// <summary>
		/// Lädt den Katalog des übergebenen Lieferanten.
		/// </summary>
		public void Laden(Lieferant lieferant)
		{
			// Supplier mode clears artikel, so form_Closed does not reload and adding opens the
			// form for this supplier instead of an article.
			AuftragssperreBeachten = false;
			this.lvKatalogartikel.Empty();
			this.lieferant = lieferant;
			this.artikel = null;
			this.lvKatalogartikel.BeginUpdate();
			foreach (Lieferantenkatalog la in Lieferantenkatalog.KatalogartikelFürLieferantLaden(lieferant.ID, true))
				InsertLieferantenPreis(la);
			lvKatalogartikel.Load_CustomSortColumn(User.Current.Datenbankverbindung, true);
			this.lvKatalogartikel.EndUpdate();
		}

		/// <summary>
		/// fügt einen Lieferantenpreis in den Katalog ein, ohne dabei die Anzeige neu zu laden
		/// </summary>
		public void InsertLieferantenPreis(Lieferantenkatalog la) 
		{
			// The item starts with one empty string per column, so every SubItems[index] assigned
			// below already exists.
			ListViewItem lvi = new ListViewItem(new string[lvKatalogartikel.Columns.Count]);
			// Reads the mode set by the last Laden call, so direct callers of this method get the
			// red marking only after an article was loaded.
			if (la.Lieferant.Auftragssperre && AuftragssperreBeachten)
			{
				lvi.ForeColor = Color.Red;
				lvi.ToolTipText = "Dieser Lieferant unterliegt einer Bestellsperre";
			}
			
			// Entries without a valid variant ID show "<nicht zugeordnet>" instead of an article
			// name.
			lvi.SubItems[chArtikel.Index].Text = la.VariantenID.IsValidID()? la.ArtikelBezeichnung : "<nicht zugeordnet>";
			lvi.SubItems[chLieferantenartikelnummer.Index].Text = la.Bestellnummer;
			lvi.SubItems[this.chBezeichnung.Index].Text = la.Bezeichnung1;
			lvi.SubItems[this.chEinzelpreis.Index].Text = Fenvito.Format.NKSMinAnzeige(la.Einkaufspreis);
			lvi.SubItems[this.chPreisPro.Index].Text = Fenvito.Format.NKSMinAnzeige(la.PreisPro);
			lvi.SubItems[this.chAbMenge.Index].Text = Fenvito.Format.NKSMinAnzeige(la.MinBestellmenge);
			lvi.SubItems[this.chGebinde.Index].Text = Fenvito.Format.NKSMinAnzeige(la.Gebinde);
			lvi.SubItems[this.chRabatt.Index].Text = Fenvito.Format.NKSMinAnzeige(la.Rabattgruppe);
			// Effective purchase price = price ÷ price unit × (1 − discount/100). For example,
			// Einkaufspreis 50, PreisPro 10 and Rabattgruppe 20 give 50 / 10 × 0.8 = 4.
			lvi.SubItems[this.chEKP.Index].Text = Fenvito.Format.NKSMinAnzeige(la.Einkaufspreis / la.PreisPro * ((decimal)1 - la.Rabattgruppe /100));
			lvi.SubItems[chWährung.Index].Text = la.Währung.Bezeichnung;
			lvi.SubItems[chPreisGültigBis.Index].Text = (la.PreisGültigBis == null)? "" : la.PreisGültigBis.Date.ToShortDateString();
			lvi.SubItems[chPreisVom.Index].Text = (la.PreisVom == null)? "" : la.PreisVom.Date.ToShortDateString();
			lvi.SubItems[chLieferfrist.Index].Text = la.Lieferzeit.ToString();
			lvi.SubItems[chEinheit.Index].Text = la.Einheit;
			lvi.SubItems[chVorschlagspreis.Index].Text = (la.Preisvorschlagen)? "x" : "";
			// The Tag is the link back to the entry that the edit and delete handlers and
			// Katalogartikel rely on.
			lvi.Tag = la;
			
			lvKatalogartikel.Items.Add(lvi);
		}

		private void lvLieferantenpreise_UpdateItem(ListViewItem lvi)
		{
		}
		
		#region Listview Stuff
		
		/// <summary>
		/// Edits the entry of the first selected row. The Closed handler is attached only while the
		/// dialog is shown, so it fires for this form alone.
		/// </summary>
		private void LieferantenKatListView_ItemBearbeiten( object sender, ListViewEditEventArgs e )
		{
			if (lvKatalogartikel.SelectedItems.Count != 0)
			{
				Lieferantenkatalog lieferantenkat = (Lieferantenkatalog)lvKatalogartikel.SelectedItems[0].Tag;
				using (LieferantenkatalogFormular form = new LieferantenkatalogFormular(User.Current, lieferantenkat))
				{
					form.Closed += new EventHandler(form_Closed);
					form.ShowDialog();
					form.Closed -= form_Closed;
				}
			}
		}

		/// <summary>
		/// The entry is deleted before its row is removed. If Delete throws an
		/// ApplicationException, the row stays and a notification is shown, while other exceptions
		/// propagate.
		/// </summary>
		private void LieferantenKatListView_ItemLöschen( object sender, ListViewEditEventArgs e )
		{
			if (lvKatalogartikel.SelectedItems.Count > 0)
			if (MessageBox.Show(Sprachtools.Translate("Sind Sie sicher dass Sie diesen Katalogartikel löschen wollen?"), Sprachtools.Translate("Löschen"), MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				try
				{
					Lieferantenkatalog lka = (Lieferantenkatalog)lvKatalogartikel.SelectedItems[0].Tag;
					if (lka != null)
					{
						lka.Delete();
						lvKatalogartikel.Items.Remove(lvKatalogartikel.SelectedItems[0]);
					}
				}
				catch (ApplicationException ex) 
				{
					ZephirEvents.Notification(ex);
				}
			}
		}

		/// <summary>
		/// Event-Handler für das Hinzufügen von Preismatrix_LieferantenEinträgen über die ListView
		/// </summary>
		private void LieferantenKatListView_ItemHinzufügen( object sender, ListViewEditEventArgs e )
		{
			// An article takes precedence over a supplier. With neither loaded, no form opens.
			LieferantenkatalogFormular form = null;
			if (artikel != null)
				form = new LieferantenkatalogFormular(User.Current, artikel);
			else if (lieferant != null)
				form = new LieferantenkatalogFormular(User.Current, lieferant);
			else return;
			
			using(form) {
				form.Closed += new EventHandler(form_Closed);
				form.ShowDialog();
				form.Closed -= form_Closed;
			}
		}

		/// <summary>
		/// Reloads the article's catalog so that edits and additions show up. In supplier mode the
		/// list is left unchanged.
		/// </summary>
		void form_Closed(object sender, EventArgs e)
		{
			if (artikel != null)
				Laden(artikel);
		}

		#endregion
		
		public event EventHandler SelectedIndexChanged;
		
		/// <summary>
		/// Re-raises the inner list view's selection change to this control's subscribers, passing
		/// on the inner sender.
		/// </summary>
		void lvKatalogartikel_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (SelectedIndexChanged != null)
				SelectedIndexChanged(sender, e);
		}
		
		public void Empty()
		{
			lvKatalogartikel.Empty();
		}
		
		/// <summary>
		/// Protection is delegated entirely to the inner list view.
		/// </summary>
		public bool Protected {
			set { lvKatalogartikel.Protected = value; }
			get { return lvKatalogartikel.Protected; }
		}
		
		/// <summary>
		/// Only red rows in article mode show their stored tooltip text; every other row clears it.
		/// Oldtext is reset in both cases.
		/// </summary>
		void lvKatalogartikel_RequestToolTip(object sender, RequestToolTipEventArgs e)
		{
			if (e.Item.ForeColor == Color.Red && AuftragssperreBeachten) {
				e.Oldtext = "";
				e.SetToolTip(e.Item.ToolTipText);
			} else 
			{
				e.Oldtext = "";
				e.SetToolTip(null);
			}
		}
		
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			try
			{
				if (lvKatalogartikel.Items.Count > 0)
				{
					int nPos = Win32.GetScrollPos(lvKatalogartikel.Handle, (int)Win32.ScrollBarDirection.SB_VERT);
					// Estimates the hovered row as the vertical scroll position plus (Y − 21) /
					// 17, using integer division. For example, scroll position 5 and Y = 55 give 5
					// + 34 / 17 = 7, while Y = 10 gives 5 + 0 = 5, because −11 / 17 truncates to
					// 0.
					int posindex = nPos + (e.Y - 21) / 17;
					// The tooltip is requested only for an in-range index that differs from the
					// previous one. indexalt is updated even when the index is out of range.
					if (posindex > -1 && posindex < lvKatalogartikel.Items.Count && posindex != indexalt) {
						var lvi = lvKatalogartikel.Items[posindex];
						var ea = new RequestToolTipEventArgs(lvi);
						lvKatalogartikel_RequestToolTip(helpsender, ea);
					}
					indexalt = posindex;
				}
			}
			catch {
			}
		}
		
		/// <summary>
		/// Routes the list view's mouse moves into this control's OnMouseMove, and stores the
		/// sender first so that the tooltip handler receives the list view.
		/// </summary>
		void lvKatalogartikel_MouseMove(object sender, MouseEventArgs e)
		{
			this.helpsender = sender;
			this.OnMouseMove(e);
		}
	}
}
