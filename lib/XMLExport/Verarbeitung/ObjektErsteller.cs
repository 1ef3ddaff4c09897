using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Base;
using WaWi.Artikel.Artikelstamm;
using WaWi.Artikel.Lieferantenkatalog;
using WaWi.Belege.Einkauf;
using WaWi.Belege.Verkauf;
using WindowsControlLibrary.Base;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Globalization;
using XMLExport.Komponenten;

namespace XMLExport.Verarbeitung
{
	/// <summary>
	/// Legt aus einem Datensatz des eingelesenen XML-Dokuments (ein Knoten des Datenbaums des XML-Imports) ein Objekt
	/// der gewählten Art an (Artikel, Lieferantenkatalog, Bestellung, Auftrag) und speichert es: jeder Knoten des
	/// Zuordnungsbaums (Tag: der Name des Members) mit einem zugeordneten fremden Element (Art Extern, Tag: der
	/// Elementname) bekommt den Text dieses Elements, in den Typ des Members gewandelt; zusammengesetzte Members werden
	/// so in ihrem vorhandenen Wert gefüllt.
	/// </summary>
	public class ObjektErsteller
	{
		/// <summary>Das angelegte und gespeicherte Objekt.</summary>
		public readonly object Objekt;

		public ObjektErsteller(string art, TreeNodeCollection modul, ExportTreeNode daten, User user)
		{
			Type typ = Typ(art);
			if (typ == null)
				throw new ArgumentException(Sprachtools.Translate("Unbekannte Art: {0}", art));

			ConstructorInfo mitBenutzer = typ.GetConstructor(new[] { typeof(User) });
			Objekt = mitBenutzer != null ? mitBenutzer.Invoke(new object[] { user }) : Activator.CreateInstance(typ);

			Zuordnen(Objekt, modul, daten);
			((IDatensatz)Objekt).Save();
			((ILockableDatensatz)Objekt).LeaveEditmode();
		}

		/// <summary>Die Klasse einer Art (die Einträge der Auswahl des Dialogs).</summary>
		public static Type Typ(string art)
		{
			if (art == Sprachtools.Translate("Artikel"))
				return typeof(BasisArtikel);
			if (art == Sprachtools.Translate("Lieferantenkatalog"))
				return typeof(Lieferantenkatalog);
			if (art == Sprachtools.Translate("Bestellung"))
				return typeof(EinkaufsBeleg);
			if (art == Sprachtools.Translate("Auftrag"))
				return typeof(VerkaufsBeleg);
			return null;
		}

		private static void Zuordnen(object ziel, TreeNodeCollection knoten, ExportTreeNode daten)
		{
			foreach (TreeNode tn in knoten)
			{
				ExportTreeNode k = tn as ExportTreeNode;
				if (k == null || !(k.Tag is string))
					continue;
				PropertyInfo p = ziel.GetType().GetProperty((string)k.Tag, BindingFlags.Public | BindingFlags.Instance);
				if (p == null)
					continue;

				ExportTreeNode fremd = null;
				foreach (TreeNode kind in k.Nodes)
					if (kind is ExportTreeNode && ((ExportTreeNode)kind).type == Datentypart.Extern)
						fremd = (ExportTreeNode)kind;

				if (fremd != null)
				{
					string wert = Wert(daten, fremd.Tag as string);
					if (wert != null && p.CanWrite)
						p.SetValue(ziel, Wandeln(wert, p.PropertyType), null);
				}
				else if (k.type == Datentypart.Complex && !p.PropertyType.IsArray && k.Nodes.Count > 0)
				{
					object unter = p.GetValue(ziel, null);
					// die Members der Elemente einer Sammlung stehen unter der Sammlung (ReadFieldInfos): sie füllen ihre Elemente
					if (unter is ZephirBaseCollection)
						foreach (object element in (ZephirBaseCollection)unter)
							Zuordnen(element, k.Nodes, daten);
					else if (unter != null)
						Zuordnen(unter, k.Nodes, daten);
				}
			}
		}

		/// <summary>
		/// Der Text des ersten Elements namens "name" im Datensatz (ein Element, dessen einziges Kind sein Text ist); null,
		/// wenn der Datensatz es nicht hat.
		/// </summary>
		private static string Wert(TreeNode daten, string name)
		{
			if (name == null)
				return null;
			foreach (TreeNode kind in daten.Nodes)
			{
				if (name.Equals(kind.Tag) && kind.Nodes.Count == 1 && kind.Nodes[0].Tag == null && kind.Nodes[0].Nodes.Count == 0)
					return kind.Nodes[0].Text;
				string tiefer = Wert(kind, name);
				if (tiefer != null)
					return tiefer;
			}
			return null;
		}

		/// <summary>Der Text in den Typ des Members gewandelt (Zahlen und Daten im XML-Format, invariant).</summary>
		private static object Wandeln(string wert, Type typ)
		{
			Type t = Nullable.GetUnderlyingType(typ) ?? typ;
			if (t == typeof(string))
				return wert;
			if (t == typeof(ZephirDate))
				return new ZephirDate(DateTime.Parse(wert, CultureInfo.InvariantCulture));
			if (t == typeof(bool))
				return wert == "1" || wert.Equals("true", StringComparison.OrdinalIgnoreCase);
			if (t.IsEnum)
				return Enum.Parse(t, wert);
			return Convert.ChangeType(wert.Trim(), t, CultureInfo.InvariantCulture);
		}
	}
}
