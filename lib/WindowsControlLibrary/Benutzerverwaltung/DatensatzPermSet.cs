using System;
using System.Windows.Forms;
using CallaTia;

namespace WindowsControlLibrary.Benutzerverwaltung
{
	/// <summary>
	/// Die Rechte des angemeldeten Benutzers an den Datensätzen einer Rolle (Read, Edit, New,
	/// Delete), wie User.RolePermission sie gibt. Eine leere Rolle schützt nichts. Mit
	/// proofServerSide werden die Rechte bei jeder Abfrage neu aus der Datenbank gelesen, sonst
	/// gelten die beim Benutzer zwischengespeicherten. Ohne Lizenz des LizenzTyps (CallaTia.Lizenzen;
	/// LizenzTyp.Init: keiner) gewährt der Satz kein Recht, auch ohne Rolle. Ist ein Formular angegeben,
	/// wird der Satz dessen PermSet und mit ihm freigegeben; ein freigegebener Satz gewährt kein Recht mehr.
	/// </summary>
	public class DatensatzPermSet : IDisposable
	{
		private readonly string rolle;
		private readonly bool proofServerSide;
		private readonly LizenzTyp lizenzTyp;
		private Form form;
		private bool disposed;

		public DatensatzPermSet(string Rolle, LizenzTyp LizenzTyp, bool proofServerSide)
			: this(Rolle, LizenzTyp, proofServerSide, null)
		{
		}

		public DatensatzPermSet(string Rolle, LizenzTyp LizenzTyp, bool proofServerSide, Form Form)
		{
			this.rolle = Rolle ?? "";
			this.proofServerSide = proofServerSide;
			this.lizenzTyp = LizenzTyp;
			this.form = Form;
			if (this.form is ZephirBaseForm)
				((ZephirBaseForm)this.form).permSet = this;
			if (this.form != null)
				this.form.Disposed += Form_Disposed;
		}

		/// <summary>
		/// Die Rolle (Code "00" bis "FF"), deren Rechte der Satz gibt.
		/// </summary>
		public string Rolle
		{
			get { return rolle; }
		}

		/// <summary>
		/// Datensätze öffnen und lesen.
		/// </summary>
		public bool Read
		{
			get { return Recht(RoleAccess.Read); }
		}

		/// <summary>
		/// Die Liste (Suche) der Datensätze anzeigen.
		/// </summary>
		public bool Query_Read
		{
			get { return Recht(RoleAccess.List); }
		}

		/// <summary>
		/// Datensätze ändern und speichern.
		/// </summary>
		public bool Edit
		{
			get { return Recht(RoleAccess.Write); }
		}

		/// <summary>
		/// Neue Datensätze anlegen.
		/// </summary>
		public bool New
		{
			get { return Recht(RoleAccess.NEW); }
		}

		/// <summary>
		/// Datensätze löschen.
		/// </summary>
		public bool Delete
		{
			get { return Recht(RoleAccess.Delete); }
		}

		private bool Recht(RoleAccess Zugriff)
		{
			if (disposed || (lizenzTyp != LizenzTyp.Init && Lizenzen.GetLicenseCount(lizenzTyp) <= 0))
				return false;
			if (rolle.Length == 0)
				return true;
			User user = User.Current;
			if (user == null)
				return false;
			return proofServerSide ? user.RolePermissionServer(rolle, Zugriff) : user.RolePermission(rolle, Zugriff);
		}

		private void Form_Disposed(object sender, EventArgs e)
		{
			Dispose();
		}

		public void Dispose()
		{
			if (disposed)
				return;
			disposed = true;
			if (form != null)
			{
				form.Disposed -= Form_Disposed;
				form = null;
			}
		}
	}
}
