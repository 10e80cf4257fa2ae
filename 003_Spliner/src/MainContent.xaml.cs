/*
 * Builds a grid of canonical splines on a canvas, either closed concentric rings or open parallel
 * lines, and lets the user bend it by dragging a circular tool that moves every spline point it
 * covers. Every grid rebuild clears allSplines, allPoints and the undo snapshot, then refills
 * allSplines and allPoints in matching order, with each spline sharing its PointCollection with a
 * container in allPoints. Settings reach the fields through slider ValueChanged handlers and text
 * box LostFocus handlers; the text handlers parse with AllowDecimalPoint only, so a leading minus
 * fails, is stripped by removeHyphen, and is then either refused or negated. A drag runs mouse
 * down (snapshot for one-step undo), mouse move (hit-test points and shift them by the mouse delta
 * times the tool weight) and mouse up (refresh the dots). Menu items rebuild the grid, restore the
 * snapshot, export a JPEG, print, or show help.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using CanonicalSplineLib;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using System.Globalization;

namespace Spliner
{
    /// <summary>
    /// Interaction logic for MainContent.xaml
    /// </summary>
    public partial class MainContent : UserControl
    {
        
        //Points
        private Point startPointMouse;
        /// <summary>
        /// Set by left button down and cleared by left button up; canvas_MouseMove moves points
        /// only while it is true, and the down handler takes an undo snapshot only when it was
        /// false.
        /// </summary>
        private bool isButtonDown = false;
        /// <summary>
        /// Canvas coordinates of the circular grid's centre, computed by RecalculateOrigin from the
        /// canvas size and c_dx/c_dy; it stays (0,0) until the first recalculation.
        /// </summary>
        private Point circOrigin;
        /// <summary>
        /// User offsets of the circular grid centre from the canvas middle, in cartesian sense: a
        /// positive c_dy moves the centre up, because RecalculateOrigin subtracts it from the
        /// screen Y.
        /// </summary>
        private double c_dx, c_dy;
        /// <summary>
        /// True while the grid is unedited since it was generated; the first point the tool moves
        /// sets it false and hides the grid settings, and newMenuItem_Click only rebuilds when it
        /// is false.
        /// </summary>
        private bool onIdle = true;
        /// <summary>
        /// Remembers the Dots toggle so the mouse handlers only bring the dots back after a drag
        /// when the user wants them shown.
        /// </summary>
        private bool areDotsVisible = true;
        /// <summary>
        /// Holds one CollectionContainer per spline, added in the same order as allSplines, each
        /// wrapping the very PointCollection its spline draws, so moving a spline point changes the
        /// listed point too.
        /// </summary>
        public CompositeCollection AllPoints { get { return allPoints; } set { allPoints = value; } }
        /// <summary>
        /// The circular selection tool; it is added to the canvas on load, and canvas_MouseMove
        /// reads its geometry radius rather than the toolRadius field when weighting points.
        /// </summary>
        private Tool mainTool = new Tool();
        /// <summary>
        /// Kept in step with toolRadiusScroll; the text handler accepts 5 to 400.
        /// </summary>
        private double toolRadius = 50;
        /// <summary>
        /// Skew of linear grid lines in degrees; the text handler accepts 0 to 75, and
        /// generatePointsOnLine reads this field for the slope.
        /// </summary>
        private double angleOfLines;
     
        //Saving of steps
        private CompositeCollection allPoints = new CompositeCollection();
        /// <summary>
        /// One copy of every spline's points, taken when a drag starts and stored in allSplines
        /// order; MenuItem_Click puts these back as a single undo step.
        /// </summary>
        private List<PointCollection> stepBack = new List<PointCollection>();
        /// <summary>
        /// Exposes the drawn splines; each rebuild clears the list and refills it through
        /// createSpline.
        /// </summary>
        public ObservableCollection<CanonicalSpline> AllSplines { get { return allSplines; } set { allSplines = value; } }

        //Styles and colors
        private ObservableCollection<CanonicalSpline> allSplines = new ObservableCollection<CanonicalSpline>();
        /// <summary>
        /// Shared by every spline; Button_Click replaces it with the colour sample's brush and
        /// reassigns it to all existing splines.
        /// </summary>
        private Brush splineBrush = Brushes.Black;
        /// <summary>
        /// Edited channel by channel in ColorChange; the new colour is only shown in the sample
        /// until the apply button copies the sample brush to the splines.
        /// </summary>
        private System.Windows.Media.Color chosenColor = Colors.Black;
        private double splineStrokeThickness = 3;
        /// <summary>
        /// Applied to every spline on change; the text box allows -10 to 10.
        /// </summary>
        private double splineTension = 0.5;
        /// <summary>
        /// Decides whether createSpline makes closed splines (rings) or open ones (lines), and
        /// which grid type newMenuItem_Click rebuilds.
        /// </summary>
        private bool isRadial = true;
        /// <summary>
        /// Multiplier on the mouse delta for each moved point; it stays 1 with the step profile and
        /// is recomputed per point by calculateLinearWeight with the linear profile.
        /// </summary>
        private double weightOfTool = 1;
        /// <summary>
        /// True for the step profile, where every covered point moves by the full mouse delta.
        /// </summary>
        private bool isToolStepFunction = true;

        //Grid parameters
        private double circularRadius = 100;
        /// <summary>
        /// Circular grid parameters: ring count (at least 1), signed gap between radii (magnitude
        /// at least 2; negative makes the rings shrink from the inner radius) and points per ring
        /// (at least 3).
        /// </summary>
        private int circularCount = 10;
        private int circularDistance = 10;
        private int numberOfPointsInSpline = 5;
        /// <summary>
        /// Margin in pixels kept free at both ends of every linear spline, measured along the
        /// spline direction; the text box allows 0 to 1000.
        /// </summary>
        private double offset = 300;
        /// <summary>
        /// Linear grid parameters: line count (at least 1), signed gap between lines (magnitude at
        /// least 2) and points per line (at least 2, because generatePointsOnLine divides by points
        /// minus one).
        /// </summary>
        private int linearCount = 25;
        private int linearDistance = 10;
        private int numberOfPointsInSplineLinearGrid = 5;
        /// <summary>
        /// Read by both generateLinearGrid and generatePointsOnLine to choose which canvas
        /// dimension the lines span and which one they are spread across.
        /// </summary>
        private bool linearGridOrientation = true; //True = horizontal, false = vertical
        
        public MainContent()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the named controls exist. Setting their values
            // here can raise their change handlers, so a grid may be built before the canvas is
            // measured; UserControl_Loaded rebuilds it around the real origin.
            InitValues();
        }

        /// <summary>
        /// Pushes the field defaults into the sliders and text boxes so the controls start out
        /// matching the state. Colour sliders are taken from chosenColor, and numbers are shown
        /// without decimals except tension and angle, which keep one.
        /// </summary>
        private void InitValues(){
            sliderB.Value =  Convert.ToDouble(chosenColor.B);
            sliderG.Value = Convert.ToDouble(chosenColor.G);
            sliderR.Value = Convert.ToDouble(chosenColor.R);
            circularGridRadioButton.IsChecked = true;
            toolRadiusScroll.Value = toolRadius;
            toolRadiusText.Text = toolRadius.ToString("F0");
            originXText.Text = c_dx.ToString("F0");
            originYText.Text = c_dy.ToString("F0");
            countCircText.Text = circularCount.ToString("F0");
            distanceCircText.Text = circularDistance.ToString("F0");
            pointsNumberCircText.Text = numberOfPointsInSpline.ToString("F0");
            linearCountText.Text = linearCount.ToString("F0");
            linearDistanceText.Text = linearDistance.ToString("F0");
            linearPointsNumberText.Text = numberOfPointsInSplineLinearGrid.ToString("F0");
            linearAngleText.Text = angleOfLines.ToString("F1");
            widthScroll.Value = splineStrokeThickness;
            widthText.Text = splineStrokeThickness.ToString("F0");
            tensionScroll.Value = splineTension;
            tensionText.Text = splineTension.ToString("F1");
            innerRadiusScroll.Value = circularRadius;
            innerRadiusText.Text = circularRadius.ToString("F0");
        }

        /// <summary>
        /// Drops only a single leading '-', so "-12" becomes "12" and "--12" becomes "-12", which
        /// still fails to parse. An empty string comes back unchanged, fails the second parse in
        /// the callers, and triggers their "Empty input value." message.
        /// </summary>
        private string removeHyphen(string input){
            if(input.Length > 0){
                if(input[0]=='-'){
                    return input.Substring(1);
                }
            }
            return input;
        }

        /// <summary>
        /// Converts the user offsets into canvas coordinates around the canvas middle; for an 800
        /// by 600 canvas with c_dx 50 and c_dy 20 the centre is (450, 280). It needs ActualWidth
        /// and ActualHeight, so before layout the result is just the offsets.
        /// </summary>
        private void RecalculateOrigin(){
            double middleOfCanvasWidth = canvas.ActualWidth / 2;
            double middleOfCanvasHeight = canvas.ActualHeight / 2;

            circOrigin.X = middleOfCanvasWidth + c_dx;
            circOrigin.Y = middleOfCanvasHeight - c_dy;
        }

        /// <summary>
        /// Called once from UserControl_Loaded; grid rebuilds clear only the spline and point
        /// collections, so the tool stays on the canvas.
        /// </summary>
        private void AddMainTool(){
            canvas.Children.Add(mainTool);
        }

        /// <summary>
        /// Wraps one point list in a spline using the current brush, thickness and tension, closed
        /// for circular grids. The same PointCollection object goes to the spline and, through a
        /// CollectionContainer, into allPoints, so both views share one set of points. Index i of
        /// allSplines and allPoints always refers to the same spline.
        /// </summary>
        private void createSpline(PointCollection col){
            CanonicalSpline s = new CanonicalSpline();
            s.Points = col;
            s.Stroke = splineBrush;
            s.StrokeThickness = splineStrokeThickness;
            s.Tension = splineTension;
            if(isRadial){
                s.IsClosed = true;
            }
            else{
                s.IsClosed = false;
            }
            CollectionContainer cc = new CollectionContainer();
            cc.Collection = col;
            allSplines.Add(s);
            allPoints.Add(cc);
        }

        /// <summary>
        /// Linear falloff 1 - d/r: with r 50, a point at the centre gets 1, one at 25 gets 0.5, and
        /// one on the rim gets 0, so points nearer the tool edge move less.
        /// </summary>
        private double calculateLinearWeight(double distanceFromToolOrigin, double toolRadius){
            return -(distanceFromToolOrigin/toolRadius) + 1;
        }

        /// <summary>
        /// Spaces numberOfPointsInSpline points evenly around a circle. Y is subtracted, so
        /// increasing angle runs counter-clockwise on screen. With 5 points the step is 72 degrees
        /// and the first point is (x + radius, y).
        /// </summary>
        private PointCollection generatePointsOnCircle(double x, double y , double radius){
            PointCollection points = new PointCollection();
            double angle = 360.0 / numberOfPointsInSpline;
            double angleInRadians = angle * Math.PI / 180;
            for (int i = 0; i < numberOfPointsInSpline; i++) {
                double a = i * angleInRadians;
                double px = x + radius * Math.Cos(a);
                double py = y - radius * Math.Sin(a);
                points.Add(new Point(px, py));
            }
            return points;
        }

        /// <summary>
        /// Lays numberOfPointsInSplineLinearGrid points from (x, y) across the canvas minus the
        /// offset at both ends, slanted by angleOfLines. Horizontal example: width 1000, offset 300
        /// and 5 points give a span of 400 and a spacing of 100, so X runs from 300 to 700.
        /// </summary>
        private PointCollection generatePointsOnLine(double x, double y, double angle){
            PointCollection points = new PointCollection();
            double px;
            double py;
            double angleInRadians = angleOfLines * Math.PI / 180;
            if(linearGridOrientation){
                // The span left after both margins; the spacing splits it into points-1 gaps, so
                // at least two points are needed to avoid dividing by zero.
                double zeroPoint = canvas.ActualWidth - offset - offset;
                double distance = zeroPoint / (numberOfPointsInSplineLinearGrid-1);

                for(int i = 0;i<numberOfPointsInSplineLinearGrid; i++){
                    px = x + distance * i;
                    // Each step rises by spacing·tan(angle), and the shift by half the span·tan on
                    // the next line pivots the line about its middle point. With angle 45, span
                    // 400 and 5 points, Y goes y+200, y+100, y, y-100, y-200.
                    py = y - distance * Math.Tan(angleInRadians) * i;
                    if(angleOfLines != 0) py += (zeroPoint / 2) * Math.Tan(angleInRadians);
                    points.Add(new Point(px, py));
                }
                return points;
            }
            else{
                // Vertical lines use the height instead. X drifts by spacing·tan(angle) per step
                // and is shifted back by half the span·tan, so the middle point keeps its X.
                double zeroPoint = canvas.ActualHeight - offset - offset;
                double distance = zeroPoint / (numberOfPointsInSplineLinearGrid-1);

                for(int i=0; i<numberOfPointsInSplineLinearGrid; i++){
                    px = x + distance * Math.Tan(angleInRadians) * i;
                    py = y + distance * i;
                    if(angleOfLines != 0) px -= (zeroPoint / 2) * Math.Tan(angleInRadians); 
                    points.Add(new Point(px,py));
                }
                return points;
            }
        }

        /// <summary>
        /// Rebuilds the rings from scratch. It clears the splines, the dot containers and the undo
        /// snapshot, hides the undo item because the snapshot no longer matches, then adds count
        /// rings whose radii grow by distance. Inner radius 100, distance 10 and count 10 give
        /// radii 100 to 190; a negative distance makes them shrink instead.
        /// </summary>
        private void generateCircularGrid(double originX, double originY, int count, double innerRadius, int distance){
            isRadial = true;
            allSplines.Clear();
            allPoints.Clear();
            stepBack.Clear();
            stepBackMenuItem.Visibility = Visibility.Hidden;
            for(int i=0;i<count;i++){
                PointCollection collection = generatePointsOnCircle(originX, originY, (innerRadius + (i * distance)));
                createSpline(collection);
            }
        }

        /// <summary>
        /// Rebuilds the line grid after the same clearing as the circular one and marks the grid as
        /// open. Lines are centred across the canvas: count 25 and distance 10 give a spread of
        /// 240, so on a height of 800 they run from Y 280 to 520. A negative distance starts at 520
        /// and steps back up to 280, covering the same band.
        /// </summary>
        private void generateLinearGrid(int count, int distance){
            allSplines.Clear();
            allPoints.Clear();
            stepBack.Clear();
            stepBackMenuItem.Visibility = Visibility.Hidden;
            isRadial = false;
            if(linearGridOrientation){
                double offsetZero = (((count-1)*distance));
                double offsetPointY = (canvas.ActualHeight - offsetZero) / 2;
                // Every horizontal line starts at the left margin; generatePointsOnLine carries it
                // to the right margin.
                double offsetPointX = offset;

                for(int i=0; i<count; i++){
                    PointCollection collection = generatePointsOnLine(offsetPointX, offsetPointY, 0);
                    createSpline(collection);
                    offsetPointY += distance;
                }
            }
            else{
                double offsetZero = (((count-1)*distance));
                double offsetPointX = (canvas.ActualWidth - offsetZero) / 2;
                // Every vertical line starts at the top margin; generatePointsOnLine carries it to
                // the bottom margin.
                double offsetPointY = offset;

                for(int i=0; i<count; i++){
                    PointCollection collection = generatePointsOnLine(offsetPointX, offsetPointY, 0);
                    createSpline(collection);
                    offsetPointX += distance;
                }
            }
        }

        //EVENTS

        //Color changing
        private void ColorChange(){
            // Guards against any slider still being null, since one slider's change event can
            // arrive before the others are assigned.
            if (sliderR != null && sliderG != null && sliderB != null){
                // Color is a struct held in a field, so setting its channels changes chosenColor
                // itself. The sample gets a new brush, and the splines stay untouched until
                // Button_Click.
                chosenColor.B =  Convert.ToByte(sliderB.Value);
                chosenColor.G = Convert.ToByte(sliderG.Value);
                chosenColor.R = Convert.ToByte(sliderR.Value);
                borderSample.Background = new SolidColorBrush(chosenColor);
            }
        }

        private void Color_Changed(object sender, RoutedPropertyChangedEventArgs<double> e){
            ColorChange();
        }

        /// <summary>
        /// Applies the colour sample: every spline gets the same brush instance as splineBrush,
        /// which new splines also use, and the colour toggle is unchecked.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            splineBrush = borderSample.Background;
            foreach (CanonicalSpline s in allSplines){
                s.Stroke = splineBrush;
            }
            colorSplinesTog.IsChecked = false;
        }

        //Spline tension
        private void OnTensionScrollValueChanged(object sender, RoutedPropertyChangedEventArgs<double> args){
            // Skips the field and text update while canvas is null. The tension is still pushed to
            // every spline, and allSplines is empty at that stage.
            if(canvas != null){
                splineTension = args.NewValue;
                tensionText.Text = splineTension.ToString("F1");
            }
            foreach(CanonicalSpline s in allSplines){
                s.Tension = splineTension;
            } 
        }

        /// <summary>
        /// Parsing with only AllowDecimalPoint rejects a sign, so "-3.5" fails the first TryParse;
        /// after removeHyphen it parses as 3.5 and is negated. Accepted values are written to
        /// tensionScroll, whose change handler updates the splines and reformats the text. Refused
        /// or empty input shows a message and restores the previous text.
        /// </summary>
        private void tensionText_LostFocus(object sender, RoutedEventArgs e)
        {
            double result;
            // A null format provider means the current culture, so the decimal separator follows
            // the system settings.
            bool parsed = double.TryParse(tensionText.Text,
                                        NumberStyles.AllowDecimalPoint,
                                        null,
                                        out result);
            if(!parsed){
                string input = removeHyphen(tensionText.Text);
                bool parsed2 = double.TryParse(input,
                                                NumberStyles.AllowDecimalPoint,
                                                null,
                                                out result);
                if(parsed2){
                    if(result <= 10){
                        // result - 2·result equals -result, for example 3.5 - 7 = -3.5.
                        result = result - (2 * result);
                        splineTension = result;
                        tensionScroll.Value = splineTension;
                    }
                    else{
                        MessageBox.Show("Spline tension must be from -10 to 10.");
                        tensionText.Text = splineTension.ToString("F1");
                    }
                }
                else{
                    MessageBox.Show("Empty input value.");
                    tensionText.Text = splineTension.ToString("F1");
                }
            }
            else{
                if(result <= 10){
                splineTension = result;
                tensionScroll.Value = splineTension;
                }
                else{
                    MessageBox.Show("Spline tension must be from -10 to 10.");
                    tensionText.Text = splineTension.ToString("F1");
                }
            }
            
        }

        //Splines stroke thickness
        private void OnWidthScrollValueChanged(object sender, RoutedPropertyChangedEventArgs<double> args){
            // Updates the thickness of every spline only once canvas exists, then mirrors the
            // value into the text box.
            if(canvas != null){
                splineStrokeThickness = args.NewValue;
                widthText.Text = splineStrokeThickness.ToString("F0");
                foreach( CanonicalSpline s in allSplines){
                    s.StrokeThickness = splineStrokeThickness;
                } 
            } 
        }

        /// <summary>
        /// Any input with a leading minus that parses after removeHyphen is refused as negative,
        /// and unparsable input restores the old text. Values from 1 to 50 go to widthScroll, whose
        /// handler applies them.
        /// </summary>
        private void widthText_LostFocus(object sender, RoutedEventArgs e)
        {
            double result;
            bool parsed = double.TryParse(widthText.Text,
                                        NumberStyles.AllowDecimalPoint,
                                        null,
                                        out result);
            if(!parsed){
                string input = removeHyphen(widthText.Text);
                bool parsed2 = double.TryParse(input,
                                                NumberStyles.AllowDecimalPoint,
                                                null,
                                                out result);
                if(parsed2){
                    MessageBox.Show("Negative input. Stroke thickness must be from 1 to 50.");
                    widthText.Text = splineStrokeThickness.ToString("F0");
                }
                else{
                    MessageBox.Show("Empty input value.");
                    widthText.Text = splineStrokeThickness.ToString("F0");
                }
            }
            else{
                if(result <= 50 && result >= 1){
                    splineStrokeThickness = result;
                    widthScroll.Value = splineStrokeThickness;
                }
                else{
                    MessageBox.Show("Stroke thickness must be from 1 to 50.");
                    widthText.Text = splineStrokeThickness.ToString("F0");
                }
            }
        }

        //Grid generation
        private void circularGridRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Choosing the circular type returns to idle, shows the grid settings and rebuilds the
            // rings at the current origin, discarding any edits.
            isRadial = true;
            onIdle = true;
            gridSettingsGroupBox.Visibility = Visibility.Visible;
            generateCircularGrid(circOrigin.X, circOrigin.Y, circularCount, circularRadius, circularDistance);
        }

        private void linearGridRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Choosing the linear type likewise replaces any bent grid with a fresh linear grid
            // and shows the grid settings.
            isRadial = false;
            onIdle = true;
            gridSettingsGroupBox.Visibility = Visibility.Visible;
            generateLinearGrid(linearCount, linearDistance);
        }

        //Tool radius
        private void toolRadiusScroll_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e){
            // Keeps the field, the tool's ellipse radii and the text in step; canvas_MouseMove
            // reads the radius back from toolGeo.RadiusX. The mouse wheel also lands here through
            // toolRadiusScroll.
            if(this != null){
                toolRadius = e.NewValue;
                mainTool.toolGeo.RadiusX = toolRadius; 
                mainTool.toolGeo.RadiusY = toolRadius;
                toolRadiusText.Text = toolRadius.ToString("F0");
            }
        }

        /// <summary>
        /// Follows the same parse pattern as the width box: a leading minus is refused, and values
        /// from 5 to 400 go through toolRadiusScroll, whose change handler resizes the tool
        /// geometry.
        /// </summary>
        private void toolRadiusText_LostFocus(object sender, RoutedEventArgs e)
        {
            double result;
            bool parsed = double.TryParse(toolRadiusText.Text,
                                        NumberStyles.AllowDecimalPoint,
                                        null,
                                        out result);
            if(!parsed){
                string input = removeHyphen(toolRadiusText.Text);
                bool parsed2 = double.TryParse(input,
                                                NumberStyles.AllowDecimalPoint,
                                                null,
                                                out result);
                if(parsed2){
                    MessageBox.Show("Negative input. Tool radius must be from 5 to 400.");
                    toolRadiusText.Text = toolRadius.ToString("F0");
                }
                else{
                    MessageBox.Show("Empty input value.");
                    toolRadiusText.Text = toolRadius.ToString("F0");
                }
            }
            else{
                if(result >= 5 && result <= 400){
                    toolRadius = result;
                    toolRadiusScroll.Value = toolRadius;
                }
                else{
                    MessageBox.Show("Tool radius must be from 5 to 400.");
                    toolRadiusText.Text = toolRadius.ToString("F0");
                }
            }
        }

        //Textboxes input values gains focus when user presses "Enter"
        private void originXText_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter moves focus to the next box, which raises this box's LostFocus and so
            // validates and applies the typed value. The chain runs origin X, origin Y, radius,
            // count, distance, points, then tension.
            if (e.Key == Key.Return){
                Keyboard.Focus(originYText);}
        }

        private void originYText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return){
                Keyboard.Focus(innerRadiusText);}
        }

        private void innerRadiusText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return){
                Keyboard.Focus(countCircText);}
        }

        private void countCircText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return){
                Keyboard.Focus(distanceCircText);}
        }

        private void distanceCircText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return){
                Keyboard.Focus(pointsNumberCircText);}
        }

        private void pointsNumberCircText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return){
                Keyboard.Focus(tensionText);}
        }

        /// <summary>
        /// The linear settings chain runs offset, count, distance, points, angle, then tension.
        /// </summary>
        private void linearOffsetText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return){
                Keyboard.Focus(linearCountText);}
        }

        private void linearCountText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return){
                Keyboard.Focus(linearDistanceText);}
        }

        private void linearDistanceText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return){
                Keyboard.Focus(linearPointsNumberText);}
        }

        private void linearPointsNumberText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return){
                Keyboard.Focus(linearAngleText);}
        }

        private void linearAngleText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return){
                Keyboard.Focus(tensionText);}
        }

        private void tensionText_KeyDown(object sender, KeyEventArgs e)
        {
            // The tension and width boxes send focus to each other, so Enter alternates between
            // those two.
            if (e.Key == Key.Return){
                Keyboard.Focus(widthText);}
        }

        private void widthText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return){
                Keyboard.Focus(tensionText);}
        }

        private void toolRadiusText_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the tool radius box commits its value by moving focus to the width box.
            if (e.Key == Key.Return){
                Keyboard.Focus(widthText);}
        }

        //Linear Grid settings
        private void linearOffsetScroll_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e){
            // Any offset change rebuilds the line grid. That rebuild also sets isRadial to false
            // and drops edits and the undo snapshot.
            if(canvas != null){
                offset = e.NewValue;
                linearOffsetText.Text = offset.ToString("F0");
                generateLinearGrid(linearCount, linearDistance);
            }
        }

        /// <summary>
        /// Accepts 0 to 1000 without a sign; the new value goes through linearOffsetScroll, whose
        /// handler rebuilds the grid.
        /// </summary>
        private void linearOffsetText_LostFocus(object sender, RoutedEventArgs e)
        {
            double result;
            bool parsed = double.TryParse(linearOffsetText.Text,
                                        NumberStyles.AllowDecimalPoint,
                                        null,
                                        out result);
            if(!parsed){
                string input = removeHyphen(linearOffsetText.Text);
                bool parsed2 = double.TryParse(input,
                                                NumberStyles.AllowDecimalPoint,
                                                null,
                                                out result);
                if(parsed2){
                    MessageBox.Show("Negative input. Offset must be from 1 to 1000.");
                    linearOffsetText.Text = offset.ToString("F0");
                }
                else{
                    MessageBox.Show("Empty input value.");
                    linearOffsetText.Text = offset.ToString("F0");
                }
            }
            else{
                if(result <= 1000 && result >= 0){
                    offset = result;
                    linearOffsetScroll.Value = offset;
                }
                else{
                    MessageBox.Show("Offset must be from 1 to 1000.");
                    linearOffsetText.Text = offset.ToString("F0");
                }
            }
        }

        /// <summary>
        /// int.TryParse with AllowDecimalPoint reads "3" or "3.0" as 3 but rejects "3.5". A count
        /// of at least 1 rebuilds the grid at once; no slider is involved here.
        /// </summary>
        private void linearCountText_LostFocus(object sender, RoutedEventArgs e)
        {
            int result;
            bool parsed = int.TryParse(linearCountText.Text,
                                        NumberStyles.AllowDecimalPoint,
                                        null,
                                        out result);
            if(!parsed){
                string input = removeHyphen(linearCountText.Text);
                bool parsed2 = int.TryParse(input,
                                                NumberStyles.AllowDecimalPoint,
                                                null,
                                                out result);
                if(parsed2){
                    MessageBox.Show("Negative input. There must be at least one spline in grid.");
                    linearCountText.Text = linearCount.ToString();
                }
                else{
                    MessageBox.Show("Empty or invalid input value.");
                    linearCountText.Text = linearCount.ToString();
                }
            }
            else{
                if(result >= 1){
                    linearCount = result;
                    generateLinearGrid(linearCount, linearDistance);
                }
                else{
                    MessageBox.Show("There must be at least one spline in grid.");
                    linearCountText.Text = linearCount.ToString();
                }
            }
        }

        /// <summary>
        /// The distance may be signed: "-4" fails the first parse, becomes 4, passes the at-least-2
        /// check, and is stored as -4, so generateLinearGrid steps the lines in the opposite
        /// direction. Magnitudes below 2 are refused either way.
        /// </summary>
        private void linearDistanceText_LostFocus(object sender, RoutedEventArgs e)
        {
        
            int result;
            bool parsed = int.TryParse(linearDistanceText.Text,
                                        NumberStyles.AllowDecimalPoint,
                                        null,
                                        out result);
            if(!parsed){
                string input = removeHyphen(linearDistanceText.Text);
                bool parsed2 = int.TryParse(input,
                                                NumberStyles.AllowDecimalPoint,
                                                null,
                                                out result);
                if(parsed2){
                    if(result >= 2){
                        result = result - (2 * result);
                        linearDistance = result;
                        generateLinearGrid(linearCount, linearDistance);
                    }
                    else{
                        MessageBox.Show("Negative distance must be at least -2.");
                        linearDistanceText.Text = linearDistance.ToString();
                    }
                }
                else{
                    MessageBox.Show("Empty or invalid input value.");
                    linearDistanceText.Text = linearDistance.ToString();
                }
            }
            else{
                if(result >= 2){
                    linearDistance = result;
                    generateLinearGrid(linearCount, linearDistance);
                }
                else{
                    MessageBox.Show("Positive distance must be at least 2.");
                    linearDistanceText.Text = linearDistance.ToString();
                }
            }   
        }

        /// <summary>
        /// At least two points are required, because generatePointsOnLine divides the span by
        /// points minus one.
        /// </summary>
        private void linearPointsNumberText_LostFocus(object sender, RoutedEventArgs e)
        {
            int result;
            bool parsed = int.TryParse(linearPointsNumberText.Text,
                                        NumberStyles.AllowDecimalPoint,
                                        null,
                                        out result);
            if(!parsed){
                string input = removeHyphen(linearPointsNumberText.Text);
                bool parsed2 = int.TryParse(input,
                                                NumberStyles.AllowDecimalPoint,
                                                null,
                                                out result);
                if(parsed2){
                    MessageBox.Show("Negative input. There must be at least two points that define linear spline.");
                    linearPointsNumberText.Text = numberOfPointsInSplineLinearGrid.ToString();
                }
                else{
                    MessageBox.Show("Empty or invalid input value.");
                    linearPointsNumberText.Text = numberOfPointsInSplineLinearGrid.ToString();
                }
            }
            else{
                if(result >= 2){
                    numberOfPointsInSplineLinearGrid = result;
                    generateLinearGrid(linearCount, linearDistance);
                }
                else{
                    MessageBox.Show("There must be at least two points that define linear spline.");
                    linearPointsNumberText.Text = numberOfPointsInSplineLinearGrid.ToString();
                }
            }
        }

        /// <summary>
        /// Orientation toggles rebuild the grid immediately with the current count and distance.
        /// </summary>
        private void verticalOrientationRadio_Checked(object sender, RoutedEventArgs e)
        {
            linearGridOrientation = false;
            generateLinearGrid(linearCount, linearDistance);
        }

        private void horizontalOrientationRadio_Checked(object sender, RoutedEventArgs e)
        {
            linearGridOrientation = true;
            generateLinearGrid(linearCount, linearDistance);
        }

        /// <summary>
        /// An angle change rebuilds the whole grid rather than moving existing points, so edits are
        /// discarded.
        /// </summary>
        private void linearAngleScroll_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e){
             if(canvas != null){
                angleOfLines = e.NewValue;
                linearAngleText.Text = angleOfLines.ToString("F1");
                generateLinearGrid(linearCount, linearDistance);
             }
        }

        /// <summary>
        /// Accepts 0 to 75 degrees without a sign; the value goes through linearAngleScroll, whose
        /// handler rebuilds the grid.
        /// </summary>
        private void linearAngleText_LostFocus(object sender, RoutedEventArgs e)
        {
            double result;
            bool parsed = double.TryParse(linearAngleText.Text,
                                        NumberStyles.AllowDecimalPoint,
                                        null,
                                        out result);
            if(!parsed){
                string input = removeHyphen(linearAngleText.Text);
                bool parsed2 = double.TryParse(input,
                                                NumberStyles.AllowDecimalPoint,
                                                null,
                                                out result);
                if(parsed2){
                    MessageBox.Show("Negative input. Angle must be from 0.0 to 75.0.");
                    linearAngleText.Text = angleOfLines.ToString("F1");
                }
                else{
                    MessageBox.Show("Empty input value.");
                    linearAngleText.Text = angleOfLines.ToString("F1");
                }
            }
            else{
                if(result <= 75 && result >= 0){
                    angleOfLines = result;
                    linearAngleScroll.Value = angleOfLines;
                }
                else{
                    MessageBox.Show("Angle must be from 0.0 to 75.0.");
                    linearAngleText.Text = angleOfLines.ToString("F1");
                }
            }
        }

        //Circular Grid setting
        private void innerRadiusScroll_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> args){
            // Passes args.NewValue as the inner radius directly, then rebuilds the rings at the
            // current origin.
            if(canvas != null){
                circularRadius = args.NewValue;
                innerRadiusText.Text = circularRadius.ToString("F0");
                generateCircularGrid(circOrigin.X, circOrigin.Y, circularCount, args.NewValue, circularDistance);
            }
        }

        /// <summary>
        /// Accepts 10 to 500 without a sign; the value goes through innerRadiusScroll, whose
        /// handler triggers the rebuild.
        /// </summary>
        private void innerRadiusText_LostFocus(object sender, RoutedEventArgs e)
        {
            double result;
            bool parsed = double.TryParse(innerRadiusText.Text,
                                        NumberStyles.AllowDecimalPoint,
                                        null,
                                        out result);
            if(!parsed){
                string input = removeHyphen(innerRadiusText.Text);
                bool parsed2 = double.TryParse(input,
                                                NumberStyles.AllowDecimalPoint,
                                                null,
                                                out result);
                if(parsed2){
                    MessageBox.Show("Negative input. Inner radius must be from 10 to 500.");
                    innerRadiusText.Text = circularRadius.ToString("F0");
                }
                else{
                    MessageBox.Show("Empty input value.");
                    innerRadiusText.Text = circularRadius.ToString("F0");
                }
            }
            else{
                if(result >= 10 && result <= 500){
                    circularRadius = result;
                    innerRadiusScroll.Value = circularRadius;
                }
                else{
                    MessageBox.Show("Inner radius must be from 10 to 500.");
                    innerRadiusText.Text = circularRadius.ToString("F0");
                }
            }
        }

        /// <summary>
        /// Requires at least one ring; accepted counts rebuild the grid at once.
        /// </summary>
        private void countCircText_LostFocus(object sender, RoutedEventArgs args)
        {
            int result;
            bool parsed = int.TryParse(countCircText.Text,
                                        NumberStyles.AllowDecimalPoint,
                                        null,
                                        out result);
            if(!parsed){
                string input = removeHyphen(countCircText.Text);
                bool parsed2 = int.TryParse(input,
                                        NumberStyles.AllowDecimalPoint,
                                        null,
                                        out result);
                if(parsed2){
                    MessageBox.Show("Negative input. There must be at least one spline in grid.");
                    countCircText.Text = circularCount.ToString();
                }
                else{
                    MessageBox.Show("Empty or invalid input value.");
                    countCircText.Text = circularCount.ToString();
                }
            }
            else{
                if(result >= 1){
                    circularCount = result;
                    generateCircularGrid(circOrigin.X, circOrigin.Y, circularCount, circularRadius, circularDistance);
                }
                else{
                    MessageBox.Show("There must be at least one spline in grid.");
                    countCircText.Text = circularCount.ToString();
                }
            }
        }

        /// <summary>
        /// Follows the same signed distance rule as the linear grid: "-5" is stored as -5 and makes
        /// the rings shrink from the inner radius, while magnitudes under 2 are refused.
        /// </summary>
        private void distanceCircText_LostFocus(object sender, RoutedEventArgs e)
        {
            int result;
            bool parsed = int.TryParse(distanceCircText.Text,
                                        NumberStyles.AllowDecimalPoint,
                                        null,
                                        out result);
            if(!parsed){
                string input = removeHyphen(distanceCircText.Text);
                bool parsed2 = int.TryParse(input,
                                                NumberStyles.AllowDecimalPoint,
                                                null,
                                                out result);
                if(parsed2){
                    if(result >= 2){
                        result = result - (2 * result);
                        circularDistance = result;
                        generateCircularGrid(circOrigin.X, circOrigin.Y, circularCount, circularRadius, circularDistance);
                    }
                    else{
                        MessageBox.Show("Negative distance must be at least -2.");
                        distanceCircText.Text = circularDistance.ToString();
                    }
                }
                else{
                    MessageBox.Show("Empty or invalid input value.");
                    distanceCircText.Text = circularDistance.ToString();
                }
            }
            else{
                if(result >= 2){
                    circularDistance = result;
                    generateCircularGrid(circOrigin.X, circOrigin.Y, circularCount, circularRadius, circularDistance);
                }
                else{
                    MessageBox.Show("Positive distance must be at least 2.");
                    distanceCircText.Text = circularDistance.ToString();
                }
            }
        }

        /// <summary>
        /// A closed ring needs at least three points; accepted values rebuild the grid with the new
        /// angle step of 360 divided by the point count.
        /// </summary>
        private void pointsNumberCircText_LostFocus(object sender, RoutedEventArgs e)
        {
            int result;
            bool parsed = int.TryParse(pointsNumberCircText.Text,
                                        NumberStyles.AllowDecimalPoint,
                                        null,
                                        out result);
            if(!parsed){
                string input = removeHyphen(pointsNumberCircText.Text);
                bool parsed2 = int.TryParse(input,
                                                NumberStyles.AllowDecimalPoint,
                                                null,
                                                out result);
                if(parsed2){
                    MessageBox.Show("Negative input. There must be at least three points that define circular spline.");
                    pointsNumberCircText.Text = numberOfPointsInSpline.ToString();
                }
                else{
                    MessageBox.Show("Empty or invalid input value.");
                    pointsNumberCircText.Text = numberOfPointsInSpline.ToString();
                }
            }
            else{
                if(result >= 3){
                    numberOfPointsInSpline = result;
                    generateCircularGrid(circOrigin.X, circOrigin.Y, circularCount, circularRadius, circularDistance);
                }
                else{
                    MessageBox.Show("There must be at least three points that define circular spline.");
                    pointsNumberCircText.Text = numberOfPointsInSpline.ToString();
                }
            }
        }

        /// <summary>
        /// Origin X may be any signed number; a negative entry is stripped, parsed and negated. The
        /// text is rewritten without decimals, RecalculateOrigin turns the offset into canvas
        /// coordinates, and the rings are rebuilt there. Typing "12.7" stores 12.7 but shows "13".
        /// </summary>
        private void originXText_LostFocus(object sender, RoutedEventArgs e)
        {
            double result;
            bool parsed = double.TryParse(originXText.Text,
                                        NumberStyles.AllowDecimalPoint,
                                        null,
                                        out result);
            if(!parsed){
                string input = removeHyphen(originXText.Text);
                bool parsed2 = double.TryParse(input,
                                                NumberStyles.AllowDecimalPoint,
                                                null,
                                                out result);
                if(parsed2){
                    result = result - (2 * result);
                    c_dx = result;
                    originXText.Text = c_dx.ToString("F0");
                    RecalculateOrigin();
                    generateCircularGrid(circOrigin.X, circOrigin.Y, circularCount, circularRadius, circularDistance);
                }
                else{
                    MessageBox.Show("Empty input value.");
                    originXText.Text = c_dx.ToString("F0");
                }
            }
            else{
                c_dx = result;
                originXText.Text = c_dx.ToString("F0");
                RecalculateOrigin();
                generateCircularGrid(circOrigin.X, circOrigin.Y, circularCount, circularRadius, circularDistance);
            }
        }

        /// <summary>
        /// Works like origin X; a positive Y moves the centre up on screen because
        /// RecalculateOrigin subtracts c_dy.
        /// </summary>
        private void originYText_LostFocus(object sender, RoutedEventArgs e)
        {
            double result;
            bool parsed = double.TryParse(originYText.Text,
                                        NumberStyles.AllowDecimalPoint,
                                        null,
                                        out result);
            if(!parsed){
                string input = removeHyphen(originYText.Text);
                bool parsed2 = double.TryParse(input,
                                                NumberStyles.AllowDecimalPoint,
                                                null,
                                                out result);
                if(parsed2){
                    result = result - (2 * result);
                    c_dy = result;
                    originYText.Text = c_dy.ToString("F0");
                    RecalculateOrigin();
                    generateCircularGrid(circOrigin.X, circOrigin.Y, circularCount, circularRadius, circularDistance);
                }
                else{
                    MessageBox.Show("Empty input value.");
                    originYText.Text = c_dy.ToString("F0");
                }
            }
            else{
                c_dy = result;
                originYText.Text = c_dy.ToString("F0");
                RecalculateOrigin();
                generateCircularGrid(circOrigin.X, circOrigin.Y, circularCount, circularRadius, circularDistance);
            }
        }
        
        //MENU
        private void newMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Acts only after the grid has been edited. It rebuilds the current grid type with the
            // current parameters, discarding the edits, and shows the grid settings again.
            if(!onIdle){
                onIdle=true;
                if(isRadial) {
                    generateCircularGrid(circOrigin.X, circOrigin.Y, circularCount, circularRadius, circularDistance);
                }
                else{
                    generateLinearGrid(linearCount, linearDistance);
                }
                gridSettingsGroupBox.Visibility = Visibility.Visible;
            }
        }
        
        private void MenuItemExit_Click(object sender, RoutedEventArgs e)
        {
            // Ends the whole application, not just this control.
            Application.Current.Shutdown();
        }

        private void MenuItemSaveJpg_Click(object sender, RoutedEventArgs e)
        {
            // The settings panel is hidden while the dialog is open and the bitmap is rendered,
            // then shown again whether or not a file was saved.
            settings.Visibility = Visibility.Hidden;
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Jpeg files (.jpg)|*.jpg";
            // ShowDialog returns a nullable bool that is false on cancel, so nothing is written
            // then.
            if((bool)sfd.ShowDialog()){
                var path = sfd.FileName;
                // FileMode.Create overwrites an existing file of the same name.
                FileStream fs = new FileStream(path, FileMode.Create);
                // Rendering at 96 DPI gives one pixel per device-independent unit, so the image
                // has the control's actual size, truncated to whole pixels.
                RenderTargetBitmap bmp = new RenderTargetBitmap((int)paintingControl.ActualWidth, (int)paintingControl.ActualHeight, 96, 96, PixelFormats.Pbgra32);
                bmp.Render(paintingControl);
                BitmapEncoder encoder = new JpegBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bmp));
                encoder.Save(fs);
                fs.Close();
            }
                
            settings.Visibility = Visibility.Visible;
        }

        //Source: http://stackoverflow.com/questions/4029963/exporting-wpf-canvas-and-its-content-as-pdf
        private void SavePdf_Click(object sender, RoutedEventArgs e)
        {
            // Prints paintingControl through the print dialog in landscape. The orientation is set
            // on both the queue's default ticket and the dialog's ticket before the dialog opens.
            PrintDialog pd = new PrintDialog();
            pd.PrintQueue.DefaultPrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
            pd.PrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
            if ((bool)pd.ShowDialog())
            { 
                pd.PrintVisual(paintingControl, "Spliner Print");
            }
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // Restores the snapshot taken at the last mouse down. Each spline gets its saved
            // PointCollection back by index, and allPoints is rebuilt with containers for those
            // same collections, so dots and splines again share their points. This relies on
            // stepBack holding one entry per spline in allSplines order. The item is hidden
            // afterwards, so each snapshot is restored at most once.
            allPoints.Clear();
            for(int i=0; i<allSplines.Count; i++){
                allSplines.ElementAt(i).Points = stepBack.ElementAt(i);
                CollectionContainer cc = new CollectionContainer();
                cc.Collection = stepBack.ElementAt(i);
                allPoints.Add(cc);
            }
            stepBackMenuItem.Visibility = Visibility.Hidden;    
        }

        /// <summary>
        /// Builds the text shown by the Help menu item, one section per settings group.
        /// </summary>
        private string showHelp(){
            string message = "Grid settings: Parameters to set particular grid appearance, either circular type or linear type. Grid type is set by radiobuttons above Grid settings.\n"
                            +"Circular grid type:\n"
                                +"\tOrigin X,Y: Position of grid relative to the middle of drawing canvas,\n\t\tcartesian style.\n"
                                +"\tRadius: Inner radius of grid.\n"
                                +"\tCount: Number of splines in grid.\n"
                                +"\tDistance: Distance between splines in grid.\n"
                                +"\tPoints#: Number of points that define each spline in grid.\n"
                            +"Linear grid type:\n"
                                +"\tOffset: Grid offset relative to canvas border in direction of splines.\n"
                                +"\tCount: Number of splines in grid.\n"
                                +"\tDistance: Distance between splines in grid.\n"
                                +"\tPoints#: Number of points that define each spline in grid.\n"
                                +"\tOrientation: Sets splines' orientation in grid.\n"
                                +"\tAngle: Splines in grid can be skewed by this angle parameter.\n\n"
                            +"Splines: Those parameters are set to all splines to preserve grid integrity.\n"
                                +"\tTension: Defines how splines are rounded around their definition \n\t\tpoints. Defines polyline when set to zero.\n"
                                +"\tWidth: Sets stroke thickness to all splines.\n"
                                +"\tColor: Sets stroke color to all splines.\n\n"
                            +"Tool: Selection tool parameters. \n"
                                +"\tDots: Visibility of points in splines.\n"
                                +"\tRadius: Selection tool radius, can be set by mouse wheel as well.\n"
                                +"\tProfile: Defines weight of tool on selected points.\n\n"
                            +"Have fun! :-)";
            return message;
        }

        private void helpMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show(showHelp(), "Quick help");
        }

        private void authorMenuItem_Click(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Author: Jane Sample \nContact: jane.sample@example.com \n\nCreated as a school project for XX000 course \nExample University, autumn 2013", "About");
        }

        //Copying
        private PointCollection CopyPointsFromCollection(PointCollection pc){
            // new PointCollection(pc) copies the Point values into a separate collection, so later
            // drags on the spline do not alter the snapshot.
            PointCollection newPc = new PointCollection(pc);
            return newPc;
        }

        //Main Canvas
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded is the first point where the canvas has an actual size, so the origin is
            // computed and the rings rebuilt around the real middle before the tool is added on
            // top.
            RecalculateOrigin();
            generateCircularGrid(circOrigin.X, circOrigin.Y, circularCount, circularRadius, circularDistance);
            AddMainTool();
        }

        private void canvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Only the origin is recalculated on resize. The existing grid stays where it is, and
            // the new centre is used at the next circular rebuild.
            bool isGridCircular = circularGridRadioButton.IsChecked.Value;
            if(canvas!=null){
                if(isGridCircular){
                    RecalculateOrigin();
                }
            }
        }

        private void UserControl_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        private void canvas_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The tool follows the cursor on every move, with or without a button held.
            mainTool.Center = e.GetPosition(canvas);
           
            Point endPointMouse = e.GetPosition(canvas);
            double toolRadius = mainTool.toolGeo.RadiusX;
           
            // The delta is measured from the previous mouse position. startPointMouse is updated
            // on every move and reset on mouse down, so the first drag step is measured from where
            // the button was pressed.
            Point diffOfMousePoints = new Point(endPointMouse.X - startPointMouse.X, endPointMouse.Y - startPointMouse.Y);
            startPointMouse = endPointMouse; //Last end is starting for another go
            
            if(isButtonDown){
                // Each point of each spline is hit-tested against the tool, so every point under
                // the tool moves by the mouse delta scaled by the weight.
                foreach(CanonicalSpline s in allSplines){
                    for (int z = 0; z < s.Points.Count; z++ ){
                        if(VisualTreeHelper.HitTest(mainTool, s.Points[z]) != null){
                            // The first moved point ends idle mode and hides the grid settings,
                            // since changing them would rebuild the grid and discard the edit.
                            if(onIdle){ 
                                onIdle = false;
                                gridSettingsGroupBox.Visibility = Visibility.Hidden;
                            }
                            // With the linear profile the weight is computed per point from its
                            // distance to the tool centre; radius 50 and distance 10 give 0.8, so
                            // a 10 pixel drag moves that point 8.
                            if (!isToolStepFunction){
                                Vector centerToPointVectorLength = new Vector(s.Points[z].X - mainTool.Center.X,  s.Points[z].Y - mainTool.Center.Y);
                                weightOfTool = calculateLinearWeight(centerToPointVectorLength.Length, toolRadius);
                            }
                            movePointWithTool(s, z, diffOfMousePoints.X * weightOfTool ,diffOfMousePoints.Y * weightOfTool);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Point is a value type, so the copy is changed and written back through the indexer;
        /// changing p alone would leave the collection untouched.
        /// </summary>
        private void movePointWithTool(CanonicalSpline spline, int index, double deltaX, double deltaY){
            PointCollection sPoints = spline.Points;
            Point p = sPoints[index];
            p.X += deltaX;
            p.Y += deltaY;
            sPoints[index] = p;
        }

        //Triggers redrawing of a particular spline
        private void redrawSpline(CanonicalSpline spline){
            // Passes a default DependencyPropertyChangedEventArgs to the spline's
            // OnMeasurePropertyChanged.
            spline.OnMeasurePropertyChanged(new DependencyPropertyChangedEventArgs());
        }

        private void canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {     
            // The snapshot is taken only on the transition into the pressed state, copying every
            // spline's points so MenuItem_Click can undo the whole drag.
            if(!isButtonDown){
                stepBack.Clear();
                foreach(CanonicalSpline s in allSplines){
                    stepBack.Add(CopyPointsFromCollection(s.Points));
                }
                stepBackMenuItem.Visibility = Visibility.Visible;
            }
            isButtonDown = true;
            startPointMouse = e.GetPosition(canvas);
            // Dots are hidden during the drag and brought back on release.
            if(areDotsVisible){
                dotsItemsControl.Visibility = Visibility.Hidden;
            }
        } 

        private void canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isButtonDown = false;
            // Refresh makes the dots control re-read its items so the dots show the moved
            // positions.
            dotsItemsControl.Items.Refresh();
            if(areDotsVisible){
                dotsItemsControl.Visibility = Visibility.Visible;
            }
        }

        private void canvas_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Each wheel event changes the scroll by 5 whatever the delta size; the scroll clamps
            // the value to its range, and its change handler resizes the tool.
            if (e.Delta > 0)
            {
                toolRadiusScroll.Value += 5;
            }
            else
            {
                toolRadiusScroll.Value -= 5;
            }
        }

        private void dotsVisibility_Checked(object sender, RoutedEventArgs e)
        {
            // Shows the dots only if the toggle had hidden them.
            if(!areDotsVisible){
                dotsItemsControl.Visibility = Visibility.Visible;
            }
            areDotsVisible = true;
        }

        private void dotsVisibility_Unchecked(object sender, RoutedEventArgs e)
        {
            // The dots are hidden at once, and the mouse-up handler will not show them again while
            // this flag is false.
            areDotsVisible = false;
            dotsItemsControl.Visibility = Visibility.Hidden;
        }

        //Tool profil
        private void profileStepFunction_Checked(object sender, RoutedEventArgs e)
        {
            // Resets the weight to 1, because the linear profile leaves the last per-point weight
            // in the field.
            isToolStepFunction = true;
            weightOfTool = 1; 
        }

        private void profileLinearWeight_Checked(object sender, RoutedEventArgs e)
        {
            // From now on canvas_MouseMove overwrites weightOfTool for each covered point.
            isToolStepFunction = false;
        }
    }
}
