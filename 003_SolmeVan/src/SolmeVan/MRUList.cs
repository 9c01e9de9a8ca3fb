/*
 * Keeps up to four recent project paths, newest first, in an observable collection; it loads them
 * from private.ini and writes all four keys back after each add or remove.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;

namespace SolmeVan
{
    /// <summary>
    /// The most recently used project files, newest first, kept as MRU1 to MRU4 in the [MRUList]
    /// section of private.ini, where frmMain reads them too.
    /// </summary>
    public class MRUList
    {
        private const int MaxFiles = 4;
        private readonly ObservableCollection<string> mruFiles = new ObservableCollection<string>();

        public ObservableCollection<string> MRUFiles { get { return mruFiles; } }

        private static Ini.IniFile IniFile()
        {
            return new Ini.IniFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Renledex Software", "Renledex Culvert", "private.ini"));
        }

        /// <summary>
        /// Files that no longer exist are dropped.
        /// </summary>
        public void ReadMRUListFromFile()
        {
            var ini = IniFile();
            mruFiles.Clear();
            for (int i = 1; i <= MaxFiles; i++)
            {
                string file = ini.ReadValue("MRUList", "MRU" + i);
                // Empty keys, files deleted since and repeated paths are skipped, so fewer than
                // four may load.
                if (file != "" && File.Exists(file) && !mruFiles.Contains(file))
                    mruFiles.Add(file);
            }
        }

        public void WriteMRUListToFile()
        {
            var ini = IniFile();
            for (int i = 1; i <= MaxFiles; i++)
                ini.WriteValue("MRUList", "MRU" + i, i <= mruFiles.Count ? mruFiles[i - 1] : "");
        }

        public void AddFileToMRUList(string fileName)
        {
            // Removing first makes reopening a listed file move it to the top rather than add a
            // duplicate; a fifth file pushes out the one at index 4.
            mruFiles.Remove(fileName);
            mruFiles.Insert(0, fileName);
            while (mruFiles.Count > MaxFiles)
                mruFiles.RemoveAt(MaxFiles);
            WriteMRUListToFile();
        }

        public void RemoveFileFromMRUList(string fileName)
        {
            mruFiles.Remove(fileName);
            WriteMRUListToFile();
        }
    }
}
