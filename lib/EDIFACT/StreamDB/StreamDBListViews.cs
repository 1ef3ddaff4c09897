using System.Windows.Forms;
using WindowsControlLibrary.SpecialControls;
using WindowsControlLibrary.Globalization;

namespace EDIFACT.StreamDB
{
	/// <summary>
	/// The artists' shares (rolezuordnungen) of a title, an album, an artist or a role: artist, role,
	/// title, album and percentage. Each row carries its ArtistRoleZuordnung in Tag.
	/// </summary>
	public class RoleListView : EditableListView
	{
		public RoleListView()
		{
			AllowNew = false;
			Columns.Add(Sprachtools.Translate("Name"), 120);
			Columns.Add(Sprachtools.Translate("Vorname"), 100);
			Columns.Add(Sprachtools.Translate("Rolle"), 100);
			Columns.Add(Sprachtools.Translate("Titel"), 120);
			Columns.Add(Sprachtools.Translate("Album"), 120);
			Columns.Add(Sprachtools.Translate("Prozent"), 60, HorizontalAlignment.Right);
		}

		public void FillListView(DistributionTitle title, DistributionAlbum album, Artist artist, ArtistRole role)
		{
			Items.Clear();
			foreach (ArtistRoleZuordnung z in ArtistRoleZuordnung.LoadZuordnungen(title == null ? 0 : title.ID, album == null ? 0 : album.ID,
				artist == null ? 0 : artist.ID, role == null ? 0 : role.ID, false))
			{
				Artist a = z.Artist;
				ArtistRole r = z.Role;
				DistributionTitle t = z.Title;
				DistributionAlbum al = z.Album;
				ListViewItem item = new ListViewItem(new string[] { a == null ? "" : a.Name, a == null ? "" : a.Vorname, r == null ? "" : r.RoleName,
					t == null ? "" : t.Title, al == null ? "" : al.AlbumName, z.Prozent.ToString("0.00") });
				item.Tag = z;
				Items.Add(item);
			}
		}
	}

	/// <summary>
	/// The albums a title is assigned to (albumtitlezuordnungen): barcode, album, artist.
	/// </summary>
	public class TitleAlbumListView : EditableListView
	{
		public TitleAlbumListView()
		{
			AllowNew = false;
			Columns.Add(Sprachtools.Translate("Barcode"), 110);
			Columns.Add(Sprachtools.Translate("Album"), 180);
			Columns.Add(Sprachtools.Translate("Artist"), 150);
		}

		public void FillListView(DistributionTitle title)
		{
			Items.Clear();
			if (title == null)
				return;
			foreach (AlbumTitleZuordnung z in AlbumTitleZuordnung.LoadZuordnungen(0, title.ID))
			{
				DistributionAlbum album = z.Album;
				if (album == null)
					continue;
				ListViewItem item = new ListViewItem(new string[] { album.Barcode, album.AlbumName, album.Artist });
				item.Tag = album.ID;
				Items.Add(item);
			}
		}
	}

	/// <summary>
	/// The titles assigned to an album (albumtitlezuordnungen): ISRC, title, artist.
	/// </summary>
	public class AlbumTitleListView : EditableListView
	{
		public AlbumTitleListView()
		{
			AllowNew = false;
			Columns.Add(Sprachtools.Translate("ISRC"), 110);
			Columns.Add(Sprachtools.Translate("Titel"), 180);
			Columns.Add(Sprachtools.Translate("Artist"), 150);
		}

		public void FillListView(DistributionAlbum album)
		{
			Items.Clear();
			if (album == null)
				return;
			foreach (AlbumTitleZuordnung z in album.AlbumTitel.Values)
			{
				DistributionTitle title = z.Title;
				if (title == null)
					continue;
				ListViewItem item = new ListViewItem(new string[] { title.Isrc, title.Title, title.Artist });
				item.Tag = title.ID;
				Items.Add(item);
			}
		}
	}
}
