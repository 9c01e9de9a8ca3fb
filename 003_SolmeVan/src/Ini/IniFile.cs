/*
 * Every call rereads the file, so nothing is cached and edits made by other programs show at once.
 * Section names match ignoring case and surrounding spaces, keys match exactly after trimming, and
 * the first of duplicate sections or keys wins.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Ini
{
    /// <summary>
    /// Reads and writes one INI file: [Section] lines followed by Key=Value lines. A missing file,
    /// section or key reads as "". Each write rewrites the whole file.
    /// </summary>
    public class IniFile
    {
        public string path;

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void WriteValue(string Section, string Key, string Value)
        {
            var lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int sectionLine = FindSection(lines, Section);
            if (sectionLine < 0)
            {
                lines.Add("[" + Section + "]");
                lines.Add(Key + "=" + Value);
            }
            else
            {
                int i = sectionLine + 1;
                // The scan stops at the next header: with [A] k=1 [B], writing j=2 to A stops at
                // [B] and inserts j=2 just before it; a found key breaks out with i on its line,
                // so nothing is inserted.
                for (; i < lines.Count && !lines[i].TrimStart().StartsWith("["); i++)
                {
                    if (KeyOf(lines[i]) == Key)
                    {
                        lines[i] = Key + "=" + Value;
                        break;
                    }
                }
                if (i == lines.Count || lines[i].TrimStart().StartsWith("["))
                    lines.Insert(i, Key + "=" + Value);
            }
            // GetFullPath keeps a bare file name from giving an empty folder name, which
            // CreateDirectory would reject.
            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(folder);
            File.WriteAllLines(path, lines);
        }

        public string ReadValue(string Section, string Key)
        {
            if (!File.Exists(path)) return "";
            var lines = new List<string>(File.ReadAllLines(path));
            // A missing section gives -1, so i starts at 0 and the i > 0 test ends the loop at
            // once.
            for (int i = FindSection(lines, Section) + 1; i > 0 && i < lines.Count && !lines[i].TrimStart().StartsWith("["); i++)
            {
                // Only the first '=' splits the line, so a value may itself contain '='.
                if (KeyOf(lines[i]) == Key)
                    return lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
            }
            return "";
        }

        private static int FindSection(List<string> lines, string Section)
        {
            return lines.FindIndex(l => string.Equals(l.Trim(), "[" + Section + "]", StringComparison.OrdinalIgnoreCase));
        }

        private static string KeyOf(string line)
        {
            int eq = line.IndexOf('=');
            return eq < 0 ? null : line.Substring(0, eq).Trim();
        }
    }
}
