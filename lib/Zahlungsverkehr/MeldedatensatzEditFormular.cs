using System;
using System.ComponentModel;
using System.Windows.Forms;
using BuchungModul;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using Stammdaten.Länder;
using WindowsControlLibrary;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace Zahlungsverkehr
{
	/// <summary>
	/// Meldedatensatz (AWV) einer Auslandszahlung, der kein Transithandel ist: Belegart, Kennzahl, Gläubiger- und
	/// Anlageland, Betrag und Angaben, wie die Liste "Sonstiges" der Zahlungsverkehrsmaske sie zeigt.
	/// Gebaut wie der <see cref="TransithandelEditFormular"/>: OK speichert den Datensatz.
	/// </summary>
	public class MeldedatensatzEditFormular : ZephirBaseDialog
	{
		private Button buAbbrechen;
		private Button buOK;
		private ZephirLabel laBelegart;
		private ZephirComboBox cobBelegart;
		private ZephirLabel laKennzahl;
		private IntegerTextBox tbKennzahl;
		private ZephirLabel laGläubigerland;
		private EditableComboBox cobGläubigerland;
		private ZephirTextBox tbLändercode1;
		private ZephirLabel laAnlageland;
		private EditableComboBox cobAnlageland;
		private ZephirTextBox tbLändercode2;
		private ZephirLabel laBetrag;
		private DecimalTextBox tbBetrag;
		private ZephirLabel laAngaben;
		private ZephirTextBox tbAngaben;
		private Meldedatensatz datensatz;
		private bool isLoading;
		private User user;

		private void InitializeComponent()
		{
			this.buAbbrechen = new Button();
			this.buOK = new Button();
			this.laBelegart = new ZephirLabel();
			this.cobBelegart = new ZephirComboBox();
			this.laKennzahl = new ZephirLabel();
			this.tbKennzahl = new IntegerTextBox();
			this.laGläubigerland = new ZephirLabel();
			this.cobGläubigerland = new EditableComboBox();
			this.tbLändercode1 = new ZephirTextBox();
			this.laAnlageland = new ZephirLabel();
			this.cobAnlageland = new EditableComboBox();
			this.tbLändercode2 = new ZephirTextBox();
			this.laBetrag = new ZephirLabel();
			this.tbBetrag = new DecimalTextBox();
			this.laAngaben = new ZephirLabel();
			this.tbAngaben = new ZephirTextBox();
			this.SuspendLayout();
			Zeile(laBelegart, "Belegart", cobBelegart, 12, 300);
			cobBelegart.DropDownStyle = ComboBoxStyle.DropDownList;
			Zeile(laKennzahl, "Kennzahl", tbKennzahl, 40, 80);
			Zeile(laGläubigerland, "Gläubigerland", cobGläubigerland, 68, 230);
			tbLändercode1.Location = new System.Drawing.Point(370, 68);
			tbLändercode1.Size = new System.Drawing.Size(60, 20);
			Zeile(laAnlageland, "Anlageland", cobAnlageland, 96, 230);
			tbLändercode2.Location = new System.Drawing.Point(370, 96);
			tbLändercode2.Size = new System.Drawing.Size(60, 20);
			Zeile(laBetrag, "Betrag", tbBetrag, 124, 120);
			Zeile(laAngaben, "Angaben", tbAngaben, 152, 300);
			this.buOK.DialogResult = DialogResult.OK;
			this.buOK.Location = new System.Drawing.Point(216, 190);
			this.buOK.Size = new System.Drawing.Size(106, 26);
			this.buOK.Text = "OK";
			this.buAbbrechen.DialogResult = DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(330, 190);
			this.buAbbrechen.Size = new System.Drawing.Size(106, 26);
			this.buAbbrechen.Text = "Abbrechen";
			this.Controls.AddRange(new Control[] { tbLändercode1, tbLändercode2, buOK, buAbbrechen });
			this.AcceptButton = this.buOK;
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(450, 228);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "MeldedatensatzEditFormular";
			this.Text = "Meldedatensatz";
			this.cobGläubigerland.SelectedIndexChanged += new EventHandler(this.cobGläubigerland_SelectedIndexChanged);
			this.cobAnlageland.SelectedIndexChanged += new EventHandler(this.cobAnlageland_SelectedIndexChanged);
			this.ResumeLayout(false);
		}

		private void Zeile(ZephirLabel label, string text, Control feld, int y, int breite)
		{
			label.Text = text;
			label.Location = new System.Drawing.Point(12, y + 3);
			label.Size = new System.Drawing.Size(120, 16);
			feld.Location = new System.Drawing.Point(136, y);
			feld.Size = new System.Drawing.Size(breite, 20);
			this.Controls.Add(label);
			this.Controls.Add(feld);
		}

		public MeldedatensatzEditFormular()
		{
			InitializeComponent();
		}

		public MeldedatensatzEditFormular(User user, Meldedatensatz datensatz)
		{
			InitializeComponent();

			this.user = user;
			this.datensatz = datensatz;

			cobBelegart.Items.AddRange(Belegart.GetValues());
			// Both lists are filled before MaskenLaden so the stored country names can match an entry.
			cobGläubigerland.SetContent("Land", user.Datenbankverbindung, "Land", "landID", "aLandname", "order by aLandname");
			cobAnlageland.SetContent("Land", user.Datenbankverbindung, "Land", "landID", "aLandname", "order by aLandname");

			MaskenLaden();
		}

		/// <summary>
		/// Füllt die Daten des Meldedatensatzes in die Ansicht
		/// </summary>
		public void MaskenLaden()
		{
			try
			{
				isLoading = true;
				cobBelegart.SelectedItem = datensatz.Belegart;
				tbKennzahl.Value = datensatz.Kennzahl;
				cobGläubigerland.Text = datensatz.Land1;
				tbLändercode1.Text = datensatz.Länderschlüssel1;
				cobAnlageland.Text = datensatz.Land2;
				tbLändercode2.Text = datensatz.Länderschlüssel2;
				tbBetrag.Value = datensatz.Betrag;
				tbAngaben.Text = datensatz.Angaben;
				isLoading = false;
			}
			catch (ApplicationException exp)
			{
				ZephirEvents.Notification(exp);
				isLoading = false;
			}
		}

		/// <summary>
		/// Speichert die Daten in den Datensatz
		/// </summary>
		public bool Speichern()
		{
			try
			{
				if (!ZephirDialogHelper.ValidateAllControls(this))
					return false;

				if (cobBelegart.SelectedItem != null)
					datensatz.Belegart = (Belegart)cobBelegart.SelectedItem;
				datensatz.Kennzahl = tbKennzahl.Value;
				datensatz.Land1 = cobGläubigerland.Text;
				datensatz.Länderschlüssel1 = tbLändercode1.Text;
				datensatz.Land2 = cobAnlageland.Text;
				datensatz.Länderschlüssel2 = tbLändercode2.Text;
				datensatz.Betrag = tbBetrag.Value;
				datensatz.Angaben = tbAngaben.Text;
				datensatz.Save();
				return true;
			}
			catch (Exception exp)
			{
				ZephirEvents.Notification(exp, Sprachtools.Translate("Achtung"));
				return false;
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Closing with OK saves; a failed save keeps the dialog open.
			if (DialogResult == DialogResult.OK && !Speichern())
			{
				e.Cancel = true;
				return;
			}
			base.OnClosing(e);
		}

		private void cobGläubigerland_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			int id = cobGläubigerland.GetSelectedValueDBKey();
			if (DatensatzToolkit.IsValidID(id))
				tbLändercode1.Text = new Land(id).KurzZeichen;
		}

		private void cobAnlageland_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (isLoading)
				return;
			int id = cobAnlageland.GetSelectedValueDBKey();
			if (DatensatzToolkit.IsValidID(id))
				tbLändercode2.Text = new Land(id).KurzZeichen;
		}
	}
}
