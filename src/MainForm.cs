/*
 * Runs the main window: simulated and measured bitstreams are each captured from an instrument or
 * loaded from a file, and both end up in one shared Compare object. Each start button passes that
 * object to WorkingForm.Execute, which returns a bit count or a negative error code. Once both
 * data flags are true, compare() shows the match rate and a warning is raised if the two captures
 * used different settings. Every change to a source combo box or the demo checkbox is written back
 * to the settings file at once. On close, the settings are saved and any open VISA resource
 * manager is closed.
 */
using System;
using System.Windows.Forms;

namespace LTE_Bitstream_Verification
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Shared by every handler and passed to the settings, details, export and worker windows,
        /// so they all read and write the same loaded data and settings.
        /// </summary>
        private Compare comp;
        /// <summary>
        /// Holds the last details window opened, so it can be closed whenever the data it shows is
        /// replaced.
        /// </summary>
        private DetailsForm details;

        public MainForm()
        {
            InitializeComponent();

            // comp must exist before SelectedIndex is assigned below, because the
            // SelectedIndexChanged handlers write into it.
            comp = new Compare();

            Compare.path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            Compare.path += "\\Bellefen-Prisator\\LTE Bitstream Verification";

            if (System.IO.Directory.Exists(Compare.path + "\\temp") == false)
            {
                System.IO.Directory.CreateDirectory(Compare.path + "\\temp");
            }


            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // The generator and analyzer are built after this call, so their timeouts come from
            // the loaded settings, not from defaults.
            bool settingSuccess = IniFiles.loadSettingsFromIni(comp);

            Compare.generator1 = new Generator(comp.simTimeout);
            Compare.analyzer = new Analyzer(comp.measTimeout);
            
            // The combo boxes start at index -1, so assigning a loaded 0 or 1 raises
            // SelectedIndexChanged. That sets the button text and status and writes the settings
            // file again.
            simTypeComboBox.SelectedIndex = comp.simSource;
            measTypeComboBox.SelectedIndex = comp.measSource;

            if (settingSuccess == true)
            {
                simStatusLabel.Text = "Ready.";
                measStatusLabel.Text = "Ready.";
            }


            // An instrument source needs a VISA connection string. If it is empty, the start
            // button stays disabled until the settings dialog supplies one.
            if(comp.simVisaConnectionString == "" && simTypeComboBox.SelectedIndex == 0)
            {
                simStatusLabel.Text = "VISA Connection undefined!";
                simStartButton.Enabled = false;
            }

            if (comp.measVisaConnectionString == "" && measTypeComboBox.SelectedIndex == 0)
            {
                measStatusLabel.Text = "VISA Connection undefined!";
                measStartButton.Enabled = false;
            }


            // Assigning Checked raises demoCheckBox_CheckedChanged, which saves the settings
            // again; it runs last so the stored simSource and measSource are already the loaded
            // ones.
            demoCheckBox.Checked = comp.demoCheckboxChecked;

        }


        /// <summary>
        /// Needs both data sets. If either flag is false it returns without touching the labels, so
        /// the match label keeps its previous text.
        /// </summary>
        private void compare()
        {
            double match;

            if (details != null) details.Close();

            if (comp.SimDataLoaded == false || comp.MeasDataLoaded == false) return;



            if (comp.compare(out match) == true)
            {
                
                // The percent format scales by 100, so a match of 0.987 is shown as "98.7 %".
                matchStatusLabel.Text = match.ToString("#0.0 %");

                detailsButton.Enabled = true;
            }
            else
            {
                matchStatusLabel.Text = "-";
                measStatusLabel.Text = "Error comparing!";
                simStatusLabel.Text = "Error comparing!";
                detailsButton.Enabled = false;
            }
        }

        private void simStartButton_Click(object sender, EventArgs e)
        {
            int result;

            if (details != null) details.Close();


            // Index 0 captures from the instrument. Any other index loads from a file chosen in
            // the open dialog.
            if (simTypeComboBox.SelectedIndex == 0)
            { 
                simStatusLabel.Text = "Simulating...";
                result = WorkingForm.Execute(comp);
                // -1 is the only failure code on this path. Any other value is the number of bits
                // captured. This branch does not set SimDataLoaded itself, so compare() goes on
                // only if that flag is already true.
                if (result != -1)
                {
                    simStatusLabel.Text = "Successfully captured Data.";
                    simDataStatusLabel.Text = result + " Bits";
                    simSaveButton.Visible = true;
                    compare();
                }
                else
                { 
                    simStatusLabel.Text = "Error!";
                }

            }
            else
            {
                if(openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    simStatusLabel.Text = "Loading...";
                    // The third argument true sends the file to the simulated side. Results of -1,
                    // -2 and -3 mean a read error, a wrong format and a wrong format version.
                    // Anything else is the bit count.
                    result = WorkingForm.Execute(comp, openFileDialog.FileName, true);
                    if (result == -1)
                    {
                        simStatusLabel.Text = "Error loading Data from File!";                        
                    }
                    else if (result == -2)
                    {
                        simStatusLabel.Text = "Error importing Data! Wrong File Format.";
                    }
                    else if (result == -3)
                    {
                        simStatusLabel.Text = "Error importing Data! Wrong File Format Version.";
                    }
                    else
                    {
                        simStatusLabel.Text = "Successfully imported Data from File.";
                        simDataStatusLabel.Text = result + " Bits";
                        comp.SimDataLoaded = true;
                        simSaveButton.Visible = true;
                        compare();
                    }
                }                
            }
            
            // Runs even after a failed capture if both flags are still true from earlier data. The
            // second codeword is compared only when both sides report MimoUsedAntennas of 1 or
            // more.
            if (comp.MeasDataLoaded == true && comp.SimDataLoaded == true)
            {
                if (comp.SimData.sameSettings(comp.MeasData) == false
                    || (comp.SimData.MimoUsedAntennas >= 1 && comp.MeasData.MimoUsedAntennas >= 1 && comp.SimDataCW2.sameSettings(comp.MeasDataCW2) == false))
                        MessageBox.Show("These two Bitstreams have been captured using different Settings!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }


        }

        private void measStartButton_Click(object sender, EventArgs e)
        {
            int result;

            if (details != null) details.Close();

            if (measTypeComboBox.SelectedIndex == 0)
            { 
                measStatusLabel.Text = "Measuring...";
                // The demo checkbox value selects a measurement overload of Execute, while the sim
                // path passes only comp.
                result = WorkingForm.Execute(comp, demoCheckBox.Checked);
                if (result != -1)
                {
                    measStatusLabel.Text = "Successfully captured Data.";
                    measDataStatusLabel.Text = result + " Bits";
                    measSaveButton.Visible = true;
                    compare();
                }
                else
                { 
                    measStatusLabel.Text = "Error!";
                }

            }
            else
            {
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    measStatusLabel.Text = "Loading...";
                    // false sends the file to the measured side, using the same -1, -2 and -3
                    // result codes as the simulated import.
                    result = WorkingForm.Execute(comp, openFileDialog.FileName, false);
                    if (result == -1)
                    {
                        measStatusLabel.Text = "Error loading Data from File!";
                    }
                    else if(result == -2)
                    {
                        measStatusLabel.Text = "Error importing Data! Wrong File Format.";
                    }
                    else if (result == -3)
                    {
                        measStatusLabel.Text = "Error importing Data! Wrong File Format Version.";
                    }
                    else
                    {
                        measStatusLabel.Text = "Successfully imported Data from File.";
                        measDataStatusLabel.Text = result + " Bits";
                        comp.MeasDataLoaded = true;
                        measSaveButton.Visible = true;
                        compare();
                    }
                }
            }

            if (comp.MeasDataLoaded == true && comp.SimDataLoaded == true)
            {
                if (comp.SimData.sameSettings(comp.MeasData) == false
                    || (comp.SimData.MimoUsedAntennas >= 1 && comp.MeasData.MimoUsedAntennas >= 1 && comp.SimDataCW2.sameSettings(comp.MeasDataCW2) == false))
                    MessageBox.Show("These two Bitstreams have been captured using different Settings!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }


        }

        private void settingsButton_Click(object sender, EventArgs e)
        {
            SettingsForm sf = new SettingsForm(comp);
            sf.ShowDialog();
            sf.Dispose();
            // The dialog may have changed the VISA connection strings, so both handlers run again
            // to re-enable or disable the start buttons and save the settings. They ignore their
            // EventArgs, so null is accepted.
            simTypeComboBox_SelectedIndexChanged(simTypeComboBox, null);
            measTypeComboBox_SelectedIndexChanged(measTypeComboBox, null);
        }

        private void detailsButton_Click(object sender, EventArgs e)
        {
            if (details != null) details.Close();
            // A new window is made each time, built from the current comp data.
            details = new DetailsForm(comp);
            details.Show();
        }

        private void simSaveButton_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                simStatusLabel.Text = "Saving...";
                // Refresh paints "Saving..." at once, because the save then runs on the UI thread
                // and nothing repaints until it returns.
                simStatusLabel.Refresh();
                // true exports the simulated data. The measured handler passes false.
                if (ImportExport.saveToFile(saveFileDialog.FileName, comp, true) == true)
                {
                    simStatusLabel.Text = "Successfully exported Data to File.";
                }
                else
                {
                    simStatusLabel.Text = "Error writing Data to File.";
                }
            }
        }

        private void measSaveButton_Click(object sender, EventArgs e)
        {
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                measStatusLabel.Text = "Saving...";
                measStatusLabel.Refresh();
                if (ImportExport.saveToFile(saveFileDialog.FileName, comp, false) == true)
                {
                    measStatusLabel.Text = "Successfully exported Data to File.";
                }
                else
                {
                    measStatusLabel.Text = "Error writing Data to File.";
                }
            }
        }

        private void simTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            switch (simTypeComboBox.SelectedIndex)
            { 
                case 0:
                    simStartButton.Text = "Simulate";
                    simStatusLabel.Text = "Ready.";
                    simStartButton.Enabled = true;
                    
                    // Index 0 allows simulating only with a VISA connection string. An empty
                    // string disables the button and shows the reason.
                    if (comp == null || comp.simVisaConnectionString == "")
                    {
                        simStatusLabel.Text = "VISA Connection undefined!";
                        simStartButton.Enabled = false;
                    }

                    break;
                default:
                    simStartButton.Text = "Load";
                    simStartButton.Enabled = true;
                    simStatusLabel.Text = "Ready.";
                break;
            }

            // Runs for every index, so the chosen source is stored and saved even when the start
            // button was disabled.
            comp.simSource = simTypeComboBox.SelectedIndex;
            IniFiles.saveSettingsToIni(comp);
        }

        private void measTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

            switch (measTypeComboBox.SelectedIndex)
            { 
                case 0:
                    measStartButton.Text = "Measure";
                    measStatusLabel.Text = "Ready.";
                    measStartButton.Enabled = true;

                    if (comp == null || comp.measVisaConnectionString == "")
                    {
                        measStatusLabel.Text = "VISA Connection undefined!";
                        measStartButton.Enabled = false;
                    }

                    // Demo mode only applies to instrument measurement, so the checkbox is
                    // disabled when loading from a file.
                    demoCheckBox.Enabled = true;


                    break;
                default:
                    measStartButton.Text = "Load";
                    measStartButton.Enabled = true;
                    demoCheckBox.Enabled = false;
                    measStatusLabel.Text = "Ready.";
                break;
            }


            comp.measSource = measTypeComboBox.SelectedIndex;
            IniFiles.saveSettingsToIni(comp);

        }

        private void demoCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            comp.demoCheckboxChecked = demoCheckBox.Checked;
            IniFiles.saveSettingsToIni(comp);
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A nonzero defaultRM means a VISA resource manager session was opened, and it is
            // closed before the settings are written.
            if (Compare.defaultRM != 0)
                Compare.visa.Close(Compare.defaultRM);

            IniFiles.saveSettingsToIni(comp);
        }


    }
}
