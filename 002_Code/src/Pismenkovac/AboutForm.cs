/*
 * Builds a fixed dialog-style about box: one descriptive label and an OK button that is also the
 * accept button and sets DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace Pismenkovac
{
    public class AboutForm : Form
    {
        private System.Windows.Forms.Label aboutLab;
        private System.Windows.Forms.Button okBut;

        public AboutForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.aboutLab = new System.Windows.Forms.Label();
            this.okBut = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // aboutLab
            // 
            this.aboutLab.Location = new System.Drawing.Point(12, 12);
            this.aboutLab.Size = new System.Drawing.Size(300, 80);
            this.aboutLab.Text = "LetterIt\n\nProgram prekreslí obrázok písmenami: znaky rozmiestni podľa hrán, "
                + "jasu a farieb načítaného obrázka.";
            // 
            // okBut
            // 
            this.okBut.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBut.Location = new System.Drawing.Point(226, 100);
            this.okBut.Size = new System.Drawing.Size(86, 24);
            this.okBut.Text = "OK";
            // 
            // AboutForm
            // 
            this.AcceptButton = this.okBut;
            this.ClientSize = new System.Drawing.Size(324, 136);
            this.Controls.Add(this.aboutLab);
            this.Controls.Add(this.okBut);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "O programe";
            this.ResumeLayout(false);
        }
    }
}
