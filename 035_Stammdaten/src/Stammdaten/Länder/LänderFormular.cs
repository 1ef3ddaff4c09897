/*
 * Backs a WinForms detail form for a country record (Land) and its subdivisions (Bundesland),
 * built on the load/create/edit/save hooks of ZephirFormular3. The search panel ucSuchPanel lists
 * countries and the selected country's subdivisions, while the field bundesland holds the one
 * subdivision being shown. Which group box has focus decides whether Neu and Löschen act on the
 * country or on the subdivision. When the country's data is taken over for saving, the current
 * subdivision is saved first, and names go into the per-language field chosen by the current
 * user's ISO 639-2/B code.
 */
namespace Stammdaten.Länder
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary;
	using WindowsControlLibrary.Base;
	using WindowsControlLibrary.BaseControls;
	using WindowsControlLibrary.Benutzerverwaltung;
	using WindowsControlLibrary.Misc;

	/// <summary>
	/// Länder/Bundesland-Details
	/// </summary>
	public partial class LänderFormular : ZephirFormular3
	{
		#region Deklarationen

		/// <summary>
		/// Subdivision currently shown in grbBundesland; null means none is selected.
		/// BundeslandLaden and NeuesBundesland set it, DatensatzLaden and KeinBundeslandAusgewählt
		/// clear it, and it decides whether the subdivision can be edited and whether it is saved.
		/// </summary>
		private Bundesland? bundesland=null;

		private IContainer? components = null;
		private ZephirTabControl tcFormular;
		private TabPage tabLand;
		private FocusableGroupBox grbBundesland;
		private ZephirTextBox tbBundesland;
		private ZephirLabel label9;
		private FocusableGroupBox grbLand;
		private WindowsControlLibrary.SpecialControls.PictureHolder phFlagge;
		private ZephirLabel label11;
		private ZephirDBComboBox cobBundeslandEintragMehrz;
		private ZephirDBComboBox cobBundeslandBezeichnungEinz;
		private ZephirLabel label10;
		private ZephirDBComboBox cobSprache;
		private ZephirLabel label8;
		private ZephirDBComboBox cobWährung;
		private ZephirDBComboBox cobReg;
		private ZephirDBComboBox cobArt;
		private ZephirLabel label7;
		private ZephirLabel label6;
		private WindowsControlLibrary.SpecialControls.IntegerTextBox tbLänderCode;
		private ZephirTextBox tbVorwahl;
		private ZephirLabel label5;
		private ZephirLabel label4;
		private ZephirLabel label3;
		private ZephirLabel label2;
		private ZephirTextBox tbKrzZ;
		private ZephirTextBox tbLand;
		private ZephirLabel label1;
		private ZephirLabel label12;
		private ZephirTextBox tbIntrastat;
		private LänderSuchPanel? ucSuchPanel;

		#endregion

		#region Tabs

		/// <summary>
		/// Copies the current Land into the controls; Land must not be null here, because the first
		/// access uses the null-forgiving operator.
		/// </summary>
		private void LadeTabAllgemein()
		{
			tbLand.Text = Land!.Ländername;
			tbKrzZ.Text = Land.KurzZeichen;
			tbIntrastat.Text=Land.IntrastatKurzZeichen;
			cobArt.SelectedValue = Land.ArtID;
			cobReg.SelectedValue = Land.RegionID;
			cobSprache.SelectedValue = Land.SpracheID;
			cobWährung.SelectedValue = Land.WährungID;
			cobBundeslandBezeichnungEinz.SelectedValue = Land.BundeslandBezeichnungID;
			tbVorwahl.Text = Land.Vorwahl;
			tbLänderCode.Text = Land.ID.ToString();
			phFlagge.ImageData = Land.ImageData;

			// leeres Textfeld bedeutet: "Aktion: Land gewählt"
			if (ucSuchPanel!.BundesländerListView.SelectedItems.Count == 0)
				tbBundesland.Clear();
		}

		/// <summary>
		/// Marks the subdivision group active both on the form and in the search panel, so that Neu
		/// and Löschen take their subdivision branch; UpdateButtons then refreshes the toolbar for
		/// that state.
		/// </summary>
		private void BundesländerGroupFocused(object? sender, EventArgs e)
		{
			grbBundesland.Activated=true;   //Auf jeden Fall, denn: Bearbeiten ist im Moment Bundesland ändern
			grbLand.Activated = false;

			ucSuchPanel!.grbBundesländer.Activated = true;
			ucSuchPanel.grbLänder.Activated = false;
			UpdateButtons();
		}

		/// <summary>
		/// Mirror of BundesländerGroupFocused: activates the country groups and deactivates the
		/// subdivision groups.
		/// </summary>
		private void LänderGroupFocused(object? sender, EventArgs e)
		{
			grbLand.Activated = true;
			grbBundesland.Activated = false;

			ucSuchPanel!.grbLänder.Activated = true;
			ucSuchPanel.grbBundesländer.Activated = false;
			UpdateButtons();
		}

		#endregion

		#region Datensatz / Formular handling

		protected override void AktionenBeiBearbeiten()
		{
			// Cursor auf a-Control
			tbLand.Focus();

			// Bundesländer sind nur änderbar, wenn
			// der gewählte Eintrag auch tatsächlich angezeigt wird.
			SetEditable(grbBundesland, bundesland != null);

			// Ländercode ist generell gesperrt
			tbLänderCode.Protected = true;
		}

		protected override void AktionenBeiNeu()
		{
			// Cursor auf a-Control
			tbLand.Focus();
		}

		/// <summary>
		/// Typed access to data object
		/// </summary>
		private Land? Land { get => Datensatz as Land; }

		/// <summary>
		/// The subdivision is written with its own Save before any country field is copied. Each
		/// cast of a combo's SelectedValue to int throws if that combo has no selection, because a
		/// null cannot be unboxed to int.
		/// </summary>
		protected override void DatenÜbernehmen()
		{
			if (bundesland!=null)
				BundeslandSpeichern();

			Land!.SpracheID = (int)cobSprache.SelectedValue!;
			//nur im Neu-Modus den Ländernamen und deutsch Namen direkt zuweisen
			if (Land!.IsNew)
			{
				Land.Ländername = tbLand.Text;
				Land.Name_DE = tbLand.Text;
			}
			//jetzt aber auch noch die Sprache von diesem user-PC berücksichtigen! Somit gibt es später einfacher die Länder schon in der richtigen Sprache!
			switch (User.Current!.Sprache!.ISO639_2B)
			{
				case "ger":
					Land.Name_DE = tbLand.Text;
					Land.Ländername = tbLand.Text;
					break;

				case "eng":
					Land.Name_EN = tbLand.Text;
					break;

				case "esp":
				case "spa":
					Land.Name_ES = tbLand.Text;
					break;

				case "fre":
					Land.Name_FR = tbLand.Text;
					break;

				default:
					Land.Ländername = tbLand.Text;
					break;
			}
			Land.Vorwahl = tbVorwahl.Text;
			Land.KurzZeichen = tbKrzZ.Text;
			Land.IntrastatKurzZeichen = tbIntrastat.Text;
			Land.ImageData = phFlagge.ImageData;
			Land.ArtID = (int)cobArt.SelectedValue!;
			Land.RegionID = (int)cobReg.SelectedValue!;
			Land.WährungID = (int)cobWährung.SelectedValue!;
			Land.BundeslandBezeichnungID = (int)cobBundeslandBezeichnungEinz.SelectedValue!;
		}

		protected override ZephirLockableDatenklasse DatensatzErstellen()
		{
			// Bit 0x01 in DruckFlags is what Löschen checks before deleting a country, so records
			// created here can be deleted, while records with that bit clear cannot.
			return new Land { DruckFlags = 0x01 };
		}

		/// <summary>
		/// Resetting bundesland after listing the new country's subdivisions keeps a subdivision of
		/// the previously shown country from being saved together with this one.
		/// </summary>
		protected override ZephirLockableDatenklasse DatensatzLaden(int id)
		{
			// Datensatz holen
			Land data = new Land(id);

			// Bundesländerview füllen
			ucSuchPanel!.BundesländerAuflisten(data);

			// Bundesland zurücksetzen
			bundesland = null;

			return data;
		}

		protected override void UpdateListViewItem(ListViewItem item)
		{
			ucSuchPanel!.UpdateListViewItem(item, Land);
		}

		/// <summary>
		/// Keeps the hidden plural combo on the same ID as the visible singular one, using 0 when
		/// nothing is selected. The plural text becomes the caption of the search panel's
		/// subdivision group and the singular text the caption of this form's group. Nothing
		/// happens while the plural combo has an empty ValueMember.
		/// </summary>
		private void cobBundeslandBezeichnungEinz_SelectedIndexChanged2(object? sender, EventArgs e)
		{
			if (cobBundeslandEintragMehrz.ValueMember != "")
			{
				cobBundeslandEintragMehrz.SelectedValue = cobBundeslandBezeichnungEinz.SelectedValue ?? 0;
				ucSuchPanel!.grbBundesländer.Text = cobBundeslandEintragMehrz.Text;
				grbBundesland.Text = cobBundeslandBezeichnungEinz.Text;
			}
		}

		#endregion

		#region ButtonEvents

		/// <summary>
		/// Überschrieben:
		/// Wenn Bundesland aktiv, wird ein neues Bundesland angelegt,
		/// ansonsten normal verfahren.
		/// </summary>
		protected override void Neu()
		{
			// A new subdivision is created only while the subdivision group is active and a
			// country is loaded; otherwise a new country is created.
			if (grbBundesland.Activated && Land != null)
				NeuesBundesland();

			else
			{
				// Bundesländer-view leeren
				ucSuchPanel!.BundesländerListView!.Empty();

				// Der Focus muss wieder auf die Länder-Gruppe, damit
				// GroupFocused-Routine aufgrufen wird, die die Liste leert
				LänderGroupFocused(this, EventArgs.Empty);

				// Neues Land anlegen
				base.Neu();

				// Preselects the first region, because DatenÜbernehmen casts the region combo's
				// SelectedValue to int; on an empty combo this assignment throws.
				cobReg.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Überschrieben:
		/// Wenn Bundesland aktiv, wird das angezeigte Bundesland gelöscht,
		/// ansonsten normal verfahren.
		/// </summary>
		protected override void Löschen()
		{
			// A subdivision is deleted only if its group is active and one is selected; otherwise
			// the country path runs, which refuses countries whose DruckFlags lack bit 0x01.
			if (grbBundesland.Activated && bundesland != null)
				BundeslandLöschen();

			else
			{
				// Der Focus in die Länder-Gruppe, damit
				// GroupFocused-Routine aufgrufen wird, die die Liste leert
				LänderGroupFocused(this, EventArgs.Empty);

				// Prüfen, ob das Land auch gelöscht werden darf
				if ((Land!.DruckFlags & 0x01) == 0)
					MessageBox.Show(this, Sprachtools.Translate("Dieser Standarddatensatz kann nicht gelöscht werden."), Sprachtools.S_Achtung, MessageBoxButtons.OK);

				else
					base.Löschen();
			}
		}

		/// <summary>
		/// Überschrieben:
		/// Wenn die BundesländerListView geleert wird, gibt es keine aktuellen Bundesländer mehr;
		/// jetzt wird via KeinBundeslandAusgewählt der entsprechende button disabled.
		/// </summary>
		protected override void DatensatzAufNullSetzen()
		{
			ucSuchPanel!.BundesländerListView.Empty();
			KeinBundeslandAusgewählt();
		}

		#endregion

		#region Bundes

		/// <summary>
		/// Refuses subdivisions with ID 0 or with a non-empty Intrastat code in the database, asks
		/// for confirmation, deletes the subdivision, removes it from the list and moves the focus.
		/// Falls back to the country list when no subdivision remains selected.
		/// ApplicationException is reported through ZephirEvents.
		/// </summary>
		private void BundeslandLöschen()
		{
			if (bundesland == null)
				return;

			try
			{
				// A null result is turned into "", so a row without an Intrastat code counts as
				// deletable.
				if (bundesland.ID == 0 || (dbConn.gettext($"SELECT aIntrastatKuerzel FROM bundesland WHERE BundID={bundesland.ID}") ?? "") != "")
				{
					MessageBox.Show(this, Sprachtools.Translate("Dieser Standarddatensatz kann nicht gelöscht werden."), Sprachtools.S_Achtung, MessageBoxButtons.OK);
					return;
				}

				if (MessageBox.Show(this, Sprachtools.Translate("Sind Sie sicher, dass Sie dieses Bundesland löschen möchten?"), Sprachtools.S_Achtung, MessageBoxButtons.YesNo) == DialogResult.Yes)
				{
					// Löschen
					bundesland.Delete();

					// Datensatz aus ListView entfernen
					ucSuchPanel!.BundesländerListView.DeleteItem(bundesland);

					// Focus auf View
					ucSuchPanel!.BundesländerListView.Focus();

					// auch wieder auf dem Ländereintrag landen, falls nichts ausgewählt werden kann
					if (ucSuchPanel!.BundesländerListView.SelectedItems.Count == 0)
						ucSuchPanel!.LänderListView.Focus();
				}
			}
			catch (ApplicationException e)
			{
				ZephirEvents.Notification(e);
			}
		}

		/// <summary>
		/// Legt ein neues Bundesland des anzelgten Landes an und zeigt es an
		/// </summary>
		private void NeuesBundesland()
		{
			// Nachfragen, wenn Land gerade angelegt wird
			if (!Land!.IsNew || SpeicherabfrageOhneVerwerfen())
			{
				// Bearbeiten puts the country into edit mode first. isLoading is set around the
				// insert so BundesländerListView_SelectedIndexChanged returns early instead of
				// prompting to save and reloading. The text "Neu: " plus the singular label is
				// selected so typing replaces it. DatensatzWurdeVerändert marks the form as
				// changed, so the next save passes through DatenÜbernehmen, which saves this
				// subdivision.
				try
				{
					// Land bearbeiten
					Bearbeiten();

					// Neues Bundesland mit Datensatz verknüpfen
					bundesland = new Bundesland(Land);

					// neues bundesland in ListView anzeigen
					isLoading = true;
					ucSuchPanel!.BundesländerListView.InsertNewItem(bundesland);
					isLoading = false;
					tbBundesland.Text = Sprachtools.Translate("Neu:") + " " + Sprachtools.TranslateVar(cobBundeslandBezeichnungEinz.Text);
					tbBundesland.Focus();
					tbBundesland.SelectAll();

					// Bundesland editierbar machen
					SetEditable(grbBundesland, true);

					// Formular "schmutzig" machen
					DatensatzWurdeVerändert();
				}
				catch (ApplicationException e)
				{
					ZephirEvents.Notification(e);
				}
			}
		}

		/// <summary>
		/// Speichert das angezeigte Bundesland
		/// </summary>
		private void BundeslandSpeichern()
		{
			// Uses the same language selection as DatenÜbernehmen. Because ApplicationException is
			// caught here, DatenÜbernehmen goes on to copy the country fields even when the
			// subdivision save fails.
			try
			{
				//nur im Neu-Modus den Namen und deutsch Namen direkt zuweisen
				if (bundesland!.IsNew)
				{
					bundesland.Name = tbBundesland.Text;
					bundesland.Name_DE = tbBundesland.Text;
				}
				//jetzt aber auch noch die Sprache von diesem user-PC berücksichtigen! Somit gibt es später einfacher die Bundesländer schon in der richtigen Sprache!
				switch (User.Current!.Sprache!.ISO639_2B)
				{
					case "ger":
						bundesland.Name = tbBundesland.Text;
						bundesland.Name_DE = tbBundesland.Text;
						break;

					case "eng":
						bundesland.Name_EN = tbBundesland.Text;
						break;

					case "esp":
					case "spa":
						bundesland.Name_ES = tbBundesland.Text;
						break;

					case "fre":
						bundesland.Name_FR = tbBundesland.Text;
						break;

					default:
						bundesland.Name = tbBundesland.Text;
						break;
				}

				// Bundesland speichern
				bundesland.Save();

				// Anzeige aktualisieren
				ucSuchPanel!.UpdateBundesländerItem(bundesland);
			}
			catch (ApplicationException e)
			{
				ZephirEvents.Notification(e);
			}
		}

		/// <summary>
		/// Lädt das in der BundesländerListView ausgewählte Bundesland
		/// </summary>
		private void BundeslandLaden()
		{
			// falls das Land gar nix hat, skippen
			if (ucSuchPanel!.BundesländerListView.SelectedItems.Count == 0)
				return;

			// Datensatz des ersten Items holen
			bundesland = (Bundesland)ucSuchPanel!.BundesländerListView.SelectedItems[0].Tag!;

			// wenn im EditierModus, bundesland als änderungsfähig in View setzen
			if (editiermodus)
				SetEditable(grbBundesland, true);

			// Bundeslandname anzeigen
			isLoading = true;
			// Sets the same isLoading flag that the list selection handler checks while the name
			// is written into the text box.
			tbBundesland.Text = bundesland.Name;
			isLoading = false;
		}

		/// <summary>
		/// Locks the subdivision group, clears its text box with editiermodus temporarily false,
		/// restores the flag and only then clears bundesland.
		/// </summary>
		private void KeinBundeslandAusgewählt()
		{
			SetEditable(grbBundesland, false);

			// Suppress a change in the editing status
			bool save_Editiermodus = editiermodus;
			editiermodus = false;

			tbBundesland.Clear();

			// reset the flag for Editing mode
			editiermodus = save_Editiermodus;

			// Datensatz auf null setzen
			bundesland = null;
		}

		/// <summary>
		/// Event-Handler der für die Bundesländerliste ausgelöst wird
		/// </summary>
		private void BundesländerListView_SelectedIndexChanged(object? sender, EventArgs e)
		{
			// Kein Event, wenn wir gerade laden
			if (isLoading || !Speicherabfrage())
				return;

			// Reached only when no load is in progress and Speicherabfrage returns true; an empty
			// selection unloads the subdivision, otherwise the first selected item is loaded.
			if (ucSuchPanel!.BundesländerListView.SelectedIndices.Count == 0)
				KeinBundeslandAusgewählt();

			else
				BundeslandLaden();

			UpdateButtons();
		}

		#endregion


		#region Komponenten-Designer-generierter Code

		/// <summary>
		/// Activating a list item enters edit mode only when the edit button is currently enabled.
		/// </summary>
		private void ListView_ItemActivate(object? sender, EventArgs e)
		{
			if (tsBearbeiten.Enabled)
				Bearbeiten();
		}

		/// <summary>
		/// Disposes the designer container only when disposing is true, then lets the base form
		/// release its own resources.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();

			base.Dispose(disposing);
		}

		#endregion
		#region InitializeComponent
		/// <summary>
		/// Builds the layout: the plural combo sits at the same position as the singular one but is
		/// hidden, and the text boxes and combos start protected and read-only until the edit hooks
		/// unlock them.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LänderFormular));
			tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl();
			tabLand = new System.Windows.Forms.TabPage();
			grbBundesland = new WindowsControlLibrary.FocusableGroupBox();
			tbBundesland = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			grbLand = new WindowsControlLibrary.FocusableGroupBox();
			label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			tbIntrastat = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			phFlagge = new WindowsControlLibrary.SpecialControls.PictureHolder();
			label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			cobBundeslandBezeichnungEinz = new WindowsControlLibrary.BaseControls.ZephirDBComboBox();
			label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			cobSprache = new WindowsControlLibrary.BaseControls.ZephirDBComboBox();
			label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			cobWährung = new WindowsControlLibrary.BaseControls.ZephirDBComboBox();
			cobReg = new WindowsControlLibrary.BaseControls.ZephirDBComboBox();
			cobArt = new WindowsControlLibrary.BaseControls.ZephirDBComboBox();
			label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			tbLänderCode = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
			tbVorwahl = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			tbKrzZ = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			tbLand = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			cobBundeslandEintragMehrz = new WindowsControlLibrary.BaseControls.ZephirDBComboBox();
			ucSuchPanel = new Stammdaten.Länder.LänderSuchPanel();
			panelDetails.SuspendLayout();
			tcFormular.SuspendLayout();
			tabLand.SuspendLayout();
			grbBundesland.SuspendLayout();
			grbLand.SuspendLayout();
			SuspendLayout();
			// 
			// panelDetails
			// 
			panelDetails.Controls.Add(tcFormular);
			panelDetails.Location = new System.Drawing.Point(444, 45);
			panelDetails.Size = new System.Drawing.Size(419, 491);
			// 
			// splitterDetails
			// 
			splitterDetails.Location = new System.Drawing.Point(429, 45);
			splitterDetails.MinSize = 420;
			splitterDetails.Size = new System.Drawing.Size(15, 491);
			// 
			// imageList
			// 
			imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList.ImageStream");
			imageList.Images.SetKeyName(0, "");
			imageList.Images.SetKeyName(1, "");
			imageList.Images.SetKeyName(2, "");
			imageList.Images.SetKeyName(3, "");
			imageList.Images.SetKeyName(4, "");
			imageList.Images.SetKeyName(5, "");
			imageList.Images.SetKeyName(6, "");
			imageList.Images.SetKeyName(7, "");
			imageList.Images.SetKeyName(8, "");
			imageList.Images.SetKeyName(9, "");
			imageList.Images.SetKeyName(10, "");
			imageList.Images.SetKeyName(11, "");
			imageList.Images.SetKeyName(12, "");
			imageList.Images.SetKeyName(13, "");
			imageList.Images.SetKeyName(14, "");
			imageList.Images.SetKeyName(15, "");
			imageList.Images.SetKeyName(16, "");
			imageList.Images.SetKeyName(17, "");
			imageList.Images.SetKeyName(18, "");
			imageList.Images.SetKeyName(19, "");
			imageList.Images.SetKeyName(20, "");
			// 
			// tcFormular
			// 
			tcFormular.ControlGuid = new System.Guid("42ff8ee8-372f-45f2-99f2-26da64734ff8");
			tcFormular.Controls.Add(tabLand);
			tcFormular.Dock = System.Windows.Forms.DockStyle.Fill;
			tcFormular.Location = new System.Drawing.Point(0, 0);
			tcFormular.Name = "tcFormular";
			tcFormular.SelectedIndex = 0;
			tcFormular.Size = new System.Drawing.Size(419, 491);
			tcFormular.TabIndex = 1;
			// 
			// tabLand
			// 
			tabLand.Controls.Add(grbBundesland);
			tabLand.Controls.Add(grbLand);
			tabLand.Location = new System.Drawing.Point(4, 24);
			tabLand.Name = "tabLand";
			tabLand.Size = new System.Drawing.Size(411, 463);
			tabLand.TabIndex = 0;
			tabLand.Text = "Land";
			// 
			// grbBundesland
			// 
			grbBundesland.Controls.Add(tbBundesland);
			grbBundesland.Controls.Add(label9);
			grbBundesland.ForeColor = System.Drawing.Color.Black;
			grbBundesland.Location = new System.Drawing.Point(0, 328);
			grbBundesland.Name = "grbBundesland";
			grbBundesland.Size = new System.Drawing.Size(415, 56);
			grbBundesland.TabIndex = 1;
			grbBundesland.TabStop = false;
			grbBundesland.Text = "Bundesland";
			// 
			// tbBundesland
			// 
			tbBundesland.BackColor = System.Drawing.Color.Beige;
			tbBundesland.ForeColor = System.Drawing.SystemColors.ControlText;
			tbBundesland.Location = new System.Drawing.Point(96, 24);
			tbBundesland.MaxLength = 32767;
			tbBundesland.Name = "tbBundesland";
			tbBundesland.Protected = true;
			tbBundesland.ReadOnly = true;
			tbBundesland.Size = new System.Drawing.Size(311, 21);
			tbBundesland.TabIndex = 1;
			tbBundesland.TabStop = false;
			// 
			// label9
			// 
			label9.Location = new System.Drawing.Point(8, 24);
			label9.Name = "label9";
			label9.Size = new System.Drawing.Size(48, 23);
			label9.TabIndex = 0;
			label9.Text = "Name";
			label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grbLand
			// 
			grbLand.Controls.Add(label12);
			grbLand.Controls.Add(tbIntrastat);
			grbLand.Controls.Add(phFlagge);
			grbLand.Controls.Add(label11);
			grbLand.Controls.Add(cobBundeslandBezeichnungEinz);
			grbLand.Controls.Add(label10);
			grbLand.Controls.Add(cobSprache);
			grbLand.Controls.Add(label8);
			grbLand.Controls.Add(cobWährung);
			grbLand.Controls.Add(cobReg);
			grbLand.Controls.Add(cobArt);
			grbLand.Controls.Add(label7);
			grbLand.Controls.Add(label6);
			grbLand.Controls.Add(tbLänderCode);
			grbLand.Controls.Add(tbVorwahl);
			grbLand.Controls.Add(label5);
			grbLand.Controls.Add(label4);
			grbLand.Controls.Add(label3);
			grbLand.Controls.Add(label2);
			grbLand.Controls.Add(tbKrzZ);
			grbLand.Controls.Add(tbLand);
			grbLand.Controls.Add(label1);
			grbLand.Controls.Add(cobBundeslandEintragMehrz);
			grbLand.Dock = System.Windows.Forms.DockStyle.Top;
			grbLand.ForeColor = System.Drawing.Color.Black;
			grbLand.Location = new System.Drawing.Point(0, 0);
			grbLand.Name = "grbLand";
			grbLand.Size = new System.Drawing.Size(411, 327);
			grbLand.TabIndex = 0;
			grbLand.TabStop = false;
			// 
			// label12
			// 
			label12.Location = new System.Drawing.Point(8, 120);
			label12.Name = "label12";
			label12.Size = new System.Drawing.Size(82, 23);
			label12.TabIndex = 21;
			label12.Text = "Intrastat-Krzz.";
			label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbIntrastat
			// 
			tbIntrastat.BackColor = System.Drawing.Color.Beige;
			tbIntrastat.ForeColor = System.Drawing.SystemColors.ControlText;
			tbIntrastat.Location = new System.Drawing.Point(96, 122);
			tbIntrastat.MaxLength = 32767;
			tbIntrastat.Name = "tbIntrastat";
			tbIntrastat.Protected = true;
			tbIntrastat.ReadOnly = true;
			tbIntrastat.Size = new System.Drawing.Size(48, 21);
			tbIntrastat.TabIndex = 22;
			tbIntrastat.TabStop = false;
			// 
			// phFlagge
			// 
			phFlagge.BackColor = System.Drawing.SystemColors.Window;
			phFlagge.Cursor = System.Windows.Forms.Cursors.Hand;
			phFlagge.Enabled = false;
			phFlagge.ForeColor = System.Drawing.SystemColors.ControlText;
			phFlagge.Größeändern = true;
			phFlagge.ImageData = null;
			phFlagge.Location = new System.Drawing.Point(96, 252);
			phFlagge.Maxbreite = 96;
			phFlagge.Maxhöhe = 64;
			phFlagge.Name = "phFlagge";
			phFlagge.Protected = false;
			phFlagge.Size = new System.Drawing.Size(96, 64);
			phFlagge.TabIndex = 20;
			phFlagge.Title = "Bild";
			phFlagge.Zentrieren = true;
			// 
			// label11
			// 
			label11.Location = new System.Drawing.Point(8, 252);
			label11.Name = "label11";
			label11.Size = new System.Drawing.Size(58, 23);
			label11.TabIndex = 19;
			label11.Text = "Flagge";
			label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobBundeslandBezeichnungEinz
			// 
			cobBundeslandBezeichnungEinz.BackColor = System.Drawing.Color.Beige;
			cobBundeslandBezeichnungEinz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cobBundeslandBezeichnungEinz.ForeColor = System.Drawing.SystemColors.ControlText;
			cobBundeslandBezeichnungEinz.Location = new System.Drawing.Point(96, 216);
			cobBundeslandBezeichnungEinz.Name = "cobBundeslandBezeichnungEinz";
			cobBundeslandBezeichnungEinz.Nulldatensatzzulassen = false;
			cobBundeslandBezeichnungEinz.Protected = true;
			cobBundeslandBezeichnungEinz.Query = "SELECT BundeslandBezeichnungID,aBezeichnungEinzahl FROM bundeslandbezeichnung";
			cobBundeslandBezeichnungEinz.Size = new System.Drawing.Size(311, 23);
			cobBundeslandBezeichnungEinz.Sorted = true;
			cobBundeslandBezeichnungEinz.TabIndex = 17;
			cobBundeslandBezeichnungEinz.TabStop = false;
			cobBundeslandBezeichnungEinz.SelectedIndexChanged2 += cobBundeslandBezeichnungEinz_SelectedIndexChanged2;
			// 
			// label10
			// 
			label10.Location = new System.Drawing.Point(8, 216);
			label10.Name = "label10";
			label10.Size = new System.Drawing.Size(69, 23);
			label10.TabIndex = 16;
			label10.Text = "Einteilung";
			label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobSprache
			// 
			cobSprache.BackColor = System.Drawing.Color.Beige;
			cobSprache.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cobSprache.ForeColor = System.Drawing.SystemColors.ControlText;
			cobSprache.Location = new System.Drawing.Point(96, 56);
			cobSprache.Name = "cobSprache";
			cobSprache.Nulldatensatzzulassen = false;
			cobSprache.Protected = true;
			cobSprache.Query = "SELECT glSprachID,aSprache FROM sprache WHERE aSprache NOT LIKE '%(%'";
			cobSprache.Size = new System.Drawing.Size(311, 23);
			cobSprache.Sorted = true;
			cobSprache.TabIndex = 3;
			cobSprache.TabStop = false;
			// 
			// label8
			// 
			label8.Location = new System.Drawing.Point(8, 56);
			label8.Name = "label8";
			label8.Size = new System.Drawing.Size(58, 23);
			label8.TabIndex = 2;
			label8.Text = "Sprache";
			label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobWährung
			// 
			cobWährung.BackColor = System.Drawing.Color.Beige;
			cobWährung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cobWährung.ForeColor = System.Drawing.SystemColors.ControlText;
			cobWährung.Location = new System.Drawing.Point(216, 152);
			cobWährung.Name = "cobWährung";
			cobWährung.Nulldatensatzzulassen = false;
			cobWährung.Protected = true;
			cobWährung.Query = "SELECT WaehrungID,aKuerzel FROM waehrung";
			cobWährung.Size = new System.Drawing.Size(191, 23);
			cobWährung.Sorted = true;
			cobWährung.TabIndex = 15;
			cobWährung.TabStop = false;
			// 
			// cobReg
			// 
			cobReg.BackColor = System.Drawing.Color.Beige;
			cobReg.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cobReg.ForeColor = System.Drawing.SystemColors.ControlText;
			cobReg.Location = new System.Drawing.Point(216, 120);
			cobReg.Name = "cobReg";
			cobReg.Nulldatensatzzulassen = false;
			cobReg.Protected = true;
			cobReg.Query = "SELECT LandRegionID,aBezeichnung FROM landregion";
			cobReg.Size = new System.Drawing.Size(191, 23);
			cobReg.Sorted = true;
			cobReg.TabIndex = 11;
			cobReg.TabStop = false;
			// 
			// cobArt
			// 
			cobArt.BackColor = System.Drawing.Color.Beige;
			cobArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cobArt.ForeColor = System.Drawing.SystemColors.ControlText;
			cobArt.Location = new System.Drawing.Point(216, 89);
			cobArt.Name = "cobArt";
			cobArt.Nulldatensatzzulassen = false;
			cobArt.Protected = true;
			cobArt.Query = "SELECT LandArtID,aBezeichnung FROM landart";
			cobArt.Size = new System.Drawing.Size(191, 23);
			cobArt.Sorted = true;
			cobArt.TabIndex = 7;
			cobArt.TabStop = false;
			// 
			// label7
			// 
			label7.Location = new System.Drawing.Point(152, 153);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(60, 21);
			label7.TabIndex = 14;
			label7.Text = "Währung";
			label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			label6.Location = new System.Drawing.Point(8, 152);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(82, 23);
			label6.TabIndex = 12;
			label6.Text = "Ländercode";
			label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbLänderCode
			// 
			tbLänderCode.BackColor = System.Drawing.Color.Beige;
			tbLänderCode.ForeColor = System.Drawing.SystemColors.ControlText;
			tbLänderCode.Location = new System.Drawing.Point(96, 152);
			tbLänderCode.MaxLength = 11;
			tbLänderCode.Name = "tbLänderCode";
			tbLänderCode.Protected = true;
			tbLänderCode.ReadOnly = true;
			tbLänderCode.Size = new System.Drawing.Size(48, 21);
			tbLänderCode.TabIndex = 13;
			tbLänderCode.TabStop = false;
			// 
			// tbVorwahl
			// 
			tbVorwahl.BackColor = System.Drawing.Color.Beige;
			tbVorwahl.ForeColor = System.Drawing.SystemColors.ControlText;
			tbVorwahl.Location = new System.Drawing.Point(96, 183);
			tbVorwahl.MaxLength = 32767;
			tbVorwahl.Name = "tbVorwahl";
			tbVorwahl.Protected = true;
			tbVorwahl.ReadOnly = true;
			tbVorwahl.Size = new System.Drawing.Size(121, 21);
			tbVorwahl.TabIndex = 9;
			tbVorwahl.TabStop = false;
			// 
			// label5
			// 
			label5.Location = new System.Drawing.Point(8, 183);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(58, 23);
			label5.TabIndex = 8;
			label5.Text = "Vorwahl";
			label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			label4.Location = new System.Drawing.Point(152, 121);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(60, 21);
			label4.TabIndex = 10;
			label4.Text = "Region";
			label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			label3.Location = new System.Drawing.Point(152, 89);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(60, 21);
			label3.TabIndex = 6;
			label3.Text = "Art";
			label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			label2.Location = new System.Drawing.Point(8, 86);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(82, 23);
			label2.TabIndex = 4;
			label2.Text = "Kurzzeichen";
			label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKrzZ
			// 
			tbKrzZ.BackColor = System.Drawing.Color.Beige;
			tbKrzZ.ForeColor = System.Drawing.SystemColors.ControlText;
			tbKrzZ.Location = new System.Drawing.Point(96, 88);
			tbKrzZ.MaxLength = 32767;
			tbKrzZ.Name = "tbKrzZ";
			tbKrzZ.Protected = true;
			tbKrzZ.ReadOnly = true;
			tbKrzZ.Size = new System.Drawing.Size(48, 21);
			tbKrzZ.TabIndex = 5;
			tbKrzZ.TabStop = false;
			// 
			// tbLand
			// 
			tbLand.BackColor = System.Drawing.Color.Beige;
			tbLand.ForeColor = System.Drawing.SystemColors.ControlText;
			tbLand.Location = new System.Drawing.Point(96, 24);
			tbLand.MaxLength = 32767;
			tbLand.Name = "tbLand";
			tbLand.Protected = true;
			tbLand.ReadOnly = true;
			tbLand.Size = new System.Drawing.Size(311, 21);
			tbLand.TabIndex = 1;
			tbLand.TabStop = false;
			// 
			// label1
			// 
			label1.Location = new System.Drawing.Point(8, 24);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(58, 23);
			label1.TabIndex = 0;
			label1.Text = "Name";
			label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobBundeslandEintragMehrz
			// 
			cobBundeslandEintragMehrz.BackColor = System.Drawing.Color.Beige;
			cobBundeslandEintragMehrz.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			cobBundeslandEintragMehrz.ForeColor = System.Drawing.SystemColors.ControlText;
			cobBundeslandEintragMehrz.Location = new System.Drawing.Point(96, 216);
			cobBundeslandEintragMehrz.Name = "cobBundeslandEintragMehrz";
			cobBundeslandEintragMehrz.Nulldatensatzzulassen = false;
			cobBundeslandEintragMehrz.Protected = true;
			cobBundeslandEintragMehrz.Query = "SELECT BundeslandBezeichnungID,aBezeichnungMehrzahl FROM bundeslandbezeichnung";
			cobBundeslandEintragMehrz.Size = new System.Drawing.Size(311, 23);
			cobBundeslandEintragMehrz.Sorted = true;
			cobBundeslandEintragMehrz.TabIndex = 18;
			cobBundeslandEintragMehrz.TabStop = false;
			cobBundeslandEintragMehrz.Visible = false;
			// 
			// ucSuchPanel
			// 
			ucSuchPanel.AutomatischeSuche = true;
			ucSuchPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			ucSuchPanel.DisplayMax = 5000;
			ucSuchPanel.Location = new System.Drawing.Point(0, 45);
			ucSuchPanel.MinimumSize = new System.Drawing.Size(400, 0);
			ucSuchPanel.Name = "ucSuchPanel";
			ucSuchPanel.ProtectedSperre = true;
			ucSuchPanel.Size = new System.Drawing.Size(429, 491);
			ucSuchPanel.SucheBeimStart = true;
			ucSuchPanel.TabIndex = 0;
			// 
			// LänderFormular
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			ClientSize = new System.Drawing.Size(863, 536);
			Controls.Add(ucSuchPanel);
			MinimumSize = new System.Drawing.Size(879, 574);
			Name = "LänderFormular";
			Text = "Länder";
			Controls.SetChildIndex(panelDetails, 0);
			Controls.SetChildIndex(splitterDetails, 0);
			Controls.SetChildIndex(buErweitern, 0);
			Controls.SetChildIndex(buOK, 0);
			Controls.SetChildIndex(buAbbrechen, 0);
			Controls.SetChildIndex(ucSuchPanel, 0);
			panelDetails.ResumeLayout(false);
			tcFormular.ResumeLayout(false);
			tabLand.ResumeLayout(false);
			grbBundesland.ResumeLayout(false);
			grbBundesland.PerformLayout();
			grbLand.ResumeLayout(false);
			grbLand.PerformLayout();
			ResumeLayout(false);

		}
		#endregion

	}
}
