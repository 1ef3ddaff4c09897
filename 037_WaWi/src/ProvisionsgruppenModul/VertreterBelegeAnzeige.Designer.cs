using System;
using Benutzerverwaltung = WindowsControlLibrary.Benutzerverwaltung;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using WindowsControlLibrary.Benutzerverwaltung;
using DatabaseLibrary;
using WindowsControlLibrary.Globalization;

using ProvisionBerechnungPeriode = WaWi.Geschäftspartner.ProvisionsgruppenModul.ProvisionBerechnungPeriode;
using ProvisionsgruppenModul;
namespace WaWi.Geschäftspartner.ProvisionsgruppenModul.VertreterControls
{
	public class VertreterBelegeAnzeige : WindowsControlLibrary.Base.ZephirBaseDialog
	{
		public Anteil[] anteil = null;
		Benutzerverwaltung.User user; 
		DatabaseLibrary.DB_Connection dbConn;
		private IContainer components;
		private GroupBox grpBelege;
		private WindowsControlLibrary.SpecialControls.EditableListView lvBelege;
		private ColumnHeader chBelegnummer;
		private ColumnHeader chPositionsnummer;
		private ColumnHeader chUmsatz;
		private ColumnHeader chRohgewinn;
		private ColumnHeader chArt1;
		private ColumnHeader chObjekt;
		private ColumnHeader chDate;
		private ColumnHeader chaus;
		private ColumnHeader chAnteil;

		public VertreterBelegeAnzeige(User user, Vertreter vertreter,ProvisionBerechnungPeriode periode)
		{
			InitializeComponent();
			this.user = user;
			dbConn = user.Datenbankverbindung;
			VertreterbelegeAuflisten(vertreter, periode);
		}
		private void VertreterbelegeAuflisten(Vertreter vertreter ,ProvisionBerechnungPeriode periode)
		{
			IList belegListe;
			IList lVertreterbelege = new ArrayList();
			if(periode != null)
			{
				
				 belegListe = dbConn.getSingleColumn("SELECT belegeID FROM vertreterbelege WHERE bAbgeschlossen = 1 AND vertreterID = "+vertreter.ID+" and (YEAR(dateBuchung) * 12 + MONTH(dateBuchung)) BETWEEN "+(periode.JahrAnfang * 12 + periode.MonatAnfang)+" AND "+(periode.JahrEnde * 12 + periode.MonatEnde)+" ");
			}
			else 
			{
			 belegListe = dbConn.getSingleColumn("SELECT belegeID FROM vertreterbelege WHERE bAbgeschlossen = 1 AND vertreterID = "+vertreter.ID);
			 
			}
			foreach(string sBelegID in belegListe)
			{
				lVertreterbelege.Add(new VertreterBelege(vertreter, Int32.Parse(sBelegID)));
			}

			lvBelege.BeginUpdate();
			lvBelege.Items.Clear();
			foreach(VertreterBelege vBeleg in lVertreterbelege)
			{
				ListViewItem item;
				if (vBeleg.Herkunft!=ZuweisungsHerkunft.Direkt)
				{
					item = new ListViewItem(new string[lvBelege.Columns.Count]);
				}
				else
				{
					item = new ListViewItem(new string[lvBelege.Columns.Count], -1, Color.Red, Color.Empty, null);

				}
				item.SubItems[chBelegnummer.Index].Text			= vBeleg.Belegnummer.ToString();
				item.SubItems[chPositionsnummer.Index].Text		= vBeleg.Positionsnummer.ToString();
				item.SubItems[chUmsatz.Index].Text				= vBeleg.Umsatz.ToString();
				item.SubItems[chRohgewinn.Index].Text			= vBeleg.Rohgewinn.ToString();
				item.SubItems[chArt1.Index].Text				= vBeleg.PositionTyp.Bezeichnung;
				item.SubItems[chObjekt.Index].Text				= vBeleg.Objekt;
				item.SubItems[chDate.Index].Text				= vBeleg.Datebuchung.Date.ToShortDateString();
				item.SubItems[chaus.Index].Text					= vBeleg.Herkunft.Bezeichnung;
				item.SubItems[chAnteil.Index].Text				= Sprachtools.Translate("{0}%",new object[]{vBeleg.Anteil.ToString()});
				lvBelege.Items.Add(item);
				item.Tag = vBeleg;
				item.EnsureVisible();
			}
			lvBelege.EndUpdate();
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			switch (keyData)
			{
				case Keys.Escape:
					Close();
					return true;
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			grpBelege = new System.Windows.Forms.GroupBox();
			lvBelege = new WindowsControlLibrary.SpecialControls.EditableListView();
			chBelegnummer = new System.Windows.Forms.ColumnHeader();
			chPositionsnummer = new System.Windows.Forms.ColumnHeader();
			chUmsatz = new System.Windows.Forms.ColumnHeader();
			chRohgewinn = new System.Windows.Forms.ColumnHeader();
			chArt1 = new System.Windows.Forms.ColumnHeader();
			chObjekt = new System.Windows.Forms.ColumnHeader();
			chDate = new System.Windows.Forms.ColumnHeader();
			chaus = new System.Windows.Forms.ColumnHeader();
			chAnteil = new System.Windows.Forms.ColumnHeader();
			grpBelege.SuspendLayout();
			SuspendLayout();
			// grpBelege
			grpBelege.Controls.Add(lvBelege);
			grpBelege.Dock = System.Windows.Forms.DockStyle.Fill;
			grpBelege.ForeColor = System.Drawing.Color.Black;
			grpBelege.Location = new System.Drawing.Point(0, 0);
			grpBelege.Name = "grpBelege";
			grpBelege.Size = new System.Drawing.Size(642, 354);
			grpBelege.TabIndex = 29;
			grpBelege.TabStop = false;
			// lvBelege
			lvBelege.AllowColumnReorder = true;
			lvBelege.BackColor = System.Drawing.SystemColors.Window;
			lvBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            chBelegnummer,
            chPositionsnummer,
            chUmsatz,
            chRohgewinn,
            chArt1,
            chObjekt,
            chDate,
            chaus,
            chAnteil});
			lvBelege.Dock = System.Windows.Forms.DockStyle.Fill;
			lvBelege.ForeColor = System.Drawing.SystemColors.ControlText;
			lvBelege.FullRowSelect = true;
			lvBelege.GridLines = true;
			lvBelege.HideSelection = false;
			lvBelege.ItemActivateAktion = WindowsControlLibrary.SpecialControls.ItemActivateAktion.Bearbeiten;
			lvBelege.Location = new System.Drawing.Point(3, 17);
			lvBelege.Name = "lvBelege";
			lvBelege.Protected = false;
			lvBelege.Size = new System.Drawing.Size(636, 334);
			lvBelege.TabIndex = 0;
			lvBelege.UseCompatibleStateImageBehavior = false;
			lvBelege.View = System.Windows.Forms.View.Details;
			// chBelegnummer
			chBelegnummer.Text = "Belegnr.";
			chBelegnummer.Width = 70;
			// chPositionsnummer
			chPositionsnummer.Text = "PositionNr.";
			chPositionsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			chPositionsnummer.Width = 75;
			// chUmsatz
			chUmsatz.Text = "Umsatz";
			chUmsatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			chUmsatz.Width = 86;
			// chRohgewinn
			chRohgewinn.Text = "Rohertrag";
			chRohgewinn.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			chRohgewinn.Width = 77;
			// chArt1
			chArt1.Text = "Art";
			// chObjekt
			chObjekt.Text = "Objekt";
			// chDate
			chDate.Text = "BelegDatum";
			chDate.Width = 82;
			// chaus
			chaus.Text = "Herkunft";
			// chAnteil
			chAnteil.Text = "Anteil";
			chAnteil.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// VertreterBelegeAnzeige
			AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			ClientSize = new System.Drawing.Size(642, 354);
			Controls.Add(grpBelege);
			Name = "VertreterBelegeAnzeige";
			Text = "VertreterBelegeAnzeige";
			grpBelege.ResumeLayout(false);
			ResumeLayout(false);

		}
		#endregion
	}
}
