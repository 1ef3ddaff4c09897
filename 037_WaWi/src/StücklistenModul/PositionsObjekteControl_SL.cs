/*
 * Shows the single objects of one stock position in a list view and lets the user add, edit or
 * delete them through an EinzelObjektDialog. Laden binds a SingleObjects position, shows or hides
 * the serial and lot preset controls according to the position's handling settings, and fills the
 * list. The list view's add, edit and delete events are routed to the button handlers. Every
 * handler reads the bound position, so Laden must run before any of them. A new object is added to
 * the position before the dialog opens, so a cancelled dialog or a duplicate serial removes it
 * again.
 */
using System;
using WaWi.Artikel.Serials;
using WindowsControlLibrary.Misc;
using System.Windows.Forms;
using WindowsControlLibrary;
using WaWi.Belege.Serials;
using WindowsControlLibrary.Globalization;
using WaWi.Artikel.Artikelstamm;
using PersonalModul;
using WindowsControlLibrary.SpecialControls;

namespace WaWi.Stückliste
{
	/// <summary>
	/// Zusammenfassung für PositionsObjekteControl_SL.
	/// </summary>
	public class PositionsObjekteControl_SL : System.Windows.Forms.UserControl, IProtectableControl
	{
		/// <summary>
		/// Position bound by Laden; stays null until then, and every handler dereferences it.
		/// </summary>
		private SingleObjects pos = null;
		/// <summary>
		/// Filled lazily by DefaultLagerplatz; assigning null makes the next read fetch the
		/// standard store again.
		/// </summary>
		private WaWi.Artikel.Lagerverwaltung.LagerPlatz defaultLagerplatz = null;
		/// <summary>
		/// Kept so that Laden can give the list view the current protection state when at least one
		/// preset group is visible.
		/// </summary>
		private bool isProtected = false;


		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbCharge;
        internal WaWi.Belege.Serials.ObjekteListView lvObjekte;
		internal WindowsControlLibrary.BaseControls.ZephirComboBox cobSerialVorgabe;
		internal WindowsControlLibrary.BaseControls.ZephirNumericUpDown tbSerialAddonStellen;
		internal WindowsControlLibrary.BaseControls.ZephirComboBox cobChargenVorgabe;
		internal WindowsControlLibrary.BaseControls.ZephirNumericUpDown tbChargeAddonStellen;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbSerial;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbAutovorgabe;

		/// <summary>
		/// The preset combo boxes get their values here, but no item is selected, so the user must
		/// pick a preset for it to affect new objects.
		/// </summary>
		public PositionsObjekteControl_SL()
		{
			// Erforderlich für die Windows Form-Designerunterstützung
			this.InitializeComponent();

			cobChargenVorgabe.Items.AddRange(ChargenVorgabe.GetValues());
			cobSerialVorgabe.Items.AddRange(SerialVorgabe.GetValues());
		}

		/// <summary>
		/// The first read, or a read after null was set, takes the standard store from the storage
		/// setup and caches it.
		/// </summary>
		internal WaWi.Artikel.Lagerverwaltung.LagerPlatz DefaultLagerplatz
		{
			get
			{
				if (defaultLagerplatz == null)
					defaultLagerplatz = WaWi.Artikel.Lagerverwaltung.LagerEinrichtung.GetEinrichtung().Standardlager;
				return defaultLagerplatz;
			}
			set
			{
				defaultLagerplatz = value;
			}
		}

		/// <summary>
		/// Returns the quantity of the bound position, the upper bound for the sum of its objects'
		/// quantities.
		/// </summary>
		private Decimal GetMenge()
		{
			return pos.Menge;
		}

        public WaWi.Belege.Serials.ObjekteListView ObjekteListView
        {
            get { return lvObjekte; }
        }

		/// <summary>
		/// Replaces the bound position and rebuilds the whole display, so calling it again for
		/// another position is supported.
		/// </summary>
		public void Laden(SingleObjects Pos)
		{
			this.pos = Pos;

			// Counts the hidden preset groups, serial and lot, so the list's protection can depend
			// on both.
			int ausgeblendeterTabs = 0;
			if (pos.SerialBehandlung == SerialBehandlung.Keine)
			{
				lbSerial.Visible = false;
				tbSerialAddonStellen.Visible = false;
				cobSerialVorgabe.Visible = false;
				ausgeblendeterTabs++;
			}
			else
			{
				lbSerial.Visible = true;
				tbSerialAddonStellen.Visible = true;
				cobSerialVorgabe.Visible = true;
			}

			if (pos.ChargenBehandlung == ChargenBehandlung.Keine)
			{
				lbCharge.Visible = false;
				tbChargeAddonStellen.Visible = false;
				cobChargenVorgabe.Visible = false;
				ausgeblendeterTabs++;
			}
			else
			{
				lbCharge.Visible = true;
				tbChargeAddonStellen.Visible = true;
				cobChargenVorgabe.Visible = true;
			}

			// With neither serial nor lot handling there is nothing to record, so the list is
			// read-only whatever Protected says.
			if (ausgeblendeterTabs == 2)
			{
				lbAutovorgabe.Visible = false;
				lvObjekte.Protected = true;
			}
			else
			{
				lbAutovorgabe.Visible = true;
				lvObjekte.Protected = isProtected;
			}

			// Clearing first prevents repeated Laden calls from listing objects twice.
			lvObjekte.Empty();
			foreach (ILagerObjekt o in pos)
			{
				lvObjekte.InsertItem(o, pos.Artikel);
			}
		}

		private void buNeu_Click(object sender, System.EventArgs e)
		{
			// Refuses once the booked quantity reaches or exceeds the position quantity.
			if (pos.GesamtMenge >= pos.Menge)
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification(Sprachtools.Translate("Es können keine weiteren Objekte angelegt werden, da sonst die Menge überschritten wird."));
				return;
			}

			// The last existing object is the base for Hochzählen and marks whether any preset
			// applies at all.
			ILagerObjekt current = null;

			if (pos.Count != 0)
				current = pos.LastObject();

			// The object is added to the position now, so every exit without OK must call
			// pos.Delete.
			SingleObject o = pos.New(this.DefaultLagerplatz.ID);

			if (current != null)
			{
				// Addon and Feststellen work from the first object, but Hochzählen works from the
				// last one. With Addon, lot "AB1234" and 2 places, 6 - 2 = 4 gives "AB12".
				// Math.Max keeps a length of 0 when the places exceed the text length.
				ILagerObjekt first = pos.FirstObject();
				string charge = first.Charge;
				string serial = first.Serial;
                
				// Chargenvorgabe
				if (cobChargenVorgabe.SelectedItem == ChargenVorgabe.Hochzählen)
					o.Charge = Seriennummern.Increment(current.Charge);
				else if (cobChargenVorgabe.SelectedItem == ChargenVorgabe.Addon)
					o.Charge = charge.Substring(0, Math.Max(0, charge.Length - (int)tbChargeAddonStellen.Value));
				else if (cobChargenVorgabe.SelectedItem == ChargenVorgabe.Feststellen)
					o.Charge = charge;

                // Seriennummer
				if (cobSerialVorgabe.SelectedItem == SerialVorgabe.Hochzählen)
					o.Serial = Seriennummern.Increment(current.Serial);
				else if (cobSerialVorgabe.SelectedItem == SerialVorgabe.Addon)
					o.Serial = serial.Substring(0, Math.Max(0, serial.Length - (int)tbSerialAddonStellen.Value));

			}

			// Keeps the preset serial so the duplicate check runs only when the user changes it in
			// the dialog.
			string serial1 = o.Serial;

			// The same limit as when editing: with position 10, booked 7 and o.Menge 1, the dialog
			// allows 10 - 7 + 1 = 4.
			EinzelObjektDialog dlg = new EinzelObjektDialog(o, pos.Menge - pos.GesamtMenge + o.Menge);
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				string sn = dlg.tbSeriennummer.Text;
				// o still holds serial1 here, so it cannot match itself during the scan.
				if (serial1 != sn && DuplicateCheck(sn))
				{
					// Removes the object before the list view ever shows it.
					pos.Delete(o);
					return;
				}

				o.Serial = sn;
				o.Menge = dlg.dtbMenge.Value;
				o.Charge = dlg.tbChargennummer.Text;
				o.Lagerplatz = dlg.ucLagerpicker.Lagerplatz;
				o.Zeichnungsnummer = dlg.tbZeichnungsnummer.Text;
				o.Version = dlg.tbVersion.Text;
				o.LieferantID = dlg.ucLieferant.LieferantID;
				o.HerstellerID = dlg.ucHersteller.LieferantID;
				o.EinkaufsDatum = dlg.dateEinkauf.ZephirValue;
				o.VerfallsDatum = dlg.dateVerfall.ZephirValue;
				o.HerstellungsDatum = dlg.dateHerstellung.ZephirValue;
				o.Bezeichnung = dlg.tbBezeichnung.Text;
				o.EKP = dlg.tbEK.Value;

				// The EK factor is copied from the base article only when the object has an
				// article.
				var artikel = o.artikel;
				if (artikel != null)
					o.EKFaktorID = artikel.BasisArtikel.EKFaktorID;

				lvObjekte.InsertItem(o, artikel); // Anzeige aktualisieren
			}
			else
			{
				// aktuell bearbeitetes Objekt entfernen
				pos.Delete(o);
			}
		}
		private void buBearbeiten_Click(object sender, System.EventArgs e)
		{
			// Only the first selected row is edited; its Tag holds the SingleObject shown in it.
			if (lvObjekte.SelectedIndices.Count > 0)
			{
				ListViewItem lvi = lvObjekte.SelectedItems[0];
				SingleObject o = (SingleObject)lvi.Tag;
				string sn = o.Serial;

				// Editing is limited by the unassigned rest of the position plus o's own quantity.
				EinzelObjektDialog dlg = new EinzelObjektDialog(o, this.GetMenge() - pos.GesamtMenge + o.Menge);
				if (dlg.ShowDialog() == DialogResult.OK)
				{
					string neueSn = dlg.tbSeriennummer.Text;
					// On a duplicate, the dialog values are discarded and o keeps its old data.
					if (sn != neueSn && DuplicateCheck(neueSn))
						return;

					o.Serial = neueSn;
					o.Menge = dlg.dtbMenge.Value;
					o.Charge = dlg.tbChargennummer.Text;
					o.Lagerplatz = dlg.ucLagerpicker.Lagerplatz;
					o.Zeichnungsnummer = dlg.tbZeichnungsnummer.Text;
					o.Version = dlg.tbVersion.Text;
					o.LieferantID = dlg.ucLieferant.LieferantID;
					o.HerstellerID = dlg.ucHersteller.LieferantID;
					o.EinkaufsDatum = dlg.dateEinkauf.ZephirValue;
					o.VerfallsDatum = dlg.dateVerfall.ZephirValue;
					o.HerstellungsDatum = dlg.dateHerstellung.ZephirValue;
					o.Bezeichnung = dlg.tbBezeichnung.Text;
					o.EKP = dlg.tbEK.Value;

					var artikel = o.artikel;
					if (artikel != null)
						o.EKFaktorID = artikel.BasisArtikel.EKFaktorID;
					lvObjekte.UpdateListViewItem(lvi, o, artikel); // Anzeige aktualisieren
				}
			}
		}
		
		private void buLöschen_Click(object sender, System.EventArgs e)
		{
			// The confirmation comes before the selection check, so with no row selected the
			// answer has no effect.
			if (MessageBox.Show(this, Sprachtools.Translate("Soll dieses Objekt wirklich gelöscht werden?"), Sprachtools.Translate(" Achtung"), MessageBoxButtons.YesNo) == DialogResult.Yes)
			{
				if (lvObjekte.SelectedIndices.Count > 0)
				{
					ListViewItem lvi = lvObjekte.SelectedItems[0];
					SingleObject o = (SingleObject)lvi.Tag;
					// Removes the object from the position and from the display, keeping the two
					// consistent.
					pos.Delete(o);
					lvObjekte.DeleteItem(o);
				}
			}
		}

		/// <summary>
		/// Scans every object of the position. A null or empty serial never counts as a duplicate,
		/// so several objects may have no serial. A warning is shown before returning true.
		/// </summary>
		private bool DuplicateCheck(string sn)
		{
			bool duplicate = false;

			foreach (SingleObject so in pos)
			{
				if (!String.IsNullOrEmpty(sn) && so.Serial == sn)
				{
					duplicate = true;
					break;
				}
			}
			if (duplicate)
			{
				MessageBox.Show(
					this,
					Sprachtools.Translate("Es existiert bereits ein Objekt mit dieser Seriennummer."),
					Sprachtools.Translate(" Achtung"),
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}

			return duplicate;
		}

		/// <summary>
		/// The handlers ignore sender and arguments, so passing null is enough.
		/// </summary>
		private void lvObjekte_ItemBearbeiten(object sender, ListViewEditEventArgs e)
		{
			buBearbeiten_Click(null, null);
		}

		private void lvObjekte_ItemHinzufügen(object sender, ListViewEditEventArgs e)
		{
			buNeu_Click(null, null);
		}

		private void lvObjekte_ItemLöschen(object sender, ListViewEditEventArgs e)
		{
			buLöschen_Click(null, null);
		}

		private void cobSerialVorgabe_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The places box is only shown for Addon, and only while the serial preset group
			// itself is visible.
			tbSerialAddonStellen.Visible = ((cobSerialVorgabe.SelectedItem == SerialVorgabe.Addon) && cobSerialVorgabe.Visible);
		}

		private void cobChargenVorgabe_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			tbChargeAddonStellen.Visible = ((cobChargenVorgabe.SelectedItem == ChargenVorgabe.Addon) && cobChargenVorgabe.Visible);
		}

		public bool Protected
		{
			get
			{
				return isProtected;
			}
			set
			{
				// Setting the value toggles editability of all child controls, and the value is
				// also kept for the next Laden.
				isProtected = value;
				ZephirDialogHelper.SetEditable(this, !value);
			}
		}


		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit Dispose, not during
			// finalization.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.lbCharge = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.lvObjekte = new WaWi.Belege.Serials.ObjekteListView();
			this.tbSerialAddonStellen = new WindowsControlLibrary.BaseControls.ZephirNumericUpDown();
			this.cobSerialVorgabe = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.lbAutovorgabe = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobChargenVorgabe = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.tbChargeAddonStellen = new WindowsControlLibrary.BaseControls.ZephirNumericUpDown();
			this.lbSerial = new WindowsControlLibrary.BaseControls.ZephirLabel();
			((System.ComponentModel.ISupportInitialize)(this.tbSerialAddonStellen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbChargeAddonStellen)).BeginInit();
			this.SuspendLayout();
			// 
			// lbCharge
			// 
			this.lbCharge.Location = new System.Drawing.Point(304, 8);
			this.lbCharge.Name = "lbCharge";
			this.lbCharge.Size = new System.Drawing.Size(48, 21);
			this.lbCharge.TabIndex = 12;
			this.lbCharge.Text = "Charge";
			this.lbCharge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lvObjekte
			// 
			this.lvObjekte.AllowColumnReorder = true;
			this.lvObjekte.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lvObjekte.AutoSaveUserSettings = false;
			this.lvObjekte.BackColor = System.Drawing.SystemColors.Window;
			this.lvObjekte.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lvObjekte.FullRowSelect = true;
			this.lvObjekte.GridLines = true;
			this.lvObjekte.HideSelection = false;
			this.lvObjekte.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.ÖffneEigenschaftenMenü;
			this.lvObjekte.Location = new System.Drawing.Point(0, 40);
			this.lvObjekte.Name = "lvObjekte";
			this.lvObjekte.PositionsObjekteControl = null;
			this.lvObjekte.Protected = false;
			this.lvObjekte.Size = new System.Drawing.Size(576, 264);
			this.lvObjekte.TabIndex = 15;
			this.lvObjekte.UseCompatibleStateImageBehavior = false;
			this.lvObjekte.View = System.Windows.Forms.View.Details;
			this.lvObjekte.ItemLöschen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvObjekte_ItemLöschen);
			this.lvObjekte.ItemHinzufügen += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvObjekte_ItemHinzufügen);
			this.lvObjekte.ItemBearbeiten += new WindowsControlLibrary.SpecialControls.ListViewEditEventHandler(this.lvObjekte_ItemBearbeiten);
			// 
			// tbSerialAddonStellen
			// 
			this.tbSerialAddonStellen.Location = new System.Drawing.Point(256, 8);
			this.tbSerialAddonStellen.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.tbSerialAddonStellen.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.tbSerialAddonStellen.Name = "tbSerialAddonStellen";
			this.tbSerialAddonStellen.Size = new System.Drawing.Size(40, 20);
			this.tbSerialAddonStellen.TabIndex = 11;
			this.tbSerialAddonStellen.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			// 
			// cobSerialVorgabe
			// 
			this.cobSerialVorgabe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobSerialVorgabe.Location = new System.Drawing.Point(136, 8);
			this.cobSerialVorgabe.Name = "cobSerialVorgabe";
			this.cobSerialVorgabe.Size = new System.Drawing.Size(121, 21);
			this.cobSerialVorgabe.TabIndex = 10;
			this.cobSerialVorgabe.SelectedIndexChanged += new System.EventHandler(this.cobSerialVorgabe_SelectedIndexChanged);
			// 
			// lbAutovorgabe
			// 
			this.lbAutovorgabe.Location = new System.Drawing.Point(8, 8);
			this.lbAutovorgabe.Name = "lbAutovorgabe";
			this.lbAutovorgabe.Size = new System.Drawing.Size(80, 21);
			this.lbAutovorgabe.TabIndex = 8;
			this.lbAutovorgabe.Text = "Autovorgabe";
			this.lbAutovorgabe.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobChargenVorgabe
			// 
			this.cobChargenVorgabe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobChargenVorgabe.Location = new System.Drawing.Point(360, 8);
			this.cobChargenVorgabe.Name = "cobChargenVorgabe";
			this.cobChargenVorgabe.Size = new System.Drawing.Size(121, 21);
			this.cobChargenVorgabe.TabIndex = 13;
			this.cobChargenVorgabe.SelectedIndexChanged += new System.EventHandler(this.cobChargenVorgabe_SelectedIndexChanged);
			// 
			// tbChargeAddonStellen
			// 
			this.tbChargeAddonStellen.Location = new System.Drawing.Point(480, 8);
			this.tbChargeAddonStellen.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
			this.tbChargeAddonStellen.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.tbChargeAddonStellen.Name = "tbChargeAddonStellen";
			this.tbChargeAddonStellen.Size = new System.Drawing.Size(40, 20);
			this.tbChargeAddonStellen.TabIndex = 14;
			this.tbChargeAddonStellen.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
			// 
			// lbSerial
			// 
			this.lbSerial.Location = new System.Drawing.Point(88, 8);
			this.lbSerial.Name = "lbSerial";
			this.lbSerial.Size = new System.Drawing.Size(48, 21);
			this.lbSerial.TabIndex = 9;
			this.lbSerial.Text = "Serial";
			this.lbSerial.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// PositionsObjekteControl_SL
			// 
			this.Controls.Add(this.lbCharge);
			this.Controls.Add(this.lvObjekte);
			this.Controls.Add(this.tbSerialAddonStellen);
			this.Controls.Add(this.cobSerialVorgabe);
			this.Controls.Add(this.lbAutovorgabe);
			this.Controls.Add(this.cobChargenVorgabe);
			this.Controls.Add(this.tbChargeAddonStellen);
			this.Controls.Add(this.lbSerial);
			this.Name = "PositionsObjekteControl_SL";
			this.Size = new System.Drawing.Size(576, 304);
			((System.ComponentModel.ISupportInitialize)(this.tbSerialAddonStellen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbChargeAddonStellen)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
