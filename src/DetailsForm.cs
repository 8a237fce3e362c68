/*
 * Shows a simulated and a measured bitstream as rows of 32 characters, drawn one over the other so
 * that differing characters stand out. When the constructor selects the first antenna, and again
 * whenever that selection changes, antennaComboBox_SelectedIndexChanged takes file paths and
 * header flags from the Compare object and reads both files into simLines and measLines. It then
 * calls repaintScreen, which draws a new bitmap from those lists. The front list is drawn on top,
 * each character green where it equals the back character at the same position and red otherwise.
 * The back list is drawn in gray, slightly offset. Changing the front selector only redraws and
 * does not reread any file.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace LTE_Bitstream_Verification
{
    public class DetailsForm : Form
    {
        /// <summary>
        /// Supplies SimData, MeasData, SimDataCW2 and MeasDataCW2, whose File, Duplexing, Codewords
        /// and MimoUsedAntennas decide which files are read and how the headers read.
        /// </summary>
        Compare comp;

        private System.Windows.Forms.Button CloseButton;
        private System.Windows.Forms.Panel detailViewPanel;
        private System.Windows.Forms.PictureBox linesPictureBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox frontComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox antennaComboBox;

        /// <summary>
        /// Each entry is one row of at most 32 characters; only the last row of a file can be
        /// shorter.
        /// </summary>
        ArrayList simLines = new ArrayList();
        ArrayList measLines = new ArrayList();

        bool simFDD = true;
        /// <summary>
        /// Selects the header suffix: 0 gives "Codeword 1/1", 1 gives "1/2", 2 gives "2/2", and -1
        /// (no data) replaces the whole header with "No Data".
        /// </summary>
        int simCW = 0;

        bool measFDD = true;
        int measCW = 0;

        private System.ComponentModel.IContainer components = null;

        public DetailsForm(Compare comp)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.comp = comp;

            // InitializeComponent has already wired the handler, so this raises
            // frontComboBox_SelectedIndexChanged and paints once with both lists still empty.
            frontComboBox.SelectedIndex = 0;

            // Fill comboBox with correct settings; a read error below hides and disables them
            // again.
            linesPictureBox.Visible = true;
            frontComboBox.Enabled = true;

            // This raises antennaComboBox_SelectedIndexChanged, which loads both bitstream files
            // for antenna 1. Data is therefore read here, even while the selector stays hidden.
            antennaComboBox.SelectedIndex = 0;

            // The antenna selector stays hidden only when both sources report MimoUsedAntennas
            // below 1.
            if (!(comp.SimData.MimoUsedAntennas < 1 && comp.MeasData.MimoUsedAntennas < 1))
            {
                antennaComboBox.Visible = true;
                label1.Visible = true;
            }
            repaintScreen();
        }

        // Add text to bitmap and repaint
        private void repaintScreen()
        {
            Font font = new Font("Arial", 9.75f, FontStyle.Bold);
            Brush brushGreen = Brushes.Green, brushRed = Brushes.Red, brushGray = Brushes.DarkGray, brushBlack = Brushes.Black;
            ArrayList frontA, backA;
            Graphics g;
            string str, strFront, strBack;
            int i, j;

            // Which is front?
            if (frontComboBox.SelectedIndex == 0)
            {
                frontA = measLines;
                backA = simLines;
            }
            else
            {
                frontA = simLines;
                backA = measLines;
            }

            // Create a bitmap image; the one it replaces is released
            Image previous = linesPictureBox.Image;
            // The width is fixed at 550; the height is a 53-pixel header plus 20 pixels per row
            // plus an 8-pixel margin, so 10 rows give 53 + 200 + 8 = 261.
            linesPictureBox.Image = new Bitmap(500 + 50, 53 + Math.Max(frontA.Count, backA.Count) * 20 + 8);
            if (previous != null) previous.Dispose();
            // The picture box takes the bitmap's size, so the AutoScroll panel around it can
            // scroll through long files.
            linesPictureBox.Size = linesPictureBox.Image.Size;

            g = Graphics.FromImage(linesPictureBox.Image);
            g.Clear(Color.White);

            strFront = "";
            strBack = "";

            // Add Header

            if (simFDD)
                str = "Simulated PDSCH Subframe 1 Allocation 1";
            else
                str = "Simulated PDSCH Subframe 4 Allocation 1";
            // Example: a simulation with two codewords on antenna 1 has simCW 1, so the header
            // reads "Simulated PDSCH Subframe 1 Allocation 1 Codeword 1/2" when Duplexing is 0.
            switch (simCW)
            {
                case 0: str += " Codeword 1/1"; break;
                case 1: str += " Codeword 1/2"; break;
                case 2: str += " Codeword 2/2"; break;
                default: str = "No Data"; break;
            }
            // With index 0 ("Measured") in front, the simulated header becomes the back label, and
            // the reverse for index 1.
            if (frontComboBox.SelectedIndex == 0)
                strBack = str;
            else
                strFront = str;

            if (measFDD)
                str = "Measured PDSCH Subframe 1 Allocation 1";
            else
                str = "Measured PDSCH Subframe 4 Allocation 1";
            switch (measCW)
            {
                case 0: str += " Codeword 1/1"; break;
                case 1: str += " Codeword 1/2"; break;
                case 2: str += " Codeword 2/2"; break;
                default: str = "No Data"; break;
            }
            if (frontComboBox.SelectedIndex == 0)
                strFront = str;
            else
                strBack = str;

            g.DrawString("Front :", font, brushBlack, new PointF(8, 8));
            g.DrawString(strFront, font, brushGreen, new PointF(50 + 13, 8));
            g.DrawString("Back :", font, brushBlack, new PointF(8, 28));
            g.DrawString(strBack, font, brushGray, new PointF(50 + 13, 28));

            // Draw Line Number
            for (i = 0; i < Math.Max(frontA.Count, backA.Count); i++)
            {
                // Each label is the offset of the row's first character in hex, padded to six
                // digits: row 3 starts at 96, which gives "000060:".
                str = Convert.ToString(i * 32, 16);
                while (str.Length < 6) str = "0" + str;
                g.DrawString(str + ":", font, brushBlack, new PointF(8, 53 + i * 20));

                // Answer Line
                if (backA.Count > i)
                {
                    // The back row is drawn first, 4 pixels right and down, so the front
                    // characters are drawn partly over it.
                    strBack = (string)backA[i];
                    for (j = 0; j < strBack.Length; j++)
                        g.DrawString(strBack.Substring(j, 1), font, brushGray, new PointF(50 + 13 + j * 15 + 4, 53 + i * 20 + 4));
                }
                else
                    strBack = "";

                if (frontA.Count > i)
                {
                    strFront = (string)frontA[i];
                    for (j = 0; j < strFront.Length; j++)
                    {
                        // A front character turns red when it differs from the back character or
                        // lies past the end of the back row. With front "0110" and back "0100",
                        // only position 2 is red. Back characters past the end of the front row
                        // appear in gray only.
                        if (j >= strBack.Length || !strFront.Substring(j, 1).Equals(strBack.Substring(j, 1)))
                        {
                            g.DrawString(strFront.Substring(j, 1), font, brushRed, new PointF(50 + 13 + j * 15, 53 + i * 20));
                        }
                        else
                        {
                            g.DrawString(strFront.Substring(j, 1), font, brushGreen, new PointF(50 + 13 + j * 15, 53 + i * 20));
                        }
                    }
                }
            }
            // The brushes come from the shared Brushes class, so only the Graphics and the Font
            // created here are disposed.
            g.Dispose();
            font.Dispose();
        }

        /// <summary>
        /// Hide does not dispose the form, so the caller can show the same instance again with its
        /// lists and bitmap intact.
        /// </summary>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            // Just hide the form so it wont be opened all the time again
            this.Hide();
        }

        private void frontComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            repaintScreen();
        }

        private void linesPictureBox_Click(object sender, EventArgs e)
        {
            // Gives focus to the scrolling panel, since the picture box itself does not take
            // focus.
            detailViewPanel.Focus();
        }

        /// <summary>
        /// Antenna 1 reads SimData and MeasData. Antenna 2 reads SimDataCW2 and MeasDataCW2 unless
        /// the matching MimoUsedAntennas is 0. With two codewords, antenna 1 is labelled codeword
        /// 1/2 and antenna 2 codeword 2/2.
        /// </summary>
        private void antennaComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string simPath = "", measPath = "";
            bool simExist = true, measExist = true;

            if (antennaComboBox.SelectedIndex == 0)
            {
                simPath = comp.SimData.File;
                // FDD?
                simFDD = (comp.SimData.Duplexing == 0);
                if (comp.SimData.Codewords == 2)
                    simCW = 1; // 2cw FDD
                else
                    simCW = 0; // 1cw FDD

                measPath = comp.MeasData.File;
                // FDD?
                measFDD = (comp.MeasData.Duplexing == 0);
                if (comp.MeasData.Codewords == 2)
                    measCW = 1; // 2cw FDD
                else
                    measCW = 0; // 1cw FDD
            }
            else
            {
                // With no second-antenna data the path stays empty and no file is opened; the list
                // is still cleared below, so this side shows no rows and a "No Data" header.
                if (comp.SimData.MimoUsedAntennas == 0)
                {
                    simExist = false;
                    simCW = -1; // no data
                }
                else
                {
                    simPath = comp.SimDataCW2.File;
                    // FDD?
                    simFDD = (comp.SimDataCW2.Duplexing == 0);
                    // The codeword count for antenna 2 is taken from SimData, not from SimDataCW2;
                    // the same holds for the measured side below.
                    if (comp.SimData.Codewords == 2)
                        simCW = 2; // 2cw FDD
                    else
                        simCW = 0; // 1cw FDD
                }

                if (comp.MeasData.MimoUsedAntennas == 0)
                {
                    measExist = false;
                    measCW = -1; // no data
                }
                else
                {
                    measPath = comp.MeasDataCW2.File;
                    // FDD?
                    measFDD = (comp.MeasDataCW2.Duplexing == 0);
                    if (comp.MeasData.Codewords == 2)
                        measCW = 2; // 2cw FDD
                    else
                        measCW = 0; // 1cw FDD
                }
            }

            // Read Data
            try
            {
                simLines.Clear();
                StreamReader sr = null;
                char[] buffer = new char[32];
                int ilen = 0;

                if (simExist)
                {
                    sr = new StreamReader(simPath, new UTF8Encoding());
                    // ReadBlock returns fewer than 32 characters only at the end of the stream,
                    // which ends the loop. A 70-character file gives rows of 32, 32 and 6; a
                    // 64-character file gives two rows, because the third read returns 0 and adds
                    // nothing.
                    do
                    {
                        ilen = sr.ReadBlock(buffer, 0, 32);
                        if (ilen > 0)
                            simLines.Add(new string(buffer).Substring(0, ilen));
                    }
                    while (ilen == 32);
                    sr.Close();
                }
                else
                    simCW = -1;

                measLines.Clear();
                if (measExist)
                {
                    sr = new StreamReader(measPath, new UTF8Encoding());
                    do
                    {
                        ilen = sr.ReadBlock(buffer, 0, 32);
                        if (ilen > 0)
                            measLines.Add(new string(buffer).Substring(0, ilen));
                    }
                    while (ilen == 32);
                    sr.Close();
                }

                linesPictureBox.Refresh();
            }
            catch (IOException)
            {
                // A missing or unreadable file (FileNotFoundException is an IOException) hides the
                // picture and disables the front selector. Lines already read remain in the lists.
                linesPictureBox.Visible = false;
                frontComboBox.Enabled = false;
            }

            // Repaints even after a read failure, so the bitmap and headers follow the new
            // codeword and duplexing values.
            repaintScreen();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The picture box starts hidden and the front selector disabled until the
        /// constructor enables them. The event handlers are attached here, so setting SelectedIndex
        /// later raises them.
        /// </summary>
        private void InitializeComponent()
        {
            this.CloseButton = new System.Windows.Forms.Button();
            this.detailViewPanel = new System.Windows.Forms.Panel();
            this.linesPictureBox = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.frontComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.antennaComboBox = new System.Windows.Forms.ComboBox();
            this.detailViewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.linesPictureBox)).BeginInit();
            this.SuspendLayout();
            //
            // CloseButton
            //
            this.CloseButton.Location = new System.Drawing.Point(427, 505);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(160, 23);
            this.CloseButton.TabIndex = 1;
            this.CloseButton.Text = "Close";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            //
            // detailViewPanel
            //
            this.detailViewPanel.AutoScroll = true;
            this.detailViewPanel.BackColor = System.Drawing.SystemColors.Window;
            this.detailViewPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.detailViewPanel.Controls.Add(this.linesPictureBox);
            this.detailViewPanel.Location = new System.Drawing.Point(12, 12);
            this.detailViewPanel.Name = "detailViewPanel";
            this.detailViewPanel.Size = new System.Drawing.Size(575, 487);
            this.detailViewPanel.TabIndex = 2;
            //
            // linesPictureBox
            //
            this.linesPictureBox.Location = new System.Drawing.Point(3, 3);
            this.linesPictureBox.Name = "linesPictureBox";
            this.linesPictureBox.Size = new System.Drawing.Size(565, 350);
            this.linesPictureBox.TabIndex = 1;
            this.linesPictureBox.TabStop = false;
            this.linesPictureBox.Visible = false;
            this.linesPictureBox.Click += new System.EventHandler(this.linesPictureBox_Click);
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 510);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Front:";
            //
            // frontComboBox
            //
            this.frontComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.frontComboBox.Enabled = false;
            this.frontComboBox.FormattingEnabled = true;
            this.frontComboBox.Items.AddRange(new object[] {
            "Measured",
            "Simulated"});
            this.frontComboBox.Location = new System.Drawing.Point(49, 506);
            this.frontComboBox.Name = "frontComboBox";
            this.frontComboBox.Size = new System.Drawing.Size(135, 21);
            this.frontComboBox.TabIndex = 4;
            this.frontComboBox.SelectedIndexChanged += new System.EventHandler(this.frontComboBox_SelectedIndexChanged);
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(190, 510);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Antenna:";
            this.label1.Visible = false;
            //
            // antennaComboBox
            //
            this.antennaComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.antennaComboBox.FormattingEnabled = true;
            this.antennaComboBox.Items.AddRange(new object[] {
            "Antenna 1",
            "Antenna 2"});
            this.antennaComboBox.Location = new System.Drawing.Point(246, 506);
            this.antennaComboBox.Name = "antennaComboBox";
            this.antennaComboBox.Size = new System.Drawing.Size(135, 21);
            this.antennaComboBox.TabIndex = 6;
            this.antennaComboBox.Visible = false;
            this.antennaComboBox.SelectedIndexChanged += new System.EventHandler(this.antennaComboBox_SelectedIndexChanged);
            //
            // DetailsForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(599, 537);
            this.Controls.Add(this.antennaComboBox);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.frontComboBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.detailViewPanel);
            this.Controls.Add(this.CloseButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DetailsForm";
            this.Text = "Details";
            this.detailViewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.linesPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
