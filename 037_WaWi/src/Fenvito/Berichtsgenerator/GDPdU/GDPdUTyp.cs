/*
 * Defines the common shape of a GDPdU export table. The base class holds the file name and
 * Datenträgernummer, declares the type list, header, row and descriptive texts each subclass
 * supplies, and offers a quoting helper and a way to join two table arrays. AbstrakteGDPdUTabelle
 * takes its header, format and texts once in its constructor, produces no rows, has no selectable
 * columns and nothing to reset.
 */
using System;
namespace Fenvito.Berichtsgenerator.GDPdU {
	public abstract class GDPdUTabelle {
		/// <summary>
		/// Wraps text in double quotes after turning carriage returns, line feeds and tabs into
		/// spaces and each double quote into two single quotes, so the value stays on one line. For
		/// example, a"b followed by a line feed and c becomes "a''b c". text must not be null.
		/// </summary>
		public string ReplaceInvalidChars(string text) {
			return "\"" + text.Replace("\r", " ").Replace("\n", " ").Replace("\t", " ").Replace("\r", " ").Replace("\"", "''") + "\"";
		}

		protected string url = "";
		protected string datenträgernummer = "";

		protected GDPdUTabelle() {
		}

		public virtual string URL {
			get { return url; }
			set { url = value; }
		}

		public virtual string Datenträgernummer {
			get { return datenträgernummer; }
			set { datenträgernummer = value; }
		}

		public abstract string Format { get; }
		public abstract string Header { get; }
		public abstract string Row { get; }
		public abstract string Bezeichnung { get; }
		public abstract string Beschreibung { get; }

		public abstract void ResetValues();
		public abstract System.Collections.ICollection ListViewItems { get; set; }

		/// <summary>
		/// When one array is null or empty, the other is returned itself rather than copied.
		/// Otherwise a new array holds a's items followed by b's, so a of length 2 and b of length
		/// 1 give three items, with b[0] at index 2.
		/// </summary>
		public static GDPdUTabelle[] Concat(GDPdUTabelle[] a, GDPdUTabelle[] b) {
			if (a == null && b == null) {
				return new GDPdUTabelle[0];
			} else if (a == null || a.Length == 0) {
				return b;
			} else if (b == null || b.Length == 0) {
				return a;
			}
			GDPdUTabelle[] c = new GDPdUTabelle[a.Length + b.Length];
			for (int i = 0; i < a.Length; i++) {
				c[i] = a[i];
			}
			for (int i = 0; i < b.Length; i++) {
				c[i + a.Length] = b[i];
			}
			return c;
		}
	}

	public class AbstrakteGDPdUTabelle : GDPdUTabelle {
		public AbstrakteGDPdUTabelle(string header, string format, string url, string datenträgernummer, string bezeichnung, string beschreibung) {
			this.header = header;
			this.format = format;
			this.url = url;
			this.datenträgernummer = datenträgernummer;
			this.bezeichnung = bezeichnung;
			this.beschreibung = beschreibung;
		}

		public override void ResetValues() {
		}

		private string header;
		private string format;
		private string bezeichnung;
		private string beschreibung;

		public override string Format { get { return format; } }
		public override string Header { get { return header; } }
		public override string Row { get { return null; } }
		public override string Bezeichnung { get { return bezeichnung; } }
		public override string Beschreibung { get { return beschreibung; } }
		public override System.Collections.ICollection ListViewItems { get { return null; } set { } }

	}
}
