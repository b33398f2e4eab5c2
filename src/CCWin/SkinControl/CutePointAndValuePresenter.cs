using System;

namespace CCWin.SkinControl
{
    /// <summary>
    /// Maps value indexes (0 to ValueCount - 1) to pixel point indexes (0 to PointCount - 1) and
    /// back, linearly, with the first and last of each matched to each other.
    /// </summary>
    public class CutePointAndValuePresenter
    {
        private int pointCount;
        private int valueCount;

        public int PointCount
        {
            get { return pointCount; }
        }

        public int ValueCount
        {
            get { return valueCount; }
        }

        public void SetPointAndValueCount(int pointCount, int valueCount)
        {
            this.pointCount = pointCount;
            this.valueCount = valueCount;
        }

        /// <summary>
        /// The value a point stands for: point p gives the value nearest to
        /// p * (ValueCount - 1) / (PointCount - 1), halves rounded up.
        /// </summary>
        public void GetExactValueIndexFromPointIndex(int pointIndex, out int valueIndex)
        {
            valueIndex = 0;
            if (pointCount <= 0 || valueCount <= 0)
                return;
            if (pointIndex < 0)
                pointIndex = 0;
            if (pointIndex > pointCount - 1)
                pointIndex = pointCount - 1;
            if (pointCount == 1)
                return;
            long p = pointIndex, v1 = valueCount - 1, p1 = pointCount - 1;
            valueIndex = (int)((2 * p * v1 + p1) / (2 * p1));
        }

        /// <summary>
        /// The run of points that stand for a value. When there are fewer points than values a
        /// value may own no point; it then gets the single point nearest to it.
        /// </summary>
        public void GetPointIndexFromValueIndex(int valueIndex, out int firstPoint, out int lastPoint)
        {
            firstPoint = lastPoint = 0;
            if (pointCount <= 0 || valueCount <= 0)
                return;
            if (valueIndex < 0)
                valueIndex = 0;
            if (valueIndex > valueCount - 1)
                valueIndex = valueCount - 1;
            if (valueCount == 1)
            {
                lastPoint = pointCount - 1;
                return;
            }
            if (pointCount == 1)
                return;

            long v = valueIndex, v1 = valueCount - 1, p1 = pointCount - 1;
            // Point p belongs to value v when v - 1/2 <= p * v1 / p1 < v + 1/2.
            long first = CeilDiv((2 * v - 1) * p1, 2 * v1);
            long last = CeilDiv((2 * v + 1) * p1, 2 * v1) - 1;
            first = Math.Max(0, first);
            last = Math.Min(p1, last);
            if (first > last)
                first = last = (2 * v * p1 + v1) / (2 * v1);
            firstPoint = (int)first;
            lastPoint = (int)last;
        }

        private static long CeilDiv(long a, long b)
        {
            long q = a / b;
            if (a % b != 0 && ((a < 0) == (b < 0)))
                q++;
            return q;
        }
    }
}
