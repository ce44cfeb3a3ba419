using System;
using DllBasicStruct;

namespace DllMath
{
    public class QtMath
    {
        /// <summary>
        /// The straight line distance between the two points.
        /// </summary>
        public static float getDistance(POS p1, POS p2)
        {
            int dx = p1.iposX - p2.iposX;
            int dy = p1.iposY - p2.iposY;
            return (float)Math.Sqrt(dx * dx + dy * dy);
        }
    }
}
