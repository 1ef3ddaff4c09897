/*
 * Shows open contracts whose recurring documents are due and creates the documents for the rows
 * the user checks when the dialog is closed with OK. The constructor adds one row per contract,
 * then one copy of that row for each later period whose date has already been reached. Each row
 * keeps its contract in Tag. OnClosing requires at least one checked row before calling
 * VerträgeVerarbeiten. That method checks each checked contract's partner for a delivery block,
 * the credit limit and the age of the last credit inquiry, then closes the period and activates
 * the next one.
 */
using WindowsControlLibrary.Base;
using System;
using WindowsControlLibrary.Misc;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using FiBuModul;
using Microsoft.Win32;
using WindowsControlLibrary;
using WindowsControlLibrary.Belege;

using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace BelegeModul.Verträge
{
	public class WiederkehrendeBelegeDlg : ZephirDialog
	{
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView lvBelege;
		private System.Windows.Forms.ColumnHeader chBezeichnung;
		private System.Windows.Forms.ColumnHeader chFälligkeitsdatum;
		private System.Windows.Forms.ColumnHeader chWert;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private System.Windows.Forms.ColumnHeader chGeschäftspartner;
		private WindowsControlLibrary.BaseControls.ZephirCheckBox cbGenerieren;
		private System.Windows.Forms.ColumnHeader chVertragsnummer;
		
		public WiederkehrendeBelegeDlg(Vertrag[] offene)
		{
			InitializeComponent();

			OkButton.Text = Sprachtools.Translate("Erstellen");
			AbbrechenButton.Text = Sprachtools.Translate("Schließen");

			foreach(Vertrag v in offene)
			{
				if(BelegTypen.IsVerkaufbeleg(v.VorlageBeleg.BelegTyp))
				{
					// This heading is rewritten for every contract, so the last contract's
					// document type decides the column title.
					chGeschäftspartner.Text = Sprachtools.Translate("Kunde");
				}
				else
				{
					chGeschäftspartner.Text = Sprachtools.Translate("Lieferant");
				}

				// An array sized to the column count creates one subitem per column, so the
				// SubItems[column.Index] assignments below are always in range.
				ListViewItem lvi = new ListViewItem(new string[lvBelege.Columns.Count]);
				lvi.Tag = v;

				lvi.SubItems[chVertragsnummer.Index].Text = v.Vertragsnummer;
				lvi.SubItems[chBezeichnung.Index].Text = v.Bezeichnung;
				lvi.SubItems[chGeschäftspartner.Index].Text = v.VorlageBeleg.Geschäftspartner ==null ? "" : v.VorlageBeleg.Geschäftspartner.FirmBez1;
                lvi.SubItems[chWert.Index].Text = v.VorlageBeleg.Gesamtwert.ToString("n2");
				lvi.SubItems[chFälligkeitsdatum.Index].Text = v.NächsterTermin==null ? "" : v.NächsterTermin.Date.ToShortDateString();

				// Due or overdue contracts start checked; a contract without a next date stays
				// unchecked.
				if(v.NächsterTermin!=null && User.Current.Datenbankverbindung.GetDate()>=v.NächsterTermin.Date)
				{
					lvi.Checked = true;
				}

				if(v.AktivierungAusstehend)
				{
					lvi.BackColor = Color.Gray;
				}

				lvBelege.Items.Add(lvi);

				// Zukünftige, wiederkehrende Belege ermitteln
				ZephirDate nt = v.NächsterTermin;
				// Steps from the next date through later dates and adds a row for each one that is
				// not after today, stopping at the first null or future date. For example, if the
				// calculation steps monthly from Jan 1 and today is Mar 15, copies for Feb 1 and
				// Mar 1 are added and Apr 1 ends the loop.
				while(true)
				{
					nt = v.NächstenTerminBerechnen(nt);
					if(nt!=null && nt.Date<=User.Current.Datenbankverbindung.GetDate())
					{
						// The clone keeps the same Vertrag in Tag, so checking several rows of one
						// contract processes that contract once per checked row.
						ListViewItem lv=(ListViewItem) lvi.Clone();
						lv.SubItems[chFälligkeitsdatum.Index].Text = nt==null ? "": nt.Date.ToShortDateString();
						lvBelege.Items.Add(lv);
					}	
					else
					{
						break;
					}
				}
			}
		}

		protected virtual void VerträgeVerarbeiten()
		{
			int i=0;
			bool kredit=true;
			// A 'break' in any check below stops the whole loop, so later checked rows are not
			// processed. An exception only skips the current row.
			foreach(ListViewItem lvi in lvBelege.CheckedItems)
			{
				Vertrag v = lvi.Tag as Vertrag;
				decimal decKred = v.HauptBeleg.Geschäftspartner.Bonitaet.Kreditlimit;
				try
				{
					kredit = v.HauptBeleg.Geschäftspartner.KreditAusreichend(v.VorlageBeleg.NettoGesamtWert);
					bool ldChecked = v.HauptBeleg.Geschäftspartner.AnfragedatumsPruefung(v.VorlageBeleg.Geschäftspartner.ID);
					string LiefersperreChecked = User.Current.Datenbankverbindung.gettext("SELECT bLiefersperre FROM kunden where KundenID = " + v.VorlageBeleg.Geschäftspartner.ID);
					string LiefersperreLimitChecked = User.Current.Datenbankverbindung.gettext("SELECT bLiefersperreLimit FROM kunden where KundenID = " + v.VorlageBeleg.Geschäftspartner.ID);
					// The delivery-block flags are compared as the text "1". The limit block only
					// applies when KreditAusreichend reported insufficient credit.
					if (LiefersperreChecked == "1")
					{
						MessageBox.Show("Der Kunde hat eine Liefersperre!" + "\r\n" + "Es findet keine Überführung statt!", "Stop", MessageBoxButtons.OK, MessageBoxIcon.Stop);
						break;
					}
					else
					{
						if (!kredit && LiefersperreLimitChecked == "1")
						{
							MessageBox.Show("Kreditlimit wird überschritten!" + "\r\n" + "Es findet keine Überführung statt!", "Stop", MessageBoxButtons.OK, MessageBoxIcon.Stop);
							break;
						}

                        int jahreKreditPruefung = FiBuModul.FiBuParameter.GetFibuParameter().KreditlimitJahre;
                        // A KreditlimitJahre of 0 turns off the inquiry-age check. The two
                        // branches differ only in "Jahr" versus "Jahre" for the value 1.
                        if (!ldChecked && FiBuModul.FiBuParameter.GetFibuParameter().KreditlimitJahre != 0)
					    {
							if (jahreKreditPruefung == 1)
							{
								MessageBox.Show(string.Format("Ihre letzte Bonitätsanfrage ist älter als {0} Jahr." + "\r\n" + "Bitte führen Sie eine erneute Bonitätsprüfung durch.", jahreKreditPruefung), "Stop", MessageBoxButtons.OK, MessageBoxIcon.Stop);
								break;
							}
							else
							{
								MessageBox.Show(string.Format("Ihre letzte Bonitätsanfrage ist älter als {0} Jahre." + "\r\n" + "Bitte führen Sie eine erneute Bonitätsprüfung durch.", jahreKreditPruefung), "Stop", MessageBoxButtons.OK, MessageBoxIcon.Stop);
								break;
							}
						}
						else
						{
							v.QueryEditmode();
							v.PeriodeAbschließen(true);
							// i counts only contracts whose period was closed, and this count is
							// reported after the loop.
							i++;
							v.NächstePeriodeAktivieren();
						}
					}
				}
				catch(Exception ex)
				{
					ZephirEvents.Notification(ex.Message);
				}
				finally
				{
					v.LeaveEditmode();
				}
			}

			if(i!=0)
			{
				ZephirEvents.Notification(Sprachtools.Translate("{0} Beleg(e) erfolgreich erstellt!", i));
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			base.OnClosing (e);

			// Processing runs only on OK with a non-empty list. An empty list lets the dialog
			// close without doing anything.
			if(DialogResult==DialogResult.OK && lvBelege.Items.Count!=0)
			{
				if(lvBelege.CheckedItems.Count==0)
				{
					ZephirEvents.Notification(Sprachtools.Translate("Bitte wählen Sie mindestens einen Beleg aus der Liste aus."));
					// Cancelling keeps the dialog open so the user can check rows.
					e.Cancel = true;
					return;
				}

				VerträgeVerarbeiten();
			}
		}

		/// <summary>
		/// Sets every row, including cloned period rows, to the checkbox state. The initial row
		/// checks come from the constructor, because this handler only runs when the box is
		/// toggled.
		/// </summary>
		private void cbGenerieren_CheckedChanged(object sender, System.EventArgs e)
		{
			foreach(ListViewItem lvi in lvBelege.Items)
			{
				lvi.Checked = cbGenerieren.Checked;
			}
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

		private void InitializeComponent()
		{
            this.lvBelege = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
            this.chVertragsnummer = new System.Windows.Forms.ColumnHeader();
            this.chGeschäftspartner = new System.Windows.Forms.ColumnHeader();
            this.chBezeichnung = new System.Windows.Forms.ColumnHeader();
            this.chFälligkeitsdatum = new System.Windows.Forms.ColumnHeader();
            this.chWert = new System.Windows.Forms.ColumnHeader();
            this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel();
            this.cbGenerieren = new WindowsControlLibrary.BaseControls.ZephirCheckBox();
            this.SuspendLayout();
            // 
            // lvBelege
            // 
            this.lvBelege.AllowColumnReorder = true;
            this.lvBelege.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvBelege.BackColor = System.Drawing.SystemColors.Window;
            this.lvBelege.CheckBoxes = true;
            this.lvBelege.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chVertragsnummer,
            this.chGeschäftspartner,
            this.chBezeichnung,
            this.chFälligkeitsdatum,
            this.chWert});
            this.lvBelege.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lvBelege.FullRowSelect = true;
            this.lvBelege.GridLines = true;
            this.lvBelege.HideSelection = false;
            this.lvBelege.Location = new System.Drawing.Point(0, 80);
            this.lvBelege.Name = "lvBelege";
            this.lvBelege.Protected = false;
            this.lvBelege.Size = new System.Drawing.Size(664, 272);
            this.lvBelege.TabIndex = 1001;
            this.lvBelege.UseCompatibleStateImageBehavior = false;
            this.lvBelege.View = System.Windows.Forms.View.Details;
            // 
            // chVertragsnummer
            // 
            this.chVertragsnummer.Text = "Nummer";
            this.chVertragsnummer.Width = 80;
            // 
            // chGeschäftspartner
            // 
            this.chGeschäftspartner.Text = "Geschäftspartner";
            this.chGeschäftspartner.Width = 254;
            // 
            // chBezeichnung
            // 
            this.chBezeichnung.Text = "Bezeichnung";
            this.chBezeichnung.Width = 175;
            // 
            // chFälligkeitsdatum
            // 
            this.chFälligkeitsdatum.Text = "Fällig";
            this.chFälligkeitsdatum.Width = 72;
            // 
            // chWert
            // 
            this.chWert.Text = "Wert";
            this.chWert.Width = 79;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(568, 40);
            this.label2.TabIndex = 1004;
            this.label2.Text = "Folgende Belege werden bald fällig. Bitte wählen Sie die jetzt zu erstellenden Be" +
                "lege in der Liste aus, oder klicken Sie auf Abbrechen.";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbGenerieren
            // 
            this.cbGenerieren.Checked = true;
            this.cbGenerieren.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGenerieren.Location = new System.Drawing.Point(8, 56);
            this.cbGenerieren.Name = "cbGenerieren";
            this.cbGenerieren.Size = new System.Drawing.Size(103, 21);
            this.cbGenerieren.TabIndex = 1005;
            this.cbGenerieren.Text = "Alle Markieren";
            this.cbGenerieren.CheckedChanged += new System.EventHandler(this.cbGenerieren_CheckedChanged);
            // 
            // WiederkehrendeBelegeDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(666, 400);
            this.Controls.Add(this.cbGenerieren);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lvBelege);
            this.Name = "WiederkehrendeBelegeDlg";
            this.ShowInTaskbar = true;
            this.Text = "Zu generierende Vertragsbelege";
            this.Controls.SetChildIndex(this.lvBelege, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.cbGenerieren, 0);
            this.ResumeLayout(false);

		}
	}
}
