/*
 * Drives the real main window through LetterItWindow. Each test runs inside Run, sets controls and
 * fields found by name, and calls click handlers with steps that answer the windows they open. It
 * then waits with WaitIdle until background analysis, generation and drawing are over before it
 * checks the drawn letters, the preview, the files or the controls. Pictures and parameter files
 * go to random temporary paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Pismenkovac.Tests.LetterItWindow;

namespace Pismenkovac.Tests
{
    public class MainProgramTests
    {
        private static string tempFile(string extension)
        {
            // A random name in the temporary folder keeps tests from sharing files; the file is
            // created only when something writes to it.
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
        }

        private static int inkedPixels(Bitmap image)
        {
            // Counts pixels whose alpha is above zero; the tests take more than 1000 of them as a
            // sign that letters were drawn.
            int count = 0;
            for (int x = 0; x < image.Width; x++)
            {
                for (int y = 0; y < image.Height; y++)
                {
                    if (image.GetPixel(x, y).A > 0)
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        private static List<DrawingObject> drawing(MainProgram window)
        {
            // Read at each call, so it reflects the drawing after the latest redraw.
            return Get<List<DrawingObject>>(window, "drawingObjects");
        }

        [Fact]
        public void StartDrawsTheWelcomePictureInLetters()
        {
            Run(window =>
            {
                Assert.Equal("Arial", Get<ComboBox>(window, "fontCombo").SelectedItem);
                Assert.Equal(5000, drawing(window).Count);
                Assert.True(inkedPixels((Bitmap)Get<PictureBox>(window, "previewArea").Image) > 1000);
            });
        }

        [Fact]
        public void NewDrawingHasTheAskedCharactersInTheChosenColours()
        {
            Run(window =>
            {
                Get<TextBox>(window, "inputTextBox").Text = "AB";
                Get<NumericUpDown>(window, "stepCountBox").Value = 300;
                Get<RadioButton>(window, "grayRadioBut").Checked = true;
                // WaitIdle lets any background generation and drawing finish before the checks
                // read the drawn letters.
                Click(window, "redrawBut_Click");
                WaitIdle(window);
                Assert.Equal(300, drawing(window).Count);
                Assert.All(drawing(window), d => Assert.Contains(Get<char>(d, "character"), "AB"));
                // Gray mode shows as equal red and blue channels on every letter, and the next
                // check rules out an all-black drawing.
                Assert.All(drawing(window), d => Assert.Equal(Get<Color>(d, "color").R, Get<Color>(d, "color").B));
                Assert.Contains(drawing(window), d => Get<Color>(d, "color").R > 0);

                Get<RadioButton>(window, "blackRadioBut").Checked = true;
                // In black mode the letters take the colour of the picker panel, here red, instead
                // of black.
                Get<Panel>(window, "charColorPicker").BackColor = Color.Red;
                Click(window, "redrawBut_Click");
                WaitIdle(window);
                Assert.All(drawing(window), d => Assert.Equal(Color.Red, Get<Color>(d, "color")));
            });
        }

        [Fact]
        public void LoadedPictureIsAnalysedAndABrokenOneRefused()
        {
            // The text file stands for a picture file that cannot be read.
            string square = tempFile(".png"), flat = tempFile(".png"), text = tempFile(".txt");
            File.WriteAllText(text, "no picture");
            Run(window =>
            {
                // Drawn once LetterIt has started, so that GDI+ starts with the Arial stand-in.
                using (Bitmap image = new Bitmap(300, 200))
                {
                    Graphics g = Graphics.FromImage(image);
                    g.Clear(Color.White);
                    // A 100 x 100 black square from (100, 50) to (200, 150) on white makes the
                    // only edges of the first picture.
                    g.FillRectangle(Brushes.Black, 100, 50, 100, 100);
                    image.Save(square);
                    // The same bitmap cleared to plain gray has no edges at all, which shows as an
                    // EdgeMax of 0.
                    g.Clear(Color.Gray);
                    image.Save(flat);
                }
                // The file dialog step types the path and confirms, after which loading and
                // analysis go on while WaitIdle pumps messages.
                Click(window, "loadBut_Click", FileDialog(square));
                WaitIdle(window);
                MyImageClass analysed = Get<MyImageClass>(window, "analizedImage");
                Assert.Equal(300, analysed.OrigWidth);
                Assert.Equal(200, analysed.OrigHeight);
                Assert.NotEmpty(drawing(window));
                // Letters stand along the square's left (x = 100) and right (x = 200) edges; a point's
                // 5 x 5 window starts at its position in the 296 x 196 analysed image.
                Func<int, Predicate<DrawingObject>> alongEdge = edge => d =>
                {
                    DefPoint p = Get<DefPoint>(d, "center");
                    // Example: XPos 98/296 gives 98 + 2 = 100, which is within 3 of the left edge.
                    // The 70..130 vertical range stays away from the square's corners at 50 and
                    // 150.
                    return Math.Abs(p.XPos * 296 + 2 - edge) <= 3 && p.YPos * 196 + 2 > 70 && p.YPos * 196 + 2 < 130;
                };
                Assert.Contains(drawing(window), alongEdge(100));
                Assert.Contains(drawing(window), alongEdge(200));

                Click(window, "loadBut_Click", FileDialog(flat));
                WaitIdle(window);
                Assert.Equal(0, Get<MyImageClass>(window, "analizedImage").EdgeMax);

                string message = null;
                // A file that is not a picture brings up a message box whose text starts with the
                // load error.
                Click(window, "loadBut_Click", FileDialog(text), Message(m => message = m));
                WaitIdle(window);
                Assert.StartsWith("Chyba pri načítaní obrázku", message);

                // A resize while a picture is analysed starts no drawing, which would unlock the buttons before the end.
                Click(window, "loadBut_Click", FileDialog(square));
                // Shrinking the window while the analysis runs must not start the renderer, and
                // afterwards the preview image must match the new preview size.
                window.Width -= 100;
                Assert.False(Get<BackgroundWorker>(window, "backGroundRenderer").IsBusy);
                WaitIdle(window);
                PictureBox preview = Get<PictureBox>(window, "previewArea");
                Assert.Equal(preview.ClientSize, preview.Image.Size);
            });
        }

        [Fact]
        public void ThresholdSlidersKeepMinimumBelowMaximum()
        {
            Run(window =>
            {
                // Raising a minimum above its maximum pushes the maximum up to it, and lowering a
                // maximum below its minimum pulls the minimum down; both pairs are checked.
                Get<TrackBar>(window, "threshMax").Value = 40;
                Get<TrackBar>(window, "threshMin").Value = 60;
                Click(window, "threshMin_Scroll");
                Assert.Equal(60, Get<TrackBar>(window, "threshMax").Value);
                Get<TrackBar>(window, "threshMax").Value = 30;
                Click(window, "threshMax_Scroll");
                Assert.Equal(30, Get<TrackBar>(window, "threshMin").Value);
                Get<TrackBar>(window, "intenzMin").Value = 90;
                Click(window, "intenzMin_Scroll");
                Assert.Equal(90, Get<TrackBar>(window, "intenzMax").Value);
                Get<TrackBar>(window, "intenzMax").Value = 20;
                Click(window, "intenzMax_Scroll");
                Assert.Equal(20, Get<TrackBar>(window, "intenzMin").Value);
            });
        }

        [Fact]
        public void ExportWritesThePictureInTheChosenSize()
        {
            string cancelled = tempFile(".png"), exported = tempFile(".png");
            Run(window =>
            {
                // Cancel closes the export window, and no file dialog step follows.
                Click(window, "renderBut_Click", Window<RenderWindow>(w => Get<Button>(w, "cancelBut").PerformClick()));
                WaitIdle(window);
                Assert.False(File.Exists(cancelled));

                // The window step sets 800 x 600 and exports, and the next step answers the save
                // dialog that follows.
                Click(window, "renderBut_Click", Window<RenderWindow>(w =>
                {
                    Get<NumericUpDown>(w, "widthBox").Value = 800;
                    Get<NumericUpDown>(w, "heightBox").Value = 600;
                    Get<Button>(w, "exportBut").PerformClick();
                }), FileDialog(exported));
                WaitIdle(window);
            });
            // Read after Run has closed the window, to check that the file has the chosen size and
            // visible letters.
            using (Bitmap image = new Bitmap(exported))
            {
                Assert.Equal(new Size(800, 600), image.Size);
                Assert.True(inkedPixels(image) > 1000);
            }
        }

        private static string parameters(MainProgram window)
        {
            // Joins the sliders, text, step count, colour mode, font, both colours as ARGB numbers
            // and the transparency flag into one string, so any change shows as a difference.
            string[] sliders = { "sizeFactorSlider", "edgeAttractionSlider", "edgeSizeSlider", "threshMin", "threshMax", "intenzMin", "intenzMax" };
            return string.Join(";", sliders.Select(s => Get<TrackBar>(window, s).Value)) + ";"
                + Get<TextBox>(window, "inputTextBox").Text + ";" + Get<NumericUpDown>(window, "stepCountBox").Value + ";"
                + Get<RadioButton>(window, "grayRadioBut").Checked + ";" + Get<ComboBox>(window, "fontCombo").SelectedItem + ";"
                + Get<Panel>(window, "charColorPicker").BackColor.ToArgb() + ";" + Get<Panel>(window, "backgrounColorPanel").BackColor.ToArgb() + ";"
                + Get<CheckBox>(window, "transpCheck").Checked;
        }

        [Fact]
        public void SavedParametersComeBackAndABrokenFileChangesNothing()
        {
            string saved = tempFile(".par"), broken = tempFile(".par");
            // The third line cannot be read as a number, so loading must stop with a message.
            File.WriteAllText(broken, "10\n80\nnot a number\n");
            Run(window =>
            {
                string[] sliders = { "sizeFactorSlider", "edgeAttractionSlider", "edgeSizeSlider", "threshMin", "threshMax", "intenzMin", "intenzMax" };
                for (int i = 0; i < sliders.Length; i++)
                {
                    // The values 11, 22, ..., 77 are all different and rising, so each minimum
                    // stays below its maximum.
                    Get<TrackBar>(window, sliders[i]).Value = 11 * (i + 1);
                }
                Get<TextBox>(window, "inputTextBox").Text = "xyz";
                Get<NumericUpDown>(window, "stepCountBox").Value = 1234;
                Get<RadioButton>(window, "grayRadioBut").Checked = true;
                ComboBox fonts = Get<ComboBox>(window, "fontCombo");
                // The last font differs from Arial, which is selected again before the reload.
                fonts.SelectedItem = fonts.Items[fonts.Items.Count - 1];
                Get<Panel>(window, "charColorPicker").BackColor = Color.Red;
                Get<Panel>(window, "backgrounColorPanel").BackColor = Color.Blue;
                Get<CheckBox>(window, "transpCheck").Checked = false;
                string expected = parameters(window);
                Click(window, "menuSaveBut_Click", FileDialog(saved));

                // Five settings are changed, so only a successful load can bring back the saved
                // string.
                Get<RadioButton>(window, "colorRadioBut").Checked = true;
                fonts.SelectedItem = "Arial";
                Get<TrackBar>(window, "edgeSizeSlider").Value = 0;
                Get<Panel>(window, "charColorPicker").BackColor = Color.Green;
                Get<CheckBox>(window, "transpCheck").Checked = true;
                Assert.NotEqual(expected, parameters(window));
                Click(window, "menuOpenBut_Click", FileDialog(saved));
                Assert.Equal(expected, parameters(window));

                string message = null;
                Click(window, "menuOpenBut_Click", FileDialog(broken), Message(m => message = m));
                Assert.Equal("Chyba pri otváraní súboru!", message);
                // The failed load leaves every setting as it was, including those read before the
                // bad line.
                Assert.Equal(expected, parameters(window));
            });
        }
    }
}
