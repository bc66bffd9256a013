using System;

namespace Belrador.Common.Functions.Mathematics
{
    using System.Windows.Media.Media3D;

    public static class LineEquations
    {
        /// <summary>
        /// Tolerance for treating two X coordinates as equal. Exact equality would miss lines that
        /// are vertical apart from rounding.
        /// </summary>
        private const float APPROX_ZERO = 0.00001f;

        /// <summary>
        /// The method determines if a line segment is vertical.
        /// </summary>
        /// <param name="start">The start point of the line</param>
        /// <param name="end">The ending point of the line.</param>
        /// <returns></returns>
        public static bool IsVertical(Point3D start, Point3D end)
        {
            // Only X is compared, so Y and Z are ignored, and a zero-length segment also counts as
            // vertical.
            if (Math.Abs(end.X - start.X) < APPROX_ZERO)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The method determines if a line segment is vertical.
        /// </summary>
        /// <param name="line">The line to check.</param>
        /// <returns></returns>
        public static bool IsVertical(Line3D line)
        {
            return IsVertical(line.Start, line.End);
        }
    }
}
