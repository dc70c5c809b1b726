using System.Drawing;
using System.Windows.Forms;

namespace DaldaDor
{
    partial class Form2
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            splashresmi = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)splashresmi).BeginInit();
            SuspendLayout();
            // 
            // splashresmi
            // 
            splashresmi.Dock = DockStyle.Fill;
            splashresmi.Image = Properties.Resources.SolmevoSplash;
            splashresmi.Location = new Point(0, 0);
            splashresmi.Name = "splashresmi";
            splashresmi.Size = new Size(500, 300);
            splashresmi.SizeMode = PictureBoxSizeMode.Zoom;
            splashresmi.TabIndex = 0;
            splashresmi.TabStop = false;
            // 
            // Form2
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(29, 29, 29);
            ClientSize = new Size(500, 300);
            Controls.Add(splashresmi);
            FormBorderStyle = FormBorderStyle.None;
            Name = "Form2";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Form2";
            ((System.ComponentModel.ISupportInitialize)splashresmi).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private PictureBox splashresmi;
    }
}
