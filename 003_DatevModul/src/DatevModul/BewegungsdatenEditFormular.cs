/*
 * Edits one DATEV booking record in a modal dialog. The constructor fills three combo boxes from
 * database tables over the user's connection and then copies the record's fields into the
 * controls. The OK button calls Speichern, which validates the controls, writes their values back
 * into the same record object, checks required fields and field lengths, and calls Save. The
 * dialog closes with DialogResult.OK only when Speichern returns true.
 */
using System;
using WindowsControlLibrary.Misc;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using WindowsControlLibrary.Globalization;
using WindowsControlLibrary;
using DatabaseLibrary;

namespace DatevModul
{
	/// <summary>
	/// Zusammenfassung für BewegungsdatenEditFormular.
	/// </summary>
	public class BewegungsdatenEditFormular : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		/// <summary>
		/// Record being edited; Speichern writes straight into this object, so the caller's
		/// instance holds the edited values.
		/// </summary>
		Datev.DatevBewegungsdaten bewegung; // die Bewegungssätze des DATEV-Formulars (Datev.DatevFormular)
		/// <summary>
		/// Taken from the user in the constructor; it is used only to fill the combo boxes.
		/// </summary>
		DB_Connection dbConn;
		Benutzerverwaltung.User user;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private System.Windows.Forms.Button buOK;
		private System.Windows.Forms.Button buAbbrechen;
		private System.Windows.Forms.GroupBox gbDatensatz;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbUmsatz;
		private WindowsControlLibrary.SpecialControls.LongIntTextBox tbKonto;
		private WindowsControlLibrary.SpecialControls.LongIntTextBox tbGegenkonto;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbUStID;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBelegfeld1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBelegfeld2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKost1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbKost2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label13;
		private WindowsControlLibrary.BaseControls.ZephirLabel label14;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKostMenge;
		private WindowsControlLibrary.BaseControls.ZephirLabel label16;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbEULand;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbEUID;
		private WindowsControlLibrary.BaseControls.ZephirLabel label17;
		private WindowsControlLibrary.BaseControls.ZephirLabel label18;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSteuersatz;
		private WindowsControlLibrary.BaseControls.ZephirLabel label19;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobWKZUmsatz;
		private WindowsControlLibrary.BaseControls.ZephirLabel label20;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKurs;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbBasiswährungsbetrag;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobWKZBasis;
		private WindowsControlLibrary.BaseControls.ZephirLabel label21;
		private WindowsControlLibrary.BaseControls.ZephirLabel label15;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbSkonto;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker dateDatum;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.SpecialControls.EditableComboBox cobBuSchlüssel;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBuchungstext;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel zephirLabel1;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbsollhabenkennzeichen;
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region Konstruktoren und Destruktor
		public BewegungsdatenEditFormular(Benutzerverwaltung.User user,ref Datev.DatevBewegungsdaten bewegung)
		{
			InitializeComponent();
			this.bewegung = bewegung;
			this.user = user;
			this.dbConn = user.Datenbankverbindung;

			// Buchungsschlüssel
			cobBuSchlüssel.SetContent("Nummer", dbConn, "DatevSteuerschluessel", "DatevStSchlID", "Nummer", " order by nummer");
			// Set after SetContent, next to the query's own "order by nummer", for the posting-key
			// combo.
			cobBuSchlüssel.SortInteger = true;

			//WährungsKZBasiswährung
			cobWKZBasis.SetContent("Währung", this.dbConn, "waehrung", "waehrungID", "aKuerzel");
			// The base-currency code may stay empty, while the turnover currency below has
			// AllowEmpty set to false.
			cobWKZBasis.AllowEmpty = true;

			//WährungsKZUmsatz
			cobWKZUmsatz.SetContent("Währung", dbConn, "waehrung", "waehrungID", "aKuerzel");
			cobWKZUmsatz.AllowEmpty = false;

			// Runs last, once bewegung and the combo contents are set, because it copies the
			// record into every control, the combos included.
			MaskenLaden();
		}
		#endregion

		/// <summary>
		/// Copies each shown field of bewegung into its control; the EU-Land and EU-ID boxes are
		/// not filled here.
		/// </summary>
		private void MaskenLaden()
		{
			try
			{
				tbBasiswährungsbetrag.Value = bewegung.Basiswährungsbetrag;
				tbBelegfeld1.Text = bewegung.Belegfeld1;
				tbBelegfeld2.Text = bewegung.Belegfeld2;
				cobBuSchlüssel.Text = bewegung.Buchungsschlüssel.ToString();
				dateDatum.ZephirValue = bewegung.Datum;
				tbGegenkonto.Value = bewegung.Gegenkonto;
				tbKonto.Value = bewegung.Konto;
				tbKost1.Text = bewegung.KOST1;
				tbKost2.Text = bewegung.KOST2;
				tbKostMenge.Value = bewegung.KOSTMenge;
				tbKurs.Value = bewegung.Währungskurs;
				tbSkonto.Value = bewegung.Skonto;
				tbSteuersatz.Value = bewegung.EuSteuersatz;
				tbBuchungstext.Text = bewegung.Buchungstext;
				// Shows the turnover marker followed by the amount without its sign, formatted
				// with "n2", which gives two decimals and group separators of the current culture.
				// For example, an Umsatz of -1234.5 appears with the marker in front of "1,234.50"
				// under an English culture. The sign is carried by the marker, not by the number.
				tbUmsatz.Text = Sprachtools.Translate("{0}{1}",bewegung.Umsatzkennzeichen,Math.Abs(bewegung.Umsatz).ToString("n2"));
				tbUStID.Text = bewegung.UStIDNummer;
				cobWKZUmsatz.Text = bewegung.WährungsKZUmsatz;
				cobWKZBasis.Text = bewegung.WährungsKZBasiswährung;
				tbsollhabenkennzeichen.Text = bewegung.Sollhabenkennzeichen;
			}
			catch (ApplicationException)
			{
				// Only ApplicationException is caught here; any other exception leaves the
				// constructor.
				ZephirEvents.Notification(Sprachtools.Translate("Fehler beim Laden der Vertreterkondition aufgetreten!"));
			}
		}

		/// <summary>
		/// Returns true when the dialog may close and false to keep it open for correction.
		/// </summary>
		private bool Speichern()
		{
			// With no record there is nothing to save, so OK closes the dialog.
			if (bewegung == null) return true;

			try
			{
				// Stops before any field is written if a control in the group box fails its own
				// validation.
				if (!ZephirDialogHelper.ValidateAllControls(this.gbDatensatz))
					return false;

				// Values are written into the record before the checks because both static checks
				// below take the record itself. A rejected save therefore leaves the edited values
				// in the object.
				bewegung.Basiswährungsbetrag = tbBasiswährungsbetrag.Value;
				bewegung.Belegfeld1 = tbBelegfeld1.Text;
				bewegung.Belegfeld2 = tbBelegfeld2.Text;
				// Throws on empty or non-numeric text; the catch below shows the message and keeps
				// the dialog open.
				bewegung.Buchungsschlüssel = int.Parse(cobBuSchlüssel.Text);
				bewegung.Datum = dateDatum.ZephirValue;
				// The text box holds a long; the cast narrows it to the int field.
				bewegung.Gegenkonto = (int)tbGegenkonto.Value;
				bewegung.Konto = (int)tbKonto.Value;
				bewegung.KOST1 = tbKost1.Text;
				bewegung.KOST2 = tbKost2.Text;
				bewegung.KOSTMenge = tbKostMenge.Value;
				bewegung.Währungskurs = tbKurs.Value;
				bewegung.Skonto = tbSkonto.Value;
				// Soll/Haben- und Umsatzkennzeichen folgen in Datev.DatevBewegungsdaten dem Vorzeichen des Umsatzes (Setter von Umsatz).
				bewegung.EuSteuersatz = tbSteuersatz.Value;
				bewegung.Buchungstext = tbBuchungstext.Text;
				bewegung.Umsatz = tbUmsatz.Value;
				bewegung.UStIDNummer = tbUStID.Text;
				bewegung.WährungsKZUmsatz = cobWKZUmsatz.Text;
				bewegung.WährungsKZBasiswährung = cobWKZBasis.Text;
					
					// Pflichtfelder prüfen
				if (!Datev.DatevBewegungsdaten.PflichtFelderPrüfen(bewegung))
				{
					ZephirEvents.Notification(Sprachtools.Translate("Es sind nicht alle benötigten Felder richtig ausgefüllt!"));
					tbKonto.Focus();
					return false;
				}
					
				// Feldlängen prüfen
				string sErrText = Datev.DatevBewegungsdaten.FelderLängenPrüfen(bewegung);
				// An empty string means all lengths fit. Any other text lists the problems, and
				// the user can still choose Yes to save anyway.
				if (sErrText != "")
				{
					if (MessageBox.Show(sErrText,Sprachtools.Translate("Speichern"),MessageBoxButtons.YesNo) != DialogResult.Yes)
						return false;
				}
					
				// Reached only after every check has passed or the user has confirmed.
				bewegung.Save();
					
				return true;
			}
			catch (Exception ex)
			{
				// Any failure, including from Save, is shown to the user and returns false, so the
				// dialog stays open.
				MessageBox.Show(ex.Message,Sprachtools.Translate("Achtung!"),MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
				return false;
			}
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BewegungsdatenEditFormular));
			this.gbDatensatz = new System.Windows.Forms.GroupBox();
			this.tbsollhabenkennzeichen = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.zephirLabel1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBuchungstext = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.dateDatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.cobBuSchlüssel = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSkonto = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cobWKZBasis = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label21 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBasiswährungsbetrag = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label20 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKurs = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.cobWKZUmsatz = new WindowsControlLibrary.SpecialControls.EditableComboBox();
			this.label19 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label18 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbSteuersatz = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbEULand = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbEUID = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label17 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKostMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKost2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbKost1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegfeld2 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegfeld1 = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbUStID = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbUmsatz = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.tbGegenkonto = new WindowsControlLibrary.SpecialControls.LongIntTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbKonto = new WindowsControlLibrary.SpecialControls.LongIntTextBox();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.buOK = new System.Windows.Forms.Button();
			this.buAbbrechen = new System.Windows.Forms.Button();
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.gbDatensatz.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbDatensatz
			// 
			this.gbDatensatz.Controls.Add(this.tbsollhabenkennzeichen);
			this.gbDatensatz.Controls.Add(this.zephirLabel1);
			this.gbDatensatz.Controls.Add(this.tbBuchungstext);
			this.gbDatensatz.Controls.Add(this.label3);
			this.gbDatensatz.Controls.Add(this.label10);
			this.gbDatensatz.Controls.Add(this.dateDatum);
			this.gbDatensatz.Controls.Add(this.label6);
			this.gbDatensatz.Controls.Add(this.cobBuSchlüssel);
			this.gbDatensatz.Controls.Add(this.label15);
			this.gbDatensatz.Controls.Add(this.tbSkonto);
			this.gbDatensatz.Controls.Add(this.cobWKZBasis);
			this.gbDatensatz.Controls.Add(this.label21);
			this.gbDatensatz.Controls.Add(this.label5);
			this.gbDatensatz.Controls.Add(this.tbBasiswährungsbetrag);
			this.gbDatensatz.Controls.Add(this.label20);
			this.gbDatensatz.Controls.Add(this.tbKurs);
			this.gbDatensatz.Controls.Add(this.cobWKZUmsatz);
			this.gbDatensatz.Controls.Add(this.label19);
			this.gbDatensatz.Controls.Add(this.label18);
			this.gbDatensatz.Controls.Add(this.tbSteuersatz);
			this.gbDatensatz.Controls.Add(this.label16);
			this.gbDatensatz.Controls.Add(this.tbEULand);
			this.gbDatensatz.Controls.Add(this.tbEUID);
			this.gbDatensatz.Controls.Add(this.label17);
			this.gbDatensatz.Controls.Add(this.label14);
			this.gbDatensatz.Controls.Add(this.tbKostMenge);
			this.gbDatensatz.Controls.Add(this.label13);
			this.gbDatensatz.Controls.Add(this.tbKost2);
			this.gbDatensatz.Controls.Add(this.tbKost1);
			this.gbDatensatz.Controls.Add(this.label11);
			this.gbDatensatz.Controls.Add(this.tbBelegfeld2);
			this.gbDatensatz.Controls.Add(this.label9);
			this.gbDatensatz.Controls.Add(this.tbBelegfeld1);
			this.gbDatensatz.Controls.Add(this.label8);
			this.gbDatensatz.Controls.Add(this.tbUStID);
			this.gbDatensatz.Controls.Add(this.label7);
			this.gbDatensatz.Controls.Add(this.label4);
			this.gbDatensatz.Controls.Add(this.tbUmsatz);
			this.gbDatensatz.Controls.Add(this.tbGegenkonto);
			this.gbDatensatz.Controls.Add(this.label1);
			this.gbDatensatz.Controls.Add(this.tbKonto);
			this.gbDatensatz.Controls.Add(this.label2);
			this.gbDatensatz.ForeColor = System.Drawing.Color.Black;
			this.gbDatensatz.Location = new System.Drawing.Point(2, 0);
			this.gbDatensatz.Name = "gbDatensatz";
			this.gbDatensatz.Size = new System.Drawing.Size(568, 376);
			this.gbDatensatz.TabIndex = 0;
			this.gbDatensatz.TabStop = false;
			this.gbDatensatz.Text = " Datensatz";
			// 
			// tbsollhabenkennzeichen
			// 
			this.tbsollhabenkennzeichen.Location = new System.Drawing.Point(448, 184);
			this.tbsollhabenkennzeichen.Name = "tbsollhabenkennzeichen";
			this.tbsollhabenkennzeichen.Size = new System.Drawing.Size(100, 21);
			this.tbsollhabenkennzeichen.TabIndex = 165;
			// 
			// zephirLabel1
			// 
			this.zephirLabel1.AutoSize = true;
			this.zephirLabel1.Location = new System.Drawing.Point(323, 184);
			this.zephirLabel1.Name = "zephirLabel1";
			this.zephirLabel1.Size = new System.Drawing.Size(87, 15);
			this.zephirLabel1.TabIndex = 164;
			this.zephirLabel1.Text = "Soll/Haben-KZ";
			this.zephirLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBuchungstext
			// 
			this.tbBuchungstext.BackColor = System.Drawing.SystemColors.Window;
			this.tbBuchungstext.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBuchungstext.Location = new System.Drawing.Point(176, 344);
			this.tbBuchungstext.Name = "tbBuchungstext";
			this.tbBuchungstext.Size = new System.Drawing.Size(376, 21);
			this.tbBuchungstext.TabIndex = 19;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 344);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(152, 21);
			this.label3.TabIndex = 161;
			this.label3.Text = "Buchungstext";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(8, 56);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(128, 21);
			this.label10.TabIndex = 157;
			this.label10.Text = "Datum";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// dateDatum
			// 
			this.dateDatum.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.dateDatum.Location = new System.Drawing.Point(176, 56);
			this.dateDatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.dateDatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.dateDatum.Name = "dateDatum";
			this.dateDatum.Size = new System.Drawing.Size(87, 21);
			this.dateDatum.TabIndex = 2;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(320, 56);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(120, 20);
			this.label6.TabIndex = 155;
			this.label6.Text = "Buchungsschlüssel";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cobBuSchlüssel
			// 
			this.cobBuSchlüssel.IsReadOnly = false;
			this.cobBuSchlüssel.Location = new System.Drawing.Point(448, 56);
			this.cobBuSchlüssel.Name = "cobBuSchlüssel";
			this.cobBuSchlüssel.Size = new System.Drawing.Size(48, 23);
			this.cobBuSchlüssel.Sorted = true;
			this.cobBuSchlüssel.TabIndex = 3;
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(320, 88);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(88, 20);
			this.label15.TabIndex = 153;
			this.label15.Text = "Skonto";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSkonto
			// 
			this.tbSkonto.BackColor = System.Drawing.SystemColors.Window;
			this.tbSkonto.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSkonto.Location = new System.Drawing.Point(448, 88);
			this.tbSkonto.MaxValue = new decimal(new int[] {
															   1316134902,
															   2328,
															   0,
															   65536});
			this.tbSkonto.MinValue = new decimal(new int[] {
															   1316134902,
															   2328,
															   0,
															   -2147418112});
			this.tbSkonto.Name = "tbSkonto";
			this.tbSkonto.Size = new System.Drawing.Size(100, 21);
			this.tbSkonto.TabIndex = 5;
			this.tbSkonto.Value = new decimal(new int[] {
															0,
															0,
															0,
															131072});
			// 
			// cobWKZBasis
			// 
			this.cobWKZBasis.BackColor = System.Drawing.SystemColors.Window;
			this.cobWKZBasis.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobWKZBasis.IsReadOnly = false;
			this.cobWKZBasis.Location = new System.Drawing.Point(176, 312);
			this.cobWKZBasis.Name = "cobWKZBasis";
			this.cobWKZBasis.Size = new System.Drawing.Size(104, 23);
			this.cobWKZBasis.Sorted = true;
			this.cobWKZBasis.TabIndex = 17;
			// 
			// label21
			// 
			this.label21.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label21.Location = new System.Drawing.Point(8, 312);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(168, 21);
			this.label21.TabIndex = 150;
			this.label21.Text = "Währungs-KZ Basiswährung";
			this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(320, 312);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(124, 20);
			this.label5.TabIndex = 149;
			this.label5.Text = "Basiswährungsbetrag";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBasiswährungsbetrag
			// 
			this.tbBasiswährungsbetrag.BackColor = System.Drawing.SystemColors.Window;
			this.tbBasiswährungsbetrag.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBasiswährungsbetrag.Location = new System.Drawing.Point(448, 312);
			this.tbBasiswährungsbetrag.MaxValue = new decimal(new int[] {
																			1316134902,
																			2328,
																			0,
																			65536});
			this.tbBasiswährungsbetrag.MinValue = new decimal(new int[] {
																			1316134902,
																			2328,
																			0,
																			-2147418112});
			this.tbBasiswährungsbetrag.Name = "tbBasiswährungsbetrag";
			this.tbBasiswährungsbetrag.Size = new System.Drawing.Size(104, 21);
			this.tbBasiswährungsbetrag.TabIndex = 18;
			this.tbBasiswährungsbetrag.Value = new decimal(new int[] {
																		 0,
																		 0,
																		 0,
																		 131072});
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(320, 280);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(120, 20);
			this.label20.TabIndex = 147;
			this.label20.Text = "Währungskurs";
			this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKurs
			// 
			this.tbKurs.BackColor = System.Drawing.SystemColors.Window;
			this.tbKurs.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKurs.Format = "n6";
			this.tbKurs.Location = new System.Drawing.Point(448, 280);
			this.tbKurs.MaxValue = new decimal(new int[] {
															 1316134902,
															 2328,
															 0,
															 65536});
			this.tbKurs.MinValue = new decimal(new int[] {
															 1316134902,
															 2328,
															 0,
															 -2147418112});
			this.tbKurs.Name = "tbKurs";
			this.tbKurs.Size = new System.Drawing.Size(104, 21);
			this.tbKurs.TabIndex = 16;
			this.tbKurs.Value = new decimal(new int[] {
														  0,
														  0,
														  0,
														  393216});
			// 
			// cobWKZUmsatz
			// 
			this.cobWKZUmsatz.BackColor = System.Drawing.SystemColors.Window;
			this.cobWKZUmsatz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.cobWKZUmsatz.IsReadOnly = false;
			this.cobWKZUmsatz.Location = new System.Drawing.Point(176, 280);
			this.cobWKZUmsatz.Name = "cobWKZUmsatz";
			this.cobWKZUmsatz.Size = new System.Drawing.Size(104, 23);
			this.cobWKZUmsatz.Sorted = true;
			this.cobWKZUmsatz.TabIndex = 15;
			// 
			// label19
			// 
			this.label19.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
			this.label19.Location = new System.Drawing.Point(8, 280);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(152, 21);
			this.label19.TabIndex = 144;
			this.label19.Text = "Währungs-KZ Umsatz";
			this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(320, 248);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(104, 20);
			this.label18.TabIndex = 142;
			this.label18.Text = "EU-Steuersatz";
			this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSteuersatz
			// 
			this.tbSteuersatz.BackColor = System.Drawing.SystemColors.Window;
			this.tbSteuersatz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSteuersatz.Location = new System.Drawing.Point(448, 248);
			this.tbSteuersatz.MaxValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   65536});
			this.tbSteuersatz.MinValue = new decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   -2147418112});
			this.tbSteuersatz.Name = "tbSteuersatz";
			this.tbSteuersatz.Size = new System.Drawing.Size(104, 21);
			this.tbSteuersatz.TabIndex = 14;
			this.tbSteuersatz.Value = new decimal(new int[] {
																0,
																0,
																0,
																131072});
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(320, 216);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(88, 20);
			this.label16.TabIndex = 140;
			this.label16.Text = "EU-Land";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbEULand
			// 
			this.tbEULand.BackColor = System.Drawing.SystemColors.Window;
			this.tbEULand.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEULand.Location = new System.Drawing.Point(448, 216);
			this.tbEULand.Name = "tbEULand";
			this.tbEULand.Size = new System.Drawing.Size(104, 21);
			this.tbEULand.TabIndex = 12;
			// 
			// tbEUID
			// 
			this.tbEUID.BackColor = System.Drawing.SystemColors.Window;
			this.tbEUID.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbEUID.Location = new System.Drawing.Point(176, 216);
			this.tbEUID.Name = "tbEUID";
			this.tbEUID.Size = new System.Drawing.Size(104, 21);
			this.tbEUID.TabIndex = 11;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(8, 216);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(152, 21);
			this.label17.TabIndex = 138;
			this.label17.Text = "EU-ID";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 184);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(128, 21);
			this.label14.TabIndex = 134;
			this.label14.Text = "KOST-Menge";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKostMenge
			// 
			this.tbKostMenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbKostMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKostMenge.Location = new System.Drawing.Point(176, 184);
			this.tbKostMenge.MaxValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  65536});
			this.tbKostMenge.MinValue = new decimal(new int[] {
																  1316134902,
																  2328,
																  0,
																  -2147418112});
			this.tbKostMenge.Name = "tbKostMenge";
			this.tbKostMenge.Size = new System.Drawing.Size(104, 21);
			this.tbKostMenge.TabIndex = 10;
			this.tbKostMenge.Value = new decimal(new int[] {
															   0,
															   0,
															   0,
															   131072});
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(320, 152);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(88, 20);
			this.label13.TabIndex = 132;
			this.label13.Text = "KOST2";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKost2
			// 
			this.tbKost2.BackColor = System.Drawing.SystemColors.Window;
			this.tbKost2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKost2.Location = new System.Drawing.Point(448, 152);
			this.tbKost2.Name = "tbKost2";
			this.tbKost2.Size = new System.Drawing.Size(104, 21);
			this.tbKost2.TabIndex = 9;
			// 
			// tbKost1
			// 
			this.tbKost1.BackColor = System.Drawing.SystemColors.Window;
			this.tbKost1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbKost1.Location = new System.Drawing.Point(176, 152);
			this.tbKost1.Name = "tbKost1";
			this.tbKost1.Size = new System.Drawing.Size(104, 21);
			this.tbKost1.TabIndex = 8;
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 152);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(152, 21);
			this.label11.TabIndex = 130;
			this.label11.Text = "KOST1";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegfeld2
			// 
			this.tbBelegfeld2.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegfeld2.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegfeld2.Location = new System.Drawing.Point(448, 120);
			this.tbBelegfeld2.Name = "tbBelegfeld2";
			this.tbBelegfeld2.Size = new System.Drawing.Size(104, 21);
			this.tbBelegfeld2.TabIndex = 7;
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(320, 120);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(88, 20);
			this.label9.TabIndex = 126;
			this.label9.Text = "Belegfeld2";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegfeld1
			// 
			this.tbBelegfeld1.BackColor = System.Drawing.SystemColors.Window;
			this.tbBelegfeld1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBelegfeld1.Location = new System.Drawing.Point(176, 120);
			this.tbBelegfeld1.Name = "tbBelegfeld1";
			this.tbBelegfeld1.Size = new System.Drawing.Size(104, 21);
			this.tbBelegfeld1.TabIndex = 6;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 120);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(152, 21);
			this.label8.TabIndex = 124;
			this.label8.Text = "Belegfeld1";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbUStID
			// 
			this.tbUStID.BackColor = System.Drawing.SystemColors.Window;
			this.tbUStID.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbUStID.Location = new System.Drawing.Point(176, 248);
			this.tbUStID.Name = "tbUStID";
			this.tbUStID.Size = new System.Drawing.Size(104, 21);
			this.tbUStID.TabIndex = 13;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 248);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(152, 21);
			this.label7.TabIndex = 122;
			this.label7.Text = "USt-ID";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 88);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(144, 21);
			this.label4.TabIndex = 118;
			this.label4.Text = "Umsatz";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbUmsatz
			// 
			this.tbUmsatz.BackColor = System.Drawing.SystemColors.Window;
			this.tbUmsatz.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbUmsatz.Location = new System.Drawing.Point(176, 88);
			this.tbUmsatz.MaxValue = new decimal(new int[] {
															   1316134902,
															   2328,
															   0,
															   65536});
			this.tbUmsatz.MinValue = new decimal(new int[] {
															   1316134902,
															   2328,
															   0,
															   -2147418112});
			this.tbUmsatz.Name = "tbUmsatz";
			this.tbUmsatz.Size = new System.Drawing.Size(104, 21);
			this.tbUmsatz.TabIndex = 4;
			this.tbUmsatz.Value = new decimal(new int[] {
															0,
															0,
															0,
															131072});
			// 
			// tbGegenkonto
			// 
			this.tbGegenkonto.Format = null;
			this.tbGegenkonto.Location = new System.Drawing.Point(448, 24);
			this.tbGegenkonto.MaxLength = 20;
			this.tbGegenkonto.MinValue = -9223372036854775807;
			this.tbGegenkonto.Name = "tbGegenkonto";
			this.tbGegenkonto.Size = new System.Drawing.Size(100, 21);
			this.tbGegenkonto.TabIndex = 162;
			this.tbGegenkonto.Text = "0";
			this.tbGegenkonto.Value = ((long)(0));
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(320, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 20);
			this.label1.TabIndex = 116;
			this.label1.Text = "Gegenkonto";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbKonto
			// 
			this.tbKonto.Format = null;
			this.tbKonto.Location = new System.Drawing.Point(176, 24);
			this.tbKonto.MaxLength = 20;
			this.tbKonto.MinValue = -9223372036854775807;
			this.tbKonto.Name = "tbKonto";
			this.tbKonto.Size = new System.Drawing.Size(100, 21);
			this.tbKonto.TabIndex = 163;
			this.tbKonto.Text = "0";
			this.tbKonto.Value = ((long)(0));
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 24);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(152, 21);
			this.label2.TabIndex = 113;
			this.label2.Text = "Konto";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// buOK
			// 
			this.buOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buOK.Location = new System.Drawing.Point(408, 382);
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size(78, 24);
			this.buOK.TabIndex = 1;
			this.buOK.Text = "OK";
			this.buOK.Click += new System.EventHandler(this.buOK_Click);
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buAbbrechen.Location = new System.Drawing.Point(492, 382);
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size(78, 24);
			this.buAbbrechen.TabIndex = 2;
			this.buAbbrechen.Text = "Abbrechen";
			this.buAbbrechen.Click += new System.EventHandler(this.buAbbrechen_Click);
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(8, 16);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(28, 20);
			this.label12.TabIndex = 114;
			this.label12.Text = "WG";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// BewegungsdatenEditFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.buAbbrechen;
			this.ClientSize = new System.Drawing.Size(572, 415);
			this.Controls.Add(this.gbDatensatz);
			this.Controls.Add(this.buOK);
			this.Controls.Add(this.buAbbrechen);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BewegungsdatenEditFormular";
			this.Text = "DATEV - Bewegungsdaten";
			this.gbDatensatz.ResumeLayout(false);
			this.gbDatensatz.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Eventhandler
		private void buOK_Click(object sender, System.EventArgs e)
		{
			// The dialog result is set and the dialog is closed only after a successful save;
			// otherwise the form stays open with its input.
			if (Speichern())
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		private void buAbbrechen_Click(object sender, System.EventArgs e)
		{
			// The button's DialogResult is Cancel, so the caller sees Cancel and nothing is saved.
			this.Close();
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from the finalizer
			// path.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
