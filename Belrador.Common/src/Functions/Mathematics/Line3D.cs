/*
 * Immutable segment between two 3D points; chaining to this() lets the struct constructor assign
 * its auto-properties.
 */
namespace Belrador.Common.Functions.Mathematics
{
    using System.Windows.Media.Media3D;

    public struct Line3D
    {
        public Line3D(Point3D start, Point3D end) : this()
        {
            Start = start;
            End = end;
        }

        public Point3D Start { get; private set; }

        public Point3D End { get; private set; }
    }
}
