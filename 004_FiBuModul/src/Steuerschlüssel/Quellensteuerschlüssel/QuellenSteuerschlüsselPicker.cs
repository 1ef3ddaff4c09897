/*
 * Provides a WinForms picker for a tax key, chosen either through a search dialog or by typing a
 * key code. The selected key lives in one field that all setters and validation paths feed through
 * the QuellenSteuerschlüssel property. That property rejects the null key (unless allowed) and
 * locked keys, and raises OnAuswahlGeändert only when the selected ID actually changes. An ID of
 * -1 stands for no selection.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using DatabaseLibrary;
using WindowsControlLibrary.Belege;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.Misc;

namespace FiBuModul.Steuerschlüssel.Quellensteuerschlüssel
{
	public class QuellenSteuerschlüsselPicker : BasePicker
	{
		private Steuerschlüssel aktQuellenSteuerschlüssel;
		private bool isProtected;
		private SchlüsselArt quellenschlüsselart = SchlüsselArt.NullSchlüssel;
        private bool nullschlüsselZulässig;

        private System.ComponentModel.IContainer components;

		public QuellenSteuerschlüsselPicker()
			: base( false )
		{
			InitializeComponent();
		}

		/// <summary>
		/// Maps 0 to -1 so both mean "nothing selected"; reading returns -1 in that case.
		/// </summary>
		public override int DatensatzID
		{
			get
			{
				return QuellenStSchlID;
			}
			set
			{
				QuellenStSchlID = ( value == 0 ) ? -1 : value;
			}
		}

        public bool NullZulässig
        {
            get
            {
                return nullschlüsselZulässig;
            }
            set
            {
                nullschlüsselZulässig = value;
            }
        }

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public Steuerschlüssel QuellenSteuerschlüssel
		{
			get
			{
				return aktQuellenSteuerschlüssel;
			}
			set
			{
				// Compares by ID rather than reference, so assigning a fresh instance of the same
				// key raises no change event.
				bool changed = ( aktQuellenSteuerschlüssel == null && value != null ) ||
							   ( aktQuellenSteuerschlüssel != null && value == null ) ||
							   ( ( aktQuellenSteuerschlüssel != null && value != null ) && ( aktQuellenSteuerschlüssel.ID != value.ID ) );

				if ( value != null )
				{
                    // The null key is loaded on each non-null assignment. A rejected value only
                    // shows a notification and returns, leaving the previous key and text boxes
                    // unchanged.
                    if (NullZulässig == false && value.ID == Steuerschlüssel.SteuerschlüsselLaden(User.Current, Steuerschlüssel.NullSchlüsselNummer).ID)
                    {
                        ZephirEvents.Notification(Sprachtools.Translate("Der Nullschlüssel ist nicht zulässig."), Sprachtools.S_Achtung);
                        return;
                    }

					if ( value.Sperre == true )
					{
						ZephirEvents.Notification(Sprachtools.Translate("Der Steuerschlüssel ist gesperrt!"), Sprachtools.S_Achtung);
						return;
					}

					tbCode.Value = value.StSchlNr;
					tbBezeichnung.Text = value.Bezeichnung;
				}
				else
				{
					tbCode.Text = "";
					tbBezeichnung.Text = "";
				}

				// Reached only after the checks pass, so the field never holds a rejected key.
				aktQuellenSteuerschlüssel = value;
				if ( changed )
				{
					OnAuswahlGeändert();
				}
			}
		}

		public SchlüsselArt QuellenSchlüsselart
		{
			get { return quellenschlüsselart; }
			set { quellenschlüsselart = value; }
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public int QuellenStSchlID
		{
			get
			{
				if ( aktQuellenSteuerschlüssel != null )
				{
					return aktQuellenSteuerschlüssel.ID;
				}
				else
				{
					return -1;
				}
			}
			set
			{
				// Any ID except -1 builds a Steuerschlüssel, which then passes through the same
				// null-key and lock checks.
				QuellenSteuerschlüssel = ( value == -1 ) ? null : new Steuerschlüssel( User, value );
			}
		}
		/// <summary>
		/// Same as QuellenStSchlID, except that no selection yields 0 instead of -1.
		/// </summary>
		public int QuellenStSchlIDZumVergleich
		{
			get
			{
				if ( aktQuellenSteuerschlüssel != null )
				{
					return aktQuellenSteuerschlüssel.ID;
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Also disables the search button and removes the control from the tab order.
		/// </summary>
		public override bool Protected
		{
			get { return isProtected; }
			set
			{
				isProtected = value;
				buSuchen.Enabled = !isProtected;
				tbCode.Protected = isProtected;
				TabStop = !isProtected;
			}
		}

		/// <summary>
		/// Steuerschlüssel über Dialog Suchen
		/// </summary>
		protected override bool Suchen()
		{
			// The dialog starts from the typed code. It returns true on OK even if the property
			// setter then rejects the chosen key.
			using ( QuellenSteuerschlüsselDialog dlg = new QuellenSteuerschlüsselDialog(User ,true, tbCode.Text, false, 0) )
			{
				dlg.QuellenSchlüsselart = QuellenSchlüsselart;
				if ( dlg.ShowDialog( this ) == DialogResult.OK )
				{
					QuellenSteuerschlüssel = dlg.QuellenSteuerschlüssel;
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Steuerschlüssel über Code suchen
		/// </summary>
		protected override void PickerValidating()
		{
			// The key is reloaded only when the typed code differs from the current key. A code of
			// 0 clears the selection.
			if ( tbCode.Text != "" )
			{
				if ( aktQuellenSteuerschlüssel == null || tbCode.Value != aktQuellenSteuerschlüssel.StSchlNr )
				{
					if ( tbCode.Value == 0 )
					{
						QuellenSteuerschlüssel = null;
					}
					else
					{
						Steuerschlüssel pruef = Steuerschlüssel.SteuerschlüsselLaden( User, tbCode.Value, QuellenSchlüsselart );
                        // A key kind differing from the expected one is tolerated only when either
                        // side is NullSchlüssel. Unlike the property setter, these checks throw
                        // instead of notifying.
                        if (pruef.Schlüsselart != QuellenSchlüsselart && pruef.Schlüsselart != SchlüsselArt.NullSchlüssel && QuellenSchlüsselart != SchlüsselArt.NullSchlüssel)
						{
							throw new ApplicationException( Sprachtools.Translate( "Ungültige Schlüsselart! Prüfen Sie die Zugehörigkeit!" ) );
						}
						if ( pruef.Sperre == true )
						{
							throw new ApplicationException( Sprachtools.Translate( "Der Steuerschlüssel ist gesperrt!" ) );
						}

						QuellenSteuerschlüssel = pruef;
					}
				}
			}
			else
			{
				// Clears only if something was selected, so an empty box with no key raises no
				// event.
				if ( aktQuellenSteuerschlüssel != null )
				{
					QuellenSteuerschlüssel = null;
				}
			}
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.error)).BeginInit();
			this.SuspendLayout();
			// 
			// QuellenSteuerschlüsselPicker
			// 
			this.Name = "QuellenSteuerschlüsselPicker";
			((System.ComponentModel.ISupportInitialize)(this.error)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
