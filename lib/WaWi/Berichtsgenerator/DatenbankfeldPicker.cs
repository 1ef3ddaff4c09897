using System;
using System.ComponentModel;
using System.Windows.Forms;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.BaseControls;

namespace WaWi.Berichtsgenerator
{
	/// <summary>
	/// Auswahl eines Datenbankfeldes eines Berichts (Suchbedingung, Sortierung): die Liste zeigt die Felder
	/// aller Tabellen des Berichts (Datenbankfelder, seine TableJoins) als "Tabelle (Kürzel): Feld";
	/// AuswahlGeändert meldet, wenn ein anderes Feld gewählt wird.
	/// </summary>
	public class DatenbankfeldPicker : ZephirUserControl
	{
		/// <summary>
		/// Ein Eintrag der Liste: das Feld und sein Text.
		/// </summary>
		private class FeldEintrag
		{
			public readonly BoundBenutzerlistenFeld Feld;

			public FeldEintrag(BoundBenutzerlistenFeld Feld)
			{
				this.Feld = Feld;
			}

			public override string ToString()
			{
				return string.Format("{0} ({1}): {2}", Feld.TableJoin.ToString(), Feld.TableJoin.Tabelle.Table.Alias, Feld.FriendlyNameÜbersetzt);
			}
		}

		private ZephirComboBox cobFelder;
		private TableJoinCollection datenbankfelder;
		private bool laden = false;

		/// <summary>
		/// Ein anderes Feld wurde gewählt (durch den Benutzer oder durch BenutzerlistenFeld).
		/// </summary>
		public event EventHandler AuswahlGeändert;

		public DatenbankfeldPicker()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Die Tabellen (Verknüpfungen) des Berichts, deren Felder angeboten werden; die Auswahl geht dabei
		/// verloren.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TableJoinCollection Datenbankfelder
		{
			get { return datenbankfelder; }
			set
			{
				datenbankfelder = value;
				laden = true;
				try
				{
					cobFelder.Items.Clear();
					if (datenbankfelder != null)
					{
						foreach (TableJoin tj in datenbankfelder)
						{
							if (tj.Tabelle == null)
								continue;
							foreach (WaWi.Berichtsgenerator.BenutzerlistenFeld f in WaWi.Berichtsgenerator.BenutzerlistenFeld.ListBoundFields(tj))
							{
								BoundBenutzerlistenFeld b = f as BoundBenutzerlistenFeld;
								if (b != null)
									cobFelder.Items.Add(new FeldEintrag(b));
							}
						}
					}
				}
				finally
				{
					laden = false;
				}
			}
		}

		/// <summary>
		/// Das gewählte Feld (null: keines). Ein gesetztes Feld wird in der Liste gewählt (gleiche Tabelle
		/// und gleiches Feld); steht es nicht darin, wird es aufgenommen.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public BoundBenutzerlistenFeld BenutzerlistenFeld
		{
			get
			{
				FeldEintrag e = cobFelder.SelectedItem as FeldEintrag;
				return e == null ? null : e.Feld;
			}
			set
			{
				if (value == null)
				{
					cobFelder.SelectedIndex = -1;
					return;
				}
				foreach (FeldEintrag e in cobFelder.Items)
				{
					if (e.Feld.Equals(value) && e.Feld.TableJoin.ID == value.TableJoin.ID)
					{
						cobFelder.SelectedItem = e;
						return;
					}
				}
				cobFelder.SelectedIndex = cobFelder.Items.Add(new FeldEintrag(value));
			}
		}

		public override bool Protected
		{
			get { return base.Protected; }
			set
			{
				base.Protected = value;
				cobFelder.Enabled = !value;
			}
		}

		private void cobFelder_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!laden && AuswahlGeändert != null)
				AuswahlGeändert(this, EventArgs.Empty);
		}

		private void InitializeComponent()
		{
			this.cobFelder = new WindowsControlLibrary.BaseControls.ZephirComboBox();
			this.SuspendLayout();
			// 
			// cobFelder
			// 
			this.cobFelder.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cobFelder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cobFelder.Location = new System.Drawing.Point(0, 0);
			this.cobFelder.Name = "cobFelder";
			this.cobFelder.Size = new System.Drawing.Size(200, 21);
			this.cobFelder.TabIndex = 0;
			this.cobFelder.SelectedIndexChanged += new System.EventHandler(this.cobFelder_SelectedIndexChanged);
			// 
			// DatenbankfeldPicker
			// 
			this.Controls.Add(this.cobFelder);
			this.Name = "DatenbankfeldPicker";
			this.Size = new System.Drawing.Size(200, 21);
			this.ResumeLayout(false);
		}
	}
}
