using System;

namespace CYLEBEX
{
    /// <summary>
    /// A 3-component vector (also used for colours: x, y, z hold red, green, blue).
    /// </summary>
    public class Vec3
    {
        private double _x, _y, _z;

        public Vec3() { }
        public Vec3(double x, double y, double z) { setvals(x, y, z); }

        public double x() { return _x; }
        public double y() { return _y; }
        public double z() { return _z; }

        public void setvals(double x, double y, double z)
        {
            _x = x;
            _y = y;
            _z = z;
        }

        public void add(double x, double y, double z)
        {
            _x += x;
            _y += y;
            _z += z;
        }

        public double length()
        {
            return Math.Sqrt(_x * _x + _y * _y + _z * _z);
        }

        /// <summary>
        /// Scales to unit length and returns the length it had; a zero vector stays as it is.
        /// </summary>
        public double normalize()
        {
            double len = length();
            if (len > 0.0)
                setvals(_x / len, _y / len, _z / len);
            return len;
        }

        public Vec3 cross(Vec3 v)
        {
            return new Vec3(_y * v._z - _z * v._y, _z * v._x - _x * v._z, _x * v._y - _y * v._x);
        }
    }
}
