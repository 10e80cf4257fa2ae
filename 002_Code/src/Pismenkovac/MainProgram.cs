/*
 * Rebuilds a picture out of text characters: it loads an image, reduces it to per-sample
 * brightness, edge strength and colour, generates a list of characters placed from that analysis,
 * and draws them into a preview or an exported file. The work runs as a chain of
 * BackgroundWorkers. The image loader's completion starts the generator, and the generator's
 * completion starts the preview renderer, so each stage reads what the previous one left in
 * analizedImage and drawingObjects. lockButtons and unlockButtons bracket the stages, and the
 * inProgress flag they set stops the window from closing mid-run. Resizing the preview rebuilds
 * the off-screen surface and redraws, deferring through resetAndDraw when a render is already
 * running. Parameter sets are saved to and loaded from a plain text file, one value per line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.IO;

namespace Pismenkovac
{
    /// <summary>
    /// Windows Forms window that owns the whole pipeline. The control fields and
    /// InitializeComponent define the layout, and the remaining methods drive analysis, generation
    /// and drawing.
    /// </summary>
    public class MainProgram : Form
    {
        /// <summary>
        /// Cap on the longer side of the analysed grid in samples. A 1280x720 input becomes 640x360
        /// samples, while a 500x300 input keeps its size because Math.Min keeps the smaller value.
        /// The same value is the form's minimum width and height.
        /// </summary>
        private const int MAX_SIZE = 640;

        /// <summary>
        /// Filled by the generator worker and drawn in order by the render worker; cleared at the
        /// start of each new generation.
        /// </summary>
        private List<DrawingObject> drawingObjects = new List<DrawingObject>();
        /// <summary>
        /// inputImage lives only until the loader's completion handler disposes it. output exists
        /// only between renderToFile and the export completion handler.
        /// </summary>
        private Bitmap inputImage, output;
        private RenderWindow renderWindow;
        /// <summary>
        /// A new worker is created for every run, so these fields always hold the latest instance,
        /// and previewArea_Resize checks IsBusy on them to see which stage is active.
        /// </summary>
        private BackgroundWorker imageLoader, backGroundRenderer, backGroundGenerator;
        /// <summary>
        /// backGraphics draws into backImage for the preview; outputGraphics draws into output
        /// during export and is disposed after the file is saved.
        /// </summary>
        private Graphics backGraphics, outputGraphics;
        private Bitmap backImage;
        /// <summary>
        /// Analysis result, read by the generator through getNextDP and by the export dialog for
        /// the original image size.
        /// </summary>
        private MyImageClass analizedImage;
        private string characters;
        private int drawingCharCount;
        /// <summary>
        /// resetAndDraw tells a render completion handler to rebuild the surface and draw again.
        /// inProgress is true from lockButtons to unlockButtons and blocks closing the form.
        /// </summary>
        private bool resetAndDraw, inProgress;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar progressBar;
        private System.Windows.Forms.ToolStripMenuItem súborToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuExitBut;
        private System.Windows.Forms.ToolStripMenuItem nápovedaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuAboutBut;
        private System.Windows.Forms.ToolStripStatusLabel statusInfoLab;
        private System.Windows.Forms.SplitContainer mainAreaSplitContainer;
        private System.Windows.Forms.OpenFileDialog loadImageDialog;
        private System.Windows.Forms.Button redrawBut;
        private System.Windows.Forms.TextBox inputTextBox;
        private System.Windows.Forms.NumericUpDown stepCountBox;
        private System.Windows.Forms.RadioButton blackRadioBut;
        private System.Windows.Forms.RadioButton grayRadioBut;
        private System.Windows.Forms.RadioButton colorRadioBut;
        private System.Windows.Forms.TrackBar edgeAttractionSlider;
        private System.Windows.Forms.TrackBar sizeFactorSlider;
        private System.Windows.Forms.TrackBar edgeSizeSlider;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel backgrounColorPanel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.Panel charColorPicker;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button renderBut;
        private System.Windows.Forms.Button loadBut;
        private System.Windows.Forms.ToolStripMenuItem menuOpenBut;
        private System.Windows.Forms.ToolStripMenuItem menuSaveBut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.PictureBox previewArea;
        private System.Windows.Forms.ComboBox fontCombo;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem helpMenuBut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.CheckBox transpCheck;
        private System.Windows.Forms.TrackBar threshMax;
        private System.Windows.Forms.TrackBar threshMin;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TrackBar intenzMax;
        private System.Windows.Forms.TrackBar intenzMin;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;


        /// <summary>
        /// The designer layout must exist before programStart hooks events and fills the font list.
        /// </summary>
        public MainProgram()
        {
            InitializeComponent();
            programStart();
        }

        /// <summary>
        /// Wires the handlers, lists installed font families by name, creates the preview surface
        /// and starts analysing a generated welcome image, so a first drawing appears without the
        /// user loading a file.
        /// </summary>
        private void programStart()
        {
            previewArea.Resize += new EventHandler(previewArea_Resize);
            FormClosing += new FormClosingEventHandler(MainProgram_FormClosing);
            FontFamily[] f = new InstalledFontCollection().Families;
            for (int i = 0; i < f.Length; i++)
            {
                fontCombo.Items.Add(f[i].Name);
            }
            fontCombo.SelectedItem = "Arial";

            // The surface has to exist before the analysis chain reaches redrawAll, which clears
            // backGraphics.
            resetGraphics();

            // The welcome bitmap goes through the same analysis as a loaded file; the loader
            // scales its 1280x720 size to 640x360 samples.
            Bitmap img = new Bitmap(1280,720);
            Graphics.FromImage(img).Clear(Color.White);
            Graphics.FromImage(img).DrawString("Vitajte :)", new Font("Arial", 200), new SolidBrush(Color.Black), 100f, 100f);
            this.analizeImage(img);
        }

        /// <summary>
        /// The reaction depends on which worker is active. While the loader or generator runs, only
        /// the surface is rebuilt, because their chain ends in redrawAll, which draws onto the new
        /// surface. While a render runs, the flag is set and cancellation is requested, and the
        /// completion handler then rebuilds and redraws. With nothing running, it rebuilds and
        /// redraws at once.
        /// </summary>
        private void previewArea_Resize(object sender, EventArgs e)
        {
            if((this.imageLoader != null && this.imageLoader.IsBusy) || (this.backGroundGenerator != null && this.backGroundGenerator.IsBusy))
            {
                this.resetGraphics();
                return;
            }

            if (this.backGroundRenderer != null && this.backGroundRenderer.IsBusy)
            {
                this.resetAndDraw = true;
                // The export worker does not enable cancellation, so an export always finishes,
                // and its own completion handler applies the flag afterwards.
                if (this.backGroundRenderer.WorkerSupportsCancellation)
                {
                    this.backGroundRenderer.CancelAsync();
                }
                return;
            }
            this.resetGraphics();
            this.redrawAll();
        }

        /// <summary>
        /// Puts a blank bitmap of the current client size into the preview and builds a matching
        /// off-screen copy for the workers to draw into. The preview keeps showing blank content
        /// until a render completes and copies backImage over.
        /// </summary>
        public void resetGraphics()
        {
            Image oldImage = this.previewArea.Image;
            this.previewArea.Image = new Bitmap(this.previewArea.ClientSize.Width, this.previewArea.ClientSize.Height);
            // On the first call there is no previous image, and backGraphics and backImage are
            // still null, so disposal is skipped.
            if (oldImage != null)
            {
                oldImage.Dispose();
                this.backGraphics.Dispose();
                this.backImage.Dispose();
            }
            this.backImage = new Bitmap(this.previewArea.Image);
            this.backGraphics = Graphics.FromImage(this.backImage);
            // Every character drawn into the preview uses anti-aliased, grid-fitted text.
            this.backGraphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
        }

        /// <summary>
        /// Failures while opening the bitmap are caught here and turned into false. Errors during
        /// the analysis itself arrive later through the loader's completion event instead.
        /// </summary>
        private bool loadImageFromFile(String fileName)
        {
            try
            {
                this.analizeImage(new Bitmap(fileName));
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Stores the bitmap for the worker, locks the buttons and starts analysis on a new worker.
        /// The method returns before any pixel is read.
        /// </summary>
        private void analizeImage(Bitmap image)
        {
            this.inputImage = image;

            this.imageLoader = new BackgroundWorker();
            this.imageLoader.WorkerReportsProgress = true;
            this.imageLoader.DoWork += new DoWorkEventHandler(imageLoader_DoWork);
            this.imageLoader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(imageLoader_RunWorkerCompleted);
            this.imageLoader.ProgressChanged += new ProgressChangedEventHandler(imageLoader_ProgressChanged);

            this.lockButtons();
            this.imageLoader.RunWorkerAsync();
        }

        private void lockButtons()
        {
            this.renderBut.Enabled = this.redrawBut.Enabled = this.loadBut.Enabled = false;
            this.inProgress = true;
        }


        /// <summary>
        /// Refusing to close while a stage runs keeps the form and its controls alive for the
        /// worker's completion handler.
        /// </summary>
        private void MainProgram_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (inProgress)
            {
                e.Cancel = true;
            }
            
        }

        private void unlockButtons()
        {
            this.renderBut.Enabled = this.redrawBut.Enabled = this.loadBut.Enabled = true;
            this.inProgress = false;
        }

        /// <summary>
        /// All workers share this handler. The percentage goes to the status bar, and the UserState
        /// string names the current stage.
        /// </summary>
        private void imageLoader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBar.Value = e.ProgressPercentage;
            this.statusInfoLab.Text = e.UserState.ToString();
        }

        /// <summary>
        /// The source bitmap is disposed whether or not analysis failed; setDefPoint has already
        /// been given each colour it keeps. On success, generation starts straight away with the
        /// current settings.
        /// </summary>
        private void imageLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.inputImage.Dispose();
            this.unlockButtons();
            this.progressBar.Value = 0;
            this.statusInfoLab.Text = "Pripravený";
            if (e.Error != null)
            {
                MessageBox.Show("Chyba pri načítaní obrázku. Vyberte prosím iný a skúste to znova.", "Chyba", MessageBoxButtons.OK);
                return;
            }

            this.generateNewDrawing();
        }

        /// <summary>
        /// Runs on the worker thread. It first samples brightness on a grid scaled so the longer
        /// side is at most MAX_SIZE. It then runs two 5x5 gradient kernels over that grid and
        /// stores, for each interior point, the centre brightness, the gradient magnitude and the
        /// source colour.
        /// </summary>
        private void imageLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            int width = this.inputImage.Width;
            int height = this.inputImage.Height;
            double wDiv = 1;
            // Square images take the else branch. Either way, wDiv is the scale from source pixels
            // to samples, and it is 1 when the image already fits.
            if(this.inputImage.Width > this.inputImage.Height)
            {
                width = Math.Min(MAX_SIZE, this.inputImage.Width);
                wDiv = (double)width / this.inputImage.Width;
                height = (int)Math.Round(wDiv * this.inputImage.Height);
            }
            else
            {
                height = Math.Min(MAX_SIZE, this.inputImage.Height);
                wDiv = (double)height / this.inputImage.Height;
                width = (int)Math.Round(wDiv * this.inputImage.Width);
            }
            int mod = width*height;
            double[,] brightness = new double[width,height];
            int curr = 0;
            int repTimes = 0;
            //fitovanie do štvorca
            for (int x = 0; x < width; x++)
            {
                for(int y = 0; y < height; y++)
                {
                    // Sample (x, y) reads source pixel (round(x/wDiv), round(y/wDiv)); with wDiv
                    // 0.5, sample (10, 3) reads pixel (20, 6). GetBrightness yields a value from 0
                    // to 1.
                    brightness[x, y] = this.inputImage.GetPixel((int)Math.Round(x / wDiv), (int)Math.Round(y / wDiv)).GetBrightness();
                    // Reports each whole percent at most once and at most once per item. With 50
                    // items, each item adds 2 percent, but the reports go 0, 1, 2 and end at 49,
                    // so the bar lags on small inputs.
                    if (repTimes < (int)(++curr * 100.0 / mod))
                    {
                        imageLoader.ReportProgress(repTimes++, "Analíza odtieňov...");
                    }
                }
            }
            // The 5x5 kernel needs two samples on each side, so the analysed grid is four smaller
            // in each direction. For example, 640x360 samples give 636x356 points, and point (x,
            // y) is centred on sample (x+2, y+2).
            width-=4;
            height-=4;
            mod = width * height;
            this.analizedImage = new MyImageClass(width, height, this.inputImage.Width, this.inputImage.Height);
            // Each row of vert sums to zero and varies along the second index, so it
            // differentiates along y while smoothing along x. hor does the same along x. A flat
            // patch therefore gives 0 from both kernels.
            double[,] vert = {
                             {1, 2, 0, -2, -1},
                             {4, 8, 0, -8, -4},
                             {6, 12, 0, -12, -6},
                             {4, 8, 0, -8, -4},
                             {1, 2, 0, -2, -1}
                             };
            double[,] hor = {
                             {-1, -4, -6, -4, -1},
                             {-2, -8, -12, -8, -2},
                             {0, 0, 0, 0, 0},
                             {2, 8, 12, 8, 2},
                             {1, 4, 6, 4, 1}
                             };
            curr = 0;
            repTimes = 0;
            for (int x = 0; x < width; x++)
            {
                for (int y = 0; y < height; y++)
                {
                    double tempx = 0;
                    for (int i = 0; i < 5; i++)
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            tempx += brightness[x + i, y + j] * vert[i, j];
                        }
                    }
                    double tempy = 0;
                    for (int i = 0; i < 5; i++)
                    {
                        for (int j = 0; j < 5; j++)
                        {
                            tempy += brightness[x + i, y + j] * hor[i, j];
                        }
                    }
                    // The magnitude combines both gradients: tempx 3 and tempy 4 give 5. The
                    // colour comes from the source pixel under the centre sample, scaled the same
                    // way as in the brightness pass.
                    this.analizedImage.setDefPoint(x, y, brightness[x + 2, y + 2], Math.Sqrt(tempx * tempx + tempy * tempy), this.inputImage.GetPixel((int)Math.Round((x + 2) / wDiv), (int)Math.Round((y + 2) / wDiv)));
                    if (repTimes < (int)(++curr * 100.0 / mod))
                    {
                        imageLoader.ReportProgress(repTimes++, "Detekcia hrán...");
                    }
                }
            }
            
            // Stores the analysed grid size in DrawingObject's shared static state, next to the
            // render size that setRenderParams sets later.
            DrawingObject.setImageAspect(width, height);
        }

        /// <summary>
        /// Clears the off-screen surface to the background colour, or to transparent when that box
        /// is checked. It then points DrawingObject at the surface and draws every generated
        /// character on a cancellable worker.
        /// </summary>
        public void redrawAll()
        {
            this.backGraphics.Clear(this.transpCheck.Checked ? Color.Transparent : this.backgrounColorPanel.BackColor);

            // This call also points DrawingObject back at the preview after an export had pointed
            // it at the export bitmap.
            DrawingObject.setRenderParams(this.backGraphics, this.backImage.Width, this.backImage.Height);

            this.backGroundRenderer = new BackgroundWorker();
            this.backGroundRenderer.WorkerReportsProgress = true;
            this.backGroundRenderer.WorkerSupportsCancellation = true;
            this.backGroundRenderer.DoWork += new DoWorkEventHandler(backGroundRenderer_DoWork);
            this.backGroundRenderer.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backGroundRenderer_RunWorkerCompleted);
            this.backGroundRenderer.ProgressChanged += new ProgressChangedEventHandler(imageLoader_ProgressChanged);

            this.lockButtons();
            this.backGroundRenderer.RunWorkerAsync();
        }



        /// <summary>
        /// If a resize arrived mid-render, the buttons stay locked and a fresh surface is drawn
        /// from scratch. Otherwise the preview receives a copy of backImage, so later drawing into
        /// backImage does not alter what is shown.
        /// </summary>
        private void backGroundRenderer_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.progressBar.Value = 0;
            this.statusInfoLab.Text = "Pripravený";
            if (this.resetAndDraw)
            {
                this.resetAndDraw = false;
                this.resetGraphics();
                this.redrawAll();
                return;
            }
            this.unlockButtons();
            Image oldImage = this.previewArea.Image;
            this.previewArea.Image = new Bitmap(this.backImage);
            oldImage.Dispose();
            this.previewArea.Refresh();
        }

        /// <summary>
        /// Preview and export share this method. The target it draws into depends only on the last
        /// setRenderParams call. Cancellation is checked before each character, so a cancelled run
        /// stops between characters.
        /// </summary>
        private void backGroundRenderer_DoWork(object sender, DoWorkEventArgs e)
        {
            int mod = this.drawingObjects.Count;
            int curr = 0;
            int repTimes = 0;
            foreach (DrawingObject d in this.drawingObjects)
            {
                if (this.backGroundRenderer.CancellationPending)
                {
                    return;
                }
                d.draw();
                if (repTimes < (int)(++curr * 100.0 / mod))
                {
                    this.backGroundRenderer.ReportProgress(repTimes++, "Vykreslujem...");
                }
            }
        }

        private void redrawBut_Click(object sender, EventArgs e)
        {
            this.generateNewDrawing();
        }

        /// <summary>
        /// Needs at least one character, since the generator picks characters with a modulo by the
        /// text length. It copies the count and text into fields and pushes the slider values into
        /// analizedImage and DrawingObject before the worker starts.
        /// </summary>
        private void generateNewDrawing()
        {
            if (this.inputTextBox.Text.Length == 0)
            {
                MessageBox.Show("Zadajte znaky, z ktorých sa má obrázok poskladať.", "Chyba", MessageBoxButtons.OK);
                return;
            }
            this.drawingObjects.Clear();
            this.drawingCharCount = (int)this.stepCountBox.Value;
            this.characters = this.inputTextBox.Text;
            this.analizedImage.setDefPointGeneratorParams(this.edgeAttractionSlider.Value, this.threshMin.Value, this.threshMax.Value, this.intenzMin.Value, this.intenzMax.Value);
            DrawingObject.setGeneratorParams(this.sizeFactorSlider.Value, this.analizedImage.EdgeMax, this.edgeSizeSlider.Value, this.fontCombo.SelectedItem.ToString());

            this.backGroundGenerator = new BackgroundWorker();
            this.backGroundGenerator.WorkerReportsProgress = true;
            this.backGroundGenerator.DoWork += new DoWorkEventHandler(backGroundGenerator_DoWork);
            this.backGroundGenerator.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backGroundGenerator_RunWorkerCompleted);
            this.backGroundGenerator.ProgressChanged += new ProgressChangedEventHandler(imageLoader_ProgressChanged);

            this.lockButtons();
            this.backGroundGenerator.RunWorkerAsync();
        }

        /// <summary>
        /// Unlocking and then calling redrawAll, which locks again, leaves the buttons locked for
        /// the render that follows.
        /// </summary>
        private void backGroundGenerator_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.unlockButtons();
            this.redrawAll();
        }

        /// <summary>
        /// Cycles through the text: with "Vitajte" and i = 9, the index is 9 % 7 = 2, giving 't'.
        /// It stops early when getNextDP returns null, so fewer characters than requested may be
        /// produced.
        /// </summary>
        private void backGroundGenerator_DoWork(object sender, DoWorkEventArgs e)
        {
            int curr = 0;
            int repTimes = 0;
            for(int i = 0; i < this.drawingCharCount; i++)
            {
                char c = this.characters[i % this.characters.Length];
                DefPoint p = this.analizedImage.getNextDP();
                if (p == null)
                {
                    return;
                }
                // The colour comes from the source pixel, from Intenzity repeated on all three
                // channels, or from the custom colour panel, depending on the radio button
                // checked.
                if (this.colorRadioBut.Checked)
                {
                    this.drawingObjects.Add(new DrawingObject(p, c, p.Color));
                }
                else if (this.grayRadioBut.Checked)
                {
                    this.drawingObjects.Add(new DrawingObject(p, c, Color.FromArgb(p.Intenzity, p.Intenzity, p.Intenzity)));
                }
                else
                {
                    this.drawingObjects.Add(new DrawingObject(p, c, this.charColorPicker.BackColor));
                }

                // stepCountBox has a minimum of 1, so this divisor is never zero.
                if (repTimes < (int)(++curr * 100.0 / this.drawingCharCount))
                {
                    this.backGroundGenerator.ReportProgress(repTimes++, "Generovanie znakov...");
                }
            }
        }

        /// <summary>
        /// The new background colour takes effect at the next redraw or export, since both read the
        /// panel when drawing starts.
        /// </summary>
        private void backgrounColorPanel_Click(object sender, EventArgs e)
        {
            this.colorDialog.Color = this.backgrounColorPanel.BackColor;
            if(this.colorDialog.ShowDialog() == DialogResult.OK)
            {
                this.backgrounColorPanel.BackColor = this.colorDialog.Color;
            }
        }

        /// <summary>
        /// The character colour is read by the generator, so a change shows only after a new
        /// drawing is generated.
        /// </summary>
        private void charColorPicker_Click(object sender, EventArgs e)
        {
            this.colorDialog.Color = this.charColorPicker.BackColor;
            if (this.colorDialog.ShowDialog() == DialogResult.OK)
            {
                this.charColorPicker.BackColor = this.colorDialog.Color;
            }
        }

        /// <summary>
        /// Analysis starts only if the bitmap opens; otherwise the previous analysis and drawing
        /// stay in place.
        /// </summary>
        private void loadBut_Click(object sender, EventArgs e)
        {
            if(this.loadImageDialog.ShowDialog() == DialogResult.OK)
            {
                if (!this.loadImageFromFile(this.loadImageDialog.FileName))
                {
                    MessageBox.Show("Chyba pri načítaní obrázku. Vyberte prosím iný a skúste to znova.", "Chyba", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// The dialog starts from the original image size, and the file is rendered only when the
        /// dialog closes with OK.
        /// </summary>
        private void renderBut_Click(object sender, EventArgs e)
        {
            this.renderWindow = new RenderWindow(this.analizedImage.OrigWidth, this.analizedImage.OrigHeight);
            if (this.renderWindow.ShowDialog() == DialogResult.OK)
            {
                this.renderToFile();
            }
        }

        /// <summary>
        /// Redraws the current character list into a new bitmap of the chosen size with
        /// anti-aliasing, clearing it first the same way as the preview. This worker has no
        /// cancellation, so it always runs to the end.
        /// </summary>
        private void renderToFile()
        {
            this.output = new Bitmap(this.renderWindow.RenderWidth, this.renderWindow.RenderHeight);
            Graphics g = this.outputGraphics = Graphics.FromImage(this.output);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

            g.Clear(this.transpCheck.Checked ? Color.Transparent : this.backgrounColorPanel.BackColor);

            DrawingObject.setRenderParams(g, this.renderWindow.RenderWidth, this.renderWindow.RenderHeight);

            this.backGroundRenderer = new BackgroundWorker();
            this.backGroundRenderer.WorkerReportsProgress = true;
            this.backGroundRenderer.DoWork += new DoWorkEventHandler(backGroundRenderer_DoWork);
            this.backGroundRenderer.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backGroundRendererToFile_RunWorkerCompleted);
            this.backGroundRenderer.ProgressChanged += new ProgressChangedEventHandler(imageLoader_ProgressChanged);

            this.lockButtons();
            this.backGroundRenderer.RunWorkerAsync();
        }


        /// <summary>
        /// Saves the bitmap, then frees the export surface. A resize that came in during the export
        /// is handled here the same way as after a preview render.
        /// </summary>
        private void backGroundRendererToFile_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.output.Save(this.renderWindow.FileName);
            this.outputGraphics.Dispose();
            this.output.Dispose();
            this.progressBar.Value = 0;
            this.statusInfoLab.Text = "Renderovanie dokončené.";
            if (this.resetAndDraw)
            {
                this.resetAndDraw = false;
                this.resetGraphics();
                this.redrawAll();
                return;
            }
            
            this.unlockButtons();

        }

        private void menuExitBut_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void menuAboutBut_Click(object sender, EventArgs e)
        {
            new AboutForm().ShowDialog();
        }

        /// <summary>
        /// Reads fourteen lines in the order menuSaveBut_Click writes them. Every line is parsed
        /// before any control changes, so a parse error shows the message and leaves the settings
        /// as they were. The finally block closes the reader on both paths.
        /// </summary>
        private void menuOpenBut_Click(object sender, EventArgs e)
        {
            if(this.openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                StreamReader sr = null;
                try
                {
                    sr = new StreamReader(this.openFileDialog1.FileName);
                    int sizeFactor = Int32.Parse(sr.ReadLine());
                    int edgeAttraction = Int32.Parse(sr.ReadLine());
                    int edgeSize = Int32.Parse(sr.ReadLine());
                    string text = sr.ReadLine();
                    int charCount = Int32.Parse(sr.ReadLine());
                    int colorMode = Int32.Parse(sr.ReadLine());
                    string font = sr.ReadLine();
                    // Colours are stored as signed ARGB integers, the form Color.ToArgb produces.
                    Color charColor = Color.FromArgb(Int32.Parse(sr.ReadLine()));
                    Color backgroundColor = Color.FromArgb(Int32.Parse(sr.ReadLine()));
                    int transparent = Int32.Parse(sr.ReadLine());
                    int edgeMinimum = Int32.Parse(sr.ReadLine());
                    int edgeMaximum = Int32.Parse(sr.ReadLine());
                    int intenzityMin = Int32.Parse(sr.ReadLine());
                    int intenzityMax = Int32.Parse(sr.ReadLine());

                    this.sizeFactorSlider.Value = sizeFactor;
                    this.edgeAttractionSlider.Value = edgeAttraction;
                    this.edgeSizeSlider.Value = edgeSize;
                    this.inputTextBox.Text = text;
                    this.stepCountBox.Value = charCount;
                    // Codes 0, 1 and 2 select image colour, grey and custom colour; any other
                    // value leaves the radio buttons unchanged.
                    switch (colorMode)
                    {
                        case 0:
                            this.colorRadioBut.Checked = true;
                            break;
                        case 1:
                            this.grayRadioBut.Checked = true;
                            break;
                        case 2:
                            this.blackRadioBut.Checked = true;
                            break;
                    }
                    this.fontCombo.SelectedItem = font;
                    this.charColorPicker.BackColor = charColor;
                    this.backgrounColorPanel.BackColor = backgroundColor;
                    if (transparent == 1) { this.transpCheck.Checked = true; }
                    else { this.transpCheck.Checked = false; }
                    this.threshMin.Value = edgeMinimum;
                    this.threshMax.Value = edgeMaximum;
                    this.intenzMin.Value = intenzityMin;
                    this.intenzMax.Value = intenzityMax;
                }
                catch
                {
                    MessageBox.Show("Chyba pri otváraní súboru!", "Chyba", MessageBoxButtons.OK);
                }
                finally
                {
                    if (sr != null)
                        sr.Close();
                }
            }
        }

        /// <summary>
        /// Writes the same fourteen values, one per line, in the order menuOpenBut_Click reads
        /// them. The radio choice and the transparency flag are stored as the numeric codes that
        /// reader expects.
        /// </summary>
        private void menuSaveBut_Click(object sender, EventArgs e)
        {
            if(this.saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                StreamWriter sw = new StreamWriter(this.saveFileDialog1.FileName);
                sw.WriteLine(this.sizeFactorSlider.Value);
                sw.WriteLine(this.edgeAttractionSlider.Value);
                sw.WriteLine(this.edgeSizeSlider.Value);
                sw.WriteLine(this.inputTextBox.Text);
                sw.WriteLine(this.stepCountBox.Value);
                if(this.colorRadioBut.Checked)
                {
                    sw.WriteLine(0);
                }
                else if(this.grayRadioBut.Checked)
                {
                    sw.WriteLine(1);
                }
                else
                {
                    sw.WriteLine(2);
                }
                sw.WriteLine(this.fontCombo.SelectedItem);
                sw.WriteLine(this.charColorPicker.BackColor.ToArgb());
                sw.WriteLine(this.backgrounColorPanel.BackColor.ToArgb());
                if(this.transpCheck.Checked)
                {
                    sw.WriteLine(1);
                }
                else
                {
                    sw.WriteLine(0);
                }
                sw.WriteLine(this.threshMin.Value);
                sw.WriteLine(this.threshMax.Value);
                sw.WriteLine(this.intenzMin.Value);
                sw.WriteLine(this.intenzMax.Value);
                sw.Close();
            }
            
        }

        private void helpMenuBut_Click(object sender, EventArgs e)
        {
            new HelpForm().ShowDialog();
        }

        /// <summary>
        /// Pushes the other slider so the minimum never exceeds the maximum: dragging the minimum
        /// to 60 while the maximum is at 40 moves the maximum to 60. Scroll is raised by user
        /// interaction, so values set from code skip this check.
        /// </summary>
        private void threshMin_Scroll(object sender, EventArgs e)
        {
            if(this.threshMax.Value < this.threshMin.Value)
            {
                this.threshMax.Value = this.threshMin.Value;
            }
        }

        private void threshMax_Scroll(object sender, EventArgs e)
        {
            if (this.threshMax.Value < this.threshMin.Value)
            {
                this.threshMin.Value = this.threshMax.Value;
            }
        }

        /// <summary>
        /// The same pairing rule applied to the intensity range.
        /// </summary>
        private void intenzMin_Scroll(object sender, EventArgs e)
        {
            if (this.intenzMax.Value < this.intenzMin.Value)
            {
                this.intenzMax.Value = this.intenzMin.Value;
            }
        }

        private void intenzMax_Scroll(object sender, EventArgs e)
        {
            if (this.intenzMax.Value < this.intenzMin.Value)
            {
                this.intenzMin.Value = this.intenzMax.Value;
            }
        }

        /// <summary>
        /// Disposes designer components before the base form releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: menu, status bar, and a split container with the preview on the
        /// left and a fixed settings panel on the right. Default values such as 5000 characters and
        /// the text "Vitajte" are set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.súborToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOpenBut = new System.Windows.Forms.ToolStripMenuItem();
            this.menuSaveBut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuExitBut = new System.Windows.Forms.ToolStripMenuItem();
            this.nápovedaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuBut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuAboutBut = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.statusInfoLab = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainAreaSplitContainer = new System.Windows.Forms.SplitContainer();
            this.previewArea = new System.Windows.Forms.PictureBox();
            this.transpCheck = new System.Windows.Forms.CheckBox();
            this.fontCombo = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.renderBut = new System.Windows.Forms.Button();
            this.loadBut = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.charColorPicker = new System.Windows.Forms.Panel();
            this.backgrounColorPanel = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.edgeSizeSlider = new System.Windows.Forms.TrackBar();
            this.sizeFactorSlider = new System.Windows.Forms.TrackBar();
            this.edgeAttractionSlider = new System.Windows.Forms.TrackBar();
            this.blackRadioBut = new System.Windows.Forms.RadioButton();
            this.grayRadioBut = new System.Windows.Forms.RadioButton();
            this.colorRadioBut = new System.Windows.Forms.RadioButton();
            this.stepCountBox = new System.Windows.Forms.NumericUpDown();
            this.inputTextBox = new System.Windows.Forms.TextBox();
            this.redrawBut = new System.Windows.Forms.Button();
            this.loadImageDialog = new System.Windows.Forms.OpenFileDialog();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.threshMin = new System.Windows.Forms.TrackBar();
            this.threshMax = new System.Windows.Forms.TrackBar();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.intenzMax = new System.Windows.Forms.TrackBar();
            this.intenzMin = new System.Windows.Forms.TrackBar();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainAreaSplitContainer)).BeginInit();
            this.mainAreaSplitContainer.Panel1.SuspendLayout();
            this.mainAreaSplitContainer.Panel2.SuspendLayout();
            this.mainAreaSplitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edgeSizeSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sizeFactorSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edgeAttractionSlider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stepCountBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.threshMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.threshMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.intenzMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.intenzMin)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.súborToolStripMenuItem,
            this.nápovedaToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1264, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // súborToolStripMenuItem
            // 
            this.súborToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuOpenBut,
            this.menuSaveBut,
            this.toolStripSeparator1,
            this.menuExitBut});
            this.súborToolStripMenuItem.Name = "súborToolStripMenuItem";
            this.súborToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.súborToolStripMenuItem.Text = "SÚBOR";
            // 
            // menuOpenBut
            // 
            this.menuOpenBut.Name = "menuOpenBut";
            this.menuOpenBut.Size = new System.Drawing.Size(170, 22);
            this.menuOpenBut.Text = "Načítať parametre";
            this.menuOpenBut.Click += new System.EventHandler(this.menuOpenBut_Click);
            // 
            // menuSaveBut
            // 
            this.menuSaveBut.Name = "menuSaveBut";
            this.menuSaveBut.Size = new System.Drawing.Size(170, 22);
            this.menuSaveBut.Text = "Uložiť parametre";
            this.menuSaveBut.Click += new System.EventHandler(this.menuSaveBut_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(167, 6);
            // 
            // menuExitBut
            // 
            this.menuExitBut.Name = "menuExitBut";
            this.menuExitBut.Size = new System.Drawing.Size(170, 22);
            this.menuExitBut.Text = "Ukončiť";
            this.menuExitBut.Click += new System.EventHandler(this.menuExitBut_Click);
            // 
            // nápovedaToolStripMenuItem
            // 
            this.nápovedaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpMenuBut,
            this.toolStripSeparator2,
            this.menuAboutBut});
            this.nápovedaToolStripMenuItem.Name = "nápovedaToolStripMenuItem";
            this.nápovedaToolStripMenuItem.Size = new System.Drawing.Size(81, 20);
            this.nápovedaToolStripMenuItem.Text = "NÁPOVEDA";
            // 
            // helpMenuBut
            // 
            this.helpMenuBut.Name = "helpMenuBut";
            this.helpMenuBut.Size = new System.Drawing.Size(138, 22);
            this.helpMenuBut.Text = "Ako nato?";
            this.helpMenuBut.Click += new System.EventHandler(this.helpMenuBut_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(135, 6);
            // 
            // menuAboutBut
            // 
            this.menuAboutBut.Name = "menuAboutBut";
            this.menuAboutBut.Size = new System.Drawing.Size(138, 22);
            this.menuAboutBut.Text = "O programe";
            this.menuAboutBut.Click += new System.EventHandler(this.menuAboutBut_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.progressBar,
            this.statusInfoLab});
            this.statusStrip1.Location = new System.Drawing.Point(0, 580);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.ManagerRenderMode;
            this.statusStrip1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.statusStrip1.Size = new System.Drawing.Size(1264, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // progressBar
            // 
            this.progressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.progressBar.Name = "progressBar";
            this.progressBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.progressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // statusInfoLab
            // 
            this.statusInfoLab.Name = "statusInfoLab";
            this.statusInfoLab.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.statusInfoLab.Size = new System.Drawing.Size(63, 17);
            this.statusInfoLab.Text = "Pripravený";
            // 
            // mainAreaSplitContainer
            // 
            this.mainAreaSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainAreaSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.mainAreaSplitContainer.IsSplitterFixed = true;
            this.mainAreaSplitContainer.Location = new System.Drawing.Point(0, 24);
            this.mainAreaSplitContainer.Name = "mainAreaSplitContainer";
            // 
            // mainAreaSplitContainer.Panel1
            // 
            this.mainAreaSplitContainer.Panel1.Controls.Add(this.previewArea);
            // 
            // mainAreaSplitContainer.Panel2
            // 
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label18);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label19);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label20);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.intenzMax);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.intenzMin);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label17);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label16);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label15);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.threshMax);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.threshMin);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.transpCheck);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.fontCombo);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label14);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.renderBut);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.loadBut);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label12);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label13);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label10);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label11);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label9);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label8);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.charColorPicker);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.backgrounColorPanel);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label7);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label6);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label5);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label4);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label3);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label2);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.label1);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.edgeSizeSlider);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.sizeFactorSlider);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.edgeAttractionSlider);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.blackRadioBut);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.grayRadioBut);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.colorRadioBut);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.stepCountBox);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.inputTextBox);
            this.mainAreaSplitContainer.Panel2.Controls.Add(this.redrawBut);
            this.mainAreaSplitContainer.Size = new System.Drawing.Size(1264, 556);
            this.mainAreaSplitContainer.SplitterDistance = 970;
            this.mainAreaSplitContainer.TabIndex = 2;
            // 
            // previewArea
            // 
            this.previewArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewArea.Location = new System.Drawing.Point(0, 0);
            this.previewArea.Name = "previewArea";
            this.previewArea.Size = new System.Drawing.Size(970, 556);
            this.previewArea.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.previewArea.TabIndex = 0;
            this.previewArea.TabStop = false;
            // 
            // transpCheck
            // 
            this.transpCheck.AutoSize = true;
            this.transpCheck.Checked = true;
            this.transpCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.transpCheck.Location = new System.Drawing.Point(147, 431);
            this.transpCheck.Name = "transpCheck";
            this.transpCheck.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.transpCheck.Size = new System.Drawing.Size(91, 17);
            this.transpCheck.TabIndex = 30;
            this.transpCheck.Text = "transparentné";
            this.transpCheck.UseVisualStyleBackColor = true;
            // 
            // fontCombo
            // 
            this.fontCombo.FormattingEnabled = true;
            this.fontCombo.Location = new System.Drawing.Point(42, 455);
            this.fontCombo.Name = "fontCombo";
            this.fontCombo.Size = new System.Drawing.Size(109, 21);
            this.fontCombo.TabIndex = 29;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label14.Location = new System.Drawing.Point(11, 459);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(31, 13);
            this.label14.TabIndex = 28;
            this.label14.Text = "Font:";
            // 
            // renderBut
            // 
            this.renderBut.Enabled = false;
            this.renderBut.Location = new System.Drawing.Point(146, 515);
            this.renderBut.Name = "renderBut";
            this.renderBut.Size = new System.Drawing.Size(118, 24);
            this.renderBut.TabIndex = 27;
            this.renderBut.Text = "Exportovať";
            this.renderBut.UseVisualStyleBackColor = true;
            this.renderBut.Click += new System.EventHandler(this.renderBut_Click);
            // 
            // loadBut
            // 
            this.loadBut.Location = new System.Drawing.Point(24, 515);
            this.loadBut.Name = "loadBut";
            this.loadBut.Size = new System.Drawing.Size(118, 24);
            this.loadBut.TabIndex = 26;
            this.loadBut.Text = "Načítať obrázok";
            this.loadBut.UseVisualStyleBackColor = true;
            this.loadBut.Click += new System.EventHandler(this.loadBut_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label12.Location = new System.Drawing.Point(242, 303);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(32, 13);
            this.label12.TabIndex = 25;
            this.label12.Text = "velký";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label13.Location = new System.Drawing.Point(20, 303);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(37, 13);
            this.label13.TabIndex = 24;
            this.label13.Text = "žiadny";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label10.Location = new System.Drawing.Point(240, 186);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(28, 13);
            this.label10.TabIndex = 23;
            this.label10.Text = "silné";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label11.Location = new System.Drawing.Point(18, 186);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(38, 13);
            this.label11.TabIndex = 22;
            this.label11.Text = "žiadne";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label9.Location = new System.Drawing.Point(240, 244);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(33, 13);
            this.label9.TabIndex = 21;
            this.label9.Text = "velké";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label8.Location = new System.Drawing.Point(18, 244);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 13);
            this.label8.TabIndex = 20;
            this.label8.Text = "malé";
            // 
            // charColorPicker
            // 
            this.charColorPicker.BackColor = System.Drawing.Color.Black;
            this.charColorPicker.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.charColorPicker.Location = new System.Drawing.Point(243, 409);
            this.charColorPicker.Name = "charColorPicker";
            this.charColorPicker.Size = new System.Drawing.Size(32, 16);
            this.charColorPicker.TabIndex = 19;
            this.charColorPicker.Click += new System.EventHandler(this.charColorPicker_Click);
            // 
            // backgrounColorPanel
            // 
            this.backgrounColorPanel.BackColor = System.Drawing.Color.White;
            this.backgrounColorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.backgrounColorPanel.Location = new System.Drawing.Point(91, 431);
            this.backgrounColorPanel.Name = "backgrounColorPanel";
            this.backgrounColorPanel.Size = new System.Drawing.Size(32, 16);
            this.backgrounColorPanel.TabIndex = 18;
            this.backgrounColorPanel.Click += new System.EventHandler(this.backgrounColorPanel_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label7.Location = new System.Drawing.Point(11, 432);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 13);
            this.label7.TabIndex = 17;
            this.label7.Text = "Farba pozadia:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label6.Location = new System.Drawing.Point(11, 386);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(75, 13);
            this.label6.TabIndex = 16;
            this.label6.Text = "Farba znakov:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label5.Location = new System.Drawing.Point(11, 359);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(147, 13);
            this.label5.TabIndex = 15;
            this.label5.Text = "Počet generovaných znakov:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label4.Location = new System.Drawing.Point(11, 332);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Použité znaky:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label3.Location = new System.Drawing.Point(11, 264);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(153, 13);
            this.label3.TabIndex = 13;
            this.label3.Text = "Vplyv hrán na veľkosť znakov:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(11, 146);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(117, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Priťahovanie k hranám:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(11, 206);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Veľkosť znakov:";
            // 
            // edgeSizeSlider
            // 
            this.edgeSizeSlider.Location = new System.Drawing.Point(24, 281);
            this.edgeSizeSlider.Maximum = 100;
            this.edgeSizeSlider.Name = "edgeSizeSlider";
            this.edgeSizeSlider.Size = new System.Drawing.Size(240, 45);
            this.edgeSizeSlider.TabIndex = 10;
            this.edgeSizeSlider.TickStyle = System.Windows.Forms.TickStyle.None;
            // 
            // sizeFactorSlider
            // 
            this.sizeFactorSlider.Location = new System.Drawing.Point(24, 222);
            this.sizeFactorSlider.Maximum = 100;
            this.sizeFactorSlider.Name = "sizeFactorSlider";
            this.sizeFactorSlider.Size = new System.Drawing.Size(240, 45);
            this.sizeFactorSlider.TabIndex = 8;
            this.sizeFactorSlider.TickStyle = System.Windows.Forms.TickStyle.None;
            this.sizeFactorSlider.Value = 10;
            // 
            // edgeAttractionSlider
            // 
            this.edgeAttractionSlider.Location = new System.Drawing.Point(24, 164);
            this.edgeAttractionSlider.Maximum = 100;
            this.edgeAttractionSlider.Name = "edgeAttractionSlider";
            this.edgeAttractionSlider.Size = new System.Drawing.Size(240, 45);
            this.edgeAttractionSlider.TabIndex = 7;
            this.edgeAttractionSlider.TickStyle = System.Windows.Forms.TickStyle.None;
            this.edgeAttractionSlider.Value = 80;
            // 
            // blackRadioBut
            // 
            this.blackRadioBut.AutoSize = true;
            this.blackRadioBut.Location = new System.Drawing.Point(182, 408);
            this.blackRadioBut.Name = "blackRadioBut";
            this.blackRadioBut.Size = new System.Drawing.Size(62, 17);
            this.blackRadioBut.TabIndex = 6;
            this.blackRadioBut.Text = "vlastná:";
            this.blackRadioBut.UseVisualStyleBackColor = true;
            // 
            // grayRadioBut
            // 
            this.grayRadioBut.AutoSize = true;
            this.grayRadioBut.Location = new System.Drawing.Point(92, 407);
            this.grayRadioBut.Name = "grayRadioBut";
            this.grayRadioBut.Size = new System.Drawing.Size(88, 17);
            this.grayRadioBut.TabIndex = 5;
            this.grayRadioBut.Text = "odtiene šedej";
            this.grayRadioBut.UseVisualStyleBackColor = true;
            // 
            // colorRadioBut
            // 
            this.colorRadioBut.AutoSize = true;
            this.colorRadioBut.Checked = true;
            this.colorRadioBut.Location = new System.Drawing.Point(18, 407);
            this.colorRadioBut.Name = "colorRadioBut";
            this.colorRadioBut.Size = new System.Drawing.Size(71, 17);
            this.colorRadioBut.TabIndex = 4;
            this.colorRadioBut.TabStop = true;
            this.colorRadioBut.Text = "z obrázku";
            this.colorRadioBut.UseVisualStyleBackColor = true;
            // 
            // stepCountBox
            // 
            this.stepCountBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.stepCountBox.Increment = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.stepCountBox.Location = new System.Drawing.Point(162, 356);
            this.stepCountBox.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.stepCountBox.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.stepCountBox.Name = "stepCountBox";
            this.stepCountBox.Size = new System.Drawing.Size(73, 20);
            this.stepCountBox.TabIndex = 2;
            this.stepCountBox.Value = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            // 
            // inputTextBox
            // 
            this.inputTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.inputTextBox.Location = new System.Drawing.Point(97, 328);
            this.inputTextBox.Name = "inputTextBox";
            this.inputTextBox.Size = new System.Drawing.Size(159, 20);
            this.inputTextBox.TabIndex = 1;
            this.inputTextBox.Text = "Vitajte";
            // 
            // redrawBut
            // 
            this.redrawBut.Enabled = false;
            this.redrawBut.Location = new System.Drawing.Point(24, 487);
            this.redrawBut.Name = "redrawBut";
            this.redrawBut.Size = new System.Drawing.Size(240, 24);
            this.redrawBut.TabIndex = 0;
            this.redrawBut.Text = "Generovať nový obrázok";
            this.redrawBut.UseVisualStyleBackColor = true;
            this.redrawBut.Click += new System.EventHandler(this.redrawBut_Click);
            // 
            // loadImageDialog
            // 
            this.loadImageDialog.Filter = "Obrázok (*.bmp, *.jpg, *.jpeg, *.png, *.tiff, *.gif)|*.bmp;*.jpg;*.jpeg;*.png;*.tiff;*.gif";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Súbor parametrov (*.par)|*.par";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "Súbor parametrov (*.par)|*.par";
            // 
            // threshMin
            // 
            this.threshMin.Location = new System.Drawing.Point(23, 33);
            this.threshMin.Maximum = 100;
            this.threshMin.Name = "threshMin";
            this.threshMin.Size = new System.Drawing.Size(120, 45);
            this.threshMin.TabIndex = 31;
            this.threshMin.TickStyle = System.Windows.Forms.TickStyle.None;
            this.threshMin.Value = 10;
            this.threshMin.Scroll += new System.EventHandler(this.threshMin_Scroll);
            // 
            // threshMax
            // 
            this.threshMax.Location = new System.Drawing.Point(144, 33);
            this.threshMax.Maximum = 100;
            this.threshMax.Name = "threshMax";
            this.threshMax.Size = new System.Drawing.Size(120, 45);
            this.threshMax.TabIndex = 32;
            this.threshMax.TickStyle = System.Windows.Forms.TickStyle.None;
            this.threshMax.Value = 100;
            this.threshMax.Scroll += new System.EventHandler(this.threshMax_Scroll);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label15.Location = new System.Drawing.Point(11, 13);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(88, 13);
            this.label15.TabIndex = 33;
            this.label15.Text = "Prahovanie hrán:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label16.Location = new System.Drawing.Point(18, 55);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(32, 13);
            this.label16.TabIndex = 34;
            this.label16.Text = "slabé";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label17.Location = new System.Drawing.Point(237, 55);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(28, 13);
            this.label17.TabIndex = 35;
            this.label17.Text = "silné";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.BackColor = System.Drawing.Color.Transparent;
            this.label18.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label18.Location = new System.Drawing.Point(229, 123);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(35, 13);
            this.label18.TabIndex = 40;
            this.label18.Text = "svetlé";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label19.Location = new System.Drawing.Point(18, 123);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(36, 13);
            this.label19.TabIndex = 39;
            this.label19.Text = "tmavé";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label20.Location = new System.Drawing.Point(11, 81);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(102, 13);
            this.label20.TabIndex = 38;
            this.label20.Text = "Prahovanie intenzít:";
            // 
            // intenzMax
            // 
            this.intenzMax.Location = new System.Drawing.Point(144, 101);
            this.intenzMax.Maximum = 100;
            this.intenzMax.Name = "intenzMax";
            this.intenzMax.Size = new System.Drawing.Size(120, 45);
            this.intenzMax.TabIndex = 37;
            this.intenzMax.TickStyle = System.Windows.Forms.TickStyle.None;
            this.intenzMax.Value = 80;
            this.intenzMax.Scroll += new System.EventHandler(this.intenzMax_Scroll);
            // 
            // intenzMin
            // 
            this.intenzMin.Location = new System.Drawing.Point(23, 101);
            this.intenzMin.Maximum = 100;
            this.intenzMin.Name = "intenzMin";
            this.intenzMin.Size = new System.Drawing.Size(120, 45);
            this.intenzMin.TabIndex = 36;
            this.intenzMin.TickStyle = System.Windows.Forms.TickStyle.None;
            this.intenzMin.Scroll += new System.EventHandler(this.intenzMin_Scroll);
            // 
            // MainProgram
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1264, 602);
            this.Controls.Add(this.mainAreaSplitContainer);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(MAX_SIZE, MAX_SIZE);
            this.Name = "MainProgram";
            this.Text = "LetterIt";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.mainAreaSplitContainer.Panel1.ResumeLayout(false);
            this.mainAreaSplitContainer.Panel1.PerformLayout();
            this.mainAreaSplitContainer.Panel2.ResumeLayout(false);
            this.mainAreaSplitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainAreaSplitContainer)).EndInit();
            this.mainAreaSplitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.previewArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edgeSizeSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sizeFactorSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edgeAttractionSlider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stepCountBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.threshMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.threshMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.intenzMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.intenzMin)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
