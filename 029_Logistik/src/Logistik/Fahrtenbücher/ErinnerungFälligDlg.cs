/*
 * Shows the due reminders of one vehicle, given by their reminder IDs, as one list row each, with
 * how far past due each one is in days, kilometres or both. The constructor loads the rows in one
 * query and measures each against the database time and the vehicle's current odometer reading
 * from FBToolkit. Each row's Tag keeps its reminder ID. The buttons only collect IDs into the
 * erledigte and dontshow lists and relabel the Erledigt column; they write nothing to the
 * database, and the lists are read back through DontShow and Erledigt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using Logistik.Tools;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;
using Fenvito.Dal.Schema;

namespace Logistik.Fahrtenbücher
{
	public class ErinnerungFälligDlg : ZephirDialog
	{
		private Fenvito.Dal.Schema.FahrzeugerinnerungTable eritab = Fenvito.Dal.Schema.Tables.Fahrzeugerinnerung;
		private FahrzeugTable fztab = Fenvito.Dal.Schema.Tables.Fahrzeug;
		/// <summary>
		/// Reminder IDs marked "Nicht mehr anzeigen"; repeated clicks on the same row add the ID
		/// again.
		/// </summary>
		private List<int> dontshow;
		private List<int> erinnerungen;
		/// <summary>
		/// Reminder IDs marked as done; entries are not checked for duplicates.
		/// </summary>
		private List<int> erledigte;
		private DB_Connection dbConn;
		private int FahrzeugID;
		private System.ComponentModel.IContainer components = null;
		private ZephirListView lveri;
		private System.Windows.Forms.ColumnHeader chBez;
		private System.Windows.Forms.ColumnHeader chDate;
		private ZephirButton btnErledigt;
		private ZephirButton btnalle;
		private ZephirButton btndontshow;
		private System.Windows.Forms.ColumnHeader chTyp;
		private System.Windows.Forms.ColumnHeader chErledigt;
		public ErinnerungFälligDlg(int FahrzeugID, List<int> Erinnerungen)
		{
			this.InitializeComponent();
			// Without a current user the list stays empty and erledigte and dontshow stay null, so
			// DontShow and Erledigt return null.
			if (WindowsControlLibrary.Benutzerverwaltung.User.Current == null) return;
			this.dbConn = WindowsControlLibrary.Benutzerverwaltung.User.Current.Datenbankverbindung;
			this.erinnerungen = Erinnerungen;
			this.FahrzeugID = FahrzeugID;
			string where = " where ";
			// Builds "where ID = a or ID = b or " and then cuts the trailing " or ". An empty list
			// gets a condition that matches no row, so no reminder is loaded.
			foreach (int i in this.erinnerungen)
			{
				where += this.eritab.FahrzeugErinnerungID.ColumnName + " = " +
				                  i.ToString() + " or ";
			}
			// Example: IDs 4 and 7 give " where <id column> = 4 or <id column> = 7 or ", and
			// removing the last four characters drops the final " or ".
			if (this.erinnerungen.Count > 0)
				where = where.Remove(where.Length - 4, 4);
			else
				where += "1 = 0";
			using (IDataReaderEx Mydata = this.dbConn.getResultReaderEx("SELECT * FROM " + this.eritab.TableName + where))
			{
				while (Mydata.Read())
				{
					// One empty string per column, so every column's SubItem exists and can be
					// indexed by its header's Index.
					System.Windows.Forms.ListViewItem item =
						new System.Windows.Forms.ListViewItem(new string[this.lveri.Columns.Count]);
					item.SubItems[this.chBez.Index].Text = Mydata.GetString(eritab.aErinnerung.ColumnName);
					item.SubItems[this.chTyp.Index].Text =
						Logistik.Tools.ErinnerungsArt.GetByID(Mydata.GetInt16(eritab.eArt.ColumnName)).Bezeichnung;
					item.SubItems[this.chErledigt.Index].Text = Sprachtools.Translate("nein");
					TimeSpan ts;
					// eArt picks the overdue text: 0 uses days since the reminder date, 1
					// kilometres since the stored reading, 2 both, 3 only the positive parts; any
					// other value leaves the column empty.
					if (Mydata.GetInt16(eritab.eArt.ColumnName) == 0)
					{

						// Uses the database server's clock; TimeSpan.Days counts whole days only,
						// e.g. 9 days 20 hours shows as 9.
						ts = this.dbConn.GetDateTime() - Mydata.GetDateTime(eritab.dateErinnerungsdatum.ColumnName);
						item.SubItems[this.chDate.Index].Text = Sprachtools.Translate("{0} Tagen",
							ts.Days);
					}
					else if (Mydata.GetInt16(eritab.eArt.ColumnName) == 1)
					{
						// Example: a current reading of 15200 and a stored reading of 15000 show
						// "200 Km".
						decimal Km = Logistik.Tools.FBToolkit.GetAktuellenKmStand(FahrzeugID) - Mydata.GetDecimal(eritab.fpKmStand.ColumnName);
							item.SubItems[this.chDate.Index].Text = Sprachtools.Translate("{0} Km",
								Km.ToString());
					}
					else if (Mydata.GetInt16(eritab.eArt.ColumnName) == 2)
					{
						ts = this.dbConn.GetDateTime() - Mydata.GetDateTime(eritab.dateErinnerungsdatum.ColumnName);
						decimal Km = Logistik.Tools.FBToolkit.GetAktuellenKmStand(FahrzeugID) -
						                  Mydata.GetDecimal(eritab.fpKmStand.ColumnName);
						item.SubItems[this.chDate.Index].Text = Sprachtools.Translate("{0} Km und {1} Tagen",
							Km.ToString(), ts.Days);
					}
                    else if (Mydata.GetInt16(eritab.eArt.ColumnName) == 3)
                    {
						ts = this.dbConn.GetDateTime() - Mydata.GetDateTime(eritab.dateErinnerungsdatum.ColumnName);
						decimal Km = Logistik.Tools.FBToolkit.GetAktuellenKmStand(FahrzeugID) -
						                  Mydata.GetDecimal(eritab.fpKmStand.ColumnName);
						// For eArt 3, a non-positive part is left out, and the km text is appended
						// directly after the day text.
						if (ts.Days > 0)
						{
							item.SubItems[this.chDate.Index].Text = Sprachtools.Translate("{0} Tagen",
								ts.Days);
						}
						if (Km > 0)
						{
							item.SubItems[this.chDate.Index].Text += Sprachtools.Translate("{0} Km",
							Km.ToString());

						}
                    }
                    // The button handlers cast this Tag back to int to get the reminder ID.
                    item.Tag = Mydata.GetInt32(eritab.FahrzeugErinnerungID.ColumnName);
					this.lveri.Items.Add(item);
				}
			}
			this.erledigte = new List<int>();
			this.dontshow = new List<int>();
		}

		public List<int> DontShow
		{
			get { return dontshow; }
		}

		public List<int> Erledigt
		{
			get { return erledigte; }
		}

		private void btnalle_Click(object sender, EventArgs e)
		{
			// Only Yes continues; No and Cancel both leave the lists unchanged.
			if (MessageBox.Show(this, Sprachtools.Translate("Alle Erinnerungen auf erledigt setzten?"),
				Sprachtools.S_Frage,
				MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			// Every row is added, including rows already marked, so IDs can appear twice.
			for(int i =0;i<this.lveri.Items.Count;i++)
			{
				this.erledigte.Add((int)lveri.Items[i].Tag);
				this.lveri.Items[i].SubItems[this.chErledigt.Index].Text = Sprachtools.Translate("ja");
			}
		}

		private void btndontshow_Click(object sender, EventArgs e)
		{
			if (lveri.SelectedItems.Count == 0)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte einen Eintrag selektieren."));
				return;
			}
			// Only the first selected row is recorded, even when several are selected.
			this.dontshow.Add((int)lveri.SelectedItems[0].Tag);
			this.lveri.SelectedItems[0].SubItems[this.chErledigt.Index].Text = Sprachtools.Translate("unsichtbar");
		}

		private void btnErledigt_Click(object sender, EventArgs e)
		{
			if (lveri.SelectedItems.Count == 0)
			{
				ZephirEvents.Notification(Sprachtools.Translate("Bitte einen Eintrag selektieren."));
				return;
			}
			// A row marked done replaces an "unsichtbar" label, but its ID stays in dontshow.
			this.erledigte.Add((int)lveri.SelectedItems[0].Tag);
			this.lveri.SelectedItems[0].SubItems[this.chErledigt.Index].Text = Sprachtools.Translate("ja");

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(
					typeof(Logistik.Fahrtenbücher.ErinnerungFälligDlg));
			this.lveri = new WindowsControlLibrary.BaseControls.ListViewControl.ZephirListView();
			this.chBez = new System.Windows.Forms.ColumnHeader();
			this.chDate = new System.Windows.Forms.ColumnHeader();
			this.chTyp = new System.Windows.Forms.ColumnHeader();
			this.chErledigt = new System.Windows.Forms.ColumnHeader();
			this.btnErledigt = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.btnalle = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.btndontshow = new WindowsControlLibrary.BaseControls.ZephirButton();
			this.SuspendLayout();
			// 
			// lveri
			// 
			this.lveri.AllowColumnReorder = true;
			this.lveri.BackColor = System.Drawing.SystemColors.Window;
			this.lveri.Columns.AddRange(new System.Windows.Forms.ColumnHeader[]
			{
				this.chBez,
				this.chDate,
				this.chTyp,
				this.chErledigt
			});
			this.lveri.Dock = System.Windows.Forms.DockStyle.Top;
			this.lveri.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lveri.FullRowSelect = true;
			this.lveri.GridLines = true;
			this.lveri.HideSelection = false;
			this.lveri.Location = new System.Drawing.Point(0, 0);
			this.lveri.Name = "lveri";
			this.lveri.Protected = false;
			this.lveri.Size = new System.Drawing.Size(506, 272);
			this.lveri.TabIndex = 1001;
			this.lveri.UseCompatibleStateImageBehavior = false;
			this.lveri.View = System.Windows.Forms.View.Details;
			// 
			// chBez
			// 
			this.chBez.Text = "Bezeichnung";
			this.chBez.Width = 214;
			// 
			// chDate
			// 
			this.chDate.Text = "Fällig seit";
			this.chDate.Width = 134;
			// 
			// chTyp
			// 
			this.chTyp.Text = "Typ";
			this.chTyp.Width = 100;
			// 
			// chErledigt
			// 
			this.chErledigt.Text = "Erledigt";
			this.chErledigt.Width = 54;
			// 
			// btnErledigt
			// 
			this.btnErledigt.Anchor =
				((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom |
				                                      System.Windows.Forms.AnchorStyles.Left)));
			this.btnErledigt.Location = new System.Drawing.Point(152, 280);
			this.btnErledigt.Name = "btnErledigt";
			this.btnErledigt.Size = new System.Drawing.Size(96, 23);
			this.btnErledigt.TabIndex = 1002;
			this.btnErledigt.Text = "Erledigt";
			this.btnErledigt.Click += new System.EventHandler(this.btnErledigt_Click);
			// 
			// btnalle
			// 
			this.btnalle.Anchor =
				((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom |
				                                      System.Windows.Forms.AnchorStyles.Left)));
			this.btnalle.Location = new System.Drawing.Point(256, 280);
			this.btnalle.Name = "btnalle";
			this.btnalle.Size = new System.Drawing.Size(104, 23);
			this.btnalle.TabIndex = 1003;
			this.btnalle.Text = "Alle Erledigt";
			this.btnalle.Click += new System.EventHandler(this.btnalle_Click);
			// 
			// btndontshow
			// 
			this.btndontshow.Anchor =
				((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom |
				                                      System.Windows.Forms.AnchorStyles.Left)));
			this.btndontshow.Location = new System.Drawing.Point(8, 280);
			this.btndontshow.Name = "btndontshow";
			this.btndontshow.Size = new System.Drawing.Size(136, 23);
			this.btndontshow.TabIndex = 1004;
			this.btndontshow.Text = "Nicht mehr anzeigen";
			this.btndontshow.Click += new System.EventHandler(this.btndontshow_Click);
			// 
			// ErinnerungFälligDlg
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(506, 351);
			this.Controls.Add(this.btndontshow);
			this.Controls.Add(this.btnalle);
			this.Controls.Add(this.btnErledigt);
			this.Controls.Add(this.lveri);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ErinnerungFälligDlg";
			this.Text = "Fällige Erinnerungen";
			this.Controls.SetChildIndex(this.lveri, 0);
			this.Controls.SetChildIndex(this.btnErledigt, 0);
			this.Controls.SetChildIndex(this.btnalle, 0);
			this.Controls.SetChildIndex(this.btndontshow, 0);
			this.ResumeLayout(false);
		}
	}
}
