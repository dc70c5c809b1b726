using System.Drawing;
using System.Windows.Forms;

namespace DaldaDor
{
    partial class Form1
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            üstlogo = new PictureBox();
            altkaplama = new Panel();
            progressBar1 = new ProgressBar();
            youtubelogo = new PictureBox();
            sitelogo = new PictureBox();
            oyunfotosu = new PictureBox();
            gamepassButton = new Button();
            epicButton = new Button();
            steamButton = new Button();
            label1 = new Label();
            Discordbilgiyazı = new Label();
            discordlogo = new PictureBox();
            dosyakonumu = new TextBox();
            dosyaseç = new Button();
            oyunaçıklaması = new Label();
            başlıkaltçizgisi = new Panel();
            Başlık = new Label();
            logoaltçizgi = new Panel();
            kapatmabutonresmi = new PictureBox();
            altaalmabutonresmi = new PictureBox();
            solüstlogo = new PictureBox();
            sponsorPictureBox = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)üstlogo).BeginInit();
            altkaplama.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)youtubelogo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)sitelogo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)oyunfotosu).BeginInit();
            ((System.ComponentModel.ISupportInitialize)discordlogo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)kapatmabutonresmi).BeginInit();
            ((System.ComponentModel.ISupportInitialize)altaalmabutonresmi).BeginInit();
            ((System.ComponentModel.ISupportInitialize)solüstlogo).BeginInit();
            ((System.ComponentModel.ISupportInitialize)sponsorPictureBox).BeginInit();
            SuspendLayout();
            // 
            // üstlogo
            // 
            üstlogo.BackColor = Color.Transparent;
            üstlogo.BackgroundImageLayout = ImageLayout.None;
            üstlogo.Image = (Image)resources.GetObject("üstlogo.Image");
            üstlogo.Location = new Point(363, -54);
            üstlogo.Name = "üstlogo";
            üstlogo.Size = new Size(341, 136);
            üstlogo.SizeMode = PictureBoxSizeMode.Zoom;
            üstlogo.TabIndex = 1;
            üstlogo.TabStop = false;
            // 
            // altkaplama
            // 
            altkaplama.BackColor = Color.Transparent;
            altkaplama.BackgroundImage = (Image)resources.GetObject("altkaplama.BackgroundImage");
            altkaplama.BackgroundImageLayout = ImageLayout.Stretch;
            altkaplama.Controls.Add(progressBar1);
            altkaplama.Controls.Add(youtubelogo);
            altkaplama.Controls.Add(sitelogo);
            altkaplama.Controls.Add(oyunfotosu);
            altkaplama.Controls.Add(gamepassButton);
            altkaplama.Controls.Add(epicButton);
            altkaplama.Controls.Add(steamButton);
            altkaplama.Controls.Add(label1);
            altkaplama.Controls.Add(Discordbilgiyazı);
            altkaplama.Controls.Add(discordlogo);
            altkaplama.Controls.Add(dosyakonumu);
            altkaplama.Controls.Add(dosyaseç);
            altkaplama.Controls.Add(oyunaçıklaması);
            altkaplama.Controls.Add(başlıkaltçizgisi);
            altkaplama.Controls.Add(Başlık);
            altkaplama.Controls.Add(logoaltçizgi);
            altkaplama.Location = new Point(0, 33);
            altkaplama.Name = "altkaplama";
            altkaplama.Size = new Size(1075, 596);
            altkaplama.TabIndex = 4;
            // 
            // progressBar1
            // 
            progressBar1.Location = new Point(426, 337);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new Size(521, 20);
            progressBar1.TabIndex = 15;
            progressBar1.Visible = false;
            // 
            // youtubelogo
            // 
            youtubelogo.Anchor = AnchorStyles.None;
            youtubelogo.BackgroundImageLayout = ImageLayout.None;
            youtubelogo.Image = (Image)resources.GetObject("youtubelogo.Image");
            youtubelogo.Location = new Point(868, 529);
            youtubelogo.Name = "youtubelogo";
            youtubelogo.Size = new Size(48, 48);
            youtubelogo.SizeMode = PictureBoxSizeMode.Zoom;
            youtubelogo.TabIndex = 14;
            youtubelogo.TabStop = false;
            youtubelogo.Click += youtubelogo_Click;
            // 
            // sitelogo
            // 
            sitelogo.Anchor = AnchorStyles.None;
            sitelogo.BackgroundImageLayout = ImageLayout.None;
            sitelogo.Image = Properties.Resources.SolmevoSplash;
            sitelogo.Location = new Point(933, 529);
            sitelogo.Name = "sitelogo";
            sitelogo.Size = new Size(48, 48);
            sitelogo.SizeMode = PictureBoxSizeMode.Zoom;
            sitelogo.TabIndex = 13;
            sitelogo.TabStop = false;
            sitelogo.Click += sitelogo_Click;
            // 
            // oyunfotosu
            // 
            oyunfotosu.BackColor = Color.FromArgb(49, 49, 49);
            oyunfotosu.Image = (Image)resources.GetObject("oyunfotosu.Image");
            oyunfotosu.Location = new Point(0, 3);
            oyunfotosu.Name = "oyunfotosu";
            oyunfotosu.Size = new Size(357, 590);
            oyunfotosu.SizeMode = PictureBoxSizeMode.StretchImage;
            oyunfotosu.TabIndex = 1;
            oyunfotosu.TabStop = false;
            // 
            // gamepassButton
            // 
            gamepassButton.BackColor = Color.FromArgb(29, 29, 29);
            gamepassButton.BackgroundImage = Properties.Resources.epic_games;
            gamepassButton.FlatAppearance.BorderSize = 0;
            gamepassButton.FlatStyle = FlatStyle.Flat;
            gamepassButton.Font = new Font("Bahnschrift SemiBold", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 162);
            gamepassButton.ForeColor = Color.LightGray;
            gamepassButton.Location = new Point(426, 476);
            gamepassButton.Name = "gamepassButton";
            gamepassButton.Size = new Size(591, 35);
            gamepassButton.TabIndex = 12;
            gamepassButton.Text = "Y  Ü  K  L  E";
            gamepassButton.UseVisualStyleBackColor = false;
            gamepassButton.Click += gamepassButton_Click;
            // 
            // epicButton
            // 
            epicButton.BackColor = Color.FromArgb(29, 29, 29);
            epicButton.BackgroundImage = Properties.Resources.epicyeni;
            epicButton.FlatAppearance.BorderSize = 0;
            epicButton.FlatStyle = FlatStyle.Flat;
            epicButton.Font = new Font("Bahnschrift SemiBold", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 162);
            epicButton.ForeColor = Color.LightGray;
            epicButton.Location = new Point(426, 426);
            epicButton.Name = "epicButton";
            epicButton.Size = new Size(591, 35);
            epicButton.TabIndex = 11;
            epicButton.Text = "Y  Ü  K  L  E";
            epicButton.UseVisualStyleBackColor = false;
            epicButton.Click += epicButton_Click;
            // 
            // steamButton
            // 
            steamButton.BackColor = Color.FromArgb(29, 29, 29);
            steamButton.BackgroundImage = Properties.Resources.steamyeni;
            steamButton.FlatAppearance.BorderSize = 0;
            steamButton.FlatStyle = FlatStyle.Flat;
            steamButton.Font = new Font("Bahnschrift SemiBold", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 162);
            steamButton.ForeColor = Color.LightGray;
            steamButton.Location = new Point(426, 375);
            steamButton.Name = "steamButton";
            steamButton.Size = new Size(591, 35);
            steamButton.TabIndex = 10;
            steamButton.Text = "Y  Ü  K  L  E";
            steamButton.UseVisualStyleBackColor = false;
            steamButton.Click += steamButton_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.BackColor = Color.Transparent;
            label1.Font = new Font("Bahnschrift SemiCondensed", 12F, FontStyle.Regular, GraphicsUnit.Point, 162);
            label1.ForeColor = Color.White;
            label1.Location = new Point(509, 599);
            label1.Name = "label1";
            label1.Size = new Size(571, 38);
            label1.TabIndex = 9;
            label1.Text = "Bizlere destek olmak isterseniz Discord üzerinden \"OrnekKullanici\" ile iletişime geçebilirsiniz. \r\nDiscord sunucumuza yandaki Discord ikonuna tıklayarak katılabilirsiniz.";
            // 
            // Discordbilgiyazı
            // 
            Discordbilgiyazı.BackColor = Color.Transparent;
            Discordbilgiyazı.Font = new Font("Bahnschrift SemiCondensed", 12F, FontStyle.Regular, GraphicsUnit.Point, 162);
            Discordbilgiyazı.ForeColor = Color.White;
            Discordbilgiyazı.Location = new Point(424, 529);
            Discordbilgiyazı.Name = "Discordbilgiyazı";
            Discordbilgiyazı.Size = new Size(444, 85);
            Discordbilgiyazı.TabIndex = 9;
            Discordbilgiyazı.Text = "Yandaki butonlara basarak youtube kanalımıza, sitemize ve discord sunucumuza gelebilirsiniz.";
            // 
            // discordlogo
            // 
            discordlogo.Anchor = AnchorStyles.None;
            discordlogo.BackgroundImageLayout = ImageLayout.None;
            discordlogo.Image = (Image)resources.GetObject("discordlogo.Image");
            discordlogo.Location = new Point(997, 529);
            discordlogo.Name = "discordlogo";
            discordlogo.Size = new Size(48, 48);
            discordlogo.SizeMode = PictureBoxSizeMode.Zoom;
            discordlogo.TabIndex = 8;
            discordlogo.TabStop = false;
            discordlogo.Click += discordlogo_Click;
            // 
            // dosyakonumu
            // 
            dosyakonumu.Location = new Point(426, 337);
            dosyakonumu.Name = "dosyakonumu";
            dosyakonumu.Size = new Size(521, 20);
            dosyakonumu.TabIndex = 7;
            dosyakonumu.TextAlign = HorizontalAlignment.Center;
            // 
            // dosyaseç
            // 
            dosyaseç.Location = new Point(954, 335);
            dosyaseç.Name = "dosyaseç";
            dosyaseç.Size = new Size(88, 23);
            dosyaseç.TabIndex = 6;
            dosyaseç.Text = "Dosya Seç";
            dosyaseç.UseVisualStyleBackColor = true;
            dosyaseç.Click += dosyaseç_Click;
            // 
            // oyunaçıklaması
            // 
            oyunaçıklaması.AutoSize = true;
            oyunaçıklaması.BackColor = Color.Transparent;
            oyunaçıklaması.Font = new Font("Bahnschrift SemiCondensed", 12F, FontStyle.Bold, GraphicsUnit.Point, 162);
            oyunaçıklaması.ForeColor = Color.White;
            oyunaçıklaması.Location = new Point(419, 75);
            oyunaçıklaması.Name = "oyunaçıklaması";
            oyunaçıklaması.Size = new Size(646, 247);
            oyunaçıklaması.TabIndex = 4;
            oyunaçıklaması.Text = resources.GetString("oyunaçıklaması.Text");
            // 
            // başlıkaltçizgisi
            // 
            başlıkaltçizgisi.BackColor = Color.FromArgb(198, 0, 0);
            başlıkaltçizgisi.Location = new Point(513, 62);
            başlıkaltçizgisi.Name = "başlıkaltçizgisi";
            başlıkaltçizgisi.Size = new Size(424, 1);
            başlıkaltçizgisi.TabIndex = 3;
            // 
            // Başlık
            // 
            Başlık.AutoSize = true;
            Başlık.BackColor = Color.Transparent;
            Başlık.Font = new Font("Bahnschrift SemiCondensed", 18F, FontStyle.Bold, GraphicsUnit.Point, 162);
            Başlık.ForeColor = Color.White;
            Başlık.Location = new Point(580, 32);
            Başlık.Name = "Başlık";
            Başlık.Size = new Size(288, 29);
            Başlık.TabIndex = 2;
            Başlık.Text = "Türkçe Yama Kurulum Notları";
            Başlık.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // logoaltçizgi
            // 
            logoaltçizgi.BackColor = Color.FromArgb(198, 0, 0);
            logoaltçizgi.Location = new Point(3, 0);
            logoaltçizgi.Name = "logoaltçizgi";
            logoaltçizgi.Size = new Size(1073, 1);
            logoaltçizgi.TabIndex = 0;
            // 
            // kapatmabutonresmi
            // 
            kapatmabutonresmi.BackColor = Color.Transparent;
            kapatmabutonresmi.Image = (Image)resources.GetObject("kapatmabutonresmi.Image");
            kapatmabutonresmi.Location = new Point(1037, 6);
            kapatmabutonresmi.Name = "kapatmabutonresmi";
            kapatmabutonresmi.Size = new Size(21, 21);
            kapatmabutonresmi.SizeMode = PictureBoxSizeMode.CenterImage;
            kapatmabutonresmi.TabIndex = 6;
            kapatmabutonresmi.TabStop = false;
            kapatmabutonresmi.Click += kapatmabutonresmi_Click;
            // 
            // altaalmabutonresmi
            // 
            altaalmabutonresmi.BackColor = Color.Transparent;
            altaalmabutonresmi.Image = (Image)resources.GetObject("altaalmabutonresmi.Image");
            altaalmabutonresmi.Location = new Point(1008, 6);
            altaalmabutonresmi.Name = "altaalmabutonresmi";
            altaalmabutonresmi.Size = new Size(21, 21);
            altaalmabutonresmi.SizeMode = PictureBoxSizeMode.CenterImage;
            altaalmabutonresmi.TabIndex = 7;
            altaalmabutonresmi.TabStop = false;
            altaalmabutonresmi.Click += altaalmabutonresmi_Click;
            // 
            // solüstlogo
            // 
            solüstlogo.Image = (Image)resources.GetObject("solüstlogo.Image");
            solüstlogo.Location = new Point(-1, -1);
            solüstlogo.Name = "solüstlogo";
            solüstlogo.Size = new Size(36, 31);
            solüstlogo.SizeMode = PictureBoxSizeMode.StretchImage;
            solüstlogo.TabIndex = 10;
            solüstlogo.TabStop = false;
            // 
            // sponsorPictureBox
            // 
            sponsorPictureBox.Location = new Point(1073, -1);
            sponsorPictureBox.Name = "sponsorPictureBox";
            sponsorPictureBox.Size = new Size(266, 627);
            sponsorPictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
            sponsorPictureBox.TabIndex = 11;
            sponsorPictureBox.TabStop = false;
            sponsorPictureBox.Click += sponsorPictureBox_Click;
            // 
            // Form1
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(1340, 625);
            ControlBox = false;
            Controls.Add(sponsorPictureBox);
            Controls.Add(solüstlogo);
            Controls.Add(kapatmabutonresmi);
            Controls.Add(altkaplama);
            Controls.Add(altaalmabutonresmi);
            Controls.Add(üstlogo);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form1";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Form1";
            Load += Form1_Load;
            ((System.ComponentModel.ISupportInitialize)üstlogo).EndInit();
            altkaplama.ResumeLayout(false);
            altkaplama.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)youtubelogo).EndInit();
            ((System.ComponentModel.ISupportInitialize)sitelogo).EndInit();
            ((System.ComponentModel.ISupportInitialize)oyunfotosu).EndInit();
            ((System.ComponentModel.ISupportInitialize)discordlogo).EndInit();
            ((System.ComponentModel.ISupportInitialize)kapatmabutonresmi).EndInit();
            ((System.ComponentModel.ISupportInitialize)altaalmabutonresmi).EndInit();
            ((System.ComponentModel.ISupportInitialize)solüstlogo).EndInit();
            ((System.ComponentModel.ISupportInitialize)sponsorPictureBox).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private PictureBox üstlogo;
        private Panel altkaplama;
        private Panel logoaltçizgi;
        private PictureBox oyunfotosu;
        private Label Başlık;
        private Panel başlıkaltçizgisi;
        private Button dosyaseç;
        private TextBox dosyakonumu;
        private PictureBox kapatmabutonresmi;
        private PictureBox altaalmabutonresmi;
        private PictureBox discordlogo;
        private Label Discordbilgiyazı;
        private PictureBox solüstlogo;
        private Label oyunaçıklaması;
        private Button steamButton;
        private Button gamepassButton;
        private Button epicButton;
        private Label label1;
        private PictureBox youtubelogo;
        private PictureBox sitelogo;
        private PictureBox sponsorPictureBox;
        private ProgressBar progressBar1;
    }
}
