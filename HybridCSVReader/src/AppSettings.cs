/*
 * Stores per-user settings as values under one registry key under the current user: the window
 * bounds, a list of favorite views and a recent-files history. It also finds the executable's
 * folder and creates a per-user data folder when one is missing. Every method reaches the registry
 * through the AppRegistryKey property, which opens the key once and then reuses it. The
 * file-history methods work on the menu-item array given to setFileHistoryMenuItems, so that call
 * must come before getFileHistory, removeFileHistory or updateFileHistory.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using P1_Plot;

// Keep all access to Application Registry Keys and Folders
namespace HybridCSVReader
{
    public static class AppSettings
    {
        private const string APPNAME = "HybridCSVReader";
        /// <summary>
        /// Slot 0 is shown only while slot 1 holds a file. Slots 1 onward mirror the registry
        /// values FileHistory1, FileHistory2 and so on, with the newest file in slot 1.
        /// </summary>
        private static ToolStripItem[] FileHistoryMenuItems;
        /// <summary>
        /// Stays null until AppRegistryKey is first read.
        /// </summary>
        private static RegistryKey AppRegistryKey_;

        private static RegistryKey AppRegistryKey
        {
            // The first access opens or creates Software\RenviLin\HybridCSVReader under the current
            // user, so the key exists before reading or writing; later accesses reuse it.
            get
            {
                if (AppRegistryKey_ == null)
                    AppRegistryKey_ = Registry.CurrentUser.CreateSubKey("Software").CreateSubKey("RenviLin").CreateSubKey(APPNAME);
                return AppRegistryKey_;
            }
        }

        // Get path for this application
        public static string getApplicationPath()
        {
            string Path;
            // The entry assembly is the program that was started, so this gives the executable's
            // folder even when this code sits in another assembly.
            Path = Assembly.GetEntryAssembly().Location;
            return System.IO.Path.GetDirectoryName(Path);
        }

        public static string getUserDataPath()
        {
            // Get user data path like:  C:\users\<user>\appdata\roaming\ <CompanyName>\<APPNAME>
            string Path;
            // The RenviLin folder must exist before the application folder can be created inside
            // it.
            Path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            Path = System.IO.Path.Combine(Path, "RenviLin");
            if (!Directory.Exists(Path)) Directory.CreateDirectory(Path);
            Path = System.IO.Path.Combine(Path, APPNAME);
            if (!Directory.Exists(Path)) Directory.CreateDirectory(Path);
            return Path;
        }

        // Get this Application version
        public static string getAppVersion()
        {
            Assembly Asm;
            // GetExecutingAssembly returns the assembly that holds this class, so the version is
            // the one built into that assembly.
            Asm = Assembly.GetExecutingAssembly();
            AssemblyName Name;
            Name = Asm.GetName();
            return Name.Version.ToString();
        }


        // Get the last Form Location from Application Registry keys
        public static void getAppFormLocation(Form frm)
        {
            // Get Form Location from Application Registry Key
            frm.Left = Math.Max((int)AppRegistryKey.GetValue("ScreenX", 100), 0);
            // The defaults apply only when a value is missing. Negative positions are clamped to
            // 0, and any size under 700 by 500 is raised to that size, so a stored width of 400
            // becomes 700. The int casts rely on the DWord values that setAppFormLocation writes.
            frm.Top = Math.Max((int)AppRegistryKey.GetValue("ScreenY", 100), 0);
            frm.Width = Math.Max((int)AppRegistryKey.GetValue("ScreenW", 700), 700);
            frm.Height = Math.Max((int)AppRegistryKey.GetValue("ScreenH", 500), 500);
        }

        // Set the last Form Location to Application Registry keys
        public static void setAppFormLocation(Form frm)
        {
            AppRegistryKey.SetValue("ScreenX", frm.Left, RegistryValueKind.DWord);
            AppRegistryKey.SetValue("ScreenY", frm.Top, RegistryValueKind.DWord);
            AppRegistryKey.SetValue("ScreenW", frm.Width, RegistryValueKind.DWord);
            AppRegistryKey.SetValue("ScreenH", frm.Height, RegistryValueKind.DWord);
        }

        // Get the last Favorites from Application Registry keys
        public static void getFavoriteViews(ListFavorites List)
        {
            // Clearing the list first means a reload replaces the entries instead of adding to
            // them. Pairs are read as ViewName0/ViewValue0 up to ViewCount-1, and a missing value
            // becomes an empty string.
            List.Clear();
            string Name;
            string Value;

            int Count = (int)AppRegistryKey.GetValue("ViewCount", 0);
            for (int i = 0; i < Count; i++)
            {
                Name = (string)AppRegistryKey.GetValue("ViewName" + i.ToString("0"), "");
                Value =  (string)AppRegistryKey.GetValue("ViewValue" + i.ToString("0"), "");
                List.AddItem(Name, Value);
            }
        }

        // Set the Favorites to Application Registry keys
        public static void setFavoriteViews(ListFavorites List)
        {
            // Old pairs are deleted first so a shorter list leaves nothing stale behind. If the
            // list shrinks from 5 to 3, ViewName3 and ViewName4 would otherwise stay in the
            // registry.
            string[] Keys = AppRegistryKey.GetValueNames();
            for (int i = 0; i < Keys.Length; i++)
            {
                if (Keys[i].StartsWith("ViewName"))  AppRegistryKey.DeleteValue(Keys[i]);
                if (Keys[i].StartsWith("ViewValue")) AppRegistryKey.DeleteValue(Keys[i]);
            }
            AppRegistryKey.SetValue("ViewCount", List.Count);
            for (int i = 0; i < List.Count; i++)
            {
                AppRegistryKey.SetValue("ViewName" + i.ToString("0"), List.GetItemNameAt(i));
                AppRegistryKey.SetValue("ViewValue" + i.ToString("0"), List.GetItemValueAt(i));
            }
        }

        // Application File History Menu Items
        public static void setFileHistoryMenuItems(ToolStripItem[] Items)
        {
            FileHistoryMenuItems = Items;
            // The loop starts at 1 because slot 0 is the header item and has no registry value.
            for (int i = 1; i < FileHistoryMenuItems.Length; i++)
            {
                string File = getFileRegKey(i);
                FileHistoryMenuItems[i].Text = Path.GetFileName(File);
                FileHistoryMenuItems[i].Visible = File != "";
            }
            FileHistoryMenuItems[0].Visible = FileHistoryMenuItems[1].Text != "";
        }
        public static string getFileHistory(ToolStripMenuItem Item)
        {
            for (int i = 1; i < FileHistoryMenuItems.Length; i++)
            {
                // Items are matched by reference, so only the exact menu item instance is found.
                if (FileHistoryMenuItems[i] == Item) return getFileRegKey(i);
            }
            return "";
        }
        public static void removeFileHistory(ToolStripMenuItem Item)
        {
            int i;
            // Find which menu item to remove
            for (i = 1; i < FileHistoryMenuItems.Length; i++)
            {
                if (FileHistoryMenuItems[i] == Item) break;
            }
            // An item that is not in the array leaves both the history and the menu unchanged.
            if (i == FileHistoryMenuItems.Length) return;

            // All Files up 1 item
            for (; i < FileHistoryMenuItems.Length-1;  i++)
            {
                // Each later entry moves up one slot, and the last slot is then cleared. With four
                // files, removing slot 2 copies 3 into 2 and 4 into 3, then empties 4.
                string File = getFileRegKey(i + 1);
                setFileRegKey(i, File);
                FileHistoryMenuItems[i].Text = Path.GetFileName(File);
                FileHistoryMenuItems[i].Visible = File != "";
            }
            setFileRegKey(FileHistoryMenuItems.Length-1, "");
            FileHistoryMenuItems[FileHistoryMenuItems.Length-1].Text = "";
            FileHistoryMenuItems[FileHistoryMenuItems.Length-1].Visible = false;
            FileHistoryMenuItems[0].Visible = FileHistoryMenuItems[1].Text != "";
        }

        public static void updateFileHistory(string FileName)
        {
            // Find if file is already in history list
            int i;
            for (i = 1; i < FileHistoryMenuItems.Length; i++)
            {
                if (getFileRegKey(i) == FileName) break;
            }
            // A file that is not found leaves i equal to Length, and clamping makes the oldest
            // slot the one that is overwritten. A file found at slot k shifts only slots 1 to k-1.
            // With Length 5 and the file at slot 3, slot 2 moves to 3 and slot 1 moves to 2.
            i = Math.Min(i, FileHistoryMenuItems.Length - 1);

            // All Files down 1 item
            for (; i > 1;  i--)
            {
                string File = getFileRegKey(i-1);
                setFileRegKey(i, File);
                FileHistoryMenuItems[i].Text = Path.GetFileName(File);
                FileHistoryMenuItems[i].Visible = File != "";
            }
            // The opened file always ends up in slot 1, and the header item is then shown.
            setFileRegKey(1, FileName);
            FileHistoryMenuItems[1].Text = Path.GetFileName(FileName);
            FileHistoryMenuItems[1].Visible = true;
            FileHistoryMenuItems[0].Visible = true;
        }

        private static string getFileRegKey(int i)
        {
            // A missing value returns an empty string, and the menu code hides any item whose file
            // is empty.
            return (string)AppRegistryKey.GetValue("FileHistory" + i.ToString(), "");
        }
        private static void setFileRegKey(int i, string File)
        {
            AppRegistryKey.SetValue("FileHistory" + i.ToString(), File);
        }
    }
}
