/*
 * Presents a form for entering or editing one Ereigniss record: date, costs including VAT, VAT
 * rate, receipt number, the handler's first and last name, a description and a free text field.
 * The constructor builds the controls and then takes one of two paths. For a new record it
 * prefills defaults from the current user, the database connection's date and the standard VAT
 * rate. For an existing record it copies the record into the controls through FelderFüllen. When
 * the form closes with DialogResult.OK, OnClosing checks the date and then writes every control
 * back to the record held in erg, which is the only state shared between construction and closing.
 */
namespace Logistik.Fuhrpark
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using WindowsControlLibrary;
	using DatabaseLibrary;
	using WindowsControlLibrary.Globalization;
	using WindowsControlLibrary.Benutzerverwaltung;
	using System.Windows.Forms;



	#region UML Metadata
	// <?xml version="1.0" ?>
	// <Class name="EreignissDlg" package="PriroTo.fuhrpark" visibility="public" xmlns="http://umbrello.kde.org/uml/1.0/">
	//   <superclasses>
	//     <interface name="WindowsControlLibrary.Base.ZephirDialog"/>
	//   </superclasses>
	//   <operations>
	//     <operation name="EreignissDlg" scope="public">
	//       <parameter name="erg" type="Ereigniss" direction="in"/>
	//       <parameter name="isnew" type="bool" direction="in"/>
	//     </operation>
	//     <operation name="OnClosing" scope="protected">
	//       <parameter name="e" type="System.ComponentModel.CancelEventArgs" direction="in"/>
	//     </operation>
	//   </operations>
	// </Class>
	#endregion
	public class EreignissDlg: WindowsControlLibrary.Base.ZephirDialog
	{
		#region UML Metadata

		// <?xml version="1.0" ?>
		// <field name="components" visibility="private" type="System.ComponentModel.IContainer" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="pickdatum" visibility="private" type="WindowsControlLibrary.BaseControls.ZephirDateTimePicker" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="label1" visibility="private" type="WindowsControlLibrary.BaseControls.ZephirLabel" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="label2" visibility="private" type="WindowsControlLibrary.BaseControls.ZephirLabel" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="label3" visibility="private" type="WindowsControlLibrary.BaseControls.ZephirLabel" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="label4" visibility="private" type="WindowsControlLibrary.BaseControls.ZephirLabel" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="label5" visibility="private" type="WindowsControlLibrary.BaseControls.ZephirLabel" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="laWährung" visibility="private" type="WindowsControlLibrary.BaseControls.ZephirLabel" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="tbBezeichnug" visibility="private" type="WindowsControlLibrary.BaseControls.ZephirTextBox" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="tbBearbeiterVor" visibility="private" type="WindowsControlLibrary.BaseControls.ZephirTextBox" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="tbBearbeiterNach" visibility="private" type="WindowsControlLibrary.BaseControls.ZephirTextBox" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="tbKosten" visibility="private" type="WindowsControlLibrary.SpecialControls.DecimalTextBox" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="label6" visibility="private" type="WindowsControlLibrary.BaseControls.ZephirLabel" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="label7" visibility="private" type="WindowsControlLibrary.BaseControls.ZephirLabel" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="tbBelegNr" visibility="private" type="WindowsControlLibrary.BaseControls.ZephirTextBox" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="tbUST" visibility="private" type="WindowsControlLibrary.SpecialControls.DecimalTextBox" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="label8" visibility="private" type="WindowsControlLibrary.BaseControls.ZephirLabel" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="tbTextfeld" visibility="private" type="WindowsControlLibrary.BaseControls.ZephirTextBox" isReadOnly="false" isStatic="false"/>

		// <?xml version="1.0" ?>
		// <field name="erg" visibility="private" type="Ereigniss" isReadOnly="false" isStatic="false"/>
		#endregion

		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirDateTimePicker pickdatum;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label4;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel laWährung;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnug;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBearbeiterVor;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBearbeiterNach;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbKosten;
		private WindowsControlLibrary.BaseControls.ZephirLabel label6;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBelegNr;
		/// <summary>
		/// The VAT box is read and written through its Text property, not Value. The constructor's
		/// string therefore replaces the designer's Value in both branches, and OnClosing parses
		/// that string again.
		/// </summary>
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbUST;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbTextfeld;
		/// <summary>
		/// Set once by the constructor. FelderFüllen reads it in edit mode, and OnClosing writes to
		/// it on an OK close, so it must refer to a record whenever the form can close with OK.
		/// </summary>
		private Ereigniss erg;

		/// <summary>
		/// Bereinigung nach Beendigung
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose (bool disposing)
		{
			// The container is disposed only when disposing is true and it exists; when called
			// from a finalizer, managed objects are left alone.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			// The base Form disposal runs after the container in every case; it also disposes the
			// child controls in the Controls collection.
			base.Dispose (disposing);
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Legt Initialwerte bei den Controls fest.
		/// </summary>
		private void InitializeComponent ()
		{
			this.tbBezeichnug = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbBearbeiterVor = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.pickdatum = new WindowsControlLibrary.BaseControls.ZephirDateTimePicker();
			this.tbBearbeiterNach = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.tbKosten = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.laWährung = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbUST = new WindowsControlLibrary.SpecialControls.DecimalTextBox();
			this.label6 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbBelegNr = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel();
			this.tbTextfeld = new WindowsControlLibrary.BaseControls.ZephirTextBox();
			// Layout is suspended while all seventeen controls are positioned, so the form does
			// not re-lay itself out after every property change.
			this.SuspendLayout();
			// 
			// tbBezeichnug
			// 
			this.tbBezeichnug.Location = new System.Drawing.Point(128, 168);
			this.tbBezeichnug.Name = "tbBezeichnug";
			this.tbBezeichnug.Size = new System.Drawing.Size(256, 21);
			// Tab order follows TabIndex, not screen position: date 200, costs 201, first name
			// 202, last name 203, description 204, then VAT 1012, receipt number 1014 and text
			// field 1017. So the receipt number at y=72 is reached only after the description at
			// y=168.
			this.tbBezeichnug.TabIndex = 204;
			// 
			// tbBearbeiterVor
			// 
			this.tbBearbeiterVor.Location = new System.Drawing.Point(128, 104);
			this.tbBearbeiterVor.Name = "tbBearbeiterVor";
			this.tbBearbeiterVor.Size = new System.Drawing.Size(200, 21);
			this.tbBearbeiterVor.TabIndex = 202;
			// 
			// pickdatum
			// 
			this.pickdatum.Algorithmus = 0;
			this.pickdatum.Font = new System.Drawing.Font("Arial", 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
			this.pickdatum.LeftAllign = false;
			this.pickdatum.Location = new System.Drawing.Point(128, 8);
			// The picker accepts dates from 1 January 1900 up to 1 January 9999; values outside
			// this range cannot be shown in it.
			this.pickdatum.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
			this.pickdatum.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
			this.pickdatum.Name = "pickdatum";
			this.pickdatum.Protected = false;
			this.pickdatum.Size = new System.Drawing.Size(160, 20);
			this.pickdatum.TabIndex = 200;
			this.pickdatum.TopAllign = false;
			// 
			// tbBearbeiterNach
			// 
			this.tbBearbeiterNach.Location = new System.Drawing.Point(128, 136);
			this.tbBearbeiterNach.Name = "tbBearbeiterNach";
			this.tbBearbeiterNach.Size = new System.Drawing.Size(200, 21);
			this.tbBearbeiterNach.TabIndex = 203;
			// 
			// tbKosten
			// 
			this.tbKosten.Location = new System.Drawing.Point(128, 40);
			// The four-int Decimal constructor takes lo, mid, hi and a flags word that by
			// Decimal's layout carries sign and scale. MinValue and MaxValue use the same first
			// three ints and differ only in that flags word.
			this.tbKosten.MaxValue = new System.Decimal(new int[] {
																	  1316134902,
																	  2328,
																	  0,
																	  65536});
			this.tbKosten.MinValue = new System.Decimal(new int[] {
																	  1316134902,
																	  2328,
																	  0,
																	  -2147418112});
			this.tbKosten.Name = "tbKosten";
			this.tbKosten.Size = new System.Drawing.Size(128, 21);
			this.tbKosten.TabIndex = 201;
			this.tbKosten.Value = new System.Decimal(new int[] {
																   0,
																   0,
																   0,
																   131072});
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 104);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 23);
			this.label1.TabIndex = 1006;
			this.label1.Text = "Bearbeiter Vorname";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 136);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 23);
			this.label2.TabIndex = 1007;
			this.label2.Text = "Bearbeiter Name";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 23);
			this.label3.TabIndex = 1008;
			this.label3.Text = "Datum";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 168);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 23);
			this.label4.TabIndex = 1009;
			this.label4.Text = "Bezeichnung";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 40);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 23);
			this.label5.TabIndex = 1010;
			this.label5.Text = "Kosten inkl. UST";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// laWährung
			// 
			this.laWährung.Location = new System.Drawing.Point(256, 40);
			this.laWährung.Name = "laWährung";
			this.laWährung.Size = new System.Drawing.Size(32, 23);
			this.laWährung.TabIndex = 1011;
			this.laWährung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbUST
			// 
			this.tbUST.Location = new System.Drawing.Point(288, 40);
			this.tbUST.MaxValue = new System.Decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   65536});
			this.tbUST.MinValue = new System.Decimal(new int[] {
																   1316134902,
																   2328,
																   0,
																   -2147418112});
			this.tbUST.Name = "tbUST";
			this.tbUST.Size = new System.Drawing.Size(40, 21);
			this.tbUST.TabIndex = 1012;
			// Both constructor branches overwrite this design-time Value through tbUST.Text, so it
			// is never what the user sees.
			this.tbUST.Value = new System.Decimal(new int[] {
																1900,
																0,
																0,
																131072});
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(336, 40);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(56, 16);
			this.label6.TabIndex = 1013;
			this.label6.Text = "...%UST";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 72);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(120, 23);
			this.label7.TabIndex = 1015;
			this.label7.Text = "Belegnr.";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbBelegNr
			// 
			this.tbBelegNr.Location = new System.Drawing.Point(128, 72);
			this.tbBelegNr.Name = "tbBelegNr";
			this.tbBelegNr.Size = new System.Drawing.Size(200, 21);
			this.tbBelegNr.TabIndex = 1014;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 191);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(100, 27);
			this.label8.TabIndex = 1016;
			this.label8.Text = "Textfeld";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbTextfeld
			// 
			this.tbTextfeld.AcceptsReturn = true;
			// With Multiline and AcceptsTab set, pressing Tab inserts a tab character into the
			// text instead of moving focus. AcceptsReturn likewise lets Enter add a line break
			// instead of triggering a default button.
			this.tbTextfeld.AcceptsTab = true;
			this.tbTextfeld.BackColor = System.Drawing.SystemColors.Window;
			this.tbTextfeld.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbTextfeld.Location = new System.Drawing.Point(128, 197);
			// Input is capped at 65000 characters; whatever fits is copied unchanged into
			// erg.Textfeld on an OK close.
			this.tbTextfeld.MaxLength = 65000;
			this.tbTextfeld.Multiline = true;
			this.tbTextfeld.Name = "tbTextfeld";
			this.tbTextfeld.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbTextfeld.Size = new System.Drawing.Size(256, 52);
			this.tbTextfeld.TabForwardHandling = false;
			this.tbTextfeld.TabIndex = 1017;
			// 
			// EreignissDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(403, 295);
			// Controls are added in reverse of their creation order; the SetChildIndex calls below
			// decide the final z-order.
			this.Controls.Add(this.tbTextfeld);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.tbBelegNr);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.tbUST);
			this.Controls.Add(this.laWährung);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.tbKosten);
			this.Controls.Add(this.tbBearbeiterNach);
			this.Controls.Add(this.pickdatum);
			this.Controls.Add(this.tbBearbeiterVor);
			this.Controls.Add(this.tbBezeichnug);
			this.Name = "EreignissDlg";
			this.Text = "EreignissDlg";
			// Each control is moved to index 0 in turn, so the last one moved ends up frontmost.
			// After all seventeen calls, tbTextfeld is at index 0, label8 at 1, label7 at 2, and
			// so on, and all of them sit ahead of any other children of the form.
			this.Controls.SetChildIndex(this.tbBezeichnug, 0);
			this.Controls.SetChildIndex(this.tbBearbeiterVor, 0);
			this.Controls.SetChildIndex(this.pickdatum, 0);
			this.Controls.SetChildIndex(this.tbBearbeiterNach, 0);
			this.Controls.SetChildIndex(this.tbKosten, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.label5, 0);
			this.Controls.SetChildIndex(this.laWährung, 0);
			this.Controls.SetChildIndex(this.tbUST, 0);
			this.Controls.SetChildIndex(this.label6, 0);
			this.Controls.SetChildIndex(this.tbBelegNr, 0);
			this.Controls.SetChildIndex(this.label7, 0);
			this.Controls.SetChildIndex(this.label8, 0);
			this.Controls.SetChildIndex(this.tbTextfeld, 0);
			// Layout is resumed without an immediate pass, then PerformLayout runs one pass with
			// every control in place.
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="erg">Dient nur zum Editieren</param>
		/// <param name="isnew">Neues Ereignis</param>
		public EreignissDlg(Ereigniss erg, bool isnew)
		{
			// Must run first: every field access below would otherwise hit a control that has not
			// been created yet.
			this.InitializeComponent ();

			this.erg = erg;
			// The currency text is set for both new and existing records, since the designer
			// leaves this label empty.
			this.laWährung.Text = Tools.FBToolkit.GetWährung();

			// Ist ein neues Ereignis?
			if (isnew) 
			{
				this.Text				= Sprachtools.Translate("Ereignis Hinzufügen");
				// The default date comes from the database connection rather than from the local
				// clock. It is assigned through Value here, while FelderFüllen and OnClosing use
				// ZephirValue.
				pickdatum.Value			= User.Current.Datenbankverbindung.GetDateTime();
				tbBearbeiterVor.Text	= User.Current.Vorname;
				tbBearbeiterNach.Text	= User.Current.Nachname;
				// The standard rate is shown as text formatted with the current culture, which
				// matches how OnClosing parses it back with Convert.ToDecimal. Costs, receipt
				// number, description and text field keep their designer state for a new record.
				tbUST.Text				= Tools.FBToolkit.StdUST.ToString();
			} 
			else 
			{
				// Fields are filled before the title is set; in this branch erg must already hold
				// the record to edit.
				this.FelderFüllen();
				this.Text = Sprachtools.Translate("Ereignis Bearbeiten");
			}
		}

		/// <summary>
		/// Füllt die Felder aus.
		/// </summary>
		private void FelderFüllen ()
		{
			// Copies all eight record values into their controls. It is the exact reverse of the
			// write-back in OnClosing, so a field added to one place also needs to be added to the
			// other.
			pickdatum.ZephirValue	= erg.Datum;
			tbKosten.Value			= erg.Kosten;
			tbBearbeiterVor.Text	= erg.BearbeiterVorname;
			tbBearbeiterNach.Text	= erg.BearbeiterName;
			tbBezeichnug.Text		= erg.Bezeichnung;
			tbTextfeld.Text			= erg.Textfeld;
			// The rate is turned into text with the current culture, so 19.5 is shown as "19,5"
			// under a German culture. It is parsed back the same way on close.
			tbUST.Text				= erg.UST.ToString();
			tbBelegNr.Text			= erg.BelegNr;
		}

		/// <summary>
		/// Prüft das Datum und übernimmt die Eingaben in das Ereignis.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosing (CancelEventArgs e)
		{
			// The base handling and any Closing subscribers run before the record is written. The
			// record is therefore still unchanged when they see this closing.
			base.OnClosing (e);

			// Inputs are taken over only on an OK result; any other result leaves erg untouched.
			if (this.DialogResult == DialogResult.OK)
			{
				// Datumsteil
				try 
				{
					// The date is taken first. If reading the picker throws, the original
					// exception is replaced by an ArgumentException with a translated message, and
					// no other field is copied.
					erg.Datum = pickdatum.ZephirValue;
				} 
				catch 
				{
					throw new ArgumentException(Sprachtools.Translate("Das Datum ist fehlerhaft."));
				}

				// This check runs after the assignment. When the picker yields null, erg.Datum
				// already holds null when the exception is raised, while the other fields keep
				// their old values.
				if (erg.Datum == null)
				{
					// Problems are reported by throwing, not by setting e.Cancel. The exception
					// leaves OnClosing and has to be handled by whoever closes the form.
					throw new ArgumentException(Sprachtools.Translate("Es muss ein Datum eingegeben werden."));
				}
											   
				// Costs are taken from the decimal Value, while the VAT rate below is parsed from
				// text.
				erg.Kosten						= tbKosten.Value;
				erg.BearbeiterVorname			= tbBearbeiterVor.Text;
				erg.BearbeiterName				= tbBearbeiterNach.Text;
				erg.Bezeichnung					= tbBezeichnug.Text;
				erg.Textfeld					= tbTextfeld.Text;
				erg.BelegNr						= tbBelegNr.Text;
				// Convert.ToDecimal parses with the current culture: "19" gives 19 and "19,5"
				// gives 19.5 under a German culture. Text that is not a number throws a
				// FormatException here, after all other fields have already been written to erg.
				erg.UST							= Convert.ToDecimal(tbUST.Text);
			}
		}
	}
}
