namespace LTE_Bitstream_Verification
{
    partial class InputBoxDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label inputPrompt;
        private System.Windows.Forms.TextBox inputTextBox;
        private System.Windows.Forms.Button inputOkButton;
        private string title = "Query";
        private string prompt = "";
        private string result = "";
        
        /// <summary>
        /// Clean up any resources being used.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.inputPrompt = new System.Windows.Forms.Label();
            this.inputTextBox = new System.Windows.Forms.TextBox();
            this.inputOkButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // inputPrompt
            // 
            this.inputPrompt.AutoSize = true;
            this.inputPrompt.Location = new System.Drawing.Point(12, 22);
            this.inputPrompt.Name = "inputPrompt";
            this.inputPrompt.Size = new System.Drawing.Size(158, 13);
            this.inputPrompt.TabIndex = 0;
            this.inputPrompt.Text = "Please enter whatever is asked:";
            // 
            // inputTextBox
            // 
            this.inputTextBox.Location = new System.Drawing.Point(15, 57);
            this.inputTextBox.Name = "inputTextBox";
            this.inputTextBox.Size = new System.Drawing.Size(325, 20);
            this.inputTextBox.TabIndex = 1;
            // 
            // inputOkButton
            // 
            this.inputOkButton.Location = new System.Drawing.Point(244, 17);
            this.inputOkButton.Name = "inputOkButton";
            this.inputOkButton.Size = new System.Drawing.Size(96, 23);
            this.inputOkButton.TabIndex = 2;
            this.inputOkButton.Text = "OK";
            this.inputOkButton.UseVisualStyleBackColor = true;
            this.inputOkButton.Click += new System.EventHandler(this.inputOkButton_Click);
            // 
            // InputBoxDialog
            // 
            this.AcceptButton = this.inputOkButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(352, 97);
            this.Controls.Add(this.inputOkButton);
            this.Controls.Add(this.inputTextBox);
            this.Controls.Add(this.inputPrompt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputBoxDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Query";
            this.Load += new System.EventHandler(this.InputBoxDialog_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// The title of the dialog box; set before calling InputBox
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// The prompt of the dialog box; set before calling InputBox
        /// </summary>
        public string Prompt
        {
            get { return prompt; }
            set { prompt = value; }
        }

        /// <summary>
        /// The result of a call to InputBox; set to the default value before calling it
        /// </summary>
        public string Result
        {
            get { return result; }
            set { result = value; }
        }

    }
}
