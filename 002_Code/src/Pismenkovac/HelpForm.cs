/*
 * Builds a fixed dialog-style help box: a label listing numbered usage steps, and an OK button
 * that is both the accept button and the source of DialogResult.OK.
 */
using System;
using System.Windows.Forms;

namespace Pismenkovac
{
    public class HelpForm : Form
    {
        private System.Windows.Forms.Label helpLab;
        private System.Windows.Forms.Button okBut;

        public HelpForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.helpLab = new System.Windows.Forms.Label();
            this.okBut = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // helpLab
            // 
            this.helpLab.Location = new System.Drawing.Point(12, 12);
            this.helpLab.Size = new System.Drawing.Size(400, 250);
            this.helpLab.Text = "1. Tlačidlom \"Načítať obrázok\" vyberte obrázok, ktorý sa prekreslí písmenami.\n\n"
                + "2. Posuvníkmi nastavte prahovanie hrán a intenzít (ktoré miesta obrázka sa použijú), "
                + "priťahovanie k hranám, veľkosť znakov a vplyv hrán na ich veľkosť.\n\n"
                + "3. Napíšte použité znaky, ich počet, farbu znakov a pozadia a vyberte font.\n\n"
                + "4. Tlačidlom \"Generovať nový obrázok\" obrázok nakreslíte znova s novými parametrami.\n\n"
                + "5. Tlačidlom \"Exportovať\" uložíte obrázok do súboru PNG vo zvolenej veľkosti.\n\n"
                + "6. V ponuke SÚBOR parametre uložíte do súboru a neskôr ich znova načítate.";
            // 
            // okBut
            // 
            this.okBut.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBut.Location = new System.Drawing.Point(326, 270);
            this.okBut.Size = new System.Drawing.Size(86, 24);
            this.okBut.Text = "OK";
            // 
            // HelpForm
            // 
            this.AcceptButton = this.okBut;
            this.ClientSize = new System.Drawing.Size(424, 306);
            this.Controls.Add(this.helpLab);
            this.Controls.Add(this.okBut);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ako nato?";
            this.ResumeLayout(false);
        }
    }
}
