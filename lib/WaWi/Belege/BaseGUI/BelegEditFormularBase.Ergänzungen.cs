using System;
using System.ComponentModel;
using WaWi.Belege.Base;
using WaWi.Belege.Interfaces;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;

namespace WaWi.Belege.BaseGUI
{
	/// <summary>
	/// Glieder des Bearbeitungsformulars, die die Teildateien nutzen und die nur die ältere Kopie
	/// (BelegeModul) hält; von dort übernommen.
	/// </summary>
	public partial class BelegEditFormularBase
	{
		/// <summary>Wird gesetzt, solange das Formular schließt.</summary>
		private bool isClosing;

		/// <summary>Der bearbeitete Beleg.</summary>
		public BelegBase Beleg
		{
			get { return beleg; }
		}

		/// <summary>Die Positionsliste (das Formular hat eine).</summary>
		protected BelegPositionenListView CurrentPositionenListview
		{
			get { return lvPositionen; }
		}

		/// <summary>Kurzbezeichnung der Anzeigewährung: Belegwährung oder Mandantenwährung.</summary>
		private string WährungAnzeige
		{
			get { return (beleg.DruckInBelegwährung ? beleg.Währung.Kurzbez : User.Current.Mandant.Währung.Kurzbez); }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		private bool AllowDropPos
		{
			get { return lvPositionen.AllowDrop; }
			set
			{
				try
				{
					if (lvPositionen.AllowDrop != value)
						lvPositionen.AllowDrop = value;
				}
				catch (Exception e)
				{
					ZephirEvents.Notification(e.ToString());
				}
			}
		}

		/// <summary>Die im ListView ausgewählte Position, oder null.</summary>
		private IPosition AusgewähltePosition
		{
			get
			{
				if (lvPositionen.SelectedIndices.Count == 0)
					return null;
				else
					return (lvPositionen.Items[lvPositionen.SelectedIndices[0]]).Tag as IPosition;
			}
		}

		/// <summary>Die im ListView ausgewählte Artikelposition, oder null.</summary>
		private IArtikelPosition AusgewählteArtikelPosition
		{
			get
			{
				if (lvPositionen.SelectedIndices.Count == 0)
					return null;
				else
					return (lvPositionen.Items[lvPositionen.SelectedIndices[0]]).Tag as IArtikelPosition;
			}
		}

		/// <summary>Setzt den Index, an dem neue Positionen eingefügt werden.</summary>
		private void EinfügeindexSetzen(int Index)
		{
			einfügeIndex = Index;
		}
	}
}
