using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WaWi.Artikel.Lagerverwaltung;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WaWi.Artikel.Serials
{
	/// <summary>
	/// Lager > Serien-/Chargennummern: sucht Serien-, Chargen- und Zeichnungsnummern mit dem SerialSuchPanel
	/// (Suchbegriff, Artikel, Lagerplatz, Zeitraum; in Lager, Inventuren, Bestellungen, Aufträgen, Stücklisten und
	/// Fertigungsaufträgen); "Erweitern" blendet rechts das SerialAnzeigePanel mit dem gewählten Lagerobjekt ein. Nach OK stehen die gewählten
	/// Lagerobjekte in <see cref="LagereinzelObjektListe"/>, die Funde der anderen Orte in <see cref="SuchergebnisObjektListe"/>.
	/// Das Kontextmenü der Liste druckt Etikett und Produktbogen (Printobjekt).
	/// </summary>
	public class SerialSuchFormular : ZephirDialog
	{
		private SerialSuchPanel ucSuchPanel;
		private SerialAnzeigePanel ucAnzeige;

		/// <summary>Kennung, unter der <see cref="CloseNotification"/> das Schließen meldet.</summary>
		public Guid CloseNotificationID { get; set; }

		/// <summary>Meldet das Schließen des Formulars unter <see cref="CloseNotificationID"/>.</summary>
		public event EventHandler<WindowsControlLibrary.CloseNotificationEventArgs> CloseNotification;

		public SerialSuchFormular(User user, bool Auswahl, bool NurLagerobjekte) : this(user, Auswahl, NurLagerobjekte, false) { }

		/// <param name="NurLagerobjekte">nur im Lager suchen (die Orte sind dann gesperrt)</param>
		/// <param name="Mehrfachauswahl">mehrere Objekte wählbar</param>
		public SerialSuchFormular(User user, bool Auswahl, bool NurLagerobjekte, bool Mehrfachauswahl)
		{
			InitializeComponent();
			ucSuchPanel.SerialListView.MultiSelect = Mehrfachauswahl;
			ucSuchPanel.SerialListView.SelectedIndexChanged += lv_SelectedIndexChanged;
			ucSuchPanel.SerialListView.DoubleClick += lv_DoubleClick;
			ucAnzeige.SetProtectMode(null, true);
			if (NurLagerobjekte)
			{
				ucSuchPanel.IsLoading = true;
				ucSuchPanel.NurLagerSuche();
				ucSuchPanel.SetAllChackboxesProtected();
				ucSuchPanel.IsLoading = false;
			}
			buOK.Visible = Auswahl;
			SetButtons();
		}

		public SuchergebnisObjekt SuchergebnisObjekt
		{
			get { return SuchergebnisObjektListe.Count > 0 ? SuchergebnisObjektListe[0] : null; }
		}

		public List<SuchergebnisObjekt> SuchergebnisObjektListe { get; } = new List<SuchergebnisObjekt>();

		public LagerEinzelobjekt LagereinzelObjekt
		{
			get { return LagereinzelObjektListe.Count > 0 ? LagereinzelObjektListe[0] : null; }
		}

		public List<LagerEinzelobjekt> LagereinzelObjektListe { get; } = new List<LagerEinzelobjekt>();

		/// <summary>Das Suchpanel (Suchbegriff, Artikel, Lagerplatz, Orte und Trefferliste).</summary>
		public SerialSuchPanel SuchPanel
		{
			get { return ucSuchPanel; }
		}

		public void LagerSuche(WaWi.Artikel.Artikelstamm.Artikel Artikel, string Serial, string Charge)
		{
			LagerSuche(Artikel, Serial, Charge, "");
		}

		/// <summary>Zeigt das Lagereinzelobjekt.</summary>
		public void LagerSuche(LagerEinzelobjekt Leo)
		{
			if (Leo != null)
				ucSuchPanel.SucheBeginnen(Leo);
			SetButtons();
		}

		/// <summary>Sucht die Serie, Charge und Zeichnungsnummer beim Artikel.</summary>
		public void LagerSuche(WaWi.Artikel.Artikelstamm.Artikel Artikel, string Serial, string Charge, string Zeichnungsnummer)
		{
			ucSuchPanel.IsLoading = true;
			ucSuchPanel.ucArtikel.Artikel = Artikel;
			ucSuchPanel.IsLoading = false;
			ucSuchPanel.SucheBeginnen((Serial ?? "").Trim(), (Charge ?? "").Trim(), (Zeichnungsnummer ?? "").Trim());
			SetButtons();
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing(e);
			LagereinzelObjektListe.Clear();
			SuchergebnisObjektListe.Clear();
			if (e.Cancel || DialogResult != DialogResult.OK)
				return;
			foreach (ListViewItem lvi in ucSuchPanel.SerialListView.SelectedItems)
			{
				if (lvi.Tag is LagerEinzelobjekt)
					LagereinzelObjektListe.Add((LagerEinzelobjekt)lvi.Tag);
				else if (lvi.Tag is SuchergebnisObjekt)
					SuchergebnisObjektListe.Add((SuchergebnisObjekt)lvi.Tag);
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			CloseNotification?.Invoke(this, new WindowsControlLibrary.CloseNotificationEventArgs(CloseNotificationID));
		}

		/// <summary>OK nur mit gewähltem Treffer (das Anzeigepanel ruft es nach seinen Änderungen).</summary>
		public void SetButtons()
		{
			buOK.Enabled = ucSuchPanel.SerialListView.SelectedIndices.Count > 0;
		}

		/// <summary>Nach "Erweitern" des Suchpanels: das Anzeigepanel rechts ein- (erweitert) oder ausblenden, das Fenster um seine Breite größer oder kleiner.</summary>
		public void MinimizeDialog()
		{
			if (ucAnzeige.Visible == ucSuchPanel.Extended)
				return;
			ucAnzeige.Visible = ucSuchPanel.Extended;
			Width += ucAnzeige.Visible ? ucAnzeige.Width : -ucAnzeige.Width;
		}

		/// <summary>
		/// Das Kontextmenü der Trefferliste: Etikett und Produktbogen der gewählten Treffer drucken.
		/// </summary>
		public ContextMenu GetContextMenu(ContextMenu menu, ListView lv)
		{
			ContextMenu cm = new ContextMenu();
			List<SuchergebnisObjekt> liste = GewählteObjekte(lv);
			MenuItem etikett = new MenuItem(Sprachtools.Translate("Etikett drucken"), (s, e) => new Printobjekt(liste, DruckArt.Label).Print(false));
			MenuItem produktbogen = new MenuItem(Sprachtools.Translate("Produktbogen drucken"), (s, e) => new Printobjekt(liste, DruckArt.Objektkarte).Print(false));
			etikett.Enabled = produktbogen.Enabled = liste.Count > 0;
			cm.MenuItems.AddRange(new MenuItem[] { etikett, produktbogen });
			return cm;
		}

		/// <summary>Die gewählten Treffer; ein Lagerobjekt wird zum LagerObjekt.</summary>
		internal static List<SuchergebnisObjekt> GewählteObjekte(ListView lv)
		{
			List<SuchergebnisObjekt> liste = new List<SuchergebnisObjekt>();
			IEnumerable<ListViewItem> zeilen = lv is WindowsControlLibrary.SpecialControls.ZephirVirtualListView
				? ((WindowsControlLibrary.SpecialControls.ZephirVirtualListView)lv).SelectedItems : new List<ListViewItem>(System.Linq.Enumerable.Cast<ListViewItem>(lv.SelectedItems));
			foreach (ListViewItem lvi in zeilen)
			{
				LagerEinzelobjekt leo = lvi.Tag as LagerEinzelobjekt;
				if (leo != null)
					liste.Add(new LagerObjekt { ArtikelID = leo.VariantenID, LagerObjektID = leo.ID, Serial = leo.Serial, Charge = leo.Charge,
						Zeichnungsnummer = leo.Zeichnungsnummer, Version = leo.Version, EKP = leo.EKP, Leo = leo });
				else if (lvi.Tag is SuchergebnisObjekt)
					liste.Add((SuchergebnisObjekt)lvi.Tag);
			}
			return liste;
		}

		private void lv_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetButtons();
			List<ListViewItem> zeilen = ucSuchPanel.SerialListView.SelectedItems;
			LagerEinzelobjekt leo = zeilen.Count == 1 ? zeilen[0].Tag as LagerEinzelobjekt : null;
			if (leo != null && leo.Lagerplatz != null)
				ucAnzeige.LoadObject(leo);
			else
				ucAnzeige.ClearObjekt();
		}

		private void lv_DoubleClick(object sender, EventArgs e)
		{
			if (buOK.Visible && buOK.Enabled)
				buOK.PerformClick();
		}

		private void InitializeComponent()
		{
			this.ucSuchPanel = new SerialSuchPanel();
			this.ucAnzeige = new SerialAnzeigePanel();
			this.SuspendLayout();
			this.ucSuchPanel.Dock = DockStyle.Fill;
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.TabIndex = 0;
			this.ucAnzeige.Dock = DockStyle.Right;
			this.ucAnzeige.Name = "ucAnzeige";
			this.ucAnzeige.TabIndex = 1;
			this.ucAnzeige.Visible = false;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(850, 540);
			this.MinimumSize = new System.Drawing.Size(700, 450);
			this.Controls.Add(this.ucSuchPanel);
			this.Controls.Add(this.ucAnzeige);
			this.ucSuchPanel.BringToFront();
			this.Name = "SerialSuchFormular";
			this.Text = "Serien- und Chargensuche";
			this.ResumeLayout(false);
		}
	}
}
