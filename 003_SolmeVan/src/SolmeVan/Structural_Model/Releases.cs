using System.Collections.Generic;

namespace SolmeVan.Structural_Model
{
    /// <summary>
    /// Generates the member end releases of the structural model at the wall joints.
    /// </summary>
    public static class Releases
    {
        /// <summary>
        /// At each wall joint the wall member ending there (or, at a wall base, the one starting
        /// there) is released for moment, and with MomentAndShear also for shear across the wall.
        /// Rows have the i end (axial, shear y, shear z, torsion, moment y, moment z) then the j
        /// end; CON column 2 of the member gets its row, counted from 1.
        /// </summary>
        public static int[,] Create(CulvertProject CulvertData, double[,] XYZ, List<int> TopOfWallNodes, List<int> BottomOfWallNodes, List<int> WallJointNodes, ref int[,] CON)
        {
            var rows = new List<int[]>();
            foreach (int node in WallJointNodes)
            {
                int member = -1, end = 0;
                for (int i = 0; i < CON.GetLength(0); i++)
                {
                    if (!BuildModel.IsMemberVertical(i, CON, XYZ)) continue;
                    if (CON[i, 1] == node) { member = i; end = 6; break; }
                    if (CON[i, 0] == node && member < 0) { member = i; end = 0; }
                }
                if (member < 0) continue;

                // A wall of one member with joints at both ends has both ends in one row.
                if (CON[member, 2] == 0)
                {
                    rows.Add(new int[12]);
                    CON[member, 2] = rows.Count;
                }
                int[] release = rows[CON[member, 2] - 1];
                release[end + 5] = 1;
                if (CulvertData.WallJointRelease == WallJointReleases.MomentAndShear)
                    release[end + 1] = 1;
            }

            var Releases = new int[rows.Count, 12];
            for (int r = 0; r < rows.Count; r++)
                for (int j = 0; j < 12; j++)
                    Releases[r, j] = rows[r][j];
            return Releases;
        }
    }
}
