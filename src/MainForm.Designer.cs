namespace LTE_Bitstream_Verification
{
    partial class MainForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.simGroupBox = new System.Windows.Forms.GroupBox();
            this.simSaveButton = new System.Windows.Forms.Button();
            this.simStatusLabel = new System.Windows.Forms.Label();
            this.simStartButton = new System.Windows.Forms.Button();
            this.simTypeComboBox = new System.Windows.Forms.ComboBox();
            this.MeasGroupBox = new System.Windows.Forms.GroupBox();
            this.measSaveButton = new System.Windows.Forms.Button();
            this.demoCheckBox = new System.Windows.Forms.CheckBox();
            this.measStatusLabel = new System.Windows.Forms.Label();
            this.measStartButton = new System.Windows.Forms.Button();
            this.measTypeComboBox = new System.Windows.Forms.ComboBox();
            this.settingsButton = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.detailsButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.dataDisplyGroupBox = new System.Windows.Forms.GroupBox();
            this.matchStatusLabel = new System.Windows.Forms.Label();
            this.measDataStatusLabel = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.simDataStatusLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.simGroupBox.SuspendLayout();
            this.MeasGroupBox.SuspendLayout();
            this.dataDisplyGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // simGroupBox
            // 
            this.simGroupBox.Controls.Add(this.simSaveButton);
            this.simGroupBox.Controls.Add(this.simStatusLabel);
            this.simGroupBox.Controls.Add(this.simStartButton);
            this.simGroupBox.Controls.Add(this.simTypeComboBox);
            this.simGroupBox.Location = new System.Drawing.Point(7, 100);
            this.simGroupBox.Name = "simGroupBox";
            this.simGroupBox.Size = new System.Drawing.Size(350, 83);
            this.simGroupBox.TabIndex = 1;
            this.simGroupBox.TabStop = false;
            this.simGroupBox.Text = "Simulated Bitstream";
            // 
            // simSaveButton
            // 
            this.simSaveButton.Image = global::LTE_Bitstream_Verification.Properties.Resources.SaveHS;
            this.simSaveButton.Location = new System.Drawing.Point(318, 50);
            this.simSaveButton.Name = "simSaveButton";
            this.simSaveButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.simSaveButton.Size = new System.Drawing.Size(26, 23);
            this.simSaveButton.TabIndex = 2;
            this.simSaveButton.UseVisualStyleBackColor = true;
            this.simSaveButton.Visible = false;
            this.simSaveButton.Click += new System.EventHandler(this.simSaveButton_Click);
            // 
            // simStatusLabel
            // 
            this.simStatusLabel.AutoSize = true;
            this.simStatusLabel.Location = new System.Drawing.Point(6, 55);
            this.simStatusLabel.Name = "simStatusLabel";
            this.simStatusLabel.Size = new System.Drawing.Size(61, 13);
            this.simStatusLabel.TabIndex = 3;
            this.simStatusLabel.Text = "Initialising...";
            // 
            // simStartButton
            // 
            this.simStartButton.Location = new System.Drawing.Point(209, 20);
            this.simStartButton.Name = "simStartButton";
            this.simStartButton.Size = new System.Drawing.Size(135, 23);
            this.simStartButton.TabIndex = 1;
            this.simStartButton.Text = "Simulate";
            this.simStartButton.UseVisualStyleBackColor = true;
            this.simStartButton.Click += new System.EventHandler(this.simStartButton_Click);
            // 
            // simTypeComboBox
            // 
            this.simTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.simTypeComboBox.FormattingEnabled = true;
            this.simTypeComboBox.Items.AddRange(new object[] {
            "R&S SMx",
            "File"});
            this.simTypeComboBox.Location = new System.Drawing.Point(6, 22);
            this.simTypeComboBox.Name = "simTypeComboBox";
            this.simTypeComboBox.Size = new System.Drawing.Size(175, 21);
            this.simTypeComboBox.TabIndex = 0;
            this.simTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.simTypeComboBox_SelectedIndexChanged);
            // 
            // MeasGroupBox
            // 
            this.MeasGroupBox.Controls.Add(this.measSaveButton);
            this.MeasGroupBox.Controls.Add(this.demoCheckBox);
            this.MeasGroupBox.Controls.Add(this.measStatusLabel);
            this.MeasGroupBox.Controls.Add(this.measStartButton);
            this.MeasGroupBox.Controls.Add(this.measTypeComboBox);
            this.MeasGroupBox.Location = new System.Drawing.Point(7, 189);
            this.MeasGroupBox.Name = "MeasGroupBox";
            this.MeasGroupBox.Size = new System.Drawing.Size(350, 83);
            this.MeasGroupBox.TabIndex = 2;
            this.MeasGroupBox.TabStop = false;
            this.MeasGroupBox.Text = "Measured Bitstream";
            // 
            // measSaveButton
            // 
            this.measSaveButton.Image = global::LTE_Bitstream_Verification.Properties.Resources.SaveHS;
            this.measSaveButton.Location = new System.Drawing.Point(318, 50);
            this.measSaveButton.Name = "measSaveButton";
            this.measSaveButton.Size = new System.Drawing.Size(26, 23);
            this.measSaveButton.TabIndex = 3;
            this.measSaveButton.UseVisualStyleBackColor = true;
            this.measSaveButton.Visible = false;
            this.measSaveButton.Click += new System.EventHandler(this.measSaveButton_Click);
            // 
            // demoCheckBox
            // 
            this.demoCheckBox.AutoSize = true;
            this.demoCheckBox.Checked = true;
            this.demoCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.demoCheckBox.Location = new System.Drawing.Point(210, 55);
            this.demoCheckBox.Name = "demoCheckBox";
            this.demoCheckBox.Size = new System.Drawing.Size(100, 17);
            this.demoCheckBox.TabIndex = 2;
            this.demoCheckBox.Text = "Demo with SMx";
            this.demoCheckBox.UseVisualStyleBackColor = true;
            this.demoCheckBox.CheckedChanged += new System.EventHandler(this.demoCheckBox_CheckedChanged);
            // 
            // measStatusLabel
            // 
            this.measStatusLabel.AutoSize = true;
            this.measStatusLabel.Location = new System.Drawing.Point(6, 55);
            this.measStatusLabel.Name = "measStatusLabel";
            this.measStatusLabel.Size = new System.Drawing.Size(61, 13);
            this.measStatusLabel.TabIndex = 3;
            this.measStatusLabel.Text = "Initialising...";
            // 
            // measStartButton
            // 
            this.measStartButton.Location = new System.Drawing.Point(209, 20);
            this.measStartButton.Name = "measStartButton";
            this.measStartButton.Size = new System.Drawing.Size(135, 23);
            this.measStartButton.TabIndex = 1;
            this.measStartButton.Text = "Measure";
            this.measStartButton.UseVisualStyleBackColor = true;
            this.measStartButton.Click += new System.EventHandler(this.measStartButton_Click);
            // 
            // measTypeComboBox
            // 
            this.measTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.measTypeComboBox.FormattingEnabled = true;
            this.measTypeComboBox.Items.AddRange(new object[] {
            "R&S FSx",
            "File"});
            this.measTypeComboBox.Location = new System.Drawing.Point(6, 22);
            this.measTypeComboBox.Name = "measTypeComboBox";
            this.measTypeComboBox.Size = new System.Drawing.Size(175, 21);
            this.measTypeComboBox.TabIndex = 0;
            this.measTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.measTypeComboBox_SelectedIndexChanged);
            // 
            // settingsButton
            // 
            this.settingsButton.Location = new System.Drawing.Point(7, 71);
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Size = new System.Drawing.Size(120, 23);
            this.settingsButton.TabIndex = 0;
            this.settingsButton.Text = "Settings...";
            this.settingsButton.UseVisualStyleBackColor = true;
            this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.Filter = "LTE Bitstream Verification Files (*.lbc)|*.lbc|All Files (*.*)|*.*";
            this.saveFileDialog.Title = "Export...";
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "LTE Bitstream Verification Files (*.lbc)|*.lbc|Textfiles (*.txt)|*.txt|All Files" +
                " (*.*)|*.*";
            this.openFileDialog.Title = "Import...";
            // 
            // detailsButton
            // 
            this.detailsButton.Enabled = false;
            this.detailsButton.Location = new System.Drawing.Point(7, 384);
            this.detailsButton.Name = "detailsButton";
            this.detailsButton.Size = new System.Drawing.Size(160, 23);
            this.detailsButton.TabIndex = 6;
            this.detailsButton.Text = "Details";
            this.detailsButton.UseVisualStyleBackColor = true;
            this.detailsButton.Click += new System.EventHandler(this.detailsButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(197, 384);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(160, 23);
            this.closeButton.TabIndex = 7;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // dataDisplyGroupBox
            // 
            this.dataDisplyGroupBox.Controls.Add(this.matchStatusLabel);
            this.dataDisplyGroupBox.Controls.Add(this.measDataStatusLabel);
            this.dataDisplyGroupBox.Controls.Add(this.label3);
            this.dataDisplyGroupBox.Controls.Add(this.simDataStatusLabel);
            this.dataDisplyGroupBox.Controls.Add(this.label2);
            this.dataDisplyGroupBox.Controls.Add(this.label1);
            this.dataDisplyGroupBox.Location = new System.Drawing.Point(7, 278);
            this.dataDisplyGroupBox.Name = "dataDisplyGroupBox";
            this.dataDisplyGroupBox.Size = new System.Drawing.Size(350, 100);
            this.dataDisplyGroupBox.TabIndex = 10;
            this.dataDisplyGroupBox.TabStop = false;
            this.dataDisplyGroupBox.Text = "Acquired Data";
            // 
            // matchStatusLabel
            // 
            this.matchStatusLabel.AutoSize = true;
            this.matchStatusLabel.Location = new System.Drawing.Point(208, 75);
            this.matchStatusLabel.Name = "matchStatusLabel";
            this.matchStatusLabel.Size = new System.Drawing.Size(10, 13);
            this.matchStatusLabel.TabIndex = 14;
            this.matchStatusLabel.Text = "-";
            // 
            // measDataStatusLabel
            // 
            this.measDataStatusLabel.AutoSize = true;
            this.measDataStatusLabel.Location = new System.Drawing.Point(208, 50);
            this.measDataStatusLabel.Name = "measDataStatusLabel";
            this.measDataStatusLabel.Size = new System.Drawing.Size(47, 13);
            this.measDataStatusLabel.TabIndex = 13;
            this.measDataStatusLabel.Text = "No Data";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(40, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Match:";
            // 
            // simDataStatusLabel
            // 
            this.simDataStatusLabel.AutoSize = true;
            this.simDataStatusLabel.Location = new System.Drawing.Point(208, 25);
            this.simDataStatusLabel.Name = "simDataStatusLabel";
            this.simDataStatusLabel.Size = new System.Drawing.Size(47, 13);
            this.simDataStatusLabel.TabIndex = 12;
            this.simDataStatusLabel.Text = "No Data";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Measured Data:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Location = new System.Drawing.Point(6, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(82, 13);
            this.label1.TabIndex = 9;
            this.label1.Text = "Simulated Data:";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::LTE_Bitstream_Verification.Properties.Resources.RSBanner;
            this.pictureBox1.Location = new System.Drawing.Point(7, 5);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(350, 60);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 415);
            this.Controls.Add(this.dataDisplyGroupBox);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.detailsButton);
            this.Controls.Add(this.settingsButton);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.MeasGroupBox);
            this.Controls.Add(this.simGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text = "LTE Bitstream Verification";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.simGroupBox.ResumeLayout(false);
            this.simGroupBox.PerformLayout();
            this.MeasGroupBox.ResumeLayout(false);
            this.MeasGroupBox.PerformLayout();
            this.dataDisplyGroupBox.ResumeLayout(false);
            this.dataDisplyGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox simGroupBox;
        private System.Windows.Forms.ComboBox simTypeComboBox;
        private System.Windows.Forms.Button simStartButton;
        private System.Windows.Forms.Label simStatusLabel;
        private System.Windows.Forms.GroupBox MeasGroupBox;
        private System.Windows.Forms.Label measStatusLabel;
        private System.Windows.Forms.Button measStartButton;
        private System.Windows.Forms.ComboBox measTypeComboBox;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button settingsButton;
        private System.Windows.Forms.CheckBox demoCheckBox;
        private System.Windows.Forms.Button simSaveButton;
        private System.Windows.Forms.Button measSaveButton;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button detailsButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.GroupBox dataDisplyGroupBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label simDataStatusLabel;
        private System.Windows.Forms.Label matchStatusLabel;
        private System.Windows.Forms.Label measDataStatusLabel;
    }
}
