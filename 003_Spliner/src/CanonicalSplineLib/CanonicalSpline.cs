/*
 * Draws a WPF shape as a cardinal spline through a point list. Changing Points, Tension or
 * IsClosed goes through one shared callback, which rebuilds the cached PathGeometry and then
 * invalidates measure and render. DefiningGeometry hands that cache to Shape for sizing and
 * drawing. Each span between consecutive points becomes one cubic Bezier segment.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace CanonicalSplineLib
{
    /// <summary>
    /// Canonical (cardinal) spline through Points: Tension 0 gives the polyline,
    /// IsClosed joins the last point to the first.
    /// </summary>
    public class CanonicalSpline : Shape
    {
        public static readonly DependencyProperty PointsProperty =
            DependencyProperty.Register("Points", typeof(PointCollection), typeof(CanonicalSpline),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsMeasure, measurePropertyChanged));

        public static readonly DependencyProperty TensionProperty =
            DependencyProperty.Register("Tension", typeof(double), typeof(CanonicalSpline),
            new FrameworkPropertyMetadata(0.5, FrameworkPropertyMetadataOptions.AffectsMeasure, measurePropertyChanged));

        public static readonly DependencyProperty IsClosedProperty =
            DependencyProperty.Register("IsClosed", typeof(bool), typeof(CanonicalSpline),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure, measurePropertyChanged));

        /// <summary>
        /// Starts as an empty geometry, so DefiningGeometry has something to return before any
        /// property changes. Each rebuild replaces this object rather than editing it.
        /// </summary>
        private PathGeometry geometry = new PathGeometry();

        public PointCollection Points
        {
            get { return (PointCollection)GetValue(PointsProperty); }
            set { SetValue(PointsProperty, value); }
        }

        public double Tension
        {
            get { return (double)GetValue(TensionProperty); }
            set { SetValue(TensionProperty, value); }
        }

        public bool IsClosed
        {
            get { return (bool)GetValue(IsClosedProperty); }
            set { SetValue(IsClosedProperty, value); }
        }

        protected override Geometry DefiningGeometry
        {
            get { return geometry; }
        }

        /// <summary>
        /// Property metadata needs a static callback, so this one forwards the change to the
        /// instance that owns it.
        /// </summary>
        private static void measurePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            (obj as CanonicalSpline).OnMeasurePropertyChanged(args);
        }

        public void OnMeasurePropertyChanged(DependencyPropertyChangedEventArgs args)
        {
            // The rebuild comes before InvalidateMeasure because the next measure pass reads
            // DefiningGeometry to size the shape.
            geometry = createGeometry();
            InvalidateMeasure();
            InvalidateVisual();
        }

        //Each segment is a Bezier curve whose control points lie on the tangents,
        //a tangent being Tension times the vector between the two neighbours.
        private PathGeometry createGeometry()
        {
            PathGeometry geo = new PathGeometry();
            PointCollection points = Points;
            // Fewer than two points yield an empty geometry, so nothing is drawn.
            if (points == null || points.Count < 2)
            {
                return geo;
            }
            int n = points.Count;
            // A cubic Bezier's end tangent is 3 times the vector to its control point, hence the
            // division by 3. For example, Tension 0.5 gives t ≈ 0.1667, and Tension 0 puts the
            // controls on the endpoints, giving straight lines.
            double t = Tension / 3;
            PathFigure figure = new PathFigure();
            figure.StartPoint = points[0];
            figure.IsClosed = IsClosed;
            // An open spline gets n-1 segments. A closed one adds a segment from the last point
            // back to the first, so 4 points give 3 or 4 segments.
            for (int i = 0; i < (IsClosed ? n : n - 1); i++)
            {
                // At open ends, a missing neighbour is clamped to the endpoint itself. Closed
                // indices wrap instead: with n=4 and i=0, previous is point 3.
                Point previous = points[IsClosed ? (i - 1 + n) % n : Math.Max(i - 1, 0)];
                Point start = points[i];
                Point end = points[(i + 1) % n];
                Point next = points[IsClosed ? (i + 2) % n : Math.Min(i + 2, n - 1)];
                // Worked example: with previous (0,0), start (1,0), end (2,0), next (3,0) and
                // Tension 0.5, t is 1/6, so the controls are (1.333,0) and (1.667,0).
                figure.Segments.Add(new BezierSegment(start + (end - previous) * t, end - (next - start) * t, end, true));
            }
            geo.Figures.Add(figure);
            return geo;
        }
    }
}
