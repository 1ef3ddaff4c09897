using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DatabaseLibrary;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using WindowsControlLibrary.ZephirEinrichtung;

namespace WindowsControlLibrary.SpecialControls
{
	/// <summary>
	/// Reiter mit einem Textfeld (RTF) je Sprache eines MehrsprachenText; der erste Reiter "+"
	/// (tabPageNeu, TabPages[0]) legt eine weitere Sprache an, das Kontextmenü eines Reiters entfernt sie.
	/// Das Textfeld (Controls[0]) eines Sprachreiters trägt seinen SprachText im Tag.
	/// Speichern schreibt die Texte zurück und speichert den MehrsprachenText.
	/// </summary>
	public class MehrsprachenTextTab : TabControl, IProtectableControl, IContentchangeableControl
	{
		public event EventHandler ContentChanged;

		/// <summary>
		/// Der angezeigte Text (auch als Feld, wie die Masken ihn lesen).
		/// </summary>
		public MehrsprachenText mehrsprachenText;

		/// <summary>
		/// Der Reiter "+", der eine neue Sprache anlegt.
		/// </summary>
		public TabPage tabPageNeu;

		/// <summary>
		/// Reiter und Text einer gerade angelegten Sprache, damit eine zweite, synchron gehaltene
		/// Reiterleiste dieselbe Sprache anlegen kann.
		/// </summary>
		public TabPage tabpageneuSyn;
		public SprachText sprachtextneuSyn;

		/// <summary>
		/// Kontextmenü der Sprachreiter.
		/// </summary>
		public ContextMenu sprachTabContextMenu;

		/// <summary>
		/// Der zuletzt gewählte Sprachreiter.
		/// </summary>
		public int lastTabPageIndex;

		/// <summary>
		/// true: eine verbundene zweite Reiterleiste nicht mitschalten.
		/// </summary>
		public bool tabcontrolsnichtsynchronisieren;

		public bool isProtected;

		private User user;
		private bool laden;
		private bool plusGewählt;
		private Font fontVorgabe;
		private Color farbeVorgabe = Color.Empty;
		private readonly MenuItem miSpracheEntfernen;

		public MehrsprachenTextTab()
		{
			tabPageNeu = new TabPage("+");
			tabPageNeu.Name = "tabPageNeu";
			miSpracheEntfernen = new MenuItem(Sprachtools.Translate("Sprache entfernen"), delegate { AktuelleSpracheEntfernen(); });
			sprachTabContextMenu = new ContextMenu(new MenuItem[] { miSpracheEntfernen });
			sprachTabContextMenu.Popup += delegate { miSpracheEntfernen.Enabled = !isProtected && SelectedTab != null && SelectedTab != tabPageNeu && TabPages.Count > 2; };
			ControlGuid = Guid.Empty;
			TabPages.Add(tabPageNeu);
			SelectedIndexChanged += MehrsprachenTextTab_SelectedIndexChanged;
		}

		#region Eigenschaften

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MehrsprachenText MehrsprachenText
		{
			get { return mehrsprachenText; }
			set
			{
				mehrsprachenText = value;
				Aufbauen();
			}
		}

		/// <summary>
		/// Der Benutzer, dessen Verbindung die Sprachen liefert (null: der angemeldete). Solange
		/// kein Text gebunden ist, zeigen die Reiter dann die Sprache seines Mandanten (TabPages[1]).
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public User User
		{
			get { return user; }
			set
			{
				user = value;
				if (value != null && mehrsprachenText == null && TabPages.Count == 1)
					foreach (SprachText st in new MehrsprachenText(value, 0).Texte)
						NeuenSprachTabErzeugen(st.Sprache, st.Rtf, st);
			}
		}

		[DefaultValue(false)]
		public bool Protected
		{
			get { return isProtected; }
			set
			{
				isProtected = value;
				foreach (TabPage tp in TabPages)
				{
					RichTextBox rtb = Textfeld(tp);
					if (rtb != null)
						rtb.ReadOnly = value;
				}
			}
		}

		/// <summary>
		/// Kennung des Steuerelements für gespeicherte Einstellungen.
		/// </summary>
		public Guid ControlGuid { get; set; }

		/// <summary>
		/// Beim Neuaufbau den Fokus in das Textfeld setzen.
		/// </summary>
		[DefaultValue(false)]
		public bool StealFocusOnUpdate { get; set; }

		/// <summary>
		/// Farbpalette der Textfelder (null: Standard).
		/// </summary>
		[DefaultValue(null)]
		public RtfPalette PaletteMehrsprache { get; set; }

		/// <summary>
		/// Nur die Sprachen des Mandanten zur Auswahl anbieten.
		/// </summary>
		[DefaultValue(true)]
		public bool MandantenspracheModus { get; set; } = true;

		/// <summary>
		/// Schrift und Farbe, mit der die Textfelder beginnen (z.B.
		/// SchriftartVoreinstellungen.ArtikelTexte); gilt auch für die schon angelegten Reiter.
		/// </summary>
		public void FontVorgabe(SchriftartVoreinstellung voreinstellung)
		{
			if (voreinstellung == null)
				return;
			fontVorgabe = voreinstellung.Font;
			farbeVorgabe = voreinstellung.Farbe;
			foreach (TabPage tp in TabPages)
			{
				RichTextBox rtb = Textfeld(tp);
				if (rtb != null && rtb.TextLength == 0)
					VorgabeAnwenden(rtb);
			}
		}

		private void VorgabeAnwenden(RichTextBox rtb)
		{
			if (fontVorgabe != null)
				rtb.Font = fontVorgabe;
			if (!farbeVorgabe.IsEmpty)
				rtb.ForeColor = farbeVorgabe;
		}

		/// <summary>
		/// Die Schrift neuer Texte (null: die des Steuerelements).
		/// </summary>
		[DefaultValue(null)]
		public Font Vorgabeschrift
		{
			get { return fontVorgabe; }
			set { fontVorgabe = value; }
		}

		#endregion

		#region Aufbau

		/// <summary>
		/// Baut die Sprachreiter hinter "+" neu auf; der gewählte Reiter bleibt (die Masken wählen 1 für die erste Sprache).
		/// </summary>
		private void Aufbauen()
		{
			int gewählt = SelectedIndex;
			laden = true;
			SuspendLayout();
			try
			{
				for (int i = TabPages.Count - 1; i >= 0; i--)
					if (TabPages[i] != tabPageNeu)
						TabPages.RemoveAt(i);
				if (mehrsprachenText != null)
					foreach (SprachText st in mehrsprachenText.Texte)
						NeuenSprachTabErzeugen(st.Sprache, st.Rtf, st);
				SelectedIndex = Math.Min(Math.Max(gewählt, 0), TabPages.Count - 1);
				lastTabPageIndex = Math.Max(0, SelectedIndex);
			}
			finally
			{
				ResumeLayout();
				laden = false;
			}
			if (StealFocusOnUpdate)
				SelectRTB(1);
		}

		/// <summary>
		/// Legt den Reiter einer Sprache (hinter den anderen) mit ihrem Text an und liefert ihn.
		/// </summary>
		public TabPage NeuenSprachTabErzeugen(string sprache, string text, SprachText st)
		{
			TabPage tp = new TabPage(string.IsNullOrEmpty(sprache) ? Sprachtools.Translate("Sprache") : sprache);
			tp.Tag = st;
			tp.ContextMenu = sprachTabContextMenu;
			ZephirRichTextBox rtb = new ZephirRichTextBox();
			rtb.Tag = st;
			rtb.ContextMenu = new ContextMenu();
			rtb.Dock = DockStyle.Fill;
			rtb.BorderStyle = BorderStyle.None;
			rtb.ReadOnly = isProtected;
			VorgabeAnwenden(rtb);
			bool warLaden = laden;
			laden = true;
			if (!string.IsNullOrEmpty(text) && text.TrimStart().StartsWith(@"{\rtf", StringComparison.Ordinal))
			{
				try
				{
					rtb.Rtf = text;
					// Mono's RichTextBox makes the document's closing \par an empty last line (an empty text starts with a break)
					if (rtb.Text.EndsWith("\n"))
					{
						rtb.Select(rtb.TextLength - 1, 1);
						rtb.SelectedText = "";
					}
				}
				catch (ArgumentException)
				{
					rtb.Text = text;
				}
			}
			else
				rtb.Text = text ?? "";
			laden = warLaden;
			rtb.TextChanged += delegate
			{
				if (!laden)
					OnContentChanged();
			};
			tp.Controls.Add(rtb);
			TabPages.Add(tp);
			return tp;
		}

		private static RichTextBox Textfeld(TabPage tp)
		{
			if (tp == null)
				return null;
			foreach (Control c in tp.Controls)
				if (c is RichTextBox)
					return (RichTextBox)c;
			return null;
		}

		/// <summary>
		/// Wählt den Reiter mit der Nummer und setzt den Fokus in sein Textfeld.
		/// </summary>
		public void SelectRTB(int index)
		{
			if (index < 0 || index >= TabPages.Count || TabPages[index] == tabPageNeu)
				return;
			SelectedIndex = index;
			RichTextBox rtb = Textfeld(TabPages[index]);
			if (rtb != null && rtb.CanFocus)
				rtb.Focus();
		}

		#endregion

		#region Sprachen

		/// <summary>
		/// Bietet die Sprachen an, die noch keinen Text haben, und legt für die gewählte einen
		/// Reiter an (sprachtextneuSyn/tabpageneuSyn zeigen ihn). Ohne Texte (neuer Datensatz)
		/// beginnen die Reiter neu mit der Sprache des Mandanten; ein gebundener leerer Text bekommt
		/// sie selbst, damit sie mit seinem Datensatz gespeichert wird.
		/// </summary>
		public void NeueSprache()
		{
			if (mehrsprachenText == null || mehrsprachenText.Texte.Count == 0)
			{
				MehrsprachenText mandantensprache = new MehrsprachenText(user, 0);
				if (mehrsprachenText != null)
					foreach (SprachText st in mandantensprache.Texte)
						new SprachText(mehrsprachenText, st);
				MehrsprachenText = mehrsprachenText ?? mandantensprache;
				SelectedIndex = Math.Min(1, TabPages.Count - 1);
				return;
			}
			if (isProtected)
				return;
			List<KeyValuePair<int, string>> frei = FreieSprachen();
			if (frei.Count == 0)
			{
				MessageBox.Show(FindForm(), Sprachtools.Translate("Es sind bereits alle Sprachen vorhanden."), Sprachtools.S_Hinweis, MessageBoxButtons.OK, MessageBoxIcon.Information);
				SelectedIndex = lastTabPageIndex;
				return;
			}
			using (Form dialog = new Form())
			using (ListBox lbSprachen = new ListBox())
			using (Button buOk = new Button())
			using (Button buAbbrechen = new Button())
			{
				dialog.Text = Sprachtools.Translate("Neue Sprache");
				dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.MinimizeBox = false;
				dialog.MaximizeBox = false;
				dialog.ShowInTaskbar = false;
				dialog.ClientSize = new Size(240, 220);
				lbSprachen.SetBounds(8, 8, 224, 172);
				foreach (KeyValuePair<int, string> s in frei)
					lbSprachen.Items.Add(s.Value);
				lbSprachen.SelectedIndex = 0;
				buOk.Text = Sprachtools.Translate("OK");
				buOk.DialogResult = DialogResult.OK;
				buOk.SetBounds(76, 188, 75, 23);
				buAbbrechen.Text = Sprachtools.Translate("Abbrechen");
				buAbbrechen.DialogResult = DialogResult.Cancel;
				buAbbrechen.SetBounds(157, 188, 75, 23);
				lbSprachen.DoubleClick += delegate { dialog.DialogResult = DialogResult.OK; };
				dialog.Controls.AddRange(new Control[] { lbSprachen, buOk, buAbbrechen });
				dialog.AcceptButton = buOk;
				dialog.CancelButton = buAbbrechen;
				if (dialog.ShowDialog(FindForm()) != DialogResult.OK || lbSprachen.SelectedIndex < 0)
				{
					SelectedIndex = Math.Min(lastTabPageIndex, TabPages.Count - 1);
					return;
				}
				KeyValuePair<int, string> wahl = frei[lbSprachen.SelectedIndex];
				sprachtextneuSyn = new SprachText(mehrsprachenText, wahl.Key, wahl.Value);
				tabpageneuSyn = NeuenSprachTabErzeugen(wahl.Value, "", sprachtextneuSyn);
				SelectedTab = tabpageneuSyn;
				OnContentChanged();
			}
		}

		private List<KeyValuePair<int, string>> FreieSprachen()
		{
			List<KeyValuePair<int, string>> liste = new List<KeyValuePair<int, string>>();
			User u = user ?? User.Current;
			if (u == null || u.Datenbankverbindung == null)
				return liste;
			string sql = MandantenspracheModus
				? "SELECT s.glSprachID, s.aSprache FROM sprache s JOIN mandantensprache m ON m.SprachID=s.glSprachID ORDER BY s.aSprache"
				: "SELECT glSprachID, aSprache FROM sprache ORDER BY aSprache";
			using (IDataReaderEx dr = u.Datenbankverbindung.getResultReaderEx(sql))
			{
				while (dr.Read())
				{
					int id = dr.GetInt32("glSprachID");
					if (mehrsprachenText == null || !mehrsprachenText.Texte.Exists(st => st.SprachID == id))
						liste.Add(new KeyValuePair<int, string>(id, dr.GetString("aSprache")));
				}
			}
			return liste;
		}

		private void AktuelleSpracheEntfernen()
		{
			TabPage tp = SelectedTab;
			SprachText st = tp != null ? tp.Tag as SprachText : null;
			if (tp == null || tp == tabPageNeu || isProtected)
				return;
			if (st != null && mehrsprachenText != null)
				mehrsprachenText.Texte.Remove(st);
			TabPages.Remove(tp);
			lastTabPageIndex = 1;
			SelectedIndex = TabPages.Count > 1 ? 1 : -1;
			OnContentChanged();
		}

		/// <summary>
		/// Wechsel auf "+" (oder ein Klick auf das schon gewählte "+") legt eine neue Sprache an; sonst merkt er sich den Reiter.
		/// </summary>
		public void MehrsprachenTextTab_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (laden)
				return;
			if (SelectedTab == tabPageNeu)
			{
				// erst nach den Handlern der Maske (OnSelectedIndexChanged): legt deren eigener Dialog die
				// Sprache an, ist "+" nicht mehr gewählt
				plusGewählt = true;
			}
			else if (SelectedIndex >= 0)
				lastTabPageIndex = SelectedIndex;
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (!plusGewählt)
				return;
			plusGewählt = false;
			if (SelectedTab != tabPageNeu)
				return;
			if (!isProtected)
				NeueSprache();
			else if (TabPages.Count > 1)
				SelectedIndex = Math.Max(lastTabPageIndex, 1);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			bool plusWarGewählt = SelectedTab == tabPageNeu;
			base.OnMouseDown(e);
			if (plusWarGewählt && SelectedTab == tabPageNeu && !isProtected && e.Button == MouseButtons.Left && GetTabRect(TabPages.IndexOf(tabPageNeu)).Contains(e.Location))
				NeueSprache();
		}

		#endregion

		#region Speichern

		/// <summary>
		/// Schreibt die Texte der Reiter in den MehrsprachenText (ohne zu speichern).
		/// </summary>
		public void SpeichernVorbereiten()
		{
			if (mehrsprachenText == null)
				return;
			foreach (TabPage tp in TabPages)
			{
				SprachText st = tp.Tag as SprachText;
				RichTextBox rtb = Textfeld(tp);
				if (st != null && rtb != null)
					st.Rtf = rtb.Text.Trim().Length == 0 ? "" : rtb.Rtf;
			}
		}

		/// <summary>
		/// Schreibt die Texte zurück und speichert den MehrsprachenText.
		/// </summary>
		public void Speichern()
		{
			if (mehrsprachenText == null)
				return;
			SpeichernVorbereiten();
			mehrsprachenText.Save();
		}

		protected virtual void OnContentChanged()
		{
			if (ContentChanged != null)
				ContentChanged(this, EventArgs.Empty);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				sprachTabContextMenu.Dispose();
			base.Dispose(disposing);
		}
	}
}
