/*
 * Keeps its own array copy of a 2D polyline's vertices and measures it: total length as the sum of
 * segment lengths, points found by walking segments to a fraction of that length, and start and
 * end points with unit tangents. A null vertex list is treated as empty, and queries that need
 * missing vertices return null instead of throwing.
 */
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolmeVan
{
    public class Path2D
    {
        private readonly Point2D[] _verticies;
        private readonly int _count;
        public Path2D(List<Point2D> Verticies)
        {
            _count = 0;
            _verticies = null;
            if (Verticies != null)
            {
                _count = Verticies.Count;
                _verticies = Verticies.ToArray();
            }

        }

        public Point2D EndPoint()
        {
            if (_count == 0)
                return null;
            return _verticies[_count - 1];

        }

        /// <summary>
        /// Runs from the last vertex back toward the one before it, so it points against the
        /// direction of travel, unlike StartTangent.
        /// </summary>
        public Vector2D EndTangent()
        {
            if (_count < 2)
                return null;
            Vector2D result = new Vector2D(_verticies[_count - 1], _verticies[_count - 2]);
            result.Normalize();
            return result;
        }

        /// <summary>
        /// percentDown is a fraction of total length. Example: vertices (0,0), (4,0), (4,3) have
        /// length 7; 0.8 gives distance 5.6, past the first segment, so 1.6 of 3 along the second
        /// gives (4,1.6). A value of 1 or more, or fewer than two vertices, returns null.
        /// </summary>
        public Point2D GetPoint(double percentDown)
        {
            double length = Length();
            double dist = length * percentDown;
            double currlen = 0;
            for (int i = 0; i < _count - 1; i++)
            {
                double newlen = _verticies[i].DistanceTo(_verticies[i + 1]);
                if (dist < currlen + newlen)
                {
                    double percent = (dist - currlen) / newlen;
                    double x = _verticies[i].X + percent * (_verticies[i + 1].X - _verticies[i].X);
                    double y = _verticies[i].Y + percent * (_verticies[i + 1].Y - _verticies[i].Y);
                    return new Point2D(x, y);
                }
                currlen += newlen;
            }
            return null;

        }
        public double Length()
        {
            double sum = 0;
            for (int i = 0; i < _count - 1; i++)
            {
                sum += _verticies[i].DistanceTo(_verticies[i + 1]);
            }
            return sum;
        }
        public Point2D StartPoint()
        { 
            if (_count == 0)
                return null;
            return _verticies[0];

        }
        public Vector2D StartTangent()
        {
            if (_count < 2)
                return null;
            Vector2D result = new Vector2D(_verticies[0], _verticies[1]);
            result.Normalize();
            return result;

        }

    }
}
