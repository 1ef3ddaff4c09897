/*
 * Collects the settings for repeating a Standardbuchung: payment condition, payment type, and
 * either a number of monthly instalments or open-ended repetition. The constructor empties all
 * inputs, sets the end date to the posting date and loads the payment types. It takes the payment
 * condition from the debit account, or else from the credit account. The instalment count and the
 * repeat checkbox exclude each other through their change handlers, and the count also drives the
 * end date. The OK handler checks the input, and the caller reads the result through the public
 * properties.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Collections.Generic;
using DatabaseLibrary;
using ReWeModul;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;
using FiBuModul.Base;
using BuchungModul;
using FiBuModul;
namespace BuchungModul
{
   public class PeriodischVBDialog  : ZephirBaseDialog
   {
      //Designervariable
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.GroupBox groupBox1;
      private WindowsControlLibrary.BaseControls.ZephirCheckBox cbWiederholung;
      private System.Windows.Forms.Button buAbbrechen;
      private WindowsControlLibrary.BaseControls.ZephirLabel label4;
      private WindowsControlLibrary.BaseControls.ZephirLabel label3;
      private WindowsControlLibrary.BaseControls.ZephirLabel label2;
      private System.Windows.Forms.Button buOK;
      private WindowsControlLibrary.BaseControls.ZephirLabel label5;
      private WindowsControlLibrary.SpecialControls.IntegerTextBox tbAnzRaten;
      private WindowsControlLibrary.BaseControls.ZephirDatePicker ucDatumEnde;
      private WindowsControlLibrary.BaseControls.ZephirLabel label1;
      private WindowsControlLibrary.BaseControls.ZephirComboBox cobZahlungsArt;
      private FiBuModul.ZahlungsbedingungenPicker ucZahlBed;
      /// <summary>
      /// Starts with the value taken from the accounts and follows later picks in the picker. The
      /// public property reads the picker directly.
      /// </summary>
      private FiBuModul.Zahlungsbedingung aktZahlungsbedingung;
      // Members
      DB_Connection dbConn;
      User user;
      Standardbuchung aktBuchung;

      protected override void Dispose( bool disposing )
      {
         if( disposing && components != null )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Vom Windows Form Designer generierter Code
      /// <summary>
      /// Erforderliche Methode für die Designerunterstützung.
      /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
      /// </summary>
      private void InitializeComponent()
      {
          this.groupBox1 = new System.Windows.Forms.GroupBox();
          this.ucZahlBed = new FiBuModul.ZahlungsbedingungenPicker();
          this.cobZahlungsArt = new WindowsControlLibrary.BaseControls.ZephirComboBox();
          this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel();
          this.cbWiederholung = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
          this.buAbbrechen = new System.Windows.Forms.Button();
          this.label4 = new WindowsControlLibrary.BaseControls.ZephirLabel();
          this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel();
          this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
          this.buOK = new System.Windows.Forms.Button();
          this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel();
          this.tbAnzRaten = new WindowsControlLibrary.SpecialControls.IntegerTextBox();
          this.ucDatumEnde = new WindowsControlLibrary.BaseControls.ZephirDatePicker();
          this.groupBox1.SuspendLayout();
          this.SuspendLayout();
          // 
          // groupBox1
          // 
          this.groupBox1.Controls.Add(this.ucZahlBed);
          this.groupBox1.Controls.Add(this.cobZahlungsArt);
          this.groupBox1.Controls.Add(this.label1);
          this.groupBox1.Controls.Add(this.cbWiederholung);
          this.groupBox1.Controls.Add(this.buAbbrechen);
          this.groupBox1.Controls.Add(this.label4);
          this.groupBox1.Controls.Add(this.label3);
          this.groupBox1.Controls.Add(this.label2);
          this.groupBox1.Controls.Add(this.buOK);
          this.groupBox1.Controls.Add(this.label5);
          this.groupBox1.Controls.Add(this.tbAnzRaten);
          this.groupBox1.Controls.Add(this.ucDatumEnde);
          this.groupBox1.Location = new System.Drawing.Point(0, 0);
          this.groupBox1.Name = "groupBox1";
          this.groupBox1.Size = new System.Drawing.Size(538, 190);
          this.groupBox1.TabIndex = 0;
          this.groupBox1.TabStop = false;
          // 
          // ucZahlBed
          // 
          this.ucZahlBed.Location = new System.Drawing.Point(160, 24);
          this.ucZahlBed.Name = "ucZahlBed";
          this.ucZahlBed.Size = new System.Drawing.Size(352, 21);
          this.ucZahlBed.TabIndex = 0;
          // 
          // cobZahlungsArt
          // 
          this.cobZahlungsArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
          this.cobZahlungsArt.Location = new System.Drawing.Point(160, 56);
          this.cobZahlungsArt.Name = "cobZahlungsArt";
          this.cobZahlungsArt.Size = new System.Drawing.Size(355, 23);
          this.cobZahlungsArt.TabIndex = 1;
          // 
          // label1
          // 
          this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
          this.label1.Location = new System.Drawing.Point(10, 56);
          this.label1.Name = "label1";
          this.label1.Size = new System.Drawing.Size(134, 24);
          this.label1.TabIndex = 21;
          this.label1.Text = "Zahlungsart";
          this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // cbWiederholung
          // 
          this.cbWiederholung.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
          this.cbWiederholung.Location = new System.Drawing.Point(160, 120);
          this.cbWiederholung.Name = "cbWiederholung";
          this.cbWiederholung.Size = new System.Drawing.Size(345, 17);
          this.cbWiederholung.TabIndex = 4;
          this.cbWiederholung.Text = "Buchung jede Periode wiederholen (kein Ende)";
          this.cbWiederholung.CheckedChanged += new System.EventHandler(this.cbWiederholung_CheckedChanged);
          // 
          // buAbbrechen
          // 
          this.buAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
          this.buAbbrechen.Location = new System.Drawing.Point(432, 155);
          this.buAbbrechen.Name = "buAbbrechen";
          this.buAbbrechen.Size = new System.Drawing.Size(96, 25);
          this.buAbbrechen.TabIndex = 6;
          this.buAbbrechen.Text = "Abbrechen";
          // 
          // label4
          // 
          this.label4.Location = new System.Drawing.Point(10, 155);
          this.label4.Name = "label4";
          this.label4.Size = new System.Drawing.Size(201, 25);
          this.label4.TabIndex = 17;
          this.label4.Text = "Zur Taskliste hinzufügen";
          this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // label3
          // 
          this.label3.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
          this.label3.Location = new System.Drawing.Point(272, 88);
          this.label3.Name = "label3";
          this.label3.Size = new System.Drawing.Size(125, 25);
          this.label3.TabIndex = 16;
          this.label3.Text = "Datum letzte Rate";
          this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // label2
          // 
          this.label2.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
          this.label2.Location = new System.Drawing.Point(10, 88);
          this.label2.Name = "label2";
          this.label2.Size = new System.Drawing.Size(134, 25);
          this.label2.TabIndex = 15;
          this.label2.Text = "Anzahl der Raten";
          this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // buOK
          // 
          this.buOK.DialogResult = System.Windows.Forms.DialogResult.OK;
          this.buOK.Location = new System.Drawing.Point(307, 155);
          this.buOK.Name = "buOK";
          this.buOK.Size = new System.Drawing.Size(96, 25);
          this.buOK.TabIndex = 5;
          this.buOK.Text = "OK";
          this.buOK.Click += new System.EventHandler(this.buOK_Click);
          // 
          // label5
          // 
          this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
          this.label5.Location = new System.Drawing.Point(10, 17);
          this.label5.Name = "label5";
          this.label5.Size = new System.Drawing.Size(142, 25);
          this.label5.TabIndex = 13;
          this.label5.Text = "Zahlungsbedingung";
          this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // tbAnzRaten
          // 
          this.tbAnzRaten.BackColor = System.Drawing.SystemColors.Window;
          this.tbAnzRaten.ForeColor = System.Drawing.SystemColors.ControlText;
          this.tbAnzRaten.Location = new System.Drawing.Point(160, 88);
          this.tbAnzRaten.MaxLength = 11;
          this.tbAnzRaten.Name = "tbAnzRaten";
          this.tbAnzRaten.Size = new System.Drawing.Size(77, 21);
          this.tbAnzRaten.TabIndex = 2;
          this.tbAnzRaten.TextChanged += new System.EventHandler(this.tbAnzRaten_TextChanged);
          // 
          // ucDatumEnde
          // 
          this.ucDatumEnde.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
          this.ucDatumEnde.Location = new System.Drawing.Point(408, 88);
          this.ucDatumEnde.MaxDate = new System.DateTime(9999, 1, 1, 0, 0, 0, 0);
          this.ucDatumEnde.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
          this.ucDatumEnde.Name = "ucDatumEnde";
          this.ucDatumEnde.Size = new System.Drawing.Size(106, 26);
          this.ucDatumEnde.TabIndex = 3;
          // 
          // PeriodischVBDialog
          // 
          this.AcceptButton = this.buOK;
          this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
          this.CancelButton = this.buAbbrechen;
          this.ClientSize = new System.Drawing.Size(537, 194);
          this.Controls.Add(this.groupBox1);
          this.Name = "PeriodischVBDialog";
          this.Text = "Periodisch buchen";
          this.groupBox1.ResumeLayout(false);
          this.groupBox1.PerformLayout();
          this.ResumeLayout(false);

      }
      #endregion
      /// <summary>
      /// Standardkonstruktor
      /// </summary>
      /// <param name="user">aktuell eingeloggter Benutzer</param>
      /// <param name="aktBuchung">Enthält Buchungsdaten</param>
      public PeriodischVBDialog( User user, Standardbuchung aktBuchung) 
      {
         // Must run first because it creates the controls that the lines below fill in.
         InitializeComponent();
         this.user = user;
         this.dbConn = user.Datenbankverbindung;
         this.aktBuchung = aktBuchung;
         // Runs before the presets below, so clearing the form cannot wipe the end date or the
         // payment types.
         LeereMaskenLaden( groupBox1 );
         ucDatumEnde.Value = aktBuchung.Belegdatum;
         ucZahlBed.User = user;
         cobZahlungsArt.Items.AddRange(ZahlungsArt.GetValues());
         ucZahlBed.AuswahlGeändert += new EventHandler(ucZahlBed_AuswahlGeändert);
         // The debit account wins when both accounts have a condition. When neither has one, the
         // field stays null and the picker gets null.
         if (aktBuchung.KontoSoll.Zahlungsbedingung!=null)
         {
             this.aktZahlungsbedingung = aktBuchung.KontoSoll.Zahlungsbedingung;
         }
         else if (aktBuchung.KontoHaben.Zahlungsbedingung != null)
         {
             this.aktZahlungsbedingung = aktBuchung.KontoHaben.Zahlungsbedingung;
         }
         ucZahlBed.Zahlungsbedingung = aktZahlungsbedingung;


      }

      #region // *** Klasse-P-Implementierung ***
      public int AnzRaten
      {
         get{ return tbAnzRaten.Value; }
      }
      public ZephirDate DatumEnde
      {
         get{ return ucDatumEnde.ZephirValue; }
      }
      public Zahlungsbedingung Zahlungsbedingung
      {
          get { return ucZahlBed.Zahlungsbedingung; }
      }

      public bool Wiederholung
      {
         get{ return cbWiederholung.Checked; }
      }

      public ZahlungsArt Zahlungsart
      {
          // The selected list position is passed as the ID, so the order of the items must match
          // their IDs. With nothing selected, -1 is passed.
          get { return ZahlungsArt.GetByID(cobZahlungsArt.SelectedIndex); }
      }
      #endregion
      #region // *** Klasse-intern-Methoden ***
      /// <summary>
      /// LeereMaskenLaden durchsucht alle Steuerelemente die auf der Maske untergebracht sind 
      /// in einer Rekursiven Schleife und leert sie.
      /// Die Eigenschaft Text wird für eine ComboBox oder eine Textbox auf ein Leerstring gesetzt, und die Eigenschaft Checked bei einer CheckBox auf false gesetzt.
      /// </summary>
      /// <param name="container">Steuerelement, dessen untergeordnete Steuerelemente geleert werden.</param>
      private void LeereMaskenLaden(Control container)
      {
         // Walks the controls depth-first: text and combo boxes get their Text replaced,
         // checkboxes are unchecked, and containers are searched again.
         foreach(Control C in container.Controls)
         { // Beginn foreach1
            if(C is ComboBox  || C is TextBox)
            {     C.Text = Sprachtools.Translate("");
            }//Ende if
            if(C is CheckBox )
            {  CheckBox Cbox = (CheckBox)C;
               Cbox.Checked = false;
            }//Ende if
            if(C.Controls.Count > 0)
            {
               this.LeereMaskenLaden(C); // Rekursiver aufruf
            }//Ende if
         }//Ende foreach1
      }
      #endregion

      /// <summary>
      /// Both branches do the same thing: set the end date to the database date, then read it back
      /// and add AnzRaten months. For example, 31 January with 1 instalment gives the last day of
      /// February, because AddMonths clamps the day.
      /// </summary>
      private void tbAnzRaten_TextChanged(object sender, System.EventArgs e)
      {
          if (ucDatumEnde.ZephirValue != null)
          {
              ucDatumEnde.Value = user.Datenbankverbindung.GetDate();
              ucDatumEnde.Value = ucDatumEnde.ZephirValue.Date.AddMonths(tbAnzRaten.Value);
          }
          else
          {
              ucDatumEnde.Value = user.Datenbankverbindung.GetDate();
              ucDatumEnde.Value = ucDatumEnde.ZephirValue.Date.AddMonths(tbAnzRaten.Value);
          }
          // Typing a count unchecks the repeat box. If the box was checked, its handler runs and
          // sets the end date back to the database date.
          if (tbAnzRaten.Text != "")
              cbWiederholung.Checked = false;
      }
      private void cbWiederholung_CheckedChanged(object sender, System.EventArgs e)
      {
          if (cbWiederholung.Checked)
          {
                // If the box held text, Clear raises TextChanged, which computes a date first. The
                // null assignment that follows leaves the end date empty.
                tbAnzRaten.Clear();
                ucDatumEnde.ZephirValue = null;
          }
          else
          { ucDatumEnde.ZephirValue = new ZephirDate(user.Datenbankverbindung.GetDate()); }
          
      }
      private void ucZahlBed_AuswahlGeändert(object sender, System.EventArgs e)
      {
        aktZahlungsbedingung = ucZahlBed.Zahlungsbedingung;

      }

      private void buOK_Click(object sender, System.EventArgs e)
      {

        // A count or open-ended repetition is required. Otherwise the result is reset to
        // None, so the dialog stays open for correction.
        if(tbAnzRaten.Text=="" && cbWiederholung.Checked==false )
        {
              ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie die Anzahl der Raten aus\noder wählen Sie das Kontrollkästchen für Wiederholen ohne festgelegtes Ende!"));
              tbAnzRaten.Focus();
              this.DialogResult = DialogResult.None;
              return;
        }
        // buOK already carries DialogResult.OK in the designer. Setting it again here restores OK
        // after an earlier failed check had reset it to None.
        this.DialogResult = DialogResult.OK;
        this.Close();
      }

   }
}
