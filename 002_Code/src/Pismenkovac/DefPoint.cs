/*
 * Immutable sample point: a position stored as a fraction of the image, a 0–255 intensity, an edge
 * value and a color. Only RandomCounter can change after construction.
 */
namespace Pismenkovac {

    class DefPoint {

        private double xPos;
        public double XPos { get { return xPos; } }
        private double yPos;
        public double YPos { get { return yPos; } }

        int intenzity;
        public int Intenzity { get { return intenzity; } }

        double edge;
        public double Edge { get { return edge; } }

        private System.Drawing.Color color;
        public System.Drawing.Color Color { get { return color; } }

        private double randomCounter;
        public double RandomCounter { get { return randomCounter; } set { randomCounter = value; } }

        public DefPoint(double x, double y, double intenzity, double edge, System.Drawing.Color color) {
            this.xPos = x;
            this.yPos = y;
            // Maps intensity from 0..1 to 0..255; for example 0.5 gives 127.5, which Math.Round's
            // default to-even rounding turns into 128.
            this.intenzity = (int)System.Math.Round(255.0 * intenzity);
            this.edge = edge;
            this.color = color;
        }
    }
}
