using System;
using System.Drawing;

namespace ResxReader40
{
    /// <summary>
    /// A line segment between two points.
    /// </summary>
    internal sealed class StraitLine
    {
        private readonly Point from;
        private readonly Point to;

        public StraitLine(Point from, Point to)
        {
            this.from = from;
            this.to = to;
        }

        /// <summary>
        /// True when the point lies on the segment, end points included.
        /// </summary>
        public bool PointOnLine(Point point)
        {
            long cross = (long)(to.X - from.X) * (point.Y - from.Y) - (long)(to.Y - from.Y) * (point.X - from.X);
            return cross == 0
                   && point.X >= Math.Min(from.X, to.X) && point.X <= Math.Max(from.X, to.X)
                   && point.Y >= Math.Min(from.Y, to.Y) && point.Y <= Math.Max(from.Y, to.Y);
        }
    }
}
