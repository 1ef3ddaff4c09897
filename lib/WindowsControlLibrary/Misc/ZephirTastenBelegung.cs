using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace WindowsControlLibrary.Misc
{
	/// <summary>
	/// Welche Taste welche Aktion auslöst. Jede Maske fragt in ProcessCmdKey GetKey(aktion) ab,
	/// damit alle Masken dieselben Tasten verwenden. Aktionen ohne eigene Taste liefern Keys.None.
	/// </summary>
	public static class ZephirTastenBelegung
	{
		private static readonly Dictionary<ZephirKeyActions, Keys> belegung = new Dictionary<ZephirKeyActions, Keys>
		{
			{ ZephirKeyActions.Save, Keys.F2 },
			{ ZephirKeyActions.Speichern, Keys.F2 },
			{ ZephirKeyActions.Verbuchen, Keys.F2 },
			{ ZephirKeyActions.Ausführen, Keys.F2 },
			{ ZephirKeyActions.Neu, Keys.F7 },
			{ ZephirKeyActions.DataNew, Keys.F7 },
			{ ZephirKeyActions.DatensatzNeu, Keys.F7 },
			{ ZephirKeyActions.NEW, Keys.F7 },
			{ ZephirKeyActions.CreateNew, Keys.F7 },
			{ ZephirKeyActions.NeuErstellen, Keys.F7 },
			{ ZephirKeyActions.Bearbeiten, Keys.F4 },
			{ ZephirKeyActions.Edit, Keys.F4 },
			{ ZephirKeyActions.DataEdit, Keys.F4 },
			{ ZephirKeyActions.BearbeitungModus, Keys.F4 },
			{ ZephirKeyActions.Löschen, Keys.F8 },
			{ ZephirKeyActions.Loeschen, Keys.F8 },
			{ ZephirKeyActions.DataLoesch, Keys.F8 },
			{ ZephirKeyActions.Delete, Keys.F8 },
			{ ZephirKeyActions.DELETE, Keys.F8 },
			{ ZephirKeyActions.Entfernen, Keys.F8 },
			{ ZephirKeyActions.ItemLoeschen, Keys.F8 },
			{ ZephirKeyActions.PositionLöschen, Keys.F8 },
			{ ZephirKeyActions.Drucken, Keys.Control | Keys.P },
			{ ZephirKeyActions.Print, Keys.Control | Keys.P },
			{ ZephirKeyActions.Ausdrucken, Keys.Control | Keys.P },
			{ ZephirKeyActions.KeyToolbarPrint, Keys.Control | Keys.P },
			{ ZephirKeyActions.F9_Drucken, Keys.F9 },
			{ ZephirKeyActions.F10_DruckeinrichtungAnzeigen, Keys.F10 },
			{ ZephirKeyActions.Refresh, Keys.F5 },
			{ ZephirKeyActions.Aktualisieren, Keys.F5 },
			{ ZephirKeyActions.ListenUpdate, Keys.F5 },
			{ ZephirKeyActions.OnActualize, Keys.F5 },
			{ ZephirKeyActions.Suche, Keys.F3 },
			{ ZephirKeyActions.Suchen, Keys.F3 },
			{ ZephirKeyActions.Search, Keys.F3 },
			{ ZephirKeyActions.Suche_Starten, Keys.F3 },
			{ ZephirKeyActions.PickerSuche, Keys.F3 },
			{ ZephirKeyActions.DirekteSuche, Keys.Control | Keys.Enter },
			{ ZephirKeyActions.ListenSucheErweitert, Keys.Control | Keys.F3 },
			{ ZephirKeyActions.OK, Keys.Control | Keys.Enter },
			{ ZephirKeyActions.OKSpeichern, Keys.Control | Keys.Enter },
			{ ZephirKeyActions.ButtonOk, Keys.Control | Keys.Enter },
			{ ZephirKeyActions.Ok, Keys.Control | Keys.Enter },
			{ ZephirKeyActions.F_OK, Keys.Control | Keys.Enter },
			{ ZephirKeyActions.AcceptDialog, Keys.Control | Keys.Enter },
			{ ZephirKeyActions.Übernehmen, Keys.Control | Keys.Enter },
			{ ZephirKeyActions.Apply, Keys.Control | Keys.Enter },
			{ ZephirKeyActions.Bestätigen, Keys.Control | Keys.Enter },
			{ ZephirKeyActions.Submit, Keys.Control | Keys.Enter },
			{ ZephirKeyActions.Enter, Keys.Enter },
			{ ZephirKeyActions.EnterForNewline, Keys.Enter },
			{ ZephirKeyActions.EnterToAdvance, Keys.Enter },
			{ ZephirKeyActions.EnterAction, Keys.Enter },
			{ ZephirKeyActions.Cancel, Keys.Escape },
			{ ZephirKeyActions.Escape, Keys.Escape },
			{ ZephirKeyActions.ESC, Keys.Escape },
			{ ZephirKeyActions.CANCEL, Keys.Escape },
			{ ZephirKeyActions.Abbruch, Keys.Escape },
			{ ZephirKeyActions.Abbrechen, Keys.Escape },
			{ ZephirKeyActions.dlgCancel, Keys.Escape },
			{ ZephirKeyActions.Verwerfen, Keys.Escape },
			{ ZephirKeyActions.Schliessen, Keys.Control | Keys.F4 },
			{ ZephirKeyActions.Schließen, Keys.Control | Keys.F4 },
			{ ZephirKeyActions.Close, Keys.Control | Keys.F4 },
			{ ZephirKeyActions.DatensatzSchliessen, Keys.Control | Keys.F4 },
			{ ZephirKeyActions.Hilfe, Keys.F1 },
			{ ZephirKeyActions.Help, Keys.F1 },
			{ ZephirKeyActions.HandBuch, Keys.F1 },
			{ ZephirKeyActions.Überführen, Keys.F11 },
			{ ZephirKeyActions.ÜbernehmeÜberführen, Keys.F11 },
			{ ZephirKeyActions.Uberfuhren, Keys.F11 },
			{ ZephirKeyActions.Belegüberführung, Keys.F11 },
			{ ZephirKeyActions.TransferToNextDoc, Keys.F11 },
			{ ZephirKeyActions.Kopieren, Keys.Control | Keys.K },
			{ ZephirKeyActions.PositionKopieren, Keys.Control | Keys.K },
			{ ZephirKeyActions.ZeileEinfügen, Keys.Insert },
			{ ZephirKeyActions.Insert, Keys.Insert },
			{ ZephirKeyActions.DatensatzEinfuegen, Keys.Insert },
			{ ZephirKeyActions.ZeileLöschen, Keys.Control | Keys.Delete },
			{ ZephirKeyActions.Entf, Keys.Delete },
			{ ZephirKeyActions.FeldInhaltLöschen, Keys.Shift | Keys.Delete },
			{ ZephirKeyActions.PageUp, Keys.PageUp },
			{ ZephirKeyActions.PageDown, Keys.PageDown },
			{ ZephirKeyActions.ListViewPageUp, Keys.PageUp },
			{ ZephirKeyActions.ListViewPageDown, Keys.PageDown },
			{ ZephirKeyActions.VorherigeSeite, Keys.Control | Keys.PageUp },
			{ ZephirKeyActions.NächsteSeite, Keys.Control | Keys.PageDown },
			{ ZephirKeyActions.Next, Keys.Control | Keys.Right },
			{ ZephirKeyActions.Prev, Keys.Control | Keys.Left },
			{ ZephirKeyActions.NextAlternate, Keys.Alt | Keys.Right },
			{ ZephirKeyActions.PrevAlternate, Keys.Alt | Keys.Left },
			{ ZephirKeyActions.PositionNachObenVerschieben, Keys.Control | Keys.Up },
			{ ZephirKeyActions.PositionNachUntenVerschieben, Keys.Control | Keys.Down },
			{ ZephirKeyActions.TreeListViewMoveItemUp, Keys.Control | Keys.Up },
			{ ZephirKeyActions.TreeListViewMoveItemDown, Keys.Control | Keys.Down },
			{ ZephirKeyActions.ListViewMoveUp2, Keys.Control | Keys.Up },
			{ ZephirKeyActions.ListViewMoveDown2, Keys.Control | Keys.Down },
			{ ZephirKeyActions.ArbeitsgangNachObenVerschieben2, Keys.Control | Keys.Up },
			{ ZephirKeyActions.ArbeitsgangNachUntenVerschieben2, Keys.Control | Keys.Down },
			{ ZephirKeyActions.F2, Keys.F2 },
			{ ZephirKeyActions.F3, Keys.F3 },
			{ ZephirKeyActions.F4, Keys.F4 },
			{ ZephirKeyActions.F7, Keys.F7 },
			{ ZephirKeyActions.FunctionF9, Keys.F9 },
			{ ZephirKeyActions.FunctionF10, Keys.F10 },
			{ ZephirKeyActions.Rückgängig, Keys.Control | Keys.Z },
			{ ZephirKeyActions.Wiederherstellen, Keys.Control | Keys.Y },
			{ ZephirKeyActions.PickerÖffnen, Keys.Alt | Keys.Down },
			{ ZephirKeyActions.Schnelldruck, Keys.Control | Keys.Shift | Keys.P },
			{ ZephirKeyActions.Printmenu, Keys.Alt | Keys.P },
			{ ZephirKeyActions.SpeichernUndSchließen, Keys.Shift | Keys.F12 },
			{ ZephirKeyActions.SpeichernSchliessen, Keys.Shift | Keys.F12 },
			{ ZephirKeyActions.Listenwechsel, Keys.Control | Keys.Tab },
			{ ZephirKeyActions.Wechseln, Keys.Control | Keys.Tab },
			{ ZephirKeyActions.SwitchFields, Keys.Control | Keys.Tab },
			{ ZephirKeyActions.FokusÄndern, Keys.Control | Keys.Tab },
		};

		/// <summary>
		/// Die Taste (mit Umschalttasten) der Aktion "aktion", Keys.None wenn sie keine hat.
		/// </summary>
		public static Keys GetKey(ZephirKeyActions aktion)
		{
			Keys key;
			lock (belegung)
			{
				if (belegung.TryGetValue(aktion, out key))
					return key;
			}
			return Keys.None;
		}

		/// <summary>
		/// Beim Start (Program.Main): Tasten, denen Mono keinen Tastencode gibt (die Windows-Taste, die Menütaste),
		/// erreichen keine Maske. Mono liefert sie als Keys.None, den Wert, den GetKey für jede Aktion ohne Taste gibt:
		/// die Abfragen der Masken (keyData == GetKey(aktion)) lösten sonst diese Aktionen aus. Unter .NET hat jede Taste
		/// einen Code.
		/// </summary>
		public static void TastenOhneCodeVerwerfen()
		{
			Application.AddMessageFilter(new TastenOhneCodeFilter());
		}

		private sealed class TastenOhneCodeFilter : IMessageFilter
		{
			public bool PreFilterMessage(ref Message m)
			{
				// WM_KEYDOWN, WM_KEYUP, WM_SYSKEYDOWN, WM_SYSKEYUP ohne Tastencode
				return (m.Msg == 0x100 || m.Msg == 0x101 || m.Msg == 0x104 || m.Msg == 0x105) && m.WParam == IntPtr.Zero;
			}
		}

		/// <summary>
		/// Beim Start (Program.Main): Monos MessageBox wählt ihre Knöpfe auch mit Buchstaben (Y, N, A, R, I); bei "i" fragt sie
		/// ihren dritten Knopf nach "Ignore", den eine Meldung mit weniger Knöpfen nicht hat: die NullReferenceException beendete
		/// das Programm. Ein "i" an eine Meldung ohne Ignorieren-Knopf wird verworfen; jeder andere Buchstabe wählt wie bisher
		/// seinen Knopf oder nichts. Unter .NET ist die MessageBox kein Formular des Programms, der Filter greift dort nie.
		/// </summary>
		public static void MeldungsBuchstabenOhneKnopfVerwerfen()
		{
			Application.AddMessageFilter(new MeldungsBuchstabenFilter());
		}

		private sealed class MeldungsBuchstabenFilter : IMessageFilter
		{
			public bool PreFilterMessage(ref Message m)
			{
				// WM_CHAR, WM_SYSCHAR "i" oder "I"
				if ((m.Msg != 0x102 && m.Msg != 0x106) || char.ToUpperInvariant((char)(int)m.WParam) != 'I')
					return false;
				Control ziel = Control.FromHandle(m.HWnd);
				Form box = ziel == null ? null : ziel.FindForm();
				return box != null && box.GetType().DeclaringType == typeof(MessageBox) && !box.Controls.OfType<Button>().Any(b => b.Text == "Ignore");
			}
		}

		/// <summary>
		/// Belegt die Aktion "aktion" mit der Taste "key" (Keys.None entfernt die Belegung).
		/// </summary>
		public static void SetKey(ZephirKeyActions aktion, Keys key)
		{
			lock (belegung)
			{
				if (key == Keys.None)
					belegung.Remove(aktion);
				else
					belegung[aktion] = key;
			}
		}

		/// <summary>
		/// Alt+1 ... Alt+9 wählen die Registerkarten einer Maske: gibt den Index der Karte zurück
		/// (0 für Alt+1), -1 bei jeder anderen Taste.
		/// </summary>
		public static int GetTabPageSelection(Keys keyData)
		{
			if ((keyData & Keys.Modifiers) != Keys.Alt)
				return -1;
			Keys code = keyData & Keys.KeyCode;
			if (code >= Keys.D1 && code <= Keys.D9)
				return code - Keys.D1;
			if (code >= Keys.NumPad1 && code <= Keys.NumPad9)
				return code - Keys.NumPad1;
			return -1;
		}
	}
}
