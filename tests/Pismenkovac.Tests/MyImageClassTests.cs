/*
 * Tests MyImageClass alone on a built grid of 110 points whose edge grows with x and whose YPos
 * grows down the rows. The tests count the dealt points to check the thresholds, check attraction
 * by the order of their edges, and check the queue by dealing it to the end and rebuilding it.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xunit;

namespace Pismenkovac.Tests
{
    public class MyImageClassTests
    {
        // An 11 x 10 picture whose pixel (x, y) has the edge strength 10 * x and the brightness y / 10.
        private static MyImageClass gradient()
        {
            MyImageClass image = new MyImageClass(11, 10, 11, 10);
            for (int x = 0; x < 11; x++)
            {
                for (int y = 0; y < 10; y++)
                {
                    image.setDefPoint(x, y, y / 10.0, 10 * x, Color.Black);
                }
            }
            return image;
        }

        private static List<DefPoint> dealAll(MyImageClass image)
        {
            List<DefPoint> points = new List<DefPoint>();
            // Deals until getNextDP returns null, so the list holds the whole queue in dealing
            // order.
            for (DefPoint p = image.getNextDP(); p != null; p = image.getNextDP())
            {
                points.Add(p);
            }
            return points;
        }

        [Fact]
        public void ThresholdsLeavePointsOut()
        {
            MyImageClass image = gradient();
            Assert.Equal(100, image.EdgeMax);
            image.setDefPointGeneratorParams(0, 30, 60, 0, 100);
            List<DefPoint> points = dealAll(image);
            // Edges of 10·x against an EdgeMax of 100 give 10·x %, so the range 30..60 keeps
            // columns 3 to 6: 4 × 10 = 40 points.
            Assert.Equal(40, points.Count);
            Assert.All(points, p => Assert.InRange(p.Edge, 30, 60));
            image.setDefPointGeneratorParams(0, 0, 100, 20, 55);
            points = dealAll(image);
            // The expected 44 is 11 columns times rows 2 to 5, whose YPos is y/10.
            Assert.Equal(44, points.Count);
            Assert.All(points, p => Assert.InRange(p.YPos, 0.2, 0.5));
        }

        [Fact]
        public void AttractionDealsStrongerEdgesFirst()
        {
            MyImageClass image = gradient();
            // At attraction 100 the counter is 1 − edge %, so the ascending sort deals edges in
            // falling order.
            image.setDefPointGeneratorParams(100, 0, 100, 0, 100);
            List<double> edges = dealAll(image).Select(p => p.Edge).ToList();
            Assert.Equal(edges.OrderByDescending(e => e), edges);
            image.setDefPointGeneratorParams(0, 0, 100, 0, 100);
            edges = dealAll(image).Select(p => p.Edge).ToList();
            // At attraction 0 the order is random, so 110 points will all but surely not come out
            // in falling order.
            Assert.NotEqual(edges.OrderByDescending(e => e), edges);
        }

        [Fact]
        public void EachPointIsDealtOnceThenNull()
        {
            MyImageClass image = gradient();
            image.setDefPointGeneratorParams(50, 0, 100, 0, 100);
            List<DefPoint> points = dealAll(image);
            Assert.Equal(110, points.Distinct().Count());
            Assert.Null(image.getNextDP());
            // Setting the parameters again rewinds the queue, so all 110 points come back.
            image.setDefPointGeneratorParams(50, 0, 100, 0, 100);
            Assert.Equal(110, dealAll(image).Count);
        }
    }
}
