/*
 * Asks for an export size in pixels and a PNG target path. A caller reads RenderWidth,
 * RenderHeight and FileName once the dialog returns OK.
 */
using System;
using System.Windows.Forms;

namespace Pismenkovac
{
    public class RenderWindow : Form
    {
        private string fileName;

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown widthBox;
        private System.Windows.Forms.NumericUpDown heightBox;
        private System.Windows.Forms.Button exportBut;
        private System.Windows.Forms.Button cancelBut;
        private System.Windows.Forms.SaveFileDialog saveImageDialog;

        public int RenderWidth { get { return (int)this.widthBox.Value; } }
        public int RenderHeight { get { return (int)this.heightBox.Value; } }
        public string FileName { get { return this.fileName; } }

        public RenderWindow(int width, int height)
        {
            InitializeComponent();
            // InitializeComponent must run first: it raises Maximum to 20000. Outside the range
            // 1..20000, setting Value throws ArgumentOutOfRangeException.
            this.widthBox.Value = width;
            this.heightBox.Value = height;
        }

        /// <summary>
        /// Cancelling the save dialog leaves this form open and FileName unset. Only a chosen path
        /// sets DialogResult.OK.
        /// </summary>
        private void exportBut_Click(object sender, EventArgs e)
        {
            if (this.saveImageDialog.ShowDialog() == DialogResult.OK)
            {
                this.fileName = this.saveImageDialog.FileName;
                this.DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.widthBox = new System.Windows.Forms.NumericUpDown();
            this.heightBox = new System.Windows.Forms.NumericUpDown();
            this.exportBut = new System.Windows.Forms.Button();
            this.cancelBut = new System.Windows.Forms.Button();
            this.saveImageDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.widthBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightBox)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Text = "Šírka (px):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 44);
            this.label2.Text = "Výška (px):";
            // 
            // widthBox
            // 
            this.widthBox.Location = new System.Drawing.Point(90, 14);
            this.widthBox.Maximum = 20000;
            this.widthBox.Minimum = 1;
            this.widthBox.Size = new System.Drawing.Size(100, 20);
            // 
            // heightBox
            // 
            this.heightBox.Location = new System.Drawing.Point(90, 42);
            this.heightBox.Maximum = 20000;
            this.heightBox.Minimum = 1;
            this.heightBox.Size = new System.Drawing.Size(100, 20);
            // 
            // exportBut
            // 
            this.exportBut.Location = new System.Drawing.Point(12, 76);
            this.exportBut.Size = new System.Drawing.Size(86, 24);
            this.exportBut.Text = "Exportovať";
            this.exportBut.Click += new System.EventHandler(this.exportBut_Click);
            // 
            // cancelBut
            // 
            this.cancelBut.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBut.Location = new System.Drawing.Point(104, 76);
            this.cancelBut.Size = new System.Drawing.Size(86, 24);
            this.cancelBut.Text = "Zrušiť";
            // 
            // saveImageDialog
            // 
            this.saveImageDialog.DefaultExt = "png";
            this.saveImageDialog.Filter = "Obrázok PNG (*.png)|*.png";
            // 
            // RenderWindow
            // 
            this.AcceptButton = this.exportBut;
            this.CancelButton = this.cancelBut;
            this.ClientSize = new System.Drawing.Size(204, 112);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.widthBox);
            this.Controls.Add(this.heightBox);
            this.Controls.Add(this.exportBut);
            this.Controls.Add(this.cancelBut);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export";
            ((System.ComponentModel.ISupportInitialize)(this.widthBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.heightBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
