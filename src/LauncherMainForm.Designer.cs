namespace BlessGlobalLauncher
{
    partial class LauncherMainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Background = new System.Windows.Forms.PictureBox();
            this.tipsLab = new System.Windows.Forms.Label();
            this.progressBar1 = new BlessGlobalLauncher.ResetModule.MyProgressBar();
            this.versionLab = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.Background)).BeginInit();
            this.SuspendLayout();
            // 
            // Background
            // 
            this.Background.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Background.BackColor = System.Drawing.Color.Transparent;
            this.Background.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Background.Location = new System.Drawing.Point(0, 0);
            this.Background.Name = "Background";
            this.Background.Size = new System.Drawing.Size(1008, 629);
            this.Background.TabIndex = 0;
            this.Background.TabStop = false;
            // 
            // tipsLab
            // 
            this.tipsLab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tipsLab.AutoSize = true;
            this.tipsLab.BackColor = System.Drawing.Color.Transparent;
            this.tipsLab.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tipsLab.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(135)))), ((int)(((byte)(136)))), ((int)(((byte)(139)))));
            this.tipsLab.Location = new System.Drawing.Point(35, 581);
            this.tipsLab.Name = "tipsLab";
            this.tipsLab.Size = new System.Drawing.Size(137, 24);
            this.tipsLab.TabIndex = 7;
            this.tipsLab.Text = "可用空间 120.5G";
            this.tipsLab.UseCompatibleTextRendering = true;
            this.tipsLab.Click += new System.EventHandler(this.tipsLab_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.progressBar1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(34)))), ((int)(((byte)(34)))), ((int)(((byte)(34)))));
            this.progressBar1.Cursor = System.Windows.Forms.Cursors.PanWest;
            this.progressBar1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(84)))), ((int)(((byte)(35)))));
            this.progressBar1.Location = new System.Drawing.Point(26, 549);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(2);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(950, 15);
            this.progressBar1.TabIndex = 10;
            // 
            // versionLab
            // 
            this.versionLab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.versionLab.AutoSize = true;
            this.versionLab.BackColor = System.Drawing.Color.Transparent;
            this.versionLab.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.versionLab.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(135)))), ((int)(((byte)(136)))), ((int)(((byte)(139)))));
            this.versionLab.Location = new System.Drawing.Point(854, 581);
            this.versionLab.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.versionLab.Name = "versionLab";
            this.versionLab.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.versionLab.Size = new System.Drawing.Size(47, 24);
            this.versionLab.TabIndex = 11;
            this.versionLab.Text = "版本:";
            this.versionLab.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.versionLab.UseCompatibleTextRendering = true;
            this.versionLab.Click += new System.EventHandler(this.versionLab_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 250;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // LauncherMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::BlessGlobalLauncher.Properties.Resources.background;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(1008, 629);
            this.Controls.Add(this.versionLab);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.tipsLab);
            this.Controls.Add(this.Background);
            this.Name = "LauncherMainForm";
            this.Text = "MainForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.Background)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox Background;
        private System.Windows.Forms.Label tipsLab;
        private BlessGlobalLauncher.ResetModule.MyProgressBar progressBar1;
        private System.Windows.Forms.Label versionLab;
        private System.Windows.Forms.Timer timer1;
    }
}
