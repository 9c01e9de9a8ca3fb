/*
 * Holds a vector of doubles for linear-algebra code such as RotationMatrix. Zero, Normalize and
 * CrossProduct change data in place, while the operators copy the left operand and leave both
 * operands untouched.
 */
using System;

namespace Renledex.LinAlg
{
    [Serializable]
    public class Vector
    {
        public double[] data;

        public Vector(int size)
        {
            data = new double[size];
        }
        public Vector(params double[] values)
        {
            // Clone gives each vector its own array, and the copy constructor passes through here,
            // so a copy never shares data with its source.
            data = (double[])values.Clone();
        }
        public Vector(Vector v) : this(v.data) { }

        public void Zero()
        {
            Array.Clear(data, 0, data.Length);
        }
        public double Dot(ref Vector v)
        {
            double sum = 0;
            // The loop runs over this vector's length, so v must be at least as long.
            for (int i = 0; i < data.Length; i++)
                sum += data[i] * v.data[i];
            return sum;
        }
        public void Normalize()
        {
            double norm = 0;
            foreach (double d in data)
                norm += d * d;
            norm = System.Math.Sqrt(norm);
            // A zero vector gives 0/0 here, so every component becomes NaN.
            for (int i = 0; i < data.Length; i++)
                data[i] /= norm;
        }
        /// <summary>
        /// Sets this vector to a × b (three components).
        /// </summary>
        public void CrossProduct(ref Vector a, ref Vector b)
        {
            double x = a.data[1] * b.data[2] - a.data[2] * b.data[1];
            double y = a.data[2] * b.data[0] - a.data[0] * b.data[2];
            double z = a.data[0] * b.data[1] - a.data[1] * b.data[0];
            // All three components are computed before any write, so this vector may also be a or
            // b.
            data[0] = x; data[1] = y; data[2] = z;
        }

        public static Vector operator +(Vector a, Vector b) => Combine(a, b, 1);
        public static Vector operator -(Vector a, Vector b) => Combine(a, b, -1);
        public static Vector operator *(Vector a, double s)
        {
            var r = new Vector(a);
            for (int i = 0; i < r.data.Length; i++)
                r.data[i] *= s;
            return r;
        }
        static Vector Combine(Vector a, Vector b, double sign)
        {
            var r = new Vector(a);
            for (int i = 0; i < r.data.Length; i++)
                r.data[i] += sign * b.data[i];
            return r;
        }
    }
}
