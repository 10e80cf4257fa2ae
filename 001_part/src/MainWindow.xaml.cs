/*
 * Draws a spiral of straight segments on a canvas from three slider values: step count, total
 * angle and final radius. Each slider change clears the canvas and rebuilds a single spiral Path
 * through RedrawSpiral and CreateSpiralGeometry, using the shared fields point, theta, alpha and
 * nSteps. A DispatcherTimer animation instead draws the spiral one step per tick as separate Line
 * or Ellipse shapes, counting loopCounter down from nSteps. Colours come from a picker panel that
 * samples the screen pixel under the cursor. Export renders the canvas to a PNG or JPEG in an
 * Images folder under the current directory and writes a matching text file of the parameters.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using System.IO;
using System.Windows.Interop;

namespace PaintMe
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private SolidColorBrush defaultResBrush = new SolidColorBrush(Color.FromArgb(255, 144, 144, 144));

        /// <summary>
        /// Button-state brushes: default fill and border, and selected fill and border.
        /// MouseOverBtn, MouseLeftBtn, SelectBtn, DeselectOthers and DeselectAll swap between them.
        /// </summary>
        private SolidColorBrush defaultBtnBrush = new SolidColorBrush(Color.FromArgb(255, 128, 128, 128));
        private SolidColorBrush defaultBtnBorder = new SolidColorBrush(Color.FromArgb(255, 160, 160, 160));

        private SolidColorBrush selectedBtnBrush = new SolidColorBrush(Color.FromArgb(255, 100, 200, 255));
        private SolidColorBrush selectedBtnBorder = new SolidColorBrush(Color.FromArgb(255, 100, 150, 255));

        /// <summary>
        /// The spiral Path most recently added by RedrawSpiral. RedrawSpiral and each timer tick
        /// remove it by reference before adding new shapes.
        /// </summary>
        private System.Windows.Shapes.Path path;
        /// <summary>
        /// Number of segments in the spiral, and also the number of ticks in one animation run.
        /// </summary>
        private int nSteps;
        /// <summary>
        /// Spiral centre, computed as half of the window width less 150 and half of the window
        /// height.
        /// </summary>
        private Point point;
        /// <summary>
        /// Total angle in radians swept over all steps. The starting value 10π gives five full
        /// turns.
        /// </summary>
        private double theta;
        /// <summary>
        /// Radius at the full step count. The radius grows linearly from 0 at the centre.
        /// </summary>
        private double alpha;
        /// <summary>
        /// Export resolution picked in the export panel. Width 0 means the default of twice the
        /// drawing area, and saveBtn_MouseDown resets it to empty after each save.
        /// </summary>
        private Size ExportSize;

        /// <summary>
        /// Last known window size. It is the divisor for the rescale factor when maximized, and the
        /// base of the default export area.
        /// </summary>
        private Size currentSize;
        private double circleWidth;
        private double circleHeight;

        private Brush circleColorBrush;

        private int lineThickness;
        private Brush lineColorBrush;

        /// <summary>
        /// Set when the mouse goes down on the hue bar and cleared by window_MouseUp. It gates hue
        /// dragging in hueRect_MouseMove.
        /// </summary>
        private bool mouseLeftBtnDown = false;

        /// <summary>
        /// Chooses lines or circles for the animation, the spiral stroke brush, and the "L" or "C"
        /// shape code in the parameter file.
        /// </summary>
        private bool isLineMode;

        private bool isPNGFormatSelected = true;

        /// <summary>
        /// The swatch Border whose Background the colour picker overwrites when OK is pressed.
        /// </summary>
        private System.Windows.Controls.Border changingColor;

        /// <summary>
        /// Set when the background swatch opens the picker. Nothing shown sets it back to false, so
        /// after the first background edit every picker OK also repaints the canvas background.
        /// </summary>
        private bool changingBackground;

        /// <summary>
        /// Endpoints of the segment drawn by the current tick. Each tick's endPoint becomes the
        /// next tick's startPoint.
        /// </summary>
        Point startPoint;
        Point endPoint;

        /// <summary>
        /// Ticks left in the running animation. animBtn_Click sets it to nSteps, and each tick
        /// decrements it before drawing.
        /// </summary>
        int loopCounter;
        System.Windows.Threading.DispatcherTimer timer;

        /// <summary>
        /// InitializeComponent must run first because the later lines read paintmeWin and the named
        /// sliders and swatches.
        /// </summary>
        public MainWindow()
        {
            System.Console.WriteLine(defaultResBrush.ToString());
            InitializeComponent();
            nSteps = 70;
            // For an 800 x 600 window the centre is ((800 - 150) / 2, 600 / 2) = (325, 300).
            point = new Point((paintmeWin.Width - 150) / 2, paintmeWin.Height / 2);
            theta = Math.PI * 10;
            alpha = 100;
            lineThickness = 1;
            circleWidth = 5;
            currentSize.Width = paintmeWin.Width;
            currentSize.Height = paintmeWin.Height;

            // Assigning a slider value that differs from its XAML value raises its ValueChanged
            // handler, which clears the canvas and redraws with the fields set above. That is why
            // the fields are initialised first.
            nStepsSlider.Value = nSteps;
            thetaSlider.Value = theta;
            alphaSlider.Value = alpha;
            lineColorBrush = lineColorRect.Background;
            circleColorBrush = circleColorRect.Background;
            lineThickSlider.Value = lineThickness;
            circleSizeSlider.Value = circleWidth;

            isLineMode = true;

            timer = new DispatcherTimer();
            // A DispatcherTimer cannot tick faster than the dispatcher and system timer allow, so
            // 1 ms in effect means as often as possible.
            timer.Interval = TimeSpan.FromMilliseconds(1);
            timer.Tick += timer1_Tick;

            startPoint = point;
        }


        /// <summary>
        /// Builds an open polyline spiral around startPoint. Vertex i lies at angle tetha·i/n and
        /// radius alpha·i/n, so the first vertex coincides with the centre and the last, i = n - 1,
        /// reaches (n - 1)/n of the full angle and radius. Example with n = 70, tetha = 10π, alpha
        /// = 100: at i = 35 the angle is 5π and the radius 50, giving the point (cx - 50, cy). With
        /// n = 0 the loop does not run and the figure holds only its start point.
        /// </summary>
        private PathGeometry CreateSpiralGeometry(int nOfSteps, Point startPoint, double tetha, double alpha)
        {
            PathFigure pathFigure = new PathFigure();
            pathFigure.StartPoint = startPoint;
            for (int i = 0; i < nOfSteps; i++)
            {
                double theta = tetha / nOfSteps * i;
                double _alpha = alpha / nOfSteps * i;
                Point p = new Point()
                {
                    X = startPoint.X + _alpha * Math.Cos(theta),
                    Y = startPoint.Y + _alpha * Math.Sin(theta)
                };
                // The true argument makes each segment stroked, so the whole polyline is drawn
                // with the Path's Stroke.
                pathFigure.Segments.Add(new LineSegment(p, true));
            }
            return new PathGeometry(new PathFigure[] { pathFigure });
        }
        /// <summary>
        /// Draws one animation step per tick. The counter is decremented first, so step = nSteps -
        /// loopCounter runs from 1 up to nSteps. With nSteps = 70, the first tick takes 70 to 69
        /// (step 1), and the 70th tick takes 1 to 0, computes step 70 at the full angle and radius,
        /// and stops the timer, swapping the Stop button back to Animate.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Removes the static spiral so only the animated shapes remain visible.
            drawCanvas.Children.Remove(path);
            SetActualDrawingAttributes();
            if (--loopCounter == 0)
            {
                timer.Stop();
                stopBtn.Visibility = Visibility.Hidden;
                animBtn.Visibility = Visibility.Visible;
            }

            int step = nSteps - loopCounter;

            // Same angle and radius formula as CreateSpiralGeometry, but with step reaching nSteps
            // instead of nSteps - 1.
            double theta = this.theta / nSteps * step;
            double _alpha = this.alpha / nSteps * step;
            endPoint = new Point()
            {
                X = point.X + _alpha * Math.Cos(theta),
                Y = point.Y + _alpha * Math.Sin(theta)
            };
            if (isLineMode)
            {
                Line l = new Line()
                {
                    X1 = startPoint.X,
                    Y1 = startPoint.Y,
                    X2 = endPoint.X,
                    Y2 = endPoint.Y
                };
                // Brush and thickness are re-read from the controls on every tick, so edits made
                // during the animation apply from the next segment.
                lineColorBrush = lineColorRect.Background;
                lineThickness = Convert.ToInt32(Math.Round(lineThickSlider.Value));

                l.Stroke = lineColorBrush;
                l.StrokeThickness = lineThickness;
                // On the final tick, when loopCounter is 0, the segment is not added, but the dot
                // below still is.
                if (loopCounter != 0)
                    drawCanvas.Children.Add(l);
                
                // Round dot of diameter lineThickness placed over the joint at startPoint. The
                // offset uses integer division, so for thickness 3 the dot is shifted by 1 rather
                // than 1.5.
                Ellipse lineEndCircle = new Ellipse() { Width = lineThickness, Height = lineThickness };
                lineEndCircle.Fill = lineColorBrush;
                TransformGroup myTranformGroup = new TransformGroup();
                TranslateTransform myTranslateTransform = new TranslateTransform();
                myTranslateTransform.X = startPoint.X-lineThickness/2;
                myTranslateTransform.Y = startPoint.Y-lineThickness/2;
                myTranformGroup.Children.Add(myTranslateTransform);
                lineEndCircle.RenderTransform = myTranformGroup;
                drawCanvas.Children.Add(lineEndCircle);
            }
            else
            {
                // Circle mode reads the size slider rounded to a whole number and the current
                // circle swatch.
                circleWidth = Convert.ToInt32(Math.Round(circleSizeSlider.Value));
                circleColorBrush = circleColorRect.Background;

                Ellipse e1 = new Ellipse()
                {
                    Width = circleWidth,
                    Height =circleWidth
                };
                e1.Fill = circleColorBrush;

                TransformGroup myTranformGroup = new TransformGroup();
                TranslateTransform myTranslateTransform;

                myTranslateTransform = new TranslateTransform();
                // Unlike the line dot, this circle's top-left corner sits at startPoint, not its
                // centre.
                myTranslateTransform.X = startPoint.X;
                myTranslateTransform.Y = startPoint.Y;
                myTranformGroup.Children.Add(myTranslateTransform);
                e1.RenderTransform = myTranformGroup;

                Ellipse e2 = new Ellipse()
                {
                    Width = circleWidth,
                    Height = circleWidth
                };
                e2.Fill = circleColorBrush;

                myTranformGroup = new TransformGroup();
                myTranslateTransform = new TranslateTransform();
                myTranslateTransform.X = endPoint.X;
                myTranslateTransform.Y = endPoint.Y;
                e2.RenderTransform = myTranformGroup;

                drawCanvas.Children.Add(e1);
            }

            // Advances the chain so the next segment starts where this one ended.
            startPoint = endPoint;
        }
        /// <summary>
        /// Copies the current swatch colours into the brush fields. Callers run it before building
        /// shapes so the latest picker choice is used.
        /// </summary>
        private void SetActualDrawingAttributes()
        {
            lineColorBrush = lineColorRect.Background;
            circleColorBrush = circleColorRect.Background;
        }
        /// <summary>
        /// When maximized, recentres the spiral and rescales every Shape already on the canvas by
        /// new size / old size. It then replaces the spiral Path with one built from the current
        /// fields. Example: going from 800 x 600 to 1600 x 900 gives ScaleX 2 and ScaleY 1.5, about
        /// the canvas origin.
        /// </summary>
        private void RedrawSpiral()
        {
            #region modyfying on window scaling
            if (paintmeWin.WindowState == WindowState.Maximized)
            {
                point = new Point((paintmeWin.Width - 150) / 2, paintmeWin.Height / 2);

                TransformGroup myTranformGroup = new TransformGroup();
                ScaleTransform myScaleTransform
                    = new ScaleTransform(
                        paintmeWin.Width / currentSize.Width,
                        paintmeWin.Height / currentSize.Height);

                myTranformGroup.Children.Add(myScaleTransform);
                currentSize = new Size(paintmeWin.Width, paintmeWin.Height);

                // Children are copied out and the canvas cleared, then only Shape items are added
                // back, so any other kind of child is dropped.
                UIElement[] uiElmn = new UIElement[drawCanvas.Children.Count];
                drawCanvas.Children.CopyTo(uiElmn, 0);
                drawCanvas.Children.Clear();
                foreach (UIElement item in uiElmn)
                {
                    if (item is Shape)
                    {
                        // If item is direct child of drawCanvas
                        item.RenderTransform = myTranformGroup;
                        drawCanvas.Children.Add(item);
                    }
                }
            }
            #endregion
            // Takes out the previous spiral so a redraw leaves one spiral Path from this method.
            drawCanvas.Children.Remove(path);
            SetActualDrawingAttributes();
            path = new System.Windows.Shapes.Path();
            path.Data = CreateSpiralGeometry(nSteps, point, theta, alpha);
            // Stroke colour follows the active mode: the line swatch in line mode, the circle
            // swatch otherwise.
            if (isLineMode)
            {
                path.Stroke = lineColorBrush;
            }
            else
            {
                path.Stroke = circleColorBrush;
            }
            drawCanvas.Children.Add(path);
            // Spiral parts that fall outside the canvas are cut off at its edges.
            drawCanvas.ClipToBounds = true;

        }
        /// <summary>
        /// Any exception here is caught and only written to the console. If it occurs after nSteps
        /// is assigned, the field keeps the new value but the spiral is not redrawn.
        /// </summary>
        private void nStepsSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                if (drawCanvas.Children.Count > 0)
                {
                    drawCanvas.Children.Clear();
                }
                Slider slider = (Slider)sender;
                // Convert.ToInt32 rounds halves to even, so a slider value of 2.5 gives 2 and 3.5
                // gives 4.
                nSteps = Convert.ToInt32(slider.Value);
                stepsLabel.Text = nSteps.ToString();
                RedrawSpiral();
            }
            catch (Exception)
            {
                Console.WriteLine("Error: Cannot change stepsLabel.Text value.");
            }
        }
        private void thetaSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            drawCanvas.Children.Clear();
            // The label shows the rounded angle, while the field keeps the exact slider value.
            thetaLabel.Text = Math.Round(thetaSlider.Value).ToString();
            theta = thetaSlider.Value;
            RedrawSpiral();
        }
        private void alphaSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            drawCanvas.Children.Clear();
            alphaLabel.Text = Math.Round(alphaSlider.Value).ToString();
            alpha = alphaSlider.Value;
            RedrawSpiral();
        }
        /// <summary>
        /// Only updates the label and the field, with no redraw. Animation ticks read the slider
        /// directly anyway.
        /// </summary>
        private void lineThickSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                Slider slider = (Slider)sender;
                double value = slider.Value;
                lineThickVal.Text = Math.Round(value).ToString();
                lineThickness = Convert.ToInt32(Math.Round(value));
            }
            catch (Exception)
            {
                Console.WriteLine("LineThickness Slider Error");
            }
        }

        private void elSize_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            try
            {
                // Prints the previous size, because the field is updated only after this line.
                Console.Write("circlesize is: " + circleWidth);
                Slider slider = (Slider)sender;
                double value = slider.Value;
                circleWidth = Convert.ToInt32(Math.Round(value));
                circleSizeVal.Text = Math.Round(value).ToString();
            }
            catch (Exception)
            {
                Console.WriteLine("Ellipse size Slider error");
            }
        }

        /// <summary>
        /// Integer division: one standard wheel notch (120) moves the slider by 1, and smaller
        /// deltas from fine-grained wheels add 0.
        /// </summary>
        private void thetaSlider_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            thetaSlider.Value += e.Delta / 120;
        }

        private void nStepsSlider_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            nStepsSlider.Value += e.Delta / 120;
        }

        /// <summary>
        /// Captures the whole virtual screen and crops the single pixel under position.
        /// VirtualScreen can start at negative coordinates, so the origin is subtracted: with
        /// screen.X = -1920 and cursor X = 100, the crop X is 2020. The four bytes are read in
        /// blue, green, red, alpha order and reordered for Color.FromArgb.
        /// </summary>
        private Color GetPixel(System.Drawing.Point position)
        {
            System.Drawing.Rectangle screen = System.Windows.Forms.SystemInformation.VirtualScreen;
            System.Windows.Media.Imaging.CroppedBitmap cb =
                new System.Windows.Media.Imaging.CroppedBitmap(
                    CopyScreen(),
                    new System.Windows.Int32Rect(position.X - screen.X, position.Y - screen.Y, 1, 1));
            byte[] pixels = new byte[4];
            cb.CopyPixels(pixels, 4, 0);
            return Color.FromArgb(pixels[3], pixels[2], pixels[1], pixels[0]);
        }
             
        /// <summary>
        /// GetHbitmap returns a GDI bitmap handle owned by the caller, which must be released with
        /// DeleteObject.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Copies the full virtual screen into a 32-bit bitmap and converts it to a WPF
        /// BitmapSource. The handle is deleted only after the conversion, because the conversion
        /// reads from it. Every call captures the entire screen, and the picker handlers call it on
        /// each mouse move while dragging.
        /// </summary>
        private static System.Windows.Media.Imaging.BitmapSource CopyScreen()
        {
            System.Drawing.Rectangle screen = System.Windows.Forms.SystemInformation.VirtualScreen;
            using (var screenBmp = new System.Drawing.Bitmap(screen.Width, screen.Height,
                System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (var bmpGraphics = System.Drawing.Graphics.FromImage(screenBmp))
                {
                    bmpGraphics.CopyFromScreen(screen.X, screen.Y, 0, 0, screenBmp.Size);   // Creates a bitmap and copy the scren into it                         

                    IntPtr hBitmap = screenBmp.GetHbitmap();
                    var bmpSource = Imaging.CreateBitmapSourceFromHBitmap(       // Converts the Bitmap into a Wpf BitmapSource
                        hBitmap,
                        IntPtr.Zero,
                        Int32Rect.Empty,
                        BitmapSizeOptions.FromEmptyOptions());
                    DeleteObject(hBitmap);

                    return bmpSource;
                }
            }

        }

        #region Saving image
        private void saveBtn_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The drawing area is taken as the window size less 150 in width.
            Size imageArea = new Size(currentSize.Width - 150, currentSize.Height);
            Save(imageArea);
            DeselectAll();
            // Clearing the selection makes the next save fall back to twice the drawing area
            // unless a resolution is picked again.
            ExportSize = new Size();

            exportPanel.Visibility = Visibility.Hidden;
            saveInfoPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Renders the canvas at the export size through a VisualBrush, whose default Fill stretch
        /// scales the canvas content to the target rectangle. The aspect ratio can therefore change
        /// when a preset resolution is used. Example: a 950 x 600 window gives an 800 x 600 area
        /// and a default 1600 x 1200 image. At 96 DPI the pixel size equals width x height.
        /// </summary>
        private void Save(Size size)
        {
            double width = ExportSize.Width > 0 ? ExportSize.Width : size.Width * 2;
            double height = ExportSize.Width > 0 ? ExportSize.Height : size.Height * 2;
            RenderTargetBitmap bmp
                = new RenderTargetBitmap(
                    (int)Math.Round(width),
                    (int)Math.Round(height),
                    96,
                    96,
                    PixelFormats.Default);
            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                VisualBrush visualBrush = new VisualBrush(drawCanvas);
                drawingContext.DrawRectangle(
                    visualBrush,
                    null,
                    new Rect(
                        new Point(),
                        new Size(
                            width,
                            height)
                                   )
                    );
            }
            bmp.Render(drawingVisual);
            BitmapEncoder enc;
            if (isPNGFormatSelected)
            {
                enc = new PngBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bmp));
            }
            else
            {
                // If is TIFF, but now it's always JPEG.
                enc = new JpegBitmapEncoder();
                enc.Frames.Add(BitmapFrame.Create(bmp));
            }
            // Only IOException is caught and reported. The parameter file is written whether or
            // not the image save succeeded.
            try
            {
                using (System.IO.FileStream sFile
                    = new System.IO.FileStream(SetPath(), System.IO.FileMode.Create))
                {
                    enc.Save(sFile);
                }
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show("Error had occured.");
            }
            // Save parameters to notepad file
            SaveParams(SetParamsPath());
        }

        /// <summary>
        /// Writes one semicolon-separated line: alpha;theta;nSteps;shape;size;brush;background. For
        /// example "100;31.4159…;70;L;1;#FF000000;#FFFFFFFF", since a SolidColorBrush prints as its
        /// #AARRGGBB colour. Numbers are formatted with the current culture, so the decimal
        /// separator may be a comma.
        /// </summary>
        private void SaveParams(string path)
        {
            string shape;
            int value = 1;
            Brush br;
            Brush bg = backColorRect.Background;
            if (isLineMode)
            {
                shape = "L";
                value = lineThickness;
                br = lineColorBrush;
            }
            else
            {
                shape = "C";
                value = (int) circleWidth;
                br = circleColorBrush;
            }
            try
            {
                using (StreamWriter sw = new StreamWriter(path))
                {
                    sw.WriteLine("{0};{1};{2};{3};{4};{5};{6}", alpha, theta, nSteps, shape, value, br, bg);
                }
            }
            catch (IOException iox)
            {
                System.Console.WriteLine(
                    "An error occured while creating a file.\nError:\n"
                    + iox.ToString());
            }
        }

        /// <summary>
        /// Builds Images\PM_&lt;yyyy-MM-dd&gt;_&lt;HH-mm-ss&gt;.png or .jpg under the current
        /// directory, creating the folder if needed. Two saves within the same second produce the
        /// same name, and FileMode.Create overwrites the earlier file.
        /// </summary>
        private string SetPath()
        {
            String strTime = DateTime.Now.ToString("HH'-'mm'-'ss",
                System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat);
            String strDate = DateTime.Now.ToString("yyyy-MM-dd",
                System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat);
            // Find current directory
            string path = Directory.GetCurrentDirectory();
            // Add subfolder '\Images\' to "save path"
            path = System.IO.Path.Combine(path, "Images");
            // If folder doesn't exist, create one.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            if (isPNGFormatSelected)
            {
                path = System.IO.Path.Combine(path, "PM_"+ strDate +"_"+ strTime + ".png");
            }
            else
            {
                // JPEG currently, despite TIFF name.
                path = System.IO.Path.Combine(path, "PM_" + strDate + "_" + strTime + ".jpg");
            }
            return path;
        }

        /// <summary>
        /// Same folder and timestamp pattern with a .txt extension. It does not create the folder,
        /// so it relies on SetPath having run first. Because the time is read again here, the stamp
        /// can differ from the image's if a second boundary passes in between.
        /// </summary>
        private string SetParamsPath()
        {
            String strTime = DateTime.Now.ToString("HH'-'mm'-'ss",
                System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat);
            String strDate = DateTime.Now.ToString("yyyy-MM-dd",
                System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat);
            // Find current directory
            string path = Directory.GetCurrentDirectory();
            // Add subfolder '\Images\' to "save path"
            path = System.IO.Path.Combine(path, "Images");
            path = System.IO.Path.Combine(path, "PM_"+ strDate +"_"+ strTime+".txt");

            return path;
        }
        #endregion

        #region Color picker panel functions
        private void hueRect_MouseDown(object sender, MouseButtonEventArgs e)
        {
            mouseLeftBtnDown = true;
            // Moves both pointer markers to the cursor's height on the bar, minus 125.
            hueLPointerTranslate.Y = e.GetPosition((System.Windows.Shapes.Rectangle)sender).Y - 125;
            hueRPointerTranslate.Y = e.GetPosition((System.Windows.Shapes.Rectangle)sender).Y - 125;
            // The hue is whatever pixel is currently drawn on screen under the cursor.
            Color newColor = GetPixel(System.Windows.Forms.Cursor.Position);
            colorStop.Color = newColor;
            // Same RGB with alpha 0, so the gradient fades from the picked hue to fully
            // transparent.
            alphaStop.Color = Color.FromArgb(0, newColor.R, newColor.G, newColor.B);
        }

        /// <summary>
        /// Dragging keeps updating the hue only while mouseLeftBtnDown is set. It stays set until
        /// window_MouseUp, even if the cursor leaves the bar.
        /// </summary>
        private void hueRect_MouseMove(object sender, MouseEventArgs e)
        {
            if (mouseLeftBtnDown)
            {
                hueLPointerTranslate.Y = e.GetPosition((System.Windows.Shapes.Rectangle)sender).Y - 125;
                hueRPointerTranslate.Y = e.GetPosition((System.Windows.Shapes.Rectangle)sender).Y - 125;
                Color newColor = GetPixel(System.Windows.Forms.Cursor.Position);
                colorStop.Color = newColor;
                alphaStop.Color = Color.FromArgb(0, newColor.R, newColor.G, newColor.B);
            }
        }
        /// <summary>
        /// The preview colour becomes the screen pixel under the cursor at the moment of the click.
        /// </summary>
        private void bwGrad_MouseDown(object sender, MouseButtonEventArgs e)
        {
            cp_chosenColor.Background
                = new SolidColorBrush(GetPixel(System.Windows.Forms.Cursor.Position));
        }
        #endregion
        #region Others
        private void SaveBtn_Click(object sender, RoutedEventArgs e)
        {
            exportPanel.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Recentres the spiral and records the new size as currentSize. Because the canvas is
        /// cleared right after the loop, any animated shapes are discarded and only a freshly built
        /// spiral remains. The scale factor is new size / previous size on each axis.
        /// </summary>
        private void Window_SizeChanged_1(object sender, SizeChangedEventArgs e)
        {
            point
                = new Point(
                    (paintmeWin.Width - 150) / 2, paintmeWin.Height / 2);
            TransformGroup myTranformGroup = new TransformGroup();
            ScaleTransform myScaleTransform
                = new ScaleTransform(
                    e.NewSize.Width / e.PreviousSize.Width,
                    e.NewSize.Height / e.PreviousSize.Height);
            myTranformGroup.Children.Add(myScaleTransform);
            currentSize = new Size(e.NewSize.Width, e.NewSize.Height);

            UIElementCollection uiElmn = drawCanvas.Children;
                foreach (UIElement item in uiElmn)
                {
                    if(item is Shape)
                    {
                        // Sets new scale to the shape.
                        item.RenderTransform = myTranformGroup;
                    }
                }
                drawCanvas.Children.Clear();
                RedrawSpiral();
        }

        private void clrBtn_Click(object sender, RoutedEventArgs e)
        {
            drawCanvas.Children.Clear();
        }
        private void MouseOverBtn(System.Windows.Controls.Border border)
        {
            border.BorderBrush = selectedBtnBorder;
        }

        private void MouseLeftBtn(System.Windows.Controls.Border border)
        {
            border.BorderBrush = defaultBtnBorder;
        }

        private void SelectBtn(System.Windows.Controls.Border border)
        {
            border.Background = selectedBtnBrush;
        }

        /// <summary>
        /// Resets the fill of every Border in both resolution stacks except sender. Each child of
        /// stack1 and stack2 must be a Border, or the cast throws.
        /// </summary>
        private void DeselectOthers(System.Windows.Controls.Border sender)
        {
            System.Windows.Controls.Border b;
            foreach (var item in stack1.Children)
            {
                b = (System.Windows.Controls.Border)item;
                if (!(b == sender))
                {
                    b.Background = defaultBtnBrush;
                }

            }
            foreach (var item in stack2.Children)
            {
                b = (System.Windows.Controls.Border)item;
                if (!(b == sender))
                {
                    b.Background = defaultBtnBrush;
                }

            }
        }
        /// <summary>
        /// Also resets the PNG button's fill, but leaves isPNGFormatSelected unchanged.
        /// </summary>
        private void DeselectAll()
        {
            System.Windows.Controls.Border b;
            foreach (var item in stack1.Children)
            {
                b = (System.Windows.Controls.Border)item;
                b.Background = defaultBtnBrush;
            }
            foreach (var item in stack2.Children)
            {
                b = (System.Windows.Controls.Border)item;
                b.Background = defaultBtnBrush;
            }
            pngBorder.Background = defaultBtnBrush;
        }

        /// <summary>
        /// The format buttons act as a pair: choosing one clears the other's fill and sets the flag
        /// that SetPath and Save read.
        /// </summary>
        private void pngBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SelectBtn((System.Windows.Controls.Border)sender);
            tiffBorder.Background = defaultBtnBrush;
            isPNGFormatSelected = true;
        }

        private void tiffBorder_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SelectBtn((System.Windows.Controls.Border)sender);
            pngBorder.Background = defaultBtnBrush;
            isPNGFormatSelected = false;
        }

        private void tiffBorder_MouseEnter(object sender, MouseEventArgs e)
        {
            MouseOverBtn((System.Windows.Controls.Border)sender);
        }
        private void pngBorder_MouseEnter(object sender, MouseEventArgs e)
        {
            MouseOverBtn((System.Windows.Controls.Border)sender);
        }

        private void pngBorder_MouseLeave(object sender, MouseEventArgs e)
        {
            MouseLeftBtn((System.Windows.Controls.Border)sender);
        }

        private void tiffBorder_MouseLeave(object sender, MouseEventArgs e)
        {
            MouseLeftBtn((System.Windows.Controls.Border)sender);
        }
        private void rect3_MouseLeave(object sender, MouseEventArgs e)
        {
            LoseFocusObject((System.Windows.Shapes.Shape)sender);
        }

        private void rect4_MouseLeave(object sender, MouseEventArgs e)
        {
            LoseFocusObject((System.Windows.Shapes.Shape)sender);
        }

        /// <summary>
        /// Highlights with a light stroke 3 wide. LoseFocusObject restores the grey colour but
        /// leaves the thickness at 3.
        /// </summary>
        private void FocusObject(System.Windows.Shapes.Shape s)
        {
            s.Stroke = new SolidColorBrush(Color.FromArgb(255, 230, 230, 230));
            s.StrokeThickness = 3;
        }

        private void LoseFocusObject(System.Windows.Shapes.Shape s)
        {
            s.Stroke = new SolidColorBrush(Color.FromArgb(255, 170, 170, 170));
        }
        /// <summary>
        /// Highlights the clicked resolution, parses its size into ExportSize, then clears the
        /// other resolution buttons.
        /// </summary>
        private void ResolutionChanged(object sender)
        {
            SelectBtn((System.Windows.Controls.Border)sender);
            ExportSize
                = SelectResolution((System.Windows.Controls.Border)sender);
            DeselectOthers((System.Windows.Controls.Border)sender);
        }

        private void saveBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            MouseOverBtn((System.Windows.Controls.Border)sender);
        }

        private void saveBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            MouseLeftBtn((System.Windows.Controls.Border)sender);
        }

        /// <summary>
        /// Clears the canvas, which also removes the spiral Path, then restarts from the centre
        /// with a full counter. Stop followed by Animate therefore always starts over rather than
        /// resuming.
        /// </summary>
        private void animBtn_Click(object sender, RoutedEventArgs e)
        {
            drawCanvas.Children.Clear();
            startPoint = point;
            loopCounter = nSteps;
            timer.Start();
            animBtn.Visibility = Visibility.Hidden;
            stopBtn.Visibility = Visibility.Visible;

        }

        /// <summary>
        /// Expects the child TextBlock text in the form "W x H" with single spaces, so "1920 x
        /// 1080" gives 1920 x 1080. A token that fails to parse becomes 0, and a width of 0 makes
        /// Save use the default size. Text with fewer than three space-separated parts throws.
        /// </summary>
        private Size SelectResolution(System.Windows.Controls.Border border)
        {
            border.Background = selectedBtnBrush;
            TextBlock res = ((TextBlock)border.Child);
            string resStr = res.Text;
            string[] _WxH = resStr.Split(' ');
            int _W = 1;
            int _H = 1;
            Int32.TryParse(_WxH[0], out _W);
            Int32.TryParse(_WxH[2], out _H);
            return new Size(_W, _H);
        }
        #endregion
        #region Not tested function

        /// <summary>
        /// Starts the preview at the target swatch's current colour. changingColor must be assigned
        /// before this is called.
        /// </summary>
        private void cp_defaultSettings()
        {
            cp_chosenColor.Background = changingColor.Background;
        }

        /// <summary>
        /// The picker consists of four elements that are always shown and hidden together.
        /// </summary>
        private void cp_Hide()
        {
            cp_background.Visibility = Visibility.Hidden;
            cp_underPanel.Visibility = Visibility.Hidden;
            cp_overPanel.Visibility = Visibility.Hidden;
            cp_win.Visibility = Visibility.Hidden;
        }

        private void cp_Unhide()
        {
            cp_background.Visibility = Visibility.Visible;
            cp_underPanel.Visibility = Visibility.Visible;
            cp_overPanel.Visibility = Visibility.Visible;
            cp_win.Visibility = Visibility.Visible;
        }

        private void linesCheck_Checked(object sender, RoutedEventArgs e)
        {
            isLineMode = true;
            lineSettings.Visibility = Visibility.Visible;
            circleSettings.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Hiding the line settings and clearing the mode does not redraw. The spiral's stroke
        /// colour changes only on the next redraw.
        /// </summary>
        private void linesCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            isLineMode = false;
            lineSettings.Visibility = Visibility.Hidden;
        }

        private void circlesCheck_Checked(object sender, RoutedEventArgs e)
        {
            isLineMode = false;
            circleSettings.Visibility = Visibility.Visible;
            // Reuses the line handler to hide the line settings panel.
            linesCheck_Unchecked(sender, e);
        }

        private void circlesCheck_Unchecked(object sender, RoutedEventArgs e)
        {
            isLineMode = true;
            circleSettings.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// The target swatch is recorded before cp_defaultSettings reads it.
        /// </summary>
        private void lineColorRect_MouseDown(object sender, MouseButtonEventArgs e)
        {
            cp_Unhide();
            changingColor = (System.Windows.Controls.Border)sender;
            cp_defaultSettings();
        }

        private void backColorRect_MouseDown(object sender, MouseButtonEventArgs e)
        {
            cp_Unhide();
            changingBackground = true;
            changingColor = (System.Windows.Controls.Border)sender;
            cp_defaultSettings();
        }

        private void Border_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            saveInfoPanel.Visibility = Visibility.Hidden;
        }

        private void save_cancelBtn_MouseDown(object sender, MouseButtonEventArgs e)
        {
            saveInfoPanel.Visibility = Visibility.Hidden;
        }

        private void bwGrad_MouseMove(object sender, MouseEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed)
            {
                cp_chosenColor.Background
                    = new SolidColorBrush(GetPixel(System.Windows.Forms.Cursor.Position));
            }
        }

        private void exCloseBtn_MouseDown(object sender, MouseButtonEventArgs e)
        {
            exportPanel.Visibility = Visibility.Hidden;
        }

        private void circleColorRect_MouseDown(object sender, MouseButtonEventArgs e)
        {
            cp_Unhide();
            changingColor = (System.Windows.Controls.Border)sender;
            cp_defaultSettings();
        }

        private void cp_cancelBtn_MouseDown(object sender, MouseButtonEventArgs e)
        {
            cp_Hide();
        }

        private void CancelBtn_MouseDown_(object sender, MouseButtonEventArgs e)
        {
            cp_Hide();
        }

        /// <summary>
        /// Writes the preview colour to the target swatch and refreshes the brush fields. The
        /// existing spiral keeps its old stroke until the next redraw. The canvas background
        /// follows the background swatch whenever changingBackground is set.
        /// </summary>
        private void cp_OkBtn_MouseDown(object sender, MouseButtonEventArgs e)
        {
            changingColor.Background = cp_chosenColor.Background;
            SetActualDrawingAttributes();
            cp_Hide();
            if (changingBackground) drawCanvas.Background = backColorRect.Background;
        }
        private void cp_OkBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            okBtn.BorderBrush = selectedBtnBorder;
        }

        private void cp_OkBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            okBtn.BorderBrush = defaultBtnBorder;
        }

        private void cp_CancelBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            ((System.Windows.Controls.Border)sender).BorderBrush = selectedBtnBorder;
        }

        private void cp_CancelBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            ((System.Windows.Controls.Border)sender).BorderBrush = defaultBtnBorder;
        }

        private void save_okBtn_MouseDown(object sender, MouseButtonEventArgs e)
        {
            saveInfoPanel.Visibility = Visibility.Hidden;
        }

        private void save_okBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            ((System.Windows.Controls.Border)sender).BorderBrush = selectedBtnBorder;
        }

        private void save_okBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            ((System.Windows.Controls.Border)sender).BorderBrush = defaultBtnBorder;
        }

        /// <summary>
        /// Leaves loopCounter and the shapes drawn so far in place.
        /// </summary>
        private void stopBtn_Click(object sender, RoutedEventArgs e)
        {
            timer.Stop();
            stopBtn.Visibility = Visibility.Hidden;
            animBtn.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Ends any hue drag started on the hue bar.
        /// </summary>
        private void window_MouseUp(object sender, MouseButtonEventArgs e)
        {
            mouseLeftBtnDown = false;
        }

        private void rect1_MouseEnter(object sender, MouseEventArgs e)
        {
            FocusObject((Shape)sender);
        }

        private void rect2_MouseEnter(object sender, MouseEventArgs e)
        {
            FocusObject((Shape)sender);
        }

        private void rect3_MouseEnter(object sender, MouseEventArgs e)
        {
            FocusObject((Shape)sender);
        }

        private void rect4_MouseEnter(object sender, MouseEventArgs e)
        {
            FocusObject((Shape)sender);
        }

        private void rect1_MouseLeave(object sender, MouseEventArgs e)
        {
            LoseFocusObject((Shape)sender);
        }

        private void rect2_MouseLeave(object sender, MouseEventArgs e)
        {
            LoseFocusObject((Shape)sender);
        }

        /// <summary>
        /// The six resolution buttons all route through ResolutionChanged. Each sender must be a
        /// Border whose Child is a TextBlock.
        /// </summary>
        private void res01_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ResolutionChanged(sender);
        }

        private void res02_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ResolutionChanged(sender);
        }

        private void res03_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ResolutionChanged(sender);
        }

        private void res04_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ResolutionChanged(sender);
        }

        private void res05_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ResolutionChanged(sender);
        }

        private void res06_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ResolutionChanged(sender);
        }

        private void res01_MouseEnter(object sender, MouseEventArgs e)
        {
            MouseOverBtn((System.Windows.Controls.Border)sender);
        }

        private void res02_MouseEnter(object sender, MouseEventArgs e)
        {
            MouseOverBtn((System.Windows.Controls.Border)sender);
        }

        private void res03_MouseEnter(object sender, MouseEventArgs e)
        {
            MouseOverBtn((System.Windows.Controls.Border)sender);
        }

        private void res04_MouseEnter(object sender, MouseEventArgs e)
        {
            MouseOverBtn((System.Windows.Controls.Border)sender);
        }

        private void res05_MouseEnter(object sender, MouseEventArgs e)
        {
            MouseOverBtn((System.Windows.Controls.Border)sender);
        }

        private void res06_MouseEnter(object sender, MouseEventArgs e)
        {
            MouseOverBtn((System.Windows.Controls.Border)sender);
        }

        private void res01_MouseLeave(object sender, MouseEventArgs e)
        {
            MouseLeftBtn((System.Windows.Controls.Border)sender);
        }

        private void res02_MouseLeave(object sender, MouseEventArgs e)
        {
            MouseLeftBtn((System.Windows.Controls.Border)sender);
        }

        private void res03_MouseLeave(object sender, MouseEventArgs e)
        {
            MouseLeftBtn((System.Windows.Controls.Border)sender);
        }

        private void res04_MouseLeave(object sender, MouseEventArgs e)
        {
            MouseLeftBtn((System.Windows.Controls.Border)sender);
        }

        private void res05_MouseLeave(object sender, MouseEventArgs e)
        {
            MouseLeftBtn((System.Windows.Controls.Border)sender);
        }

        private void res06_MouseLeave(object sender, MouseEventArgs e)
        {
            MouseLeftBtn((System.Windows.Controls.Border)sender);
        }

        private void AboutBtn_Click(object sender, RoutedEventArgs e)
        {
            aboutBox.Visibility = Visibility.Visible;
        }

        private void Border_MouseDown_2(object sender, MouseButtonEventArgs e)
        {
            aboutBox.Visibility = Visibility.Hidden;
        }

        private void okBtn1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            aboutBox.Visibility = Visibility.Hidden;
        }

        private void okBtn1_MouseEnter(object sender, MouseEventArgs e)
        {
            // Uses the border highlight brush as this button's fill on hover, and the default
            // border brush on leave.
            okBtn1.Background = selectedBtnBorder;
        }

        private void okBtn1_MouseLeave(object sender, MouseEventArgs e)
        {
            okBtn1.Background = defaultBtnBorder;
        }

        #endregion
    }
}
