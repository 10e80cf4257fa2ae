/*
 * Collects the sampled points of an analysed picture, with positions scaled to 0..1, and keeps the
 * largest edge strength seen; it then filters and orders them into a queue that is dealt one point
 * at a time. setDefPointGeneratorParams must run after the points are added and before getNextDP,
 * since it builds the queue and rewinds it. Calling it again rebuilds and reorders the queue from
 * every stored point.
 */
namespace Pismenkovac {

    class MyImageClass {

        private int width;
        private int height;

        private int origWidth;
        public int OrigWidth { get { return origWidth; } }
        private int origHeight;
        public int OrigHeight { get { return origHeight; } }

        private double edgeMax;
        public double EdgeMax { get { return edgeMax; } }

        private System.Collections.Generic.List<DefPoint> defPoints = new System.Collections.Generic.List<DefPoint>();
        private System.Collections.Generic.List<DefPoint> generatorPoints = new System.Collections.Generic.List<DefPoint>();
        /// <summary>
        /// Index of the point getNextDP returns next; each new setting of the generator parameters
        /// puts it back to 0.
        /// </summary>
        private int nextPoint;

        private static System.Random random = new System.Random();

        public MyImageClass(int width, int height, int origWidth, int origHeight) {
            this.width = width;
            this.height = height;
            this.origWidth = origWidth;
            this.origHeight = origHeight;
        }

        public void setDefPoint(int x, int y, double intenzity, double edge, System.Drawing.Color color) {
            // Dividing by the analysed size stores positions as fractions: for example, x 148 of
            // width 296 becomes 0.5.
            this.defPoints.Add(new DefPoint((double)x / width, (double)y / height, intenzity, edge, color));
            if (edge > edgeMax) {
                edgeMax = edge;
            }
        }

        // Keeps the points within the edge and intensity thresholds (percentages) and deals them out
        // in a random order in which stronger edges come earlier the stronger the attraction.
        public void setDefPointGeneratorParams(int edgeAttraction, int edgeMinimum, int edgeMaximum, int intenzityMin, int intenzityMax) {
            double attraction = edgeAttraction / 100.0;
            generatorPoints.Clear();
            foreach (DefPoint p in defPoints) {
                // With no positive edge in the picture every point counts as 0 % edge, so only an
                // edge minimum of 0 keeps points.
                double edgePercent = edgeMax > 0 ? 100.0 * p.Edge / edgeMax : 0;
                double intenzityPercent = 100.0 * p.Intenzity / 255.0;
                if (edgePercent >= edgeMinimum && edgePercent <= edgeMaximum && intenzityPercent >= intenzityMin && intenzityPercent <= intenzityMax) {
                    // Lower counters are dealt first. Attraction 0 gives a purely random order and
                    // 100 orders by edge alone. At 50, a point at 80 % edge gets 0.5·r + 0.1,
                    // against 0.5·r + 0.4 for a point at 20 %.
                    p.RandomCounter = (1.0 - attraction) * random.NextDouble() + attraction * (1.0 - edgePercent / 100.0);
                    generatorPoints.Add(p);
                }
            }
            generatorPoints.Sort((a, b) => a.RandomCounter.CompareTo(b.RandomCounter));
            nextPoint = 0;
        }

        public DefPoint getNextDP() {
            // Once every point is dealt, null marks the end until the parameters are set again.
            if (nextPoint >= generatorPoints.Count) {
                return null;
            }
            return generatorPoints[nextPoint++];
        }
    }
}
