/*
 * Draws one character per sample point, sized by the point's edge value and placed on a scaled
 * render area. All sizing and render settings are static and shared by every instance.
 * setGeneratorParams must run before construction, because the constructor reads sizeFactor,
 * edgeMax and edgeStrengthFactor. setImageAspect and setRenderParams must run before draw.
 */
namespace Pismenkovac {

    class DrawingObject {

        private double size;
        private DefPoint center;
        private System.Drawing.Color color;
        private char character;

        private static System.Random radiusRandom = new System.Random();
        private static double imageAspectRatio;

        private static double renderWidth;
        private static double renderHeight;
        private static double renderXMove;
        private static double renderYMove;
        private static double renderSizeFactor;
        private static System.Drawing.Graphics renderGraphics;

        private static double sizeFactor;
        private static double edgeMax;
        private static double edgeStrengthFactor;
        private static string font = "Arial";

        private const double GLOBAL_SIZE_FACTOR = 0.005;

        public DrawingObject(DefPoint center, char character, System.Drawing.Color color) {
            // With r = Edge/edgeMax and k = edgeStrengthFactor, size becomes sizeFactor·(1 − k·(1
            // − 2r)); at k = 1, r = 0 gives 0, r = 0.5 gives sizeFactor, and r = 1 gives twice
            // sizeFactor.
            double e = 2.0 * ((sizeFactor / 2.0) - (sizeFactor * (center.Edge / edgeMax))) * edgeStrengthFactor;
            this.size = sizeFactor - e;
            this.center = center;
            this.character = character;
            this.color = color;
        }
        public static void setImageAspect(int width, int height) {
            imageAspectRatio = (double) width / (double) height;
        }

        public static void setGeneratorParams(int sizeFact, double max, int sliderValue, string newFont) {
            // Exponential size scale: sizeFact 0 gives 1.2, and sizeFact 4 gives 1.44.
            sizeFactor = System.Math.Pow(1.2, sizeFact/4.0 + 1.0);
            edgeMax = max;
            // Slider 0 gives about 0.0099 and slider 100 gives exactly 1.0.
            edgeStrengthFactor = (sliderValue + 1.0) / 101.0;
            font = newFont;
        }

        public static void setRenderParams(System.Drawing.Graphics g, int width, int height) {
            double ratio = (double)width / (double)height;

            // Fills the target and crops the overflowing axis around the center; a 2:1 image in
            // 100×100 renders 200 wide with a 50 shift.
            if (imageAspectRatio >= ratio) {
                renderHeight = height;
                renderWidth = imageAspectRatio * height;
                renderYMove = 0;
                renderXMove = (renderWidth - width) / 2;                
            } else {
                renderWidth = width;
                renderHeight = renderWidth / imageAspectRatio;
                renderXMove = 0;
                renderYMove = (renderHeight - height) / 2;
            }
            renderSizeFactor = renderWidth * GLOBAL_SIZE_FACTOR;
            renderGraphics = g;
        }

        public void draw() {
            double s = System.Math.Round(1.0 + size * renderSizeFactor, 2);
            // Subtracting half the font size roughly centers the glyph on the point.
            double posX = (renderWidth * center.XPos) - s / 2.0 - renderXMove;
            double posY = (renderHeight * center.YPos) - s / 2.0 - renderYMove;
            // Font and brush are disposed after each character drawn.
            using (System.Drawing.Font f = new System.Drawing.Font(font, (float)s))
            using (System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(color)) {
                renderGraphics.DrawString(character.ToString(), f, b, (float)posX, (float)posY);
            }
        }
    }
}
