namespace Renledex.LinAlg
{
    /// <summary>
    /// A 3 × 3 rotation whose rows are the unit axes of a frame: it takes world components into
    /// the frame, and MultT takes frame components back into world ones.
    /// </summary>
    public class RotationMatrix
    {
        private readonly double[,] rows = new double[3, 3];

        public RotationMatrix(Vector axisX, Vector axisY, Vector axisZ)
        {
            Vector[] axes = { axisX, axisY, axisZ };
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    rows[i, j] = axes[i].data[j];
        }

        /// <summary>
        /// Sets result to the transpose times v: v.x along the first axis plus v.y along the
        /// second plus v.z along the third.
        /// </summary>
        public void MultT(ref Vector v, ref Vector result)
        {
            for (int j = 0; j < 3; j++)
                result.data[j] = rows[0, j] * v.data[0] + rows[1, j] * v.data[1] + rows[2, j] * v.data[2];
        }
    }
}
