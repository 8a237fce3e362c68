using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LTE_Bitstream_Verification
{
    /// <summary>
    /// WorkingForm which shows the progress and status of the next operation (eg. simulating bitstream)
    /// started from the MainForm.
    /// </summary>
    public class WorkingForm : Form
    {
        public Label progressLabel;

        Compare comp;
        bool sim;
        bool loadFromFile;
        string filename;
        bool simulateUE;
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
            this.progressLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // progressLabel
            //
            this.progressLabel.Location = new System.Drawing.Point(12, 34);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(376, 13);
            this.progressLabel.TabIndex = 0;
            this.progressLabel.Text = "Initializing...";
            //
            // WorkingForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 80);
            this.ControlBox = false;
            this.Controls.Add(this.progressLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WorkingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Loading...";
            this.Shown += new System.EventHandler(this.WorkingForm_Shown);
            this.ResumeLayout(false);

        }
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// -1 stays the result when no branch in WorkingForm_Shown assigns a size, which the
        /// callers treat as an error.
        /// </summary>
        private int size = -1;

        private WorkingForm(Compare comp, bool sim, bool loadFromFile, string filename, bool simulateUE)
        {
            InitializeComponent();

            this.comp = comp;
            this.sim = sim;
            this.loadFromFile = loadFromFile;
            this.filename = filename;
            this.simulateUE = simulateUE;
        }

        /// <summary>
        /// Executes the simulation
        /// </summary>
        /// <param name="comp">The Compare object</param>
        /// <returns>The size of the simulated bitstream (number of characters four 1/1 CW),
        /// 0 if the simulation should be skipped, &lt;0 if an error occured. -2 if user pressed cancel.</returns>
        public static int Execute(Compare comp)
        {
            // ShowDialog blocks until WorkingForm_Shown calls Close. All work runs on the UI
            // thread while the dialog is open.
            WorkingForm wf = new WorkingForm(comp, true, false, "", false);
            wf.ShowDialog();
            // The size is read before Dispose, and it stays valid afterwards because it is a plain
            // field.
            int ret = wf.size;
            wf.Dispose();
            return ret;
        }

        /// <summary>
        /// Executes the measurement
        /// </summary>
        /// <param name="comp">The Compare object</param>
        /// <returns>The size of the measured bitstream (number of characters four 1/1 CW),
        /// 0 if the measurement should be skipped, &lt;0 if an error occured. -2 if user pressed cancel.</returns>
        public static int Execute(Compare comp, bool simulateUE)
        {
            WorkingForm wf = new WorkingForm(comp, false, false, "", simulateUE);
            wf.ShowDialog();
            int ret = wf.size;
            wf.Dispose();
            return ret;
        }

        /// <summary>
        /// Executes the open
        /// </summary>
        /// <param name="comp">The Compare object</param>
        /// <param name="filename">The filename to open</param>
        /// <param name="sim">true if the file should be opened to the simulation page, false for the measurement page</param>
        /// <returns>The size of the simulated bitstream (number of characters four 1/1 CW),
        /// 0 if the simulation should be skipped, &lt;0 if an error occured. -2 if user pressed cancel.</returns>
        public static int Execute(Compare comp, string filename, bool sim)
        {
            WorkingForm wf = new WorkingForm(comp, sim, true, filename, false);
            wf.ShowDialog();
            int ret = wf.size;
            wf.Dispose();
            return ret;
        }

        private void WorkingForm_Shown(object sender, EventArgs e)
        {
            if (loadFromFile)
            {
                progressLabel.Text = "Loading...";
                // Refresh paints the new text at once. The following call blocks the UI thread, so
                // the label would not update otherwise.
                progressLabel.Refresh();

                size = ImportExport.loadFromFile(filename, comp, sim);
            }
            else
            {
                if (sim)
                {
                    progressLabel.Text = "Simulating...";
                    progressLabel.Refresh();

                    // Read all data
                    size = comp.getSimDataFromSmu(this);
                }
                else
                {
                    progressLabel.Text = "Measuring...";
                    progressLabel.Refresh();

                    // Simulate UE
                    if (simulateUE && !comp.DemoSmuSet)
                    {
                        if (!comp.simulateUeWithSmu(this))
                        {
                            // If the UE simulation fails, the measurement is not attempted and the
                            // caller gets -1.
                            size = -1;
                            Close();
                            return;
                        }
                    }

                    // Read all data
                    size = comp.getMeasDataFromFsx(this);
                }
            }
            // Closing ends ShowDialog in Execute, which then returns the size.
            Close();
        }
    }
}
