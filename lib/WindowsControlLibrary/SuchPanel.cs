using System;
using System.ComponentModel;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls.ListViewControl;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;

namespace WindowsControlLibrary
{
	/// <summary>
	/// Grundlage der Suchpanels (…SuchPanel) links in den Listenmasken: Suchfeld, Auswahl der
	/// Suchfelder und die Ergebnisliste (ActiveListView). Die abgeleitete Klasse füllt die
	/// Liste in SucheBeginnen(); Eingaben lösen die Suche über OnBenutzereingabe nach einer
	/// kurzen Verzögerung aus, wenn AutomatischeSuche gesetzt ist.
	/// </summary>
	public class SuchPanel : UserControl
	{
		/// <summary>
		/// Verzögerung zwischen dem letzten Tastendruck und der Suche (ms).
		/// </summary>
		private const int Suchverzögerung = 400;

		protected User user;
		protected DB_Connection dbConn;
		protected bool isLoading = true;

		protected bool automatischeSuche = true;
		private bool sucheBeimStart;
		private bool sucheNachInitialisierung;
		private bool extended;
		private int schmaleBreite;
		private string knopfText;
		private bool protectedSperre;
		private bool noAutoFocus;
		private readonly Timer suchTimer;

		/// <summary>
		/// Die Tooltips der Eingabefelder des Panels.
		/// </summary>
		protected ToolTip toolTip;

		/// <summary>
		/// Wird ausgelöst, wenn das Panel erweitert oder verkleinert wurde.
		/// </summary>
		public event EventHandler ExtendedChanged;

		public SuchPanel()
		{
			suchTimer = new Timer();
			suchTimer.Interval = Suchverzögerung;
			suchTimer.Tick += new EventHandler(suchTimer_Tick);
			toolTip = new ToolTip();
			// searches run on the logged-in user's connection unless User or the panel sets another
			user = User.Current;
			dbConn = User.Current != null ? User.Current.Datenbankverbindung : null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				suchTimer.Stop();
				suchTimer.Dispose();
				toolTip.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Eigenschaften

		/// <summary>
		/// Der Benutzer, mit dessen Verbindung gesucht wird (ohne Angabe der angemeldete).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual User User
		{
			get { return user ?? User.Current; }
			set
			{
				user = value;
				dbConn = value == null ? null : value.Datenbankverbindung;
			}
		}

		/// <summary>
		/// Die Liste, in der das Suchergebnis steht.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual ZephirListView ActiveListView
		{
			get { return null; }
		}

		/// <summary>
		/// Die Ergebnislisten des Panels, die gerade gelten (die abgeleitete Klasse blendet welche ein und aus).
		/// </summary>
		protected System.Collections.Generic.List<ZephirListView> ListViews { get; } = new System.Collections.Generic.List<ZephirListView>();

		/// <summary>
		/// Ob jede Eingabe (nach kurzer Verzögerung) die Suche auslöst.
		/// </summary>
		[DefaultValue(true)]
		public virtual bool AutomatischeSuche
		{
			get { return automatischeSuche; }
			set { automatischeSuche = value; }
		}

		/// <summary>
		/// Ob beim Anzeigen des Panels gleich gesucht wird.
		/// </summary>
		[DefaultValue(false)]
		public virtual bool SucheBeimStart
		{
			get { return sucheBeimStart; }
			set { sucheBeimStart = value; }
		}

		/// <summary>
		/// Ob nach dem Aufbau des Panels (OnLoad) gesucht wird, auch ohne SucheBeimStart.
		/// </summary>
		[DefaultValue(false)]
		public bool SucheNachIntialisierung
		{
			get { return sucheNachInitialisierung; }
			set { sucheNachInitialisierung = value; }
		}

		/// <summary>
		/// Ob das Panel erweitert (mit allen Suchoptionen) angezeigt wird.
		/// </summary>
		[DefaultValue(false)]
		public bool Extended
		{
			get { return extended; }
			set
			{
				if (extended == value)
					return;
				extended = value;
				if (ExtendedChanged != null)
					ExtendedChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// true: das Panel bleibt bedienbar, auch wenn die Maske gesperrt ist (Bearbeitungsmodus).
		/// </summary>
		[DefaultValue(false)]
		public bool ProtectedSperre
		{
			get { return protectedSperre; }
			set { protectedSperre = value; }
		}

		/// <summary>
		/// true: die Ergebnisliste nimmt sich den Fokus nicht, wenn die Maus darüber fährt (z.B.
		/// solange eine Rückfrage offen ist).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool NoAutoFocus
		{
			get { return noAutoFocus; }
			set
			{
				noAutoFocus = value;
				ZephirListView liste = ActiveListView;
				if (liste != null)
					liste.NoAutoFocus = value;
			}
		}

		#endregion

		#region Überschreibbare Methoden

		/// <summary>
		/// Sucht mit den aktuellen Eingaben und füllt ActiveListView.
		/// </summary>
		public virtual void SucheBeginnen()
		{
		}

		/// <summary>
		/// Sucht wie SucheBeginnen, aber einschließlich der Fremdleistungsartikel (nur Panels,
		/// die Artikel zeigen, unterscheiden das; alle anderen suchen wie sonst).
		/// </summary>
		public virtual void SucheBeginnenMitFremdleistungsartikeln()
		{
			SucheBeginnen();
		}

		/// <summary>
		/// Setzt den Fokus in das Suchfeld.
		/// </summary>
		public virtual void SuchfeldFokussieren()
		{
		}

		/// <summary>
		/// Schaltet zwischen den Listen des Panels um (z.B. Registerkarten).
		/// </summary>
		public virtual void Listenwechsel()
		{
		}

		/// <summary>
		/// Erweitert das Panel oder nimmt die Erweiterung zurück.
		/// </summary>
		public virtual void Erweitern()
		{
			Extended = !Extended;
		}

		#endregion

		/// <summary>
		/// Schaltet Extended um: erweitert reicht das Panel über die Maske daneben bis an den rechten Rand
		/// seines Containers, so dass seine erweiterten Felder rechts zu sehen sind; verringert hat es wieder
		/// seine Breite. Der Knopf "knopf" zeigt erweitert "Verringern", verringert wieder seine Aufschrift (z.B. "Erweitert").
		/// </summary>
		protected void OnErweitern(Control knopf)
		{
			Extended = !Extended;
			if (Extended && Parent != null)
			{
				schmaleBreite = Width;
				Width = Math.Max(Width, Parent.ClientSize.Width - Left);
				if (Dock == DockStyle.None)
					BringToFront();
			}
			else if (!Extended && schmaleBreite > 0)
				Width = schmaleBreite;
			if (knopf != null && Extended)
			{
				knopfText = knopf.Text;
				knopf.Text = Sprachtools.Translate("Verringern");
			}
			else if (knopf != null && knopfText != null)
				knopf.Text = knopfText;
		}

		/// <summary>
		/// Hält die verzögerte Suche an (eine Eingabe, die noch auf ihre Suche wartet, löst keine mehr aus).
		/// </summary>
		public void StopTimer()
		{
			suchTimer.Stop();
		}

		/// <summary>
		/// Für die Ereignisse der Suchfelder: ein Textfeld löst die Suche nach der Verzögerung
		/// aus, jedes andere Steuerelement sofort; während des Aufbaus (isLoading) und ohne
		/// AutomatischeSuche nichts.
		/// </summary>
		protected void OnBenutzereingabe(object sender, EventArgs e)
		{
			if (isLoading || !AutomatischeSuche)
				return;
			suchTimer.Stop();
			if (sender is TextBoxBase)
				suchTimer.Start();
			else
				SucheBeginnen();
		}

		/// <summary>
		/// Sucht, wenn AutomatischeSuche gesetzt ist.
		/// </summary>
		protected void SucheBeginnenBeiAutoSuche()
		{
			if (AutomatischeSuche)
				SucheBeginnen();
		}

		/// <summary>
		/// Wählt den ersten Eintrag von "listView", wenn keiner gewählt ist.
		/// </summary>
		/// <summary>
		/// Zeichnet die Zeile neu, damit ihre angepassten Spalten die aktuellen Werte zeigen.
		/// </summary>
		protected void RefreshCustomColumns(ListViewItem Zeile)
		{
			if (Zeile.ListView != null)
				Zeile.ListView.RedrawItems(Zeile.Index, Zeile.Index, true);
		}

		protected internal void EnsureListViewSelected(ListView listView)
		{
			if (listView == null || listView.Items.Count == 0 || listView.SelectedItems.Count > 0)
				return;
			listView.Items[0].Selected = true;
			listView.Items[0].Focused = true;
		}

		/// <summary>
		/// Zeigt die Zahl der Treffer in "anzeige" an.
		/// </summary>
		protected void DisplayResultStatus(Control anzeige, int anzahl)
		{
			if (anzeige == null)
				return;
			anzeige.Text = anzahl == 1 ? Sprachtools.Translate("1 Eintrag gefunden") : Sprachtools.Translate("{0} Einträge gefunden", anzahl);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			isLoading = false;
			if (!DesignMode && (SucheBeimStart || SucheNachIntialisierung))
				SucheBeginnen();
		}

		private void suchTimer_Tick(object sender, EventArgs e)
		{
			suchTimer.Stop();
			if (!IsDisposed)
				SucheBeginnen();
		}
	}
}
