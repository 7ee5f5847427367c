/*
 * Hit-tests mouse points against a rectangle to tell its move area from its border and corners.
 * The constructor stores the rectangle, derives an inner rectangle shrunk by 4 pixels per side,
 * and builds four StraitLine edges through CreateLines. Each PointCloseTo*Border test rebuilds the
 * lines at offsets 0 to -4, which moves them inward one pixel at a time, and asks the matching
 * line about the point. The four corner tests use plain 4-pixel range checks instead. The line
 * fields are shared state, so after any border test they stay at the last offset tried.
 */
#region using directives

using System;
using System.Drawing;

#endregion

namespace ResxReader40
{
    /// <summary>
    /// Represents a ControlBorderRectangle based on a rectangle
    /// </summary>
    internal class ControlBorderRectangle
    {
        #region private instance fields

        private readonly Rectangle rect;
        private readonly Rectangle innerrect;
        private StraitLine bottomLine;

        private StraitLine leftLine;
        private StraitLine rightLine;
        private StraitLine upperLine;

        #endregion


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="rect"></param>
        public ControlBorderRectangle(Rectangle rect)
        {
            // The move area keeps a 4-pixel band free on each side: a rectangle at (10,20) sized
            // 100x50 gives an inner one at (14,24) sized 92x42. A rectangle narrower or shorter
            // than 8 pixels gives the inner one a negative size.
            this.rect = rect;
            innerrect = rect;
            innerrect.Width = innerrect.Width - 8;
            innerrect.Height = innerrect.Height - 8;
            innerrect.X = innerrect.X + 4;
            innerrect.Y = innerrect.Y + 4;
            // create lines
            CreateLines(0);
        }

        #region public instance methods

        /// <summary>
        /// Point inside the rectangle move zone.
        /// </summary>
        /// <param name="point">Point coords</param>
        /// <returns></returns>
        public bool PointIsOnRectangleMoveArea(Point point)
        {
            // Rectangle.Contains counts the left and top edges but not the right and bottom ones,
            // so for the example X runs 14 to 105; with a negative inner size no point is inside.
            return innerrect.Contains(point);
        }

        /// <summary>
        /// Based on the client rectangle calculate the screen rectangle.
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public Rectangle ScreenRectangle(Rectangle rect)
        {
            return new Rectangle();
        }

        #endregion

        #region private instance methods

        /// <summary>
        /// dx shifts each edge perpendicular to itself, outward when positive and inward when
        /// negative: with the example rectangle and dx = -2 the upper line lies at Y = 22, the
        /// bottom at 68, the left at X = 12 and the right at 108. Both ends of the upper line move
        /// by dx along X, while the other three lines shorten by the size of dx at each end.
        /// </summary>
        private void CreateLines(int dx)
        {
            upperLine = new StraitLine(new Point(rect.X + dx, rect.Y - dx), new Point(rect.X + rect.Width + dx, rect.Y - dx));
            bottomLine = new StraitLine(new Point(rect.X - dx, rect.Y + rect.Height + dx), new Point(rect.X + rect.Width + dx, rect.Y + rect.Height + dx));
            leftLine = new StraitLine(new Point(rect.X - dx, rect.Y - dx), new Point(rect.X - dx, rect.Y + rect.Height + dx));
            rightLine = new StraitLine(new Point(rect.X + rect.Width + dx, rect.Y - dx), new Point(rect.X + rect.Width + dx, rect.Y + rect.Height + dx));
        }

        /// <summary>
        /// Asks all four lines at whatever offset they were last built with, so its answer depends
        /// on which border test ran before it.
        /// </summary>
        private bool PointOnLine(Point point)
        {
            return upperLine.PointOnLine(point) || bottomLine.PointOnLine(point) || leftLine.PointOnLine(point) || rightLine.PointOnLine(point);
        }

        private bool PointOnUpperLine(Point point)
        {
            return upperLine.PointOnLine(point);
        }

        private bool PointOnBottomLine(Point point)
        {
            return bottomLine.PointOnLine(point);
        }

        private bool PointOnLeftLine(Point point)
        {
            return leftLine.PointOnLine(point);
        }

        private bool PointOnRightLine(Point point)
        {
            return rightLine.PointOnLine(point);
        }

        #endregion

        #region public border methods

        /// <summary>
        /// Checks if a given point is inside the lower left corner of a rectangle, within 4 pixels
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public bool BottomLeftCorner(Point point)
        {
            // Covers a 5x5 block including the corner pixel: for the example rectangle the
            // bottom-left block spans X 10 to 14 and Y 66 to 70, so (12, 68) matches. The corner
            // tests neither use nor rebuild the lines.
            int x = rect.Left;
            int y = rect.Top + rect.Height;

            return (point.Y <= y && point.Y >= y - 4) && (point.X >= x && point.X <= x + 4);
        }

        public bool UpperLeftCorner(Point point)
        {
            int x = rect.Left;
            int y = rect.Top;

            return (point.Y >= y && point.Y <= y + 4) && (point.X >= x && point.X <= x + 4);
        }

        public bool BottomRightCorner(Point point)
        {
            int x = rect.Left + rect.Width;
            int y = rect.Top + rect.Height;

            return (point.Y <= y && point.Y >= y - 4) && (point.X <= x && point.X >= x - 4);
        }

        public bool UpperRightCorner(Point point)
        {
            int x = rect.Left + rect.Width;
            int y = rect.Top;

            return (point.Y >= y && point.Y <= y + 4) && (point.X <= x && point.X >= x - 4);
        }

        public bool PointCloseToBorder(Point point)
        {
            // Each edge test below starts again from the edge itself.
            return (PointCloseToUpperBorder(point) || PointCloseToBottomBorder(point) || PointCloseToLeftBorder(point)
                    || PointCloseToRightBorder(point)
                    || UpperRightCorner(point) || BottomRightCorner(point) || UpperLeftCorner(point) || BottomLeftCorner(point));
        }

        /// <summary>
        /// Returns at the first offset that hits, so a point on the edge costs one rebuild and a
        /// point 4 pixels inside costs five; with the example rectangle (50, 23) hits at dx = -3,
        /// where the upper line lies at Y = 23.
        /// </summary>
        public bool PointCloseToUpperBorder(Point point)
        {
            CreateLines(0);
            if (PointOnUpperLine(point))
            {
                return true;
            }

            // Rebuilds all four lines; they are left at the last offset tried until the next test.
            CreateLines(-1);

            if (PointOnUpperLine(point))
            {
                return true;
            }

            CreateLines(-2);

            if (PointOnUpperLine(point))
            {
                return true;
            }

            CreateLines(-3);

            if (PointOnUpperLine(point))
            {
                return true;
            }

            CreateLines(-4);

            if (PointOnUpperLine(point))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same search for the bottom edge: for the example rectangle the line is tried at Y = 70
        /// down to 66.
        /// </summary>
        public bool PointCloseToBottomBorder(Point point)
        {
            CreateLines(0);
            if (PointOnBottomLine(point))
            {
                return true;
            }

            CreateLines(-1);

            if (PointOnBottomLine(point))
            {
                return true;
            }

            CreateLines(-2);

            if (PointOnBottomLine(point))
            {
                return true;
            }

            CreateLines(-3);

            if (PointOnBottomLine(point))
            {
                return true;
            }

            CreateLines(-4);

            if (PointOnBottomLine(point))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// For the example rectangle the left line is tried at X = 10 up to 14.
        /// </summary>
        public bool PointCloseToLeftBorder(Point point)
        {
            CreateLines(0);
            if (PointOnLeftLine(point))
            {
                return true;
            }

            CreateLines(-1);

            if (PointOnLeftLine(point))
            {
                return true;
            }

            CreateLines(-2);

            if (PointOnLeftLine(point))
            {
                return true;
            }

            CreateLines(-3);

            if (PointOnLeftLine(point))
            {
                return true;
            }

            CreateLines(-4);

            if (PointOnLeftLine(point))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// For the example rectangle the right line is tried at X = 110 down to 106.
        /// </summary>
        public bool PointCloseToRightBorder(Point point)
        {
            CreateLines(0);
            if (PointOnRightLine(point))
            {
                return true;
            }

            CreateLines(-1);

            if (PointOnRightLine(point))
            {
                return true;
            }

            CreateLines(-2);

            if (PointOnRightLine(point))
            {
                return true;
            }

            CreateLines(-3);

            if (PointOnRightLine(point))
            {
                return true;
            }

            CreateLines(-4);

            if (PointOnRightLine(point))
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
