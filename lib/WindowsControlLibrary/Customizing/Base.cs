using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DatabaseLibrary;
using DatabaseLibrary.Dal;
using WindowsControlLibrary.Base.Helper;
using WindowsControlLibrary.BaseControls;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary.Misc;
using WindowsControlLibrary.SpecialControls;

namespace WindowsControlLibrary.Customizing
{
	/// <summary>
	/// Die Anpassungen (Customizing) eines Formulars (IBaseForm): die dynamischen Felder, die der Benutzer
	/// auf das Formular gesetzt hat. Ein dynamisches Steuerelement trägt im Tag ein DynControlTag, dessen
	/// DynContentDestination die Spalte nennt (CustomColumnPrefix + Name), in der sein Wert in der Zeile
	/// des Formular-Datensatzes (Record) der Tabelle EntityParameter.Tabelle steht.
	/// Ablauf: RecordChanged zeigt die Werte eines neu gewählten Datensatzes, RecordVoided leert die
	/// Felder; SaveRecord nimmt die Werte der Felder auf (und schreibt sie gleich, wenn die Zeile schon
	/// besteht), UpdateRecord schreibt noch offene Werte nach dem Speichern des Datensatzes (ein neuer hat
	/// erst dann seine ID) und zeigt die gespeicherten Werte.
	/// </summary>
	public class Base
	{
		/// <summary>
		/// Vorsilbe der Spalten, die das Customizing an die Tabellen anfügt (klein geschrieben, wie die
		/// Spaltenliste verglichen wird).
		/// </summary>
		public const string CustomColumnPrefix = "cust_";

		private static bool customizingMode;

		private readonly IBaseForm form;
		private readonly EntityParams entityParameter;
		private readonly Dictionary<string, object> werte = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		private List<string> spalten;

		/// <summary>
		/// Die Anpassungen des Formulars "form", dessen Datensätze in der Tabelle "tabelle" stehen.
		/// </summary>
		public Base(IBaseForm form, Table tabelle)
		{
			if (tabelle == null)
				throw new ArgumentNullException("tabelle");
			this.form = form;
			this.entityParameter = new EntityParams();
			this.entityParameter.Tabelle = tabelle;
		}

		/// <summary>
		/// true: der Benutzer richtet gerade die dynamischen Felder ein (ihre Kontextmenüs sind aktiv).
		/// </summary>
		public static bool CustomizingMode
		{
			get { return customizingMode; }
			set { customizingMode = value; }
		}

		/// <summary>
		/// Die Tabelle der Datensätze des Formulars; ihr Primärschlüssel ist die ID des Datensatzes.
		/// </summary>
		public EntityParams EntityParameter
		{
			get { return entityParameter; }
		}

		/// <summary>
		/// true, solange aufgenommene Werte noch nicht in die Zeile geschrieben sind.
		/// </summary>
		public bool IsModified
		{
			get { return werte.Count > 0; }
		}

		/// <summary>
		/// Nimmt den Wert "value" der Spalte "columnName" (mit Vorsilbe) zum Speichern auf.
		/// </summary>
		public void SetItemValue(string columnName, object value)
		{
			if (string.IsNullOrEmpty(columnName))
				throw new ArgumentException("columnName");
			ZephirDate datum = value as ZephirDate;
			if (datum != null)
				value = datum.IsNull ? null : datum.Date;
			werte[columnName] = value ?? DBNull.Value;
		}

		/// <summary>
		/// Nimmt die Werte der dynamischen Felder auf; besteht die Zeile des Datensatzes schon, werden sie
		/// gleich geschrieben. false, wenn das nicht gelang (der Aufrufer bricht das Speichern ab).
		/// </summary>
		public bool SaveRecord()
		{
			try
			{
				foreach (Control c in DynamischeSteuerelemente())
					SetItemValue(Spalte(c), Wert(c));
				if (RecordID > 0)
					Schreiben();
				return true;
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
				return false;
			}
		}

		/// <summary>
		/// Nach dem Speichern des Datensatzes: schreibt die noch offenen Werte in seine Zeile und zeigt die
		/// gespeicherten Werte in den dynamischen Feldern.
		/// </summary>
		public void UpdateRecord()
		{
			if (RecordID <= 0)
				return;
			Schreiben();
			Laden();
		}

		/// <summary>
		/// Das Formular zeigt einen anderen Datensatz: offene Werte verfallen, die dynamischen Felder zeigen
		/// die Werte des Datensatzes (ein neuer hat noch keine: sie werden geleert).
		/// </summary>
		public void RecordChanged()
		{
			werte.Clear();
			if (RecordID > 0)
				Laden();
			else
				Leeren();
		}

		/// <summary>
		/// Das Formular zeigt keinen Datensatz mehr: offene Werte verfallen, die dynamischen Felder werden
		/// geleert.
		/// </summary>
		public void RecordVoided()
		{
			werte.Clear();
			Leeren();
		}

		#region Intern

		private int RecordID
		{
			get
			{
				IDatabaseRow row = form == null ? null : form.Record;
				return row == null ? 0 : row.ID;
			}
		}

		private static DB_Connection Db
		{
			get { return User.Current == null ? null : User.Current.Datenbankverbindung; }
		}

		private static string Name(string spalte)
		{
			return "`" + spalte.Replace("`", "``") + "`";
		}

		/// <summary>
		/// Die Spalten der Tabelle (einmal gelesen).
		/// </summary>
		private List<string> Spalten
		{
			get
			{
				if (spalten == null)
				{
					List<string> liste = new List<string>();
					DB_Connection db = Db;
					if (db != null)
					{
						using (DataReaderEx rd = db.getResultReaderEx("SHOW COLUMNS FROM " + Name(entityParameter.Tabelle.TableName)))
						{
							while (rd.Read())
								liste.Add(rd.GetString("Field"));
						}
					}
					spalten = liste;
				}
				return spalten;
			}
		}

		private bool SpalteVorhanden(string spalte)
		{
			foreach (string s in Spalten)
				if (string.Equals(s, spalte, StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}

		/// <summary>
		/// Die Spalte eines dynamischen Steuerelements (DynContentDestination seines DynControlTag), wenn
		/// es an eine Customizing-Spalte gebunden ist; sonst null (z.B. ein Knopf, dessen Tag eine Klasse
		/// nennt).
		/// </summary>
		private static string Spalte(Control c)
		{
			object tag = c.Tag;
			if (tag == null || tag.GetType().Name != "DynControlTag")
				return null;
			PropertyInfo p = tag.GetType().GetProperty("DynContentDestination", typeof(string));
			string spalte = p == null ? null : (string)p.GetValue(tag, null);
			if (string.IsNullOrEmpty(spalte) || !spalte.StartsWith(CustomColumnPrefix, StringComparison.OrdinalIgnoreCase))
				return null;
			return spalte;
		}

		/// <summary>
		/// Die dynamischen Steuerelemente des Formulars, deren Spalte in der Tabelle besteht.
		/// </summary>
		private List<Control> DynamischeSteuerelemente()
		{
			List<Control> liste = new List<Control>();
			Control wurzel = form as Control;
			if (wurzel != null)
				Sammeln(wurzel, liste);
			return liste;
		}

		private void Sammeln(Control container, List<Control> liste)
		{
			foreach (Control c in container.Controls)
			{
				string spalte = Spalte(c);
				if (spalte != null)
				{
					if (SpalteVorhanden(spalte))
						liste.Add(c);
				}
				else if (c.HasChildren)
					Sammeln(c, liste);
			}
		}

		private static object Wert(Control c)
		{
			if (c is ZephirDatePicker)
				return ((ZephirDatePicker)c).ZephirValue;
			if (c is DecimalTextBox)
				return ((DecimalTextBox)c).Value;
			if (c is CheckBox)
				return ((CheckBox)c).Checked;
			if (c is ZephirTimePicker)
				return c.Text.Length == 0 ? null : c.Text;
			return c.Text;
		}

		private static void WertZeigen(Control c, object wert)
		{
			bool leer = wert == null || wert is DBNull;
			if (c is ZephirDatePicker)
				((ZephirDatePicker)c).ZephirValue = leer ? null : new ZephirDate(Convert.ToDateTime(wert, CultureInfo.InvariantCulture));
			else if (c is DecimalTextBox)
			{
				if (leer)
					c.Text = "";
				else
					((DecimalTextBox)c).Value = Convert.ToDecimal(wert, CultureInfo.InvariantCulture);
			}
			else if (c is CheckBox)
				((CheckBox)c).Checked = !leer && Wahr(wert);
			else if (c is ZephirTimePicker)
			{
				if (leer)
					c.Text = null;
				else if (wert is TimeSpan)
					((ZephirTimePicker)c).DateTime = DateTime.Today + (TimeSpan)wert;
				else if (wert is DateTime)
					((ZephirTimePicker)c).DateTime = (DateTime)wert;
				else
					c.Text = wert.ToString();
			}
			else
				c.Text = leer ? "" : DbTools.DBValueToString(wert);
		}

		private static bool Wahr(object wert)
		{
			if (wert is bool)
				return (bool)wert;
			string text = Convert.ToString(wert, CultureInfo.InvariantCulture).Trim();
			bool b;
			if (bool.TryParse(text, out b))
				return b;
			decimal d;
			return decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out d) && d != 0m;
		}

		/// <summary>
		/// Schreibt die aufgenommenen Werte in die Zeile des Datensatzes.
		/// </summary>
		private void Schreiben()
		{
			if (werte.Count == 0)
				return;
			DB_Connection db = Db;
			if (db == null)
				return;
			Table t = entityParameter.Tabelle;
			StringBuilder sql = new StringBuilder("UPDATE ").Append(Name(t.TableName)).Append(" SET ");
			List<Parameter> parms = new List<Parameter>();
			foreach (KeyValuePair<string, object> w in werte)
			{
				if (parms.Count > 0)
					sql.Append(", ");
				sql.Append(Name(w.Key)).Append("=?");
				parms.Add(new Parameter(w.Key, w.Value));
			}
			sql.Append(" WHERE ").Append(Name(t.PrimaryKey.ColumnName)).Append("=?");
			parms.Add(new Parameter("id", RecordID));
			db.nonquery(sql.ToString(), parms.ToArray());
			werte.Clear();
		}

		/// <summary>
		/// Zeigt die Werte der Zeile des Datensatzes in den dynamischen Feldern.
		/// </summary>
		private void Laden()
		{
			DB_Connection db = Db;
			if (db == null || form == null)
				return;
			List<Control> steuerelemente = DynamischeSteuerelemente();
			if (steuerelemente.Count == 0)
				return;
			Table t = entityParameter.Tabelle;
			try
			{
				using (DataReaderEx rd = db.getResultReaderEx("SELECT * FROM " + Name(t.TableName) + " WHERE " + Name(t.PrimaryKey.ColumnName) + "=?", new Parameter("id", RecordID)))
				{
					if (!rd.Read())
					{
						Leeren();
						return;
					}
					foreach (Control c in steuerelemente)
					{
						string spalte = Spalte(c);
						if (rd.HasField(spalte))
							WertZeigen(c, rd.GetValue(spalte));
					}
				}
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		private void Leeren()
		{
			if (form == null)
				return;
			try
			{
				foreach (Control c in DynamischeSteuerelemente())
					WertZeigen(c, null);
			}
			catch (Exception ex)
			{
				ZephirEvents.Notification(ex);
			}
		}

		#endregion
	}
}
