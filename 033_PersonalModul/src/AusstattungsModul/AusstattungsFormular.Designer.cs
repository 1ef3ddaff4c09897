using System;
using CallaTia;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Globalization;

namespace AusstattungsModul
{
	public class AusstattungsFormular : WindowsControlLibrary.ZephirBaseForm
	{
        private const string PersonalNr = "Pers.-Nr.";
        private const string LeiharbeiterNr = "Fremdpers.-Nr.";

		private bool insertingAusstattung;
		private bool insertingAusleihe;
		private Ausstattung aktAusstattung;
		private Ausleihe ausleihe;
		private bool speichernFehlgeschlagen;
		private System.ComponentModel.IContainer components;
		private WindowsControlLibrary.BaseControls.ZephirLabel label3;
		private WindowsControlLibrary.BaseControls.ZephirLabel label2;
		private WindowsControlLibrary.BaseControls.ZephirLabel label1;
		private WindowsControlLibrary.BaseControls.ZephirTabControl tcFormular;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbBezeichnung;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbInventarNr;
		private WindowsControlLibrary.BaseControls.ZephirTextBox tbSerienNr;
		private WindowsControlLibrary.BaseControls.ZephirLabel label5;
		private WindowsControlLibrary.BaseControls.ZephirLabel label7;
		private WindowsControlLibrary.BaseControls.ZephirLabel label11;
		private System.Windows.Forms.GroupBox AusstattungGroupBox;
		private System.Windows.Forms.GroupBox AusleiheGroupBox;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbLagermenge;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGesamtmenge;
		private System.Windows.Forms.TabPage tabAusstattung;
		private System.Windows.Forms.TabPage tabAusleihe;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox riBemerkungen;
		private WindowsControlLibrary.BaseControls.ZephirLabel label9;
		private WindowsControlLibrary.BaseControls.ZephirLabel label8;
		private WindowsControlLibrary.BaseControls.ZephirLabel label13;
		private WindowsControlLibrary.BaseControls.ZephirLabel label12;
		private WindowsControlLibrary.BaseControls.ZephirLabel label10;
		private WindowsControlLibrary.BaseControls.ZephirLabel label14;
		private WindowsControlLibrary.BaseControls.ZephirLabel label15;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbMenge;
		private WindowsControlLibrary.BaseControls.ZephirRichTextBox riBeschreibung;
		private WindowsControlLibrary.BaseControls.ZephirLabel label16;
		private WindowsControlLibrary.BaseControls.ZephirLabel lbMenge;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbGesamt;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbAusgebucht;
		private WindowsControlLibrary.SpecialControls.DecimalTextBox tbRestmenge;
		private System.Windows.Forms.Button buAusbuchen;
		private System.Windows.Forms.Button buRückgabe;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker ucKaufdatum;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker ucdateAusleihe;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker ucdateRückgabe;
		private WindowsControlLibrary.BaseControls.ZephirDatePicker ucdateRückgabefrist;
		private AusstattungsSuchPanel ucSuchPanel;
		private PersonalModul.PersonalPicker ucPersonal;
		private PersonalModul.Leiharbeiter.LeiharbeiterPicker ucLeiharbeiter;
		private WindowsControlLibrary.BaseControls.ZephirComboBox cobPersLeih;
		private System.Windows.Forms.ImageList ImageList;
		#region Konstruktor
		public AusstattungsFormular ( User user )
			: base ( user, LizenzTyp.StandardDb, "34" )
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent ( );

			if ( user == null ) return;
			if ( User.Current == null ) return;

			//setzt die Rolle auf BE
			RolleBeimStartFestlegen ( "34", "BE", "BF" );
            ucPersonal.Visible = true;
            ucLeiharbeiter.Visible = false;

            cobPersLeih.Items.Add(PersonalNr);
            cobPersLeih.Items.Add(LeiharbeiterNr);
            cobPersLeih.SelectedIndex = 0;


			InitZephirBaseClass ( ucSuchPanel, tcFormular );

			ucSuchPanel.AusstattungListView.SelectedIndexChanged += new EventHandler ( AusstattungListView_SelectedIndexChanged );
			ucSuchPanel.AusstattungListView.ItemActivate += new EventHandler ( AusstattungsListView_ItemActivate );


			ucSuchPanel.AusleiheListView.ItemActivate += new EventHandler ( AusleiheListView_ItemActivate );
			ucSuchPanel.AusleiheListView.SelectedIndexChanged += new EventHandler ( AusleiheListView_SelectedIndexChanged );

			ChangedHandlerInstallieren ( tcFormular );
			GotFocusHandlerInstallieren ( AusstattungGroupBox, new EventHandler ( AusstattungGroupFocused ) );
			GotFocusHandlerInstallieren ( AusleiheGroupBox, new EventHandler ( AusleiheGroupFocused ) );

			GotFocusHandlerInstallieren ( ucSuchPanel.AusstattungListView, new EventHandler ( AusstattungGroupFocused ) );
			GotFocusHandlerInstallieren ( ucSuchPanel.AusleiheListView, new EventHandler ( AusleiheGroupFocused ) );

            ///ContentChanged-Event während des Ladens unterdrücken verursacht unerwünschtes Abfrage-Verhalten beim Speichern an der Stelle
            tbMenge.ContentChanged -= new EventHandler(DatensatzWurdeVerändert);

			ucPersonal.User = user;
			KeineAusstattungAusgewählt ( );

			ucSuchPanel.SucheBeginnen ( );
			ActiveControl = ucSuchPanel.tbSuchText;

			TabPagesAnzeigeAnpassen ( tcFormular, "BE", "BF", null, null, null, null, tabAusstattung, tabAusleihe );


		}

		public AusstattungsFormular ( User user, int ID )
			: this ( user )
		{
			ausleihe = new Ausleihe ( user, ID );
			aktAusstattung = ausleihe.Ausstattung;
			ucSuchPanel.SucheBeginnen ( aktAusstattung.AusstattungsID );
			System.Windows.Forms.ListViewItem item = ucSuchPanel.AusstattungListView.FindByTag ( aktAusstattung.AusstattungsID );
			if ( item != null )
			{
				item.Selected = true;
				item.Focused = true;
				foreach ( System.Windows.Forms.ListViewItem ausleiheItem in ucSuchPanel.AusleiheListView.Items )
				{
					if ( ( ( Ausleihe )ausleiheItem.Tag ).AusleiheID == ausleihe.AusleiheID )
					{
						ausleiheItem.Selected = true;
						ausleiheItem.Focused = true;
						break;
					}
				}
			}
			tcFormular.SelectedTab = tabAusleihe;
			ucSuchPanel.Nichtsuchen = true;
			Bearbeiten ( );
		}
		#endregion

		#region ZephirBase Implementation
		protected override DatabaseLibrary.Base.IDatensatz Datensatz { get { return aktAusstattung; } }
		#endregion

		#region Klassenmethoden
		private void KeineAusstattungAusgewählt ( )
		{
			Editiermodus ( false );
			LeereMaskeLaden ( tcFormular );
			ucSuchPanel.AusleiheListView.Items.Clear ( );
			aktAusstattung = null;
			UpdateButtons ( );
		}
		private void KeineAusleiheAusgewählt ( )
		{
			LeereMaskeLaden ( AusleiheGroupBox );
			SetEditable ( AusleiheGroupBox, false );
			ausleihe = null;
			UpdateButtons ( );
		}

		/// <summary>
		/// Daten in Masken laden
		/// </summary>
		protected override void MaskenLaden ( )
		{
			System.Windows.Forms.ListViewItem item;
			bool altEditiermodus = editiermodus;
			editiermodus = false;
			tbInventarNr.Text = aktAusstattung.Inventarnummer;
			tbSerienNr.Text = aktAusstattung.Seriennummer;
			tbBezeichnung.Text = aktAusstattung.Bezeichnung;
			riBeschreibung.Text = aktAusstattung.Beschreibung;
			tbGesamtmenge.Value = aktAusstattung.Gesamtmenge;
			tbLagermenge.Value = aktAusstattung.Lagermenge;
			ucKaufdatum.ZephirValue = aktAusstattung.dateKauf;

			ucSuchPanel.AusleiheListView.Items.Clear ( );
			foreach ( Ausleihe ausleihe in aktAusstattung.Ausleihen )
			{
				item = new System.Windows.Forms.ListViewItem ( ausleihe.Nachname );
				item.Tag = ausleihe;
				if ( ausleihe.Restmenge == 0 )
				{
					item.ForeColor = System.Drawing.Color.Silver;
					buRückgabe.Visible = false;
					buAusbuchen.Visible = false;
					lbMenge.Visible = false;
					tbMenge.Visible = false;
				}
				else if ( ausleihe.dateRückgabefrist != null
						  && ausleihe.dbConn.GetDate ( ) > ausleihe.dateRückgabefrist.Date )
				{
					item.ForeColor = System.Drawing.Color.Red;
					item.ImageIndex = 0;
				}
				else
				{
					item.ForeColor = System.Drawing.Color.Blue;
				}
				ucSuchPanel.UpdateAusleiheItem ( item );
				if ( !ucSuchPanel.cbRückgabefrist.Checked || ( ausleihe.dateRückgabefrist != null
															   && ausleihe.dateRückgabefrist.Date < ausleihe.dbConn.GetDate ( )
															   && ausleihe.Restmenge != 0 ) )
				{
					ucSuchPanel.AusleiheListView.Items.Add ( item );
				}
			}
			if ( ucSuchPanel.AusleiheListView.Items.Count == 0 )
			{
				KeineAusleiheAusgewählt ( );
			}
			editiermodus = altEditiermodus;
		}

		#region Preview
		protected override void Drucken ( )
		{
			try
			{
				AusleiheDruck ausleiheDruck = new AusleiheDruck ( );
				ausleiheDruck.Drucken ( ausleihe );
			}
			catch ( ApplicationException ex )
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification ( ex );
			}
		}
		#endregion

		#region Kopieren
		protected override void Kopieren ( )
		{
			if ( buKopieren.Enabled == false ) return;

			if ( Speicherabfrage ( ) == false ) return;

			try
			{
				aktAusstattung = new Ausstattung ( aktAusstattung );
				System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem ( aktAusstattung.AusstattungsID.ToString ( ) );
				item.Tag = aktAusstattung.AusstattungsID;
				insertingAusstattung = true;
				this.ucSuchPanel.AusstattungListView.Items.Add ( item );
				item.Focused = true;
				item.Selected = true;
				insertingAusstattung = false;
				this.ucSuchPanel.UpdateListViewItem ( aktAusstattung );
				buSpeichern.Enabled = true;
				buVerwerfen.Enabled = true;
			}
			catch ( ApplicationException ex )
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification ( ex, Sprachtools.Translate ( "Kopierfehler" ) );
			}
		}
		#endregion

		#region Speichern
		/// <summary>
		/// Daten aus den Masken ins Datenobjekt laden und Speichern
		/// </summary>
		protected override bool Speichern ( )
		{
			if ( aktAusstattung == null ) return false;
			if ( !this.ValidateAllControls ( this ) ) return false;

			try
			{
				AusleiheSpeichern ( );
				AusstattungSpeichern ( );
			}
			catch ( Exception )
			{
				return false;
			}

			UpdateButtons ( );
			return true;
		}
		#endregion

		#region Bearbeiten
		protected override void Bearbeiten ( )
		{
			if ( aktAusstattung == null )
				return;

			if ( User.Current.RolePermission ( aktRolle, RoleAccess.Write ) == false ) return;

			this.Editiermodus ( true );

            tbLagermenge.Protected = true;
            tbGesamt.Protected = true;
            tbAusgebucht.Protected = true;
            tbRestmenge.Protected = true;
			if ( ausleihe != null )
			{
				AusleiheBearbeiten ( );
			}
			else
			{
				SetEditable ( AusleiheGroupBox, false );
			}

			UpdateButtons ( );
		}
		#endregion

		#region Neu
		protected override void Neu ( )
		{
			if ( buNeu.Enabled == false )
				return;

			if ( Speicherabfrage ( ) == false ) return;

			if ( tcFormular.SelectedTab == tabAusleihe )
			{
				AusleiheNeu ( );
				return;
			}

			try
			{
				ausleihe = null;
				aktAusstattung = new Ausstattung ( user );
				System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem ( aktAusstattung.AusstattungsID.ToString ( ) );
				item.Tag = aktAusstattung.AusstattungsID;
				this.insertingAusstattung = true;
				this.ucSuchPanel.AusstattungListView.Items.Add ( item );
				this.ucSuchPanel.AusstattungListView.EnsureVisible ( item.Index );
				item.Focused = true;
				item.Selected = true;
				this.insertingAusstattung = false;
				Bearbeiten ( );
				tcFormular.SelectedTab = tabAusstattung;
				tbInventarNr.Focus ( );
				this.ucSuchPanel.UpdateListViewItem ( aktAusstattung );
				this.UpdateButtons ( );
				MaskenLaden ( );
				DatensatzWurdeVerändert ( );
				tbLagermenge.Protected = true;
				tbInventarNr.Focus ( );
			}
			catch ( ApplicationException ex )
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification ( ex, Sprachtools.Translate ( "Fehler beim Erstellen" ) );
			}
		}
		#endregion

		#region verwerfen
		protected override void Verwerfen ( )
		{
			if ( aktAusstattung == null )
				return;

			aktAusstattung.Reject ( );

			if ( aktAusstattung.Deleted == true )
			{
				this.ucSuchPanel.AusstattungListView.DeleteItem ( aktAusstattung.AusstattungsID );
			}
			else
			{
				AusleiheVerwerfen ( );
			}
			Editiermodus ( false );
			UpdateButtons ( );
			MaskenLaden ( );
		}
		#endregion

		#region Löschen
		protected override void Löschen ( )
		{
			if ( buLöschen.Enabled == false ) return;
			try
			{
				if ( tcFormular.SelectedTab == tabAusleihe )
				{
					AusleiheLöschen ( );
				}
				else
				{

					foreach ( Ausleihe ausleihe in aktAusstattung.Ausleihen )
					{
						if ( ausleihe.dateRueckgabe == null || ausleihe.dateRueckgabe > dbConn.GetDate ( ) )
						{
							throw new ApplicationException ( Sprachtools.Translate ( "Diese Ausstattung kann nicht gelöscht werden." +
																					 "\nEs sind noch offene Ausleihen vorhanden." ) );
						}
					}
					if ( System.Windows.Forms.MessageBox.Show ( Sprachtools.Translate ( "Sind Sie sicher dass Sie diese Ausstattung löschen wollen?" ),
																Sprachtools.Translate ( "Achtung" ),
																System.Windows.Forms.MessageBoxButtons.YesNo,
																System.Windows.Forms.MessageBoxIcon.Question,
																System.Windows.Forms.MessageBoxDefaultButton.Button2 ) == System.Windows.Forms.DialogResult.Yes )
					{
						try
						{
							aktAusstattung.Delete ( );
							this.ucSuchPanel.AusstattungListView.DeleteItem ( aktAusstattung.AusstattungsID );
						}
						catch ( ApplicationException ex )
						{
							WindowsControlLibrary.Misc.ZephirEvents.Notification ( ex, Sprachtools.Translate ( "Löschen" ) );
						}
						UpdateButtons ( );
					}
				}
			}
			catch ( Exception ex )
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification ( ex, Sprachtools.Translate ( "Löschen" ) );
			}
		}
		#endregion
		#region UpdateButtons
		/// <summary>
		/// Aktualisiert die Zustände der Buttonleiste
		/// </summary>
		protected override void UpdateButtons ( )
		{
			bool b = ( aktAusstattung != null && ( aktAusstattung.Modified || aktAusstattung.IsNew ) );

			buVerwerfen.Enabled = b;
			buSpeichern.Enabled = b;
			buDrucken.Enabled = ( ausleihe != null );
			if ( tcFormular.SelectedTab == tabAusleihe )
			{
				if ( aktAusstattung == null || aktAusstattung.Lagermenge <= 0 )
				{
					buNeu.Enabled = false;
				}
				else
				{
					buNeu.Enabled = true;
				}
				buLöschen.Enabled = ( ausleihe != null );
				buKopieren.Enabled = false;
				buBearbeiten.Enabled = ( ausleihe != null ) && editiermodus == false;
			}
			else
			{
				buLöschen.Enabled = ( aktAusstattung != null );
				buKopieren.Enabled = ( aktAusstattung != null );
				buNeu.Enabled = true;
				buBearbeiten.Enabled = ( aktAusstattung != null ) && editiermodus == false;
			}
			PrepareButtons ( false );
			ButtonsAnpassen ( ucSuchPanel.ActiveListView, buBearbeiten );
		}
		#endregion

		#region AusstattungLaden/AusleiheLaden
		private void AusstattungLaden ( int id )
		{
			try
			{
				aktAusstattung = new Ausstattung ( user, id );

				MaskenLaden ( );
			}
			catch ( ApplicationException ex )
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification ( ex, Sprachtools.Translate ( "Fehler beim Laden" ) );
			}
		}

		private void AusleiheLaden ( )
		{
			if ( ucSuchPanel.AusleiheListView.SelectedItems.Count == 0 ) return;
			ausleihe = ( Ausleihe )ucSuchPanel.AusleiheListView.SelectedItems[0].Tag;

			isLoading = true;
			if ( ausleihe.PersID != 0 )
			{
                ucPersonal.Visible = true;
                ucLeiharbeiter.Visible = false;
                cobPersLeih.SelectedIndex = -1;
                cobPersLeih.SelectedIndex = 0;
                ucPersonal.PersID = ausleihe.PersID;
            }
			else if ( ausleihe.LeiharbID != 0 )
			{
                ucPersonal.Visible = false;
                ucLeiharbeiter.Visible = true;
                cobPersLeih.SelectedIndex = -1;
                cobPersLeih.SelectedIndex = 1;
                ucLeiharbeiter.LeihArbID = ausleihe.LeiharbID;
            }
			tbMenge.Value = ausleihe.Restmenge;
			tbGesamt.Value = ausleihe.Gesamtmenge;
			tbAusgebucht.Value = ausleihe.Ausgebucht;
			tbRestmenge.Value = ausleihe.Restmenge;
			ucdateAusleihe.ZephirValue = ausleihe.dateAusleihe;
			ucdateRückgabe.ZephirValue = ausleihe.dateRueckgabe;
			ucdateRückgabefrist.ZephirValue = ausleihe.dateRückgabefrist;
			riBemerkungen.Text = ausleihe.Bemerkungen;
			isLoading = false;
			if ( ausleihe.Restmenge == 0 )
			{
				buRückgabe.Visible = false;
				buAusbuchen.Visible = false;
				lbMenge.Visible = false;
				tbMenge.Visible = false;
			}
			else
			{
				buRückgabe.Visible = true;
				buAusbuchen.Visible = true;
				tbMenge.Visible = true;
				lbMenge.Visible = true;
			}
			AusleiheBearbeiten ( );
		}
		#endregion

		#region AusstattungSpeichern
		private void AusstattungSpeichern ( )
		{
			try
			{
				aktAusstattung.Inventarnummer = tbInventarNr.Text;
				aktAusstattung.Seriennummer = tbSerienNr.Text;
				aktAusstattung.Bezeichnung = tbBezeichnung.Text;
				aktAusstattung.Beschreibung = riBeschreibung.Text;
				aktAusstattung.Gesamtmenge = tbGesamtmenge.Value;
				aktAusstattung.dateKauf = ucKaufdatum.ZephirValue;
				if ( tbGesamtmenge.Value <= 0 )
				{
					throw new ApplicationException ( Sprachtools.Translate ( "Ungültige Eingabe bitte korrigieren Sie die Gesamtmenge." ) );
				}
				if ( tbGesamtmenge.Value > 0 &&
					 tbGesamtmenge.Value < ( aktAusstattung.Gesamtmenge - aktAusstattung.Lagermenge ) )
				{
					throw new ApplicationException ( Sprachtools.Translate ( "Die Ausleihmenge darf die aktuelle" +
																			 " Lagermenge nicht überschreiten.\n" +
																			 "Bitte korrigieren Sie die Eingabe" +
																			 " in Feld Ausleihmenge." ) );
				}
				if ( tbInventarNr.Text == "" )
				{
					throw new ApplicationException ( Sprachtools.Translate ( "Bitte geben Sie eine Inventarnummer ein." ) );
				}
				if ( aktAusstattung.CheckInventarnummer ( tbInventarNr.Text ) == false )
				{
					throw new ApplicationException ( Sprachtools.Translate ( "Diese Inventarnummer exisitert bereits." ) );
				}
				tbLagermenge.Value = aktAusstattung.Lagermenge;
				aktAusstattung.Save ( );
				this.ucSuchPanel.UpdateListViewItem ( aktAusstattung );

			}
			catch ( ApplicationException ex )
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification ( ex, Sprachtools.Translate ( "Eingabefehler" ) );
				throw ex;
			}
		}
		#endregion

		#region AusleiheBearbeiten
		private void AusleiheBearbeiten ( )
		{
			if ( ausleihe.Restmenge == 0 )
			{
				SetEditable ( AusleiheGroupBox, false );
			}
			else if ( editiermodus )
			{
				SetEditable ( AusleiheGroupBox, true );
			}
			ActiveControl = tbMenge;
			tbMenge.SelectAll ( );
            cobPersLeih.Protected = true;
            ucPersonal.Protected = true;
            ucLeiharbeiter.Protected = true;
            tbGesamt.Protected = true;
            tbAusgebucht.Protected = true;
            tbRestmenge.Protected = true;
		}
		#endregion

		#region AusleiheNeu
		private void AusleiheNeu ( )
		{
			if ( aktAusstattung == null || aktAusstattung.Lagermenge <= 0 )
				return;

			try
			{
                cobPersLeih.SelectedIndex = -1;
                cobPersLeih.SelectedIndex = 0;
                ausleihe = new Ausleihe ( aktAusstattung );
				System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem ( );
				item.Tag = ausleihe;
				insertingAusleihe = true;
				this.ucSuchPanel.AusleiheListView.Items.Add ( item );
				this.ucSuchPanel.AusleiheListView.EnsureVisible ( item.Index );
				item.Selected = true;
				item.Focused = true;
				insertingAusleihe = false;
				ucPersonal.Mitarbeiter = null;
				ucLeiharbeiter.Leiharbeiter = null;
				tbMenge.Value = ausleihe.Restmenge;
				tbAusgebucht.Value = ausleihe.Ausgebucht;
				tbGesamt.Value = ausleihe.Gesamtmenge;
				ucdateAusleihe.ZephirValue = new DatabaseLibrary.ZephirDate ( ausleihe.dbConn.GetDate ( ) );
				ucdateRückgabe.ZephirValue = ausleihe.dateRueckgabe;
				ucdateRückgabefrist.ZephirValue = ausleihe.dateRückgabefrist;
				riBemerkungen.Text = ausleihe.Bemerkungen;
				Bearbeiten ( );
				DatensatzWurdeVerändert ( );
				Editiermodus ( true );
				tbGesamt.Protected = false;

				buRückgabe.Visible = false;
				buAusbuchen.Visible = false;
				lbMenge.Visible = false;
				tbMenge.Visible = false;
				tbRestmenge.Protected = true;
				tbAusgebucht.Protected = true;
				ucdateRückgabe.Protected = true;
			}
			catch ( ApplicationException ex )
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification ( ex, Sprachtools.Translate ( "Fehler beim Erstellen" ) );
			}
		}
		#endregion

		#region AusleiheSpeichern
		private void AusleiheSpeichern ( )
		{
			try
			{
				if ( ausleihe != null )
				{
					if ( ucPersonal.Visible && ucPersonal.PersID == 0 )
					{
						throw new ApplicationException ( Sprachtools.Translate ( "Bitte geben Sie eine Personalnummer ein." ) );
					}
					if ( ucLeiharbeiter.Visible && ucLeiharbeiter.LeihArbID == 0 )
					{
						throw new ApplicationException ( Sprachtools.Translate ( "Bitte geben Sie eine Leiharbeiternummer ein." ) );
					}
					if ( aktAusstattung.Lagermenge < 0 )
					{
						throw new ApplicationException ( Sprachtools.Translate ( "Die Lagermenge ist überschritten!\n" +
																				 "Die Ausleihe wird nicht gespeichert." ) );
					}
					if ( ( ausleihe.IsNew ? tbGesamt.Value : ausleihe.Gesamtmenge ) == 0 )
					{
						throw new ApplicationException ( Sprachtools.Translate ( "Ungültige Eingabe bitte" +
																				 " korrigieren Sie die Gesamtmenge." ) );
					}
					ausleihe.dateAusleihe = ucdateAusleihe.ZephirValue;
					ausleihe.dateRueckgabe = ucdateRückgabe.ZephirValue;
					ausleihe.dateRückgabefrist = ucdateRückgabefrist.ZephirValue;

					if ( ucKaufdatum.ZephirValue != null && ucdateAusleihe.ZephirValue != null
						 && ucdateAusleihe.ZephirValue < ucKaufdatum.ZephirValue )
					{
						string msg = "Bitte korrigieren Sie Ihre Eingabe.\n" +
									 "Das Ausleihdatum ist kleiner als das Kaufdatum ({0}).";
						throw new ApplicationException ( Sprachtools.Translate ( msg, ucKaufdatum.ZephirValue.Date.ToShortDateString ( ) ) );
					}
					if ( ucdateAusleihe.ZephirValue == null )
					{
						throw new ApplicationException ( Sprachtools.Translate ( "Bitte geben Sie ein Ausleihdatum ein." ) );
					}
					if ( ucdateRückgabe.ZephirValue != null && ucdateRückgabe.ZephirValue.Date < ucdateAusleihe.ZephirValue.Date )
					{
						throw new ApplicationException ( Sprachtools.Translate ( "Bitte korrigieren Sie Ihre Eingabe.\nDas Ausleihdatum ist größer als das Rückgabedatum." ) );
					}
					if ( ucdateRückgabefrist.ZephirValue != null && ucdateRückgabefrist.ZephirValue.Date < ucdateAusleihe.ZephirValue.Date )
					{
						throw new ApplicationException ( Sprachtools.Translate ( "Bitte korrigieren Sie Ihre Eingabe.\nDas Ausleihdatum ist größer als die Rückgabefrist." ) );
					}
					if ( ucPersonal.Visible )
					{
						ausleihe.PersNummer = ucPersonal.Mitarbeiter.Nummer;
						ausleihe.PersID = ucPersonal.Mitarbeiter.PersID;
						ausleihe.Nachname = ucPersonal.Mitarbeiter.Name;
						ausleihe.Vorname = ucPersonal.Mitarbeiter.Vorname;
					}
					else if ( ucLeiharbeiter.Visible )
					{
						ausleihe.LeiharbNummer = ucLeiharbeiter.Leiharbeiter.Nummer;
						ausleihe.LeiharbID = ucLeiharbeiter.Leiharbeiter.ID;
						ausleihe.Nachname = ucLeiharbeiter.Leiharbeiter.Name;
						ausleihe.Vorname = ucLeiharbeiter.Leiharbeiter.Vorname;
					}
					tbMenge.Focus ( );
					if ( ausleihe.IsNew )
					{
						ausleihe.Gesamtmenge = tbGesamt.Value;
						ausleihe.Restmenge = ausleihe.Gesamtmenge;
						tbGesamt.Focus ( );
					}

					ausleihe.Bemerkungen = riBemerkungen.Text;
					
					ucSuchPanel.UpdateAusleiheItem(ausleihe);
				}
			}
			catch ( ApplicationException ex )
			{
				WindowsControlLibrary.Misc.ZephirEvents.Notification ( ex, Sprachtools.Translate ( "Eingabefehler" ) );
				throw ex;
			}
		}

		#endregion

		#region AusleiheLöschen

		/// <summary>
		/// löscht eine ausgewählte Ausleihe
		/// </summary>
		public void AusleiheLöschen ( )
		{
			if ( ausleihe == null )
				return;
			if ( System.Windows.Forms.MessageBox.Show ( Sprachtools.Translate ( "Sind Sie sicher dass Sie die Ausleihe löschen wollen?" ),
														Sprachtools.Translate ( "Achtung" ),
														System.Windows.Forms.MessageBoxButtons.YesNo,
														System.Windows.Forms.MessageBoxIcon.Question,
														System.Windows.Forms.MessageBoxDefaultButton.Button2 ) == System.Windows.Forms.DialogResult.Yes )
			{
				try
				{
					ausleihe.Delete ( );
					ucSuchPanel.AusleiheListView.DeleteItem ( ausleihe );
				}
				catch ( ApplicationException ex )
				{
					WindowsControlLibrary.Misc.ZephirEvents.Notification ( ex, Sprachtools.Translate ( "Löschen" ) );
				}
			}
		}
		#endregion

		#region AusleiheVerwerfen

		private void AusleiheVerwerfen ( )
		{
			if ( ausleihe == null )
				return;
			ausleihe.Reject ( );
			if ( ausleihe.Deleted == true )
			{
				ucSuchPanel.AusleiheListView.DeleteItem ( ausleihe );
			}
			Editiermodus ( false );
		}
		#endregion

		#region Ereignishandler
		private void tbMengeChanged ( object sender, EventArgs e )
		{
			UpdateButtons ( );
		}

		private void AusstattungListView_SelectedIndexChanged ( object sender, EventArgs e )
		{
			try
			{
				if ( speichernFehlgeschlagen && ucSuchPanel.AusstattungListView.SelectedIndices.Count != 0 )
				{
					speichernFehlgeschlagen = false;
					return;
				}
				if ( insertingAusstattung == true )
					return;

				if ( Speicherabfrage ( ) == false ) return;

				if ( ucSuchPanel.AusstattungListView.SelectedIndices.Count > 0 )
				{
					try
					{
						AusstattungLaden ( ( int )ucSuchPanel.AusstattungListView.SelectedItems[0].Tag );
						if ( pageflag == false )
							Editiermodus ( false );
					}
					catch ( ApplicationException ex )
					{
						WindowsControlLibrary.Misc.ZephirEvents.Notification ( ex, Sprachtools.Translate ( "Fehler beim Laden" ) );
					}
				}
				else
				{
					if ( pageflag == false )
						KeineAusstattungAusgewählt ( );
				}
			}
			finally
			{
				this.UpdateButtons ( );
			}
		}
		private void AusleiheListView_SelectedIndexChanged ( object sender, EventArgs e )
		{
			if ( User.Current.RolePermission ( "BF", RoleAccess.Read ) == false ) return;

			if ( insertingAusleihe == true )
				return;

			if ( Speicherabfrage ( ) == false ) return;

			if ( ucSuchPanel.AusleiheListView.SelectedIndices.Count > 0 )
			{
				AusleiheLaden ( );
			}
			else
			{
				if ( pageflag == false )
					KeineAusleiheAusgewählt ( );
			}
			UpdateButtons ( );
		}
		private void AusstattungsListView_ItemActivate ( object sender, EventArgs e )
		{
			Bearbeiten ( );
		}
		private void AusleiheListView_ItemActivate ( object sender, EventArgs e )
		{
			Bearbeiten ( );
		}

		private void AusstattungGroupFocused ( object sender, EventArgs e )
		{
			ucSuchPanel.AusstattungGroupBox.Activated = true;
			ucSuchPanel.AusleiheGroupBox.Activated = false;
			tcFormular.SelectedTab = tabAusstattung;
			UpdateButtons ( );
		}

		private void AusleiheGroupFocused ( object sender, EventArgs e )
		{
			if ( aktAusstattung == null )
				return;

			ucSuchPanel.AusstattungGroupBox.Activated = false;
			ucSuchPanel.AusleiheGroupBox.Activated = true;
			tcFormular.SelectedTab = tabAusleihe;
			UpdateButtons ( );
		}

		private void buRückgabe_Click ( object sender, EventArgs e )
		{
			if ( !this.ValidateAllControls ( this ) ) return;
			if ( tbMenge.Value >= 0 && tbMenge.Value <= ausleihe.Restmenge )
			{
				ausleihe.Restmenge = ausleihe.Restmenge - tbMenge.Value;
				tbMenge.Value = ausleihe.Restmenge;
				if ( ucdateRückgabe.ZephirValue != null )
				{
					ausleihe.dateRueckgabe = ucdateRückgabe.ZephirValue;
				}
				if ( ausleihe.Restmenge == 0
					&& ucdateRückgabe.ZephirValue == null )
				{
					ausleihe.dateRueckgabe = new DatabaseLibrary.ZephirDate ( ausleihe.dbConn.GetDate ( ) );
				}
				aktAusstattung.Save ( );
				ausleihe.Save ( );
				ucSuchPanel.UpdateListViewItem ( aktAusstattung );
				ucSuchPanel.UpdateAusleiheItem ( ausleihe );
				AusleiheLaden ( );
			}
			else
			{
				string msg = "Ausgeliehene Menge überschritten!\nBitte korrigieren Sie die zurückgegebene Menge.";
				System.Windows.Forms.MessageBox.Show ( Sprachtools.Translate ( msg ), Sprachtools.Translate ( "Hinweis" ),
													   System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk );

				tbMenge.Focus ( );
			}
		}

		private void buAusbuchen_Click ( object sender, EventArgs e )
		{
			if ( !this.ValidateAllControls ( this ) ) return;
			if ( tbMenge.Value >= 0 && tbMenge.Value <= ausleihe.Restmenge )
			{
				ausleihe.Ausgebucht = ausleihe.Ausgebucht + tbMenge.Value;
				ausleihe.Restmenge = ausleihe.Restmenge - tbMenge.Value;
				if ( ausleihe.Restmenge == 0 )
				{
					ausleihe.dateRueckgabe = new DatabaseLibrary.ZephirDate ( ausleihe.dbConn.GetDate ( ) );
				}
				aktAusstattung.Gesamtmenge = aktAusstattung.Gesamtmenge - tbMenge.Value;
				aktAusstattung.Save ( );
				ausleihe.Save ( );

				ucSuchPanel.UpdateListViewItem ( aktAusstattung );
				ucSuchPanel.UpdateAusleiheItem ( ausleihe );
				AusleiheLaden ( );
			}
			else
			{
				string msg = "Ausgeliehene Menge überschritten! Bitte korrigieren Sie die auszubuchende Menge!";
				WindowsControlLibrary.Misc.ZephirEvents.Notification ( Sprachtools.Translate ( msg ) );

				tbMenge.Focus ( );
			}
		}

		private void tbGesamtmenge_Validated ( object sender, EventArgs e )
		{
			ucSuchPanel.UpdateListViewItem ( aktAusstattung );
		}
		#endregion

		private void tcFormular_SelectedIndexChanged ( object sender, EventArgs e )
		{
			if ( tcFormular.SelectedTab == tabAusleihe )
			{
				AusleiheGroupFocused ( null, null );
			}
			else if ( tcFormular.SelectedTab == tabAusstattung )
			{
				AusstattungGroupFocused ( null, null );
			}

            if(editiermodus == true)
            {
                if (Speicherabfrage())
                {
                    BearbeitenVerlassen(true);
                }
            }
		}

        private void cobPersLeih_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(cobPersLeih.SelectedIndex == 0)
            {
                ucPersonal.Visible = true;
                ucLeiharbeiter.Visible = false;
                ucPersonal.Focus();
            }
            else if(cobPersLeih.SelectedIndex == 1)
            {
                ucPersonal.Visible = false;
                ucLeiharbeiter.Visible = true;
                ucLeiharbeiter.Focus();
            }
        }

		private void tabAusleihe_Enter ( object sender, EventArgs e )
		{
			aktRolle = "BF";
			tabAusleiheSchreibgeschützt ( );
		}

		private void tabAusstattung_Enter ( object sender, EventArgs e )
		{
			aktRolle = "BE";
			tabAusstattungSchreibgeschützt ( );
		}

		private void tabAusleiheSchreibgeschützt ( )
		{
			ButtonsAnpassen ( ucSuchPanel.ActiveListView, buBearbeiten );
			if ( User.Current.RolePermission ( aktRolle, RoleAccess.Write ) == false )
			{
                cobPersLeih.Protected = true;
                ucLeiharbeiter.Protected = true;
				ucdateAusleihe.Protected = true;
				ucdateRückgabefrist.Protected = true;
				ucdateRückgabe.Protected = true;
				tbGesamt.Protected = true;
				tbAusgebucht.Protected = true;
				tbRestmenge.Protected = true;
				riBemerkungen.Protected = true;
				tbMenge.Protected = true;
				ucSuchPanel.AusleiheListView.Protected = true;
			}
		}

		private void tabAusstattungSchreibgeschützt ( )
		{
			ButtonsAnpassen ( ucSuchPanel.ActiveListView, buBearbeiten );
			if ( User.Current.RolePermission ( aktRolle, RoleAccess.Write ) == false )
			{
				tbInventarNr.Protected = true;
				tbSerienNr.Protected = true;
				tbBezeichnung.Protected = true;
				tbGesamtmenge.Protected = true;
				tbLagermenge.Protected = true;
				ucKaufdatum.Protected = true;
				riBeschreibung.Protected = true;
			}
		}
		#endregion

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose ( );
				}
			}
			base.Dispose ( disposing );
		}

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent ( )
		{
			this.components = new System.ComponentModel.Container ( );
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager ( typeof ( AusstattungsFormular ) );
			this.tcFormular = new WindowsControlLibrary.BaseControls.ZephirTabControl ( );
			this.tabAusstattung = new System.Windows.Forms.TabPage ( );
			this.AusstattungGroupBox = new System.Windows.Forms.GroupBox ( );
			this.ucKaufdatum = new WindowsControlLibrary.BaseControls.ZephirDatePicker ( );
			this.label16 = new WindowsControlLibrary.BaseControls.ZephirLabel ( );
			this.riBeschreibung = new WindowsControlLibrary.BaseControls.ZephirRichTextBox ( );
			this.label11 = new WindowsControlLibrary.BaseControls.ZephirLabel ( );
			this.label7 = new WindowsControlLibrary.BaseControls.ZephirLabel ( );
			this.tbLagermenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox ( );
			this.tbGesamtmenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox ( );
			this.label5 = new WindowsControlLibrary.BaseControls.ZephirLabel ( );
			this.tbSerienNr = new WindowsControlLibrary.BaseControls.ZephirTextBox ( );
			this.tbBezeichnung = new WindowsControlLibrary.BaseControls.ZephirTextBox ( );
			this.label3 = new WindowsControlLibrary.BaseControls.ZephirLabel ( );
			this.label2 = new WindowsControlLibrary.BaseControls.ZephirLabel ( );
			this.label1 = new WindowsControlLibrary.BaseControls.ZephirLabel ( );
			this.tbInventarNr = new WindowsControlLibrary.BaseControls.ZephirTextBox ( );
			this.tabAusleihe = new System.Windows.Forms.TabPage ( );
			this.AusleiheGroupBox = new System.Windows.Forms.GroupBox ( );
            this.cobPersLeih = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.ucLeiharbeiter = new PersonalModul.Leiharbeiter.LeiharbeiterPicker ( );
			this.ucPersonal = new PersonalModul.PersonalPicker ( );
			this.buRückgabe = new System.Windows.Forms.Button ( );
			this.buAusbuchen = new System.Windows.Forms.Button ( );
			this.ucdateRückgabefrist = new WindowsControlLibrary.BaseControls.ZephirDatePicker ( );
			this.ucdateRückgabe = new WindowsControlLibrary.BaseControls.ZephirDatePicker ( );
			this.ucdateAusleihe = new WindowsControlLibrary.BaseControls.ZephirDatePicker ( );
			this.tbRestmenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox ( );
			this.tbAusgebucht = new WindowsControlLibrary.SpecialControls.DecimalTextBox ( );
			this.tbGesamt = new WindowsControlLibrary.SpecialControls.DecimalTextBox ( );
			this.lbMenge = new WindowsControlLibrary.BaseControls.ZephirLabel ( );
			this.tbMenge = new WindowsControlLibrary.SpecialControls.DecimalTextBox ( );
			this.label15 = new WindowsControlLibrary.BaseControls.ZephirLabel ( );
			this.label14 = new WindowsControlLibrary.BaseControls.ZephirLabel ( );
			this.riBemerkungen = new WindowsControlLibrary.BaseControls.ZephirRichTextBox ( );
			this.label9 = new WindowsControlLibrary.BaseControls.ZephirLabel ( );
			this.label8 = new WindowsControlLibrary.BaseControls.ZephirLabel ( );
			this.label13 = new WindowsControlLibrary.BaseControls.ZephirLabel ( );
			this.label12 = new WindowsControlLibrary.BaseControls.ZephirLabel ( );
			this.label10 = new WindowsControlLibrary.BaseControls.ZephirLabel ( );
			this.ucSuchPanel = new AusstattungsModul.AusstattungsSuchPanel ( );
			this.ImageList = new System.Windows.Forms.ImageList ( this.components );
			this.tcFormular.SuspendLayout ( );
			this.tabAusstattung.SuspendLayout ( );
			this.AusstattungGroupBox.SuspendLayout ( );
			this.tabAusleihe.SuspendLayout ( );
			this.AusleiheGroupBox.SuspendLayout ( );
			this.SuspendLayout ( );
			// 
			// buNeu
			// 
			this.buNeu.ToolTipText = "Erstellt einen neuen Ausstattungsgegenstand";
			// 
			// buBearbeiten
			// 
			this.buBearbeiten.ToolTipText = "Den ausgewählten AUsstattungsgegenstand bearbeiten";
			// 
			// buKopieren
			// 
			this.buKopieren.ToolTipText = "Erstellt eine Kopie des ausgewählten Ausstattungsgegenstandes";
			this.buKopieren.Visible = true;
			// 
			// buSpeichern
			// 
			this.buSpeichern.ToolTipText = "Den ausgewählten Ausstattungsgegenstand speichern";
			// 
			// buLöschen
			// 
			this.buLöschen.ToolTipText = "Den ausgewählten Ausstattungsgegenstand Löschen";
			// 
			// buDrucken
			// 
			this.buDrucken.ToolTipText = "Den ausgewählten Ausstattungsgegenstand ausdrucken";
			this.buDrucken.Visible = true;
			// 
			// toolBar
			// 
			this.toolBar.Name = "toolBar";
			this.toolBar.Size = new System.Drawing.Size ( 904, 42 );
			this.toolBar.TabIndex = 0;
			// 
			// buAbbrechen
			// 
			this.buAbbrechen.Location = new System.Drawing.Point ( 344, 448 );
			this.buAbbrechen.Name = "buAbbrechen";
			this.buAbbrechen.Size = new System.Drawing.Size ( 85, 25 );
			this.buAbbrechen.TabIndex = 4;
			// 
			// buOK
			// 
			this.buOK.Location = new System.Drawing.Point ( 248, 448 );
			this.buOK.Name = "buOK";
			this.buOK.Size = new System.Drawing.Size ( 86, 25 );
			this.buOK.TabIndex = 3;
			// 
			// buErweitern
			// 
			this.buErweitern.Location = new System.Drawing.Point ( 440, 448 );
			this.buErweitern.Name = "buErweitern";
			this.buErweitern.Size = new System.Drawing.Size ( 32, 25 );
			this.buErweitern.TabIndex = 5;
			// 
			// tcFormular
			// 
			this.tcFormular.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.tcFormular.Controls.Add ( this.tabAusstattung );
			this.tcFormular.Controls.Add ( this.tabAusleihe );
			this.tcFormular.Location = new System.Drawing.Point ( 480, 52 );
			this.tcFormular.Name = "tcFormular";
			this.tcFormular.SelectedIndex = 0;
			this.tcFormular.Size = new System.Drawing.Size ( 424, 422 );
			this.tcFormular.TabIndex = 2;
			this.tcFormular.TabStop = false;
			this.tcFormular.SelectedIndexChanged += new System.EventHandler ( this.tcFormular_SelectedIndexChanged );
			// 
			// tabAusstattung
			// 
			this.tabAusstattung.Controls.Add ( this.AusstattungGroupBox );
			this.tabAusstattung.Location = new System.Drawing.Point ( 4, 24 );
			this.tabAusstattung.Name = "tabAusstattung";
			this.tabAusstattung.Size = new System.Drawing.Size ( 416, 394 );
			this.tabAusstattung.TabIndex = 0;
			this.tabAusstattung.Text = "Ausstattung";
			this.tabAusstattung.Enter += new System.EventHandler ( this.tabAusstattung_Enter );
			// 
			// AusstattungGroupBox
			// 
			this.AusstattungGroupBox.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.AusstattungGroupBox.Controls.Add ( this.ucKaufdatum );
			this.AusstattungGroupBox.Controls.Add ( this.label16 );
			this.AusstattungGroupBox.Controls.Add ( this.riBeschreibung );
			this.AusstattungGroupBox.Controls.Add ( this.label11 );
			this.AusstattungGroupBox.Controls.Add ( this.label7 );
			this.AusstattungGroupBox.Controls.Add ( this.tbLagermenge );
			this.AusstattungGroupBox.Controls.Add ( this.tbGesamtmenge );
			this.AusstattungGroupBox.Controls.Add ( this.label5 );
			this.AusstattungGroupBox.Controls.Add ( this.tbSerienNr );
			this.AusstattungGroupBox.Controls.Add ( this.tbBezeichnung );
			this.AusstattungGroupBox.Controls.Add ( this.label3 );
			this.AusstattungGroupBox.Controls.Add ( this.label2 );
			this.AusstattungGroupBox.Controls.Add ( this.label1 );
			this.AusstattungGroupBox.Controls.Add ( this.tbInventarNr );
			this.AusstattungGroupBox.ForeColor = System.Drawing.Color.Black;
			this.AusstattungGroupBox.Location = new System.Drawing.Point ( 0, 0 );
			this.AusstattungGroupBox.Name = "AusstattungGroupBox";
			this.AusstattungGroupBox.Size = new System.Drawing.Size ( 414, 392 );
			this.AusstattungGroupBox.TabIndex = 0;
			this.AusstattungGroupBox.TabStop = false;
			this.AusstattungGroupBox.Text = "Allgemein";
			// 
			// ucKaufdatum
			// 
			this.ucKaufdatum.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ( ( byte )( 0 ) ) );
			this.ucKaufdatum.Location = new System.Drawing.Point ( 112, 160 );
			this.ucKaufdatum.MaxDate = new System.DateTime ( 9999, 1, 1, 0, 0, 0, 0 );
			this.ucKaufdatum.MinDate = new System.DateTime ( 1800, 1, 1, 0, 0, 0, 0 );
			this.ucKaufdatum.Name = "ucKaufdatum";
			this.ucKaufdatum.Size = new System.Drawing.Size ( 104, 21 );
			this.ucKaufdatum.TabIndex = 5;
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point ( 8, 160 );
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size ( 69, 21 );
			this.label16.TabIndex = 7;
			this.label16.Text = "Kaufdatum";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// riBeschreibung
			// 
			this.riBeschreibung.AcceptsTab = true;
			this.riBeschreibung.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.riBeschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.riBeschreibung.HideSelection = false;
			this.riBeschreibung.Location = new System.Drawing.Point ( 112, 194 );
			this.riBeschreibung.Name = "riBeschreibung";
			this.riBeschreibung.Protected = false;
			this.riBeschreibung.Size = new System.Drawing.Size ( 284, 182 );
			this.riBeschreibung.TabIndex = 6;
			this.riBeschreibung.Text = "";
			// 
			// label11
			// 
			this.label11.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.label11.Location = new System.Drawing.Point ( 224, 131 );
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size ( 80, 21 );
			this.label11.TabIndex = 4;
			this.label11.Text = "Lagermenge";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point ( 8, 128 );
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size ( 93, 21 );
			this.label7.TabIndex = 3;
			this.label7.Text = "Gesamtmenge";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbLagermenge
			// 
			this.tbLagermenge.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.tbLagermenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbLagermenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbLagermenge.Location = new System.Drawing.Point ( 308, 128 );
			this.tbLagermenge.MaxValue = new decimal ( new int[] {
            -727379969,
            232,
            0,
            0} );
			this.tbLagermenge.MinValue = new decimal ( new int[] {
            0,
            0,
            0,
            0} );
			this.tbLagermenge.Name = "tbLagermenge";
			this.tbLagermenge.Size = new System.Drawing.Size ( 86, 21 );
			this.tbLagermenge.TabIndex = 4;
			this.tbLagermenge.Value = new decimal ( new int[] {
            0,
            0,
            0,
            0} );
			// 
			// tbGesamtmenge
			// 
			this.tbGesamtmenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbGesamtmenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGesamtmenge.Location = new System.Drawing.Point ( 112, 128 );
			this.tbGesamtmenge.MaxValue = new decimal ( new int[] {
            -727379969,
            232,
            0,
            0} );
			this.tbGesamtmenge.MinValue = new decimal ( new int[] {
            0,
            0,
            0,
            0} );
			this.tbGesamtmenge.Name = "tbGesamtmenge";
			this.tbGesamtmenge.Size = new System.Drawing.Size ( 88, 21 );
			this.tbGesamtmenge.TabIndex = 3;
			this.tbGesamtmenge.Value = new decimal ( new int[] {
            0,
            0,
            0,
            0} );
			this.tbGesamtmenge.Validated += new System.EventHandler ( this.tbGesamtmenge_Validated );
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point ( 8, 192 );
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size ( 85, 21 );
			this.label5.TabIndex = 5;
			this.label5.Text = "Beschreibung";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbSerienNr
			// 
			this.tbSerienNr.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.tbSerienNr.BackColor = System.Drawing.SystemColors.Window;
			this.tbSerienNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbSerienNr.Location = new System.Drawing.Point ( 112, 67 );
			this.tbSerienNr.MaxLength = 100;
			this.tbSerienNr.Name = "tbSerienNr";
			this.tbSerienNr.Size = new System.Drawing.Size ( 284, 21 );
			this.tbSerienNr.TabIndex = 1;
			this.tbSerienNr.Text = "";
			// 
			// tbBezeichnung
			// 
			this.tbBezeichnung.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.tbBezeichnung.BackColor = System.Drawing.SystemColors.Window;
			this.tbBezeichnung.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbBezeichnung.Location = new System.Drawing.Point ( 112, 99 );
			this.tbBezeichnung.MaxLength = 100;
			this.tbBezeichnung.Name = "tbBezeichnung";
			this.tbBezeichnung.Size = new System.Drawing.Size ( 284, 21 );
			this.tbBezeichnung.TabIndex = 2;
			this.tbBezeichnung.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point ( 8, 96 );
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size ( 85, 21 );
			this.label3.TabIndex = 2;
			this.label3.Text = "Bezeichnung:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point ( 8, 64 );
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size ( 93, 21 );
			this.label2.TabIndex = 1;
			this.label2.Text = "Seriennummer";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point ( 8, 32 );
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size ( 77, 21 );
			this.label1.TabIndex = 0;
			this.label1.Text = "Inventar-Nr.";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbInventarNr
			// 
			this.tbInventarNr.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.tbInventarNr.BackColor = System.Drawing.SystemColors.Window;
			this.tbInventarNr.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbInventarNr.Location = new System.Drawing.Point ( 112, 35 );
			this.tbInventarNr.MaxLength = 100;
			this.tbInventarNr.Name = "tbInventarNr";
			this.tbInventarNr.Size = new System.Drawing.Size ( 284, 21 );
			this.tbInventarNr.TabIndex = 0;
			this.tbInventarNr.Text = "";
			// 
			// tabAusleihe
			// 
			this.tabAusleihe.Controls.Add ( this.AusleiheGroupBox );
			this.tabAusleihe.Location = new System.Drawing.Point ( 4, 24 );
			this.tabAusleihe.Name = "tabAusleihe";
			this.tabAusleihe.Size = new System.Drawing.Size ( 416, 394 );
			this.tabAusleihe.TabIndex = 1;
			this.tabAusleihe.Text = "Ausleihe";
			this.tabAusleihe.Enter += new System.EventHandler ( this.tabAusleihe_Enter );
			// 
			// AusleiheGroupBox
			// 
			this.AusleiheGroupBox.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.AusleiheGroupBox.Controls.Add ( this.cobPersLeih );
			this.AusleiheGroupBox.Controls.Add ( this.ucLeiharbeiter );
			this.AusleiheGroupBox.Controls.Add ( this.ucPersonal );
			this.AusleiheGroupBox.Controls.Add ( this.buRückgabe );
			this.AusleiheGroupBox.Controls.Add ( this.buAusbuchen );
			this.AusleiheGroupBox.Controls.Add ( this.ucdateRückgabefrist );
			this.AusleiheGroupBox.Controls.Add ( this.ucdateRückgabe );
			this.AusleiheGroupBox.Controls.Add ( this.ucdateAusleihe );
			this.AusleiheGroupBox.Controls.Add ( this.tbRestmenge );
			this.AusleiheGroupBox.Controls.Add ( this.tbAusgebucht );
			this.AusleiheGroupBox.Controls.Add ( this.tbGesamt );
			this.AusleiheGroupBox.Controls.Add ( this.lbMenge );
			this.AusleiheGroupBox.Controls.Add ( this.tbMenge );
			this.AusleiheGroupBox.Controls.Add ( this.label15 );
			this.AusleiheGroupBox.Controls.Add ( this.label14 );
			this.AusleiheGroupBox.Controls.Add ( this.riBemerkungen );
			this.AusleiheGroupBox.Controls.Add ( this.label9 );
			this.AusleiheGroupBox.Controls.Add ( this.label8 );
			this.AusleiheGroupBox.Controls.Add ( this.label13 );
			this.AusleiheGroupBox.Controls.Add ( this.label12 );
			this.AusleiheGroupBox.Controls.Add ( this.label10 );
			this.AusleiheGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.AusleiheGroupBox.ForeColor = System.Drawing.Color.Black;
			this.AusleiheGroupBox.Location = new System.Drawing.Point ( 0, 0 );
			this.AusleiheGroupBox.Name = "AusleiheGroupBox";
			this.AusleiheGroupBox.Size = new System.Drawing.Size ( 416, 394 );
			this.AusleiheGroupBox.TabIndex = 0;
			this.AusleiheGroupBox.TabStop = false;
			this.AusleiheGroupBox.Text = "Ausleihe";
			// 
			// cobPersLeih
			// 
            this.cobPersLeih.BackColor = System.Drawing.SystemColors.Window;
            this.cobPersLeih.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cobPersLeih.Location = new System.Drawing.Point(8, 32);
            this.cobPersLeih.Name = "cobPersLeih";
            this.cobPersLeih.Size = new System.Drawing.Size(96, 23);
			this.cobPersLeih.TabIndex = 1;
            this.cobPersLeih.SelectedIndexChanged += new System.EventHandler(this.cobPersLeih_SelectedIndexChanged);
            // 
            // ucLeiharbeiter
            // 
            this.ucLeiharbeiter.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ( ( byte )( 0 ) ) );
			this.ucLeiharbeiter.Leiharbeiter = null;
			this.ucLeiharbeiter.Location = new System.Drawing.Point ( 112, 32 );
			this.ucLeiharbeiter.Name = "ucLeiharbeiter";
			this.ucLeiharbeiter.Nummer = "";
			this.ucLeiharbeiter.Protected = false;
			this.ucLeiharbeiter.Size = new System.Drawing.Size ( 288, 24 );
			this.ucLeiharbeiter.TabIndex = 2;
			// 
			// ucPersonal
			// 
			this.ucPersonal.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.ucPersonal.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ( ( byte )( 0 ) ) );
			this.ucPersonal.Location = new System.Drawing.Point ( 112, 34 );
			this.ucPersonal.Mitarbeiter = null;
			this.ucPersonal.Name = "ucPersonal";
			this.ucPersonal.Nummer = "";
			this.ucPersonal.Protected = false;
			this.ucPersonal.Size = new System.Drawing.Size ( 288, 24 );
			this.ucPersonal.TabIndex = 28;
			// 
			// buRückgabe
			// 
			this.buRückgabe.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.buRückgabe.Location = new System.Drawing.Point ( 312, 336 );
			this.buRückgabe.Name = "buRückgabe";
			this.buRückgabe.Size = new System.Drawing.Size ( 88, 23 );
			this.buRückgabe.TabIndex = 10;
			this.buRückgabe.Text = "Rückgabe";
			this.buRückgabe.Visible = false;
			this.buRückgabe.Click += new System.EventHandler ( this.buRückgabe_Click );
			// 
			// buAusbuchen
			// 
			this.buAusbuchen.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.buAusbuchen.Location = new System.Drawing.Point ( 200, 336 );
			this.buAusbuchen.Name = "buAusbuchen";
			this.buAusbuchen.Size = new System.Drawing.Size ( 94, 23 );
			this.buAusbuchen.TabIndex = 9;
			this.buAusbuchen.Text = "Ausbuchen";
			this.buAusbuchen.Visible = false;
			this.buAusbuchen.Click += new System.EventHandler ( this.buAusbuchen_Click );
			// 
			// ucdateRückgabefrist
			// 
			this.ucdateRückgabefrist.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ( ( byte )( 0 ) ) );
			this.ucdateRückgabefrist.Location = new System.Drawing.Point ( 112, 104 );
			this.ucdateRückgabefrist.MaxDate = new System.DateTime ( 9999, 1, 1, 0, 0, 0, 0 );
			this.ucdateRückgabefrist.MinDate = new System.DateTime ( 1800, 1, 1, 0, 0, 0, 0 );
			this.ucdateRückgabefrist.Name = "ucdateRückgabefrist";
			this.ucdateRückgabefrist.Size = new System.Drawing.Size ( 104, 21 );
			this.ucdateRückgabefrist.TabIndex = 5;
			// 
			// ucdateRückgabe
			// 
			this.ucdateRückgabe.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ( ( byte )( 0 ) ) );
			this.ucdateRückgabe.Location = new System.Drawing.Point ( 112, 136 );
			this.ucdateRückgabe.MaxDate = new System.DateTime ( 9999, 1, 1, 0, 0, 0, 0 );
			this.ucdateRückgabe.MinDate = new System.DateTime ( 1800, 1, 1, 0, 0, 0, 0 );
			this.ucdateRückgabe.Name = "ucdateRückgabe";
			this.ucdateRückgabe.Size = new System.Drawing.Size ( 104, 21 );
			this.ucdateRückgabe.TabIndex = 6;
			// 
			// ucdateAusleihe
			// 
			this.ucdateAusleihe.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ( ( byte )( 0 ) ) );
			this.ucdateAusleihe.Location = new System.Drawing.Point ( 112, 72 );
			this.ucdateAusleihe.MaxDate = new System.DateTime ( 9999, 1, 1, 0, 0, 0, 0 );
			this.ucdateAusleihe.MinDate = new System.DateTime ( 1800, 1, 1, 0, 0, 0, 0 );
			this.ucdateAusleihe.Name = "ucdateAusleihe";
			this.ucdateAusleihe.Size = new System.Drawing.Size ( 104, 21 );
			this.ucdateAusleihe.TabIndex = 3;
			// 
			// tbRestmenge
			// 
			this.tbRestmenge.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.tbRestmenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbRestmenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbRestmenge.Location = new System.Drawing.Point ( 320, 136 );
			this.tbRestmenge.MaxValue = new decimal ( new int[] {
            1316134902,
            2328,
            0,
            65536} );
			this.tbRestmenge.MinValue = new decimal ( new int[] {
            0,
            0,
            0,
            0} );
			this.tbRestmenge.Name = "tbRestmenge";
			this.tbRestmenge.Size = new System.Drawing.Size ( 80, 21 );
			this.tbRestmenge.TabIndex = 21;
			this.tbRestmenge.Value = new decimal ( new int[] {
            0,
            0,
            0,
            0} );
			// 
			// tbAusgebucht
			// 
			this.tbAusgebucht.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.tbAusgebucht.BackColor = System.Drawing.SystemColors.Window;
			this.tbAusgebucht.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbAusgebucht.Location = new System.Drawing.Point ( 320, 107 );
			this.tbAusgebucht.MaxValue = new decimal ( new int[] {
            1316134902,
            2328,
            0,
            65536} );
			this.tbAusgebucht.MinValue = new decimal ( new int[] {
            0,
            0,
            0,
            0} );
			this.tbAusgebucht.Name = "tbAusgebucht";
			this.tbAusgebucht.Size = new System.Drawing.Size ( 80, 21 );
			this.tbAusgebucht.TabIndex = 20;
			this.tbAusgebucht.Value = new decimal ( new int[] {
            0,
            0,
            0,
            0} );
			// 
			// tbGesamt
			// 
			this.tbGesamt.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.tbGesamt.BackColor = System.Drawing.SystemColors.Window;
			this.tbGesamt.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbGesamt.Location = new System.Drawing.Point ( 320, 75 );
			this.tbGesamt.MaxValue = new decimal ( new int[] {
            1316134902,
            2328,
            0,
            65536} );
			this.tbGesamt.MinValue = new decimal ( new int[] {
            0,
            0,
            0,
            0} );
			this.tbGesamt.Name = "tbGesamt";
			this.tbGesamt.Size = new System.Drawing.Size ( 80, 21 );
			this.tbGesamt.TabIndex = 4;
			this.tbGesamt.Value = new decimal ( new int[] {
            0,
            0,
            0,
            0} );
			// 
			// lbMenge
			// 
			this.lbMenge.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.lbMenge.Location = new System.Drawing.Point ( 16, 296 );
			this.lbMenge.Name = "lbMenge";
			this.lbMenge.Size = new System.Drawing.Size ( 256, 21 );
			this.lbMenge.TabIndex = 25;
			this.lbMenge.Text = "Menge, die ausgebucht/zurückgegeben wird:";
			this.lbMenge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lbMenge.Visible = false;
			// 
			// tbMenge
			// 
			this.tbMenge.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.tbMenge.BackColor = System.Drawing.SystemColors.Window;
			this.tbMenge.ForeColor = System.Drawing.SystemColors.ControlText;
			this.tbMenge.Format = null;
			this.tbMenge.Location = new System.Drawing.Point ( 320, 296 );
			this.tbMenge.MaxValue = new decimal ( new int[] {
            1316134902,
            2328,
            0,
            65536} );
			this.tbMenge.MinValue = new decimal ( new int[] {
            0,
            0,
            0,
            0} );
			this.tbMenge.Name = "tbMenge";
			this.tbMenge.Size = new System.Drawing.Size ( 80, 21 );
			this.tbMenge.TabIndex = 8;
			this.tbMenge.Value = new decimal ( new int[] {
            0,
            0,
            0,
            0} );
			this.tbMenge.Visible = false;
			// 
			// label15
			// 
			this.label15.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.label15.Location = new System.Drawing.Point ( 236, 75 );
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size ( 57, 21 );
			this.label15.TabIndex = 22;
			this.label15.Text = "Ausleihe";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label14
			// 
			this.label14.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.label14.Location = new System.Drawing.Point ( 236, 139 );
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size ( 72, 21 );
			this.label14.TabIndex = 21;
			this.label14.Text = "Restmenge";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// riBemerkungen
			// 
			this.riBemerkungen.AcceptsTab = true;
			this.riBemerkungen.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left )
						| System.Windows.Forms.AnchorStyles.Right ) ) );
			this.riBemerkungen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.riBemerkungen.HideSelection = false;
			this.riBemerkungen.Location = new System.Drawing.Point ( 112, 170 );
			this.riBemerkungen.Name = "riBemerkungen";
			this.riBemerkungen.Protected = false;
			this.riBemerkungen.Size = new System.Drawing.Size ( 288, 110 );
			this.riBemerkungen.TabIndex = 7;
			this.riBemerkungen.Text = "";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point ( 8, 136 );
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size ( 104, 21 );
			this.label9.TabIndex = 4;
			this.label9.Text = "Rückgabedatum";
			this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point ( 8, 72 );
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size ( 86, 21 );
			this.label8.TabIndex = 2;
			this.label8.Text = "Ausleihdatum";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point ( 8, 104 );
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size ( 112, 21 );
			this.label13.TabIndex = 5;
			this.label13.Text = "Rückgabetermin";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label12
			// 
			this.label12.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
			this.label12.Location = new System.Drawing.Point ( 236, 107 );
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size ( 78, 21 );
			this.label12.TabIndex = 3;
			this.label12.Text = "Ausgebucht";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point ( 8, 168 );
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size ( 78, 21 );
			this.label10.TabIndex = 6;
			this.label10.Text = "Bemerkung";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ucSuchPanel
			// 
			this.ucSuchPanel.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom )
						| System.Windows.Forms.AnchorStyles.Left ) ) );
			this.ucSuchPanel.Font = new System.Drawing.Font ( "Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ( ( byte )( 0 ) ) );
			this.ucSuchPanel.Location = new System.Drawing.Point ( 0, 56 );
			this.ucSuchPanel.Name = "ucSuchPanel";
			this.ucSuchPanel.Nichtsuchen = false;
			this.ucSuchPanel.ProtectedSperre = true;
			this.ucSuchPanel.Size = new System.Drawing.Size ( 472, 384 );
			this.ucSuchPanel.TabIndex = 1;
			// 
			// ImageList
			// 
			this.ImageList.ImageSize = new System.Drawing.Size ( 16, 16 );
			this.ImageList.ImageStream = ( ( System.Windows.Forms.ImageListStreamer )( resources.GetObject ( "ImageList.ImageStream" ) ) );
			this.ImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// AusstattungsFormular
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size ( 6, 14 );
			this.ClientSize = new System.Drawing.Size ( 904, 477 );
			this.Controls.Add ( this.ucSuchPanel );
			this.Controls.Add ( this.tcFormular );
			this.Name = "AusstattungsFormular";
			this.Text = "Ausstattung";
			this.Controls.SetChildIndex ( this.tcFormular, 0 );
			this.Controls.SetChildIndex ( this.ucSuchPanel, 0 );
			this.Controls.SetChildIndex ( this.buErweitern, 0 );
			this.Controls.SetChildIndex ( this.buOK, 0 );
			this.Controls.SetChildIndex ( this.buAbbrechen, 0 );
			this.Controls.SetChildIndex ( this.toolBar, 0 );
			this.tcFormular.ResumeLayout ( false );
			this.tabAusstattung.ResumeLayout ( false );
			this.AusstattungGroupBox.ResumeLayout ( false );
			this.tabAusleihe.ResumeLayout ( false );
			this.AusleiheGroupBox.ResumeLayout ( false );
			this.ResumeLayout ( false );

		}
		#endregion
	}
}
