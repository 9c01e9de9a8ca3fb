using System;

namespace CYLEBEX
{
    /// <summary>
    /// A 4x4 transform for row vectors (v' = v * M): the translation is in row 3, and the flat
    /// row-major array from ptr() is the column-major layout that glMultMatrixd takes. A new
    /// matrix is the identity.
    /// </summary>
    public class Matrix
    {
        public double[,] _mat = new double[4, 4];

        public Matrix() { makeIdentity(); }

        public double getval(int row, int col) { return _mat[row, col]; }

        public void SET_ROW(int row, double a, double b, double c, double d)
        {
            _mat[row, 0] = a;
            _mat[row, 1] = b;
            _mat[row, 2] = c;
            _mat[row, 3] = d;
        }

        public double[] ptr()
        {
            double[] p = new double[16];
            for (int i = 0; i < 16; i++)
                p[i] = _mat[i / 4, i % 4];
            return p;
        }

        public void setvals(double[] p)
        {
            for (int i = 0; i < 16; i++)
                _mat[i / 4, i % 4] = p[i];
        }

        public void makeIdentity()
        {
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    _mat[i, j] = i == j ? 1.0 : 0.0;
        }

        public void makeTranslate(double x, double y, double z)
        {
            makeIdentity();
            SET_ROW(3, x, y, z, 1.0);
        }

        public void makeScale(double x, double y, double z)
        {
            makeIdentity();
            _mat[0, 0] = x;
            _mat[1, 1] = y;
            _mat[2, 2] = z;
        }

        /// <summary>
        /// A right-handed rotation of angle radians about the axis (x, y, z), which need not be of
        /// unit length; a zero axis gives the identity.
        /// </summary>
        public void makeRotate(double angle, double x, double y, double z)
        {
            makeIdentity();
            double len = Math.Sqrt(x * x + y * y + z * z);
            if (len == 0.0)
                return;
            x /= len; y /= len; z /= len;
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1.0 - c;
            // Rows are the images of the unit axes, the transpose of the column-vector form.
            SET_ROW(0, t * x * x + c, t * x * y + s * z, t * x * z - s * y, 0.0);
            SET_ROW(1, t * x * y - s * z, t * y * y + c, t * y * z + s * x, 0.0);
            SET_ROW(2, t * x * z + s * y, t * y * z - s * x, t * z * z + c, 0.0);
        }

        public static Matrix translate(double x, double y, double z)
        {
            Matrix m = new Matrix();
            m.makeTranslate(x, y, z);
            return m;
        }

        public static Matrix scale(double x, double y, double z)
        {
            Matrix m = new Matrix();
            m.makeScale(x, y, z);
            return m;
        }

        public static Matrix rotate(double angle, double x, double y, double z)
        {
            Matrix m = new Matrix();
            m.makeRotate(angle, x, y, z);
            return m;
        }

        public static Matrix rotate(double angle, Vec3 axis)
        {
            return rotate(angle, axis.x(), axis.y(), axis.z());
        }

        /// <summary>
        /// This = a * b; either may be this matrix.
        /// </summary>
        public void mult(Matrix a, Matrix b)
        {
            double[,] r = new double[4, 4];
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                    for (int k = 0; k < 4; k++)
                        r[i, j] += a._mat[i, k] * b._mat[k, j];
            _mat = r;
        }

        /// <summary>
        /// This = m * this: m is applied first.
        /// </summary>
        public void preMult(Matrix m) { mult(m, this); }

        /// <summary>
        /// This = this * m: m is applied last.
        /// </summary>
        public void postMult(Matrix m) { mult(this, m); }

        /// <summary>
        /// The point v transformed by this matrix (v * M, divided by w).
        /// </summary>
        public Vec3 preMult(Vec3 v)
        {
            double[] r = new double[4];
            for (int j = 0; j < 4; j++)
                r[j] = v.x() * _mat[0, j] + v.y() * _mat[1, j] + v.z() * _mat[2, j] + _mat[3, j];
            return new Vec3(r[0] / r[3], r[1] / r[3], r[2] / r[3]);
        }

        /// <summary>
        /// This = the inverse of m (Gauss-Jordan with partial pivoting); a singular m leaves this
        /// unchanged.
        /// </summary>
        public void invert(Matrix m)
        {
            double[,] a = (double[,])m._mat.Clone();
            double[,] inv = new double[4, 4];
            for (int i = 0; i < 4; i++)
                inv[i, i] = 1.0;
            for (int col = 0; col < 4; col++)
            {
                int pivot = col;
                for (int row = col + 1; row < 4; row++)
                    if (Math.Abs(a[row, col]) > Math.Abs(a[pivot, col]))
                        pivot = row;
                if (a[pivot, col] == 0.0)
                    return;
                for (int j = 0; j < 4; j++)
                {
                    double t = a[col, j]; a[col, j] = a[pivot, j]; a[pivot, j] = t;
                    t = inv[col, j]; inv[col, j] = inv[pivot, j]; inv[pivot, j] = t;
                }
                double d = a[col, col];
                for (int j = 0; j < 4; j++)
                {
                    a[col, j] /= d;
                    inv[col, j] /= d;
                }
                for (int row = 0; row < 4; row++)
                {
                    if (row == col)
                        continue;
                    double f = a[row, col];
                    for (int j = 0; j < 4; j++)
                    {
                        a[row, j] -= f * a[col, j];
                        inv[row, j] -= f * inv[col, j];
                    }
                }
            }
            _mat = inv;
        }
    }
}
