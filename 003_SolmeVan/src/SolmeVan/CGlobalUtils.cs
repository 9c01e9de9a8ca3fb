using devDept.Geometry;
using devDept.Eyeshot.Entities;
using System;

namespace SolmeVan
{
    public class CGlobalUtils
    {
        private CGlobalUtils()
        {
        }
        /// <summary>
        /// Increments first, so the first name is SolmeVan1.etc; numbering restarts each process.
        /// </summary>
        public static String GetNewFileName()
        {
            iFileNameCounter++;
            String FileName = "SolmeVan" + iFileNameCounter + ".etc";
            return FileName;
        }
        public static int iFileNameCounter = 0;
    }
}
