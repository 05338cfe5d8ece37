namespace ConfigAdvisorWinForms.View.Controls
{
    partial class RadioSelectionControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RadioSelectionControl));
            this.lblNoRadiosDetected = new System.Windows.Forms.Label();
            this.pnlDetectingRadios = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label12 = new System.Windows.Forms.Label();
            this.lvRadios = new System.Windows.Forms.ListView();
            this.imagesLarge = new System.Windows.Forms.ImageList(this.components);
            this.pnlDetectingRadios.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblNoRadiosDetected
            // 
            this.lblNoRadiosDetected.AutoSize = true;
            this.lblNoRadiosDetected.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblNoRadiosDetected.Location = new System.Drawing.Point(92, 22);
            this.lblNoRadiosDetected.Name = "lblNoRadiosDetected";
            this.lblNoRadiosDetected.Size = new System.Drawing.Size(126, 13);
            this.lblNoRadiosDetected.TabIndex = 10;
            this.lblNoRadiosDetected.Text = "No radios were detected.";
            this.lblNoRadiosDetected.Visible = false;
            // 
            // pnlDetectingRadios
            // 
            this.pnlDetectingRadios.Controls.Add(this.pictureBox1);
            this.pnlDetectingRadios.Controls.Add(this.label12);
            this.pnlDetectingRadios.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pnlDetectingRadios.Location = new System.Drawing.Point(95, 22);
            this.pnlDetectingRadios.Name = "pnlDetectingRadios";
            this.pnlDetectingRadios.Size = new System.Drawing.Size(142, 38);
            this.pnlDetectingRadios.TabIndex = 9;
            this.pnlDetectingRadios.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::ConfigAdvisorWinForms.Properties.Resources.wait;
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(41, 13);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(98, 13);
            this.label12.TabIndex = 8;
            this.label12.Text = "Detecting Radios...";
            // 
            // lvRadios
            // 
            this.lvRadios.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.lvRadios.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lvRadios.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvRadios.GridLines = true;
            this.lvRadios.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvRadios.HideSelection = false;
            this.lvRadios.LargeImageList = this.imagesLarge;
            this.lvRadios.Location = new System.Drawing.Point(0, 0);
            this.lvRadios.Margin = new System.Windows.Forms.Padding(0);
            this.lvRadios.MultiSelect = false;
            this.lvRadios.Name = "lvRadios";
            this.lvRadios.Size = new System.Drawing.Size(480, 170);
            this.lvRadios.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.lvRadios.TabIndex = 6;
            this.lvRadios.UseCompatibleStateImageBehavior = false;
            this.lvRadios.SelectedIndexChanged += new System.EventHandler(this.lvRadios_SelectedIndexChanged);
            this.lvRadios.Enter += new System.EventHandler(this.lvRadios_Enter);
            this.lvRadios.Resize += new System.EventHandler(this.lvRadios_Resize);
            // 
            // imagesLarge
            // 
            this.imagesLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imagesLarge.ImageStream")));
            this.imagesLarge.TransparentColor = System.Drawing.Color.Transparent;
            this.imagesLarge.Images.SetKeyName(0, "radio_portable_USB.png");
            this.imagesLarge.Images.SetKeyName(1, "radio_mobile_USB.png");
            this.imagesLarge.Images.SetKeyName(2, "radio_portable_BT.png");
            this.imagesLarge.Images.SetKeyName(3, "radio_mobile_BT.png");
            this.imagesLarge.Images.SetKeyName(4, "portable.png");
            this.imagesLarge.Images.SetKeyName(5, "radio_mobile_route_USB.png");
            this.imagesLarge.Images.SetKeyName(6, "radio_portable_route_USB.png");
            this.imagesLarge.Images.SetKeyName(7, "radio_portable_route_BT.png");
            this.imagesLarge.Images.SetKeyName(8, "radio_mobile_route_BT.png");
            this.imagesLarge.Images.SetKeyName(9, "mobile.png");
            this.imagesLarge.Images.SetKeyName(10, "radio_mobile_route.png");
            this.imagesLarge.Images.SetKeyName(11, "radio_portable_route.png");
            this.imagesLarge.Images.SetKeyName(12, "MNIS.png");
            this.imagesLarge.Images.SetKeyName(13, "MNIS_route.png");
            // 
            // RadioSelectionControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlDetectingRadios);
            this.Controls.Add(this.lblNoRadiosDetected);
            this.Controls.Add(this.lvRadios);
            this.Name = "RadioSelectionControl";
            this.Size = new System.Drawing.Size(480, 170);
            this.pnlDetectingRadios.ResumeLayout(false);
            this.pnlDetectingRadios.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListView lvRadios;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel pnlDetectingRadios;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label lblNoRadiosDetected;
        private System.Windows.Forms.ImageList imagesLarge;
    }
}
