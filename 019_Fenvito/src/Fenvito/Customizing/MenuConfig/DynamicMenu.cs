/*
 * Adds extra menu entries to an existing main menu from the rows of the DynMenu table, and removes
 * them again before each reload. LoadMenu reads each row into static fields, then CheckItem walks
 * the menu tree along the row's slash-separated path and inserts a DynamicMenuItem beside the item
 * the path names. Because CheckItem reads those static fields, it only works during LoadMenu's row
 * loop. Items that carry a DLL and class name open the loaded class through LoadDLL when clicked.
 */
using WindowsControlLibrary.Interfaces;
using WindowsControlLibrary.Base;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using DatabaseLibrary;
using WindowsControlLibrary.Benutzerverwaltung;
using WindowsControlLibrary;

using WindowsControlLibrary.Globalization;

namespace Fenvito.Customizing.MenuConfig
{
    [DesignerCategory("Code")]
    public class DynamicMenuItem : MenuItem
    {
        /// <summary>
        /// The menu this item was inserted into, so Delete can take it out again.
        /// </summary>
        private MenuItem owner;
        public string DllName,ClassName;

        public DynamicMenuItem(MenuItem owner, string text)
            : base(text)
        {
            this.owner = owner;
        }

        public DynamicMenuItem(MenuItem owner, string text, string dllName, string className, EventHandler eventHandler)
            : base(text, eventHandler)
        {
            this.owner = owner;
            DllName = dllName;
            ClassName = className;
        }

        /// <summary>
        /// Checking Contains first means calling Delete after the item is already gone does
        /// nothing.
        /// </summary>
        public void Delete()
        {
            if (owner.MenuItems.Contains(this))
                owner.MenuItems.Remove(this);
        }
    }

    public class DynamicMenu
    {
        #region Members
        private static MainMenu mainMenu;
        private static char menuSeparator = '/';
        /// <summary>
        /// Every item inserted by the last LoadMenu, kept so the next call can remove them before
        /// adding the rows again.
        /// </summary>
        private static ArrayList dynamicMenuItems = new ArrayList();

        private static string[] menuPath;
        private static string menuItemText = "";
        private static bool underneath = true;
        private static string dllName = "";
        private static string className = "";
        #endregion
        #region Constructors
        private DynamicMenu()
        {
        }
        #endregion

        public static void LoadMenu(MainMenu mainmenu)
        {
            mainMenu = mainmenu;

            // Without this, calling LoadMenu twice would show each dynamic entry twice.
            if (dynamicMenuItems.Count > 0)
                RemoveDynamicMenuItems();

            if (!mainMenu.IsParent)
                throw new Exception(Sprachtools.Translate("Das übergebene Menü ist nicht das Parent-Menü."));

            using (DataReaderEx dataReader = User.Current.Datenbankverbindung.getResultReaderEx("SELECT DynMenuID, aMenuPath, bUnderneath, aText, aDll, aClass FROM DynMenu ORDER BY DynMenuID ASC", new Parameter[0]))
            {
                while (dataReader.Read())
                {
                    menuItemText = dataReader.GetString("aText");
                    underneath = dataReader.GetBoolean("bUnderneath");

                    // Path "Datei/Drucken" gives ["Datei", "Drucken"]; the first part is matched
                    // against the top-level items here, and CheckItem matches the rest from depth
                    // 1 on. An empty part matches any item.
                    menuPath = dataReader.GetString("aMenuPath").Split(menuSeparator);
                    dllName = dataReader.GetString("aDll");
                    className = dataReader.GetString("aClass");

                    // The regex drops each mnemonic '&' and turns "&&" into "&", so "&Datei"
                    // matches "Datei".
                    foreach (MenuItem menuItem in mainMenu.MenuItems)
                        if (Regex.Replace(menuItem.Text,"&(?!&)","") == menuPath[0])
                            CheckItem(menuItem, 1);
                }
            }
        }

        private static void RemoveDynamicMenuItems()
        {
            foreach (DynamicMenuItem dynamicMenuItem in dynamicMenuItems)
                dynamicMenuItem.Delete();
            dynamicMenuItems.Clear();
        }

        private static bool CheckItem(MenuItem menuItem, int depth)
        {
            ArrayList parentItems = new ArrayList();
            int i = 0;
            DynamicMenuItem dynamicMenuItem;

            // i counts the children already scanned, so it is the index of the current child.
            foreach (MenuItem childItem in menuItem.MenuItems)
            {
                if (childItem.IsParent && depth < menuPath.Length && (menuPath[depth].Length == 0 || Regex.Replace(childItem.Text, "&(?!&)", "") == menuPath[depth]))
                    parentItems.Add(childItem);

                // When depth is past the path's end, the path named no item below this menu, so
                // nothing is inserted here.
                if (depth < menuPath.Length)
                {
                    if (menuPath[depth].Length == 0 || Regex.Replace(childItem.Text, "&(?!&)", "") == menuPath[depth])
                    {
                        if (depth == menuPath.Length - 1)
                        {
                            if (dllName.Length > 0 && className.Length > 0)
                                dynamicMenuItem = new DynamicMenuItem(menuItem, menuItemText, dllName, className, new EventHandler(LoadDLL));
                            else
                                dynamicMenuItem = new DynamicMenuItem(menuItem, menuItemText);

                            dynamicMenuItems.Add(dynamicMenuItem);
                            // For a match at index 2, underneath inserts at 3, just below it;
                            // otherwise at 2, just above it. The first match ends the search.
                            menuItem.MenuItems.Add(underneath ? (i + 1) : i, dynamicMenuItem);
                            return true;
                        }
                    }
                    i++;
                }
                else
                    return false;
            }

            // Only after no direct child matched does the search descend into every matching submenu, and
            // the first successful insertion ends it.
            if (parentItems.Count > 0)
            {
                foreach (MenuItem parentItem in parentItems)
                    if (CheckItem(parentItem, depth + 1))
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Click handler for items built with a DLL and class name. A loaded object that is a Form
        /// is opened as an MDI child; any other object is ignored.
        /// </summary>
        public static void LoadDLL(object sender, System.EventArgs e)
        {
            DynamicMenuItem dynamicMenuItem = (DynamicMenuItem) sender;
            object Child = ObjectSupport.LoadDLLFromPathWithoutAppDomain(dynamicMenuItem.DllName, dynamicMenuItem.ClassName);

            if (Child != null)
            {
                if (Child is System.Windows.Forms.Form)
                    MdiHelper.AddChild((System.Windows.Forms.Form)Child);
            }
        }
    }
}
