/*
 * Shows the settings of the Compare object in grouped controls, lets the SMx and FSx VISA
 * connection strings be re-entered and tested at once, and copies every control back into that
 * object when OK is clicked. The constructor fills the controls only after InitializeComponent has
 * built them and set their ranges. okButton_Click reverses that mapping field by field, then
 * rebuilds the static Compare.generator1 and Compare.analyzer with the new timeouts. Combo boxes
 * store list positions rather than texts, so comp holds indexes such as 0 for QPSK. Cancel leaves
 * comp's settings fields unchanged.
 */
using System;
using System.Windows.Forms;

namespace LTE_Bitstream_Verification
{
    /// <summary>
    /// Settings dialog opened from the MainForm. It shows the settings of the Compare object and
    /// writes them back only when OK is pressed; the MainForm saves them to the Settings.ini.
    /// </summary>
    public class SettingsForm : Form
    {
        /// <summary>
        /// The settings object passed in by the caller; it is read in the constructor and written
        /// only in okButton_Click.
        /// </summary>
        Compare comp;

        private System.Windows.Forms.GroupBox smxGroupBox;
        private System.Windows.Forms.TextBox simConnectionTextBox;
        private System.Windows.Forms.Button simConnectionButton;
        private System.Windows.Forms.Label simIdentifyLabel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown simTimeoutNumericUpDown;
        private System.Windows.Forms.GroupBox fsxGroupBox;
        private System.Windows.Forms.TextBox measConnectionTextBox;
        private System.Windows.Forms.Button measConnectionButton;
        private System.Windows.Forms.Label measIdentifyLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown measTimeoutNumericUpDown;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown measMultipleFsxNumericUpDown;
        private System.Windows.Forms.GroupBox mimoGroupBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox antennasComboBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox precodingComboBox;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown layersNumericUpDown;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.NumericUpDown codebookIndexNumericUpDown;
        private System.Windows.Forms.CheckBox cddCheckBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox secondCodewordModulationComboBox;
        private System.Windows.Forms.GroupBox signalGroupBox;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.NumericUpDown frequencyNumericUpDown;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox duplexingComboBox;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox modulationComboBox;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown ressourceBlocksNumericUpDown;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.NumericUpDown controlRegionNumericUpDown;
        private System.Windows.Forms.CheckBox scramblingCheckBox;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.NumericUpDown ueidNumericUpDown;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.NumericUpDown transportBlockSizeNumericUpDown;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.NumericUpDown redundancyVersionIndexNumericUpDown;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.NumericUpDown irSoftBufferSizeNumericUpDown;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.ComponentModel.IContainer components = null;

        public SettingsForm(Compare comp)
        {
            // Must run first: it creates the controls and sets the Minimum, Maximum and list items
            // that the assignments below are checked against.
            InitializeComponent();

            this.comp = comp;

            // Connection
            simConnectionTextBox.Text = comp.simVisaConnectionString;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside its range, so a
            // stored timeout of 0 or above 3600 makes this constructor throw.
            simTimeoutNumericUpDown.Value = comp.simTimeout;
            measConnectionTextBox.Text = comp.measVisaConnectionString;
            measTimeoutNumericUpDown.Value = comp.measTimeout;
            measMultipleFsxNumericUpDown.Value = comp.measMultipleFSX;

            // Signal
            frequencyNumericUpDown.Value = comp.genFrequency;
            // SelectedIndex accepts only -1 or a valid list position; with the two items FDD and
            // TDD, a stored 2 throws ArgumentOutOfRangeException.
            duplexingComboBox.SelectedIndex = comp.genDuplexing;
            modulationComboBox.SelectedIndex = comp.genModulation;
            ressourceBlocksNumericUpDown.Value = comp.genNumberRessourceBlocks;
            controlRegionNumericUpDown.Value = comp.genControlRegion;
            scramblingCheckBox.Checked = comp.genScrambling;
            // The same range check applies here, for example a UE ID above 65535 or a transport
            // block size below 16 throws.
            ueidNumericUpDown.Value = comp.simUEID;
            transportBlockSizeNumericUpDown.Value = comp.simTransportBlockSize;
            redundancyVersionIndexNumericUpDown.Value = comp.simRedundancyVersionIndex;
            irSoftBufferSizeNumericUpDown.Value = comp.simIRSoftBufferSize;

            // MIMO
            antennasComboBox.SelectedIndex = comp.genMimoNumberOfAntennas;
            precodingComboBox.SelectedIndex = comp.genMimoPrecodingScheme;
            layersNumericUpDown.Value = comp.genMimoNumberOfLayers;
            codebookIndexNumericUpDown.Value = comp.genMimoCodebookIndex;
            cddCheckBox.Checked = comp.genMimoCDD;
            secondCodewordModulationComboBox.SelectedIndex = comp.genMimoSecondCodewordModulation;
        }

        private void simConnectionButton_Click(object sender, EventArgs e)
        {
            // An empty answer, also given when the query is closed without OK, keeps the old string.
            string s = InputBoxDialog.InputBox("SMx", "VISA Connection String of the SMx:", simConnectionTextBox.Text);
            if (s == "") return;
            simConnectionTextBox.Text = s;
            simIdentifyLabel.Text = "Connecting...";
            // Refresh repaints the label immediately, since Identify runs on the UI thread and the
            // label would otherwise keep its old text until the call returns.
            simIdentifyLabel.Refresh();
            // The shared generator takes the new string right away, before OK;
            // comp.simVisaConnectionString only follows when OK is clicked.
            Compare.generator1.ConnectionString = s;
            if (Compare.generator1.Identify())
                simIdentifyLabel.Text = "SMx answered.";
            else
                simIdentifyLabel.Text = "No SMx answered!";
        }

        private void measConnectionButton_Click(object sender, EventArgs e)
        {
            string s = InputBoxDialog.InputBox("FSx", "VISA Connection String of the FSx:", measConnectionTextBox.Text);
            if (s == "") return;
            measConnectionTextBox.Text = s;
            measIdentifyLabel.Text = "Connecting...";
            measIdentifyLabel.Refresh();
            // Same sequence as simConnectionButton_Click, applied to the shared analyzer.
            Compare.analyzer.ConnectionString = s;
            if (Compare.analyzer.Identify())
                measIdentifyLabel.Text = "FSx answered.";
            else
                measIdentifyLabel.Text = "No FSx answered!";
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            comp.simVisaConnectionString = simConnectionTextBox.Text;
            // The casts are exact because no control sets decimal places, and the largest maximum,
            // 3667200, fits in an int.
            comp.simTimeout = (int)simTimeoutNumericUpDown.Value;
            comp.measVisaConnectionString = measConnectionTextBox.Text;
            comp.measTimeout = (int)measTimeoutNumericUpDown.Value;
            comp.measMultipleFSX = (int)measMultipleFsxNumericUpDown.Value;

            comp.genFrequency = (int)frequencyNumericUpDown.Value;
            // Indexes are stored as they are, so 0 means the first list entry, for example FDD
            // here and QPSK for the modulation.
            comp.genDuplexing = duplexingComboBox.SelectedIndex;
            comp.genModulation = modulationComboBox.SelectedIndex;
            comp.genNumberRessourceBlocks = (int)ressourceBlocksNumericUpDown.Value;
            comp.genControlRegion = (int)controlRegionNumericUpDown.Value;
            comp.genScrambling = scramblingCheckBox.Checked;
            comp.simUEID = (int)ueidNumericUpDown.Value;
            comp.simTransportBlockSize = (int)transportBlockSizeNumericUpDown.Value;
            comp.simRedundancyVersionIndex = (int)redundancyVersionIndexNumericUpDown.Value;
            comp.simIRSoftBufferSize = (int)irSoftBufferSizeNumericUpDown.Value;

            // For the antennas, index 0 is Off, 1 is 2 TX and 2 is 4 TX.
            comp.genMimoNumberOfAntennas = antennasComboBox.SelectedIndex;
            comp.genMimoPrecodingScheme = precodingComboBox.SelectedIndex;
            comp.genMimoNumberOfLayers = (int)layersNumericUpDown.Value;
            comp.genMimoCodebookIndex = (int)codebookIndexNumericUpDown.Value;
            comp.genMimoCDD = cddCheckBox.Checked;
            comp.genMimoSecondCodewordModulation = secondCodewordModulationComboBox.SelectedIndex;

            // Generator and Analyzer take their timeouts only in the constructor, so they are
            // created anew; the next demo measurement sets the SMx up with the new settings.
            Compare.generator1 = new Generator(comp.simTimeout);
            // Like the generator above, this reads the timeout written just before, so both
            // constructions must stay after the field assignments or the old timeouts would be
            // used.
            Compare.analyzer = new Analyzer(comp.measTimeout);
            comp.DemoSmuSet = false;

            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // Closes without touching comp. Esc reaches this handler and Enter reaches
            // okButton_Click through the CancelButton and AcceptButton set in InitializeComponent.
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so only base.Dispose runs, which also
            // disposes the child controls in Controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit on each NumericUpDown defers its range checks until EndInit, so Minimum,
        /// Maximum and Value can be set in any order, and SuspendLayout batches the positioning
        /// until ResumeLayout. The connection text boxes are ReadOnly, so those strings change only
        /// through the Change... buttons. The combo boxes use DropDownList, so only listed entries
        /// can be chosen. Where no Minimum is set, as for the codebook index, the range starts at
        /// 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.smxGroupBox = new System.Windows.Forms.GroupBox();
            this.simConnectionTextBox = new System.Windows.Forms.TextBox();
            this.simConnectionButton = new System.Windows.Forms.Button();
            this.simIdentifyLabel = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.simTimeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.fsxGroupBox = new System.Windows.Forms.GroupBox();
            this.measConnectionTextBox = new System.Windows.Forms.TextBox();
            this.measConnectionButton = new System.Windows.Forms.Button();
            this.measIdentifyLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.measTimeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.measMultipleFsxNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.mimoGroupBox = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.antennasComboBox = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.precodingComboBox = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.layersNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.codebookIndexNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.cddCheckBox = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.secondCodewordModulationComboBox = new System.Windows.Forms.ComboBox();
            this.signalGroupBox = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.frequencyNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.duplexingComboBox = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.modulationComboBox = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.ressourceBlocksNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.controlRegionNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.scramblingCheckBox = new System.Windows.Forms.CheckBox();
            this.label14 = new System.Windows.Forms.Label();
            this.ueidNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label15 = new System.Windows.Forms.Label();
            this.transportBlockSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label16 = new System.Windows.Forms.Label();
            this.redundancyVersionIndexNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.label17 = new System.Windows.Forms.Label();
            this.irSoftBufferSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.smxGroupBox.SuspendLayout();
            this.fsxGroupBox.SuspendLayout();
            this.mimoGroupBox.SuspendLayout();
            this.signalGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.simTimeoutNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.measTimeoutNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.measMultipleFsxNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layersNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.codebookIndexNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frequencyNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ressourceBlocksNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.controlRegionNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ueidNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.transportBlockSizeNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.redundancyVersionIndexNumericUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irSoftBufferSizeNumericUpDown)).BeginInit();
            this.SuspendLayout();
            //
            // smxGroupBox
            //
            this.smxGroupBox.Controls.Add(this.simTimeoutNumericUpDown);
            this.smxGroupBox.Controls.Add(this.label1);
            this.smxGroupBox.Controls.Add(this.simIdentifyLabel);
            this.smxGroupBox.Controls.Add(this.simConnectionButton);
            this.smxGroupBox.Controls.Add(this.simConnectionTextBox);
            this.smxGroupBox.Location = new System.Drawing.Point(12, 12);
            this.smxGroupBox.Name = "smxGroupBox";
            this.smxGroupBox.Size = new System.Drawing.Size(285, 100);
            this.smxGroupBox.TabIndex = 0;
            this.smxGroupBox.TabStop = false;
            this.smxGroupBox.Text = "SMx (Signal Generator)";
            //
            // simConnectionTextBox
            //
            this.simConnectionTextBox.Location = new System.Drawing.Point(6, 19);
            this.simConnectionTextBox.Name = "simConnectionTextBox";
            this.simConnectionTextBox.ReadOnly = true;
            this.simConnectionTextBox.Size = new System.Drawing.Size(188, 20);
            this.simConnectionTextBox.TabIndex = 0;
            //
            // simConnectionButton
            //
            this.simConnectionButton.Location = new System.Drawing.Point(200, 17);
            this.simConnectionButton.Name = "simConnectionButton";
            this.simConnectionButton.Size = new System.Drawing.Size(79, 23);
            this.simConnectionButton.TabIndex = 1;
            this.simConnectionButton.Text = "Change...";
            this.simConnectionButton.UseVisualStyleBackColor = true;
            this.simConnectionButton.Click += new System.EventHandler(this.simConnectionButton_Click);
            //
            // simIdentifyLabel
            //
            this.simIdentifyLabel.AutoSize = true;
            this.simIdentifyLabel.Location = new System.Drawing.Point(6, 46);
            this.simIdentifyLabel.Name = "simIdentifyLabel";
            this.simIdentifyLabel.Size = new System.Drawing.Size(10, 13);
            this.simIdentifyLabel.TabIndex = 2;
            this.simIdentifyLabel.Text = "-";
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 74);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Timeout [s]:";
            //
            // simTimeoutNumericUpDown
            //
            this.simTimeoutNumericUpDown.Location = new System.Drawing.Point(150, 71);
            this.simTimeoutNumericUpDown.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.simTimeoutNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.simTimeoutNumericUpDown.Name = "simTimeoutNumericUpDown";
            this.simTimeoutNumericUpDown.Size = new System.Drawing.Size(129, 20);
            this.simTimeoutNumericUpDown.TabIndex = 4;
            //
            // fsxGroupBox
            //
            this.fsxGroupBox.Controls.Add(this.measMultipleFsxNumericUpDown);
            this.fsxGroupBox.Controls.Add(this.label3);
            this.fsxGroupBox.Controls.Add(this.measTimeoutNumericUpDown);
            this.fsxGroupBox.Controls.Add(this.label2);
            this.fsxGroupBox.Controls.Add(this.measIdentifyLabel);
            this.fsxGroupBox.Controls.Add(this.measConnectionButton);
            this.fsxGroupBox.Controls.Add(this.measConnectionTextBox);
            this.fsxGroupBox.Location = new System.Drawing.Point(12, 118);
            this.fsxGroupBox.Name = "fsxGroupBox";
            this.fsxGroupBox.Size = new System.Drawing.Size(285, 126);
            this.fsxGroupBox.TabIndex = 1;
            this.fsxGroupBox.TabStop = false;
            this.fsxGroupBox.Text = "FSx (Signal Analyzer)";
            //
            // measConnectionTextBox
            //
            this.measConnectionTextBox.Location = new System.Drawing.Point(6, 19);
            this.measConnectionTextBox.Name = "measConnectionTextBox";
            this.measConnectionTextBox.ReadOnly = true;
            this.measConnectionTextBox.Size = new System.Drawing.Size(188, 20);
            this.measConnectionTextBox.TabIndex = 0;
            //
            // measConnectionButton
            //
            this.measConnectionButton.Location = new System.Drawing.Point(200, 17);
            this.measConnectionButton.Name = "measConnectionButton";
            this.measConnectionButton.Size = new System.Drawing.Size(79, 23);
            this.measConnectionButton.TabIndex = 1;
            this.measConnectionButton.Text = "Change...";
            this.measConnectionButton.UseVisualStyleBackColor = true;
            this.measConnectionButton.Click += new System.EventHandler(this.measConnectionButton_Click);
            //
            // measIdentifyLabel
            //
            this.measIdentifyLabel.AutoSize = true;
            this.measIdentifyLabel.Location = new System.Drawing.Point(6, 46);
            this.measIdentifyLabel.Name = "measIdentifyLabel";
            this.measIdentifyLabel.Size = new System.Drawing.Size(10, 13);
            this.measIdentifyLabel.TabIndex = 2;
            this.measIdentifyLabel.Text = "-";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Timeout [s]:";
            //
            // measTimeoutNumericUpDown
            //
            this.measTimeoutNumericUpDown.Location = new System.Drawing.Point(150, 71);
            this.measTimeoutNumericUpDown.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.measTimeoutNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.measTimeoutNumericUpDown.Name = "measTimeoutNumericUpDown";
            this.measTimeoutNumericUpDown.Size = new System.Drawing.Size(129, 20);
            this.measTimeoutNumericUpDown.TabIndex = 4;
            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Number of FSx:";
            //
            // measMultipleFsxNumericUpDown
            //
            this.measMultipleFsxNumericUpDown.Location = new System.Drawing.Point(150, 97);
            this.measMultipleFsxNumericUpDown.Maximum = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.measMultipleFsxNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.measMultipleFsxNumericUpDown.Name = "measMultipleFsxNumericUpDown";
            this.measMultipleFsxNumericUpDown.Size = new System.Drawing.Size(129, 20);
            this.measMultipleFsxNumericUpDown.TabIndex = 6;
            //
            // mimoGroupBox
            //
            this.mimoGroupBox.Controls.Add(this.secondCodewordModulationComboBox);
            this.mimoGroupBox.Controls.Add(this.label8);
            this.mimoGroupBox.Controls.Add(this.cddCheckBox);
            this.mimoGroupBox.Controls.Add(this.codebookIndexNumericUpDown);
            this.mimoGroupBox.Controls.Add(this.label7);
            this.mimoGroupBox.Controls.Add(this.layersNumericUpDown);
            this.mimoGroupBox.Controls.Add(this.label6);
            this.mimoGroupBox.Controls.Add(this.precodingComboBox);
            this.mimoGroupBox.Controls.Add(this.label5);
            this.mimoGroupBox.Controls.Add(this.antennasComboBox);
            this.mimoGroupBox.Controls.Add(this.label4);
            this.mimoGroupBox.Location = new System.Drawing.Point(12, 250);
            this.mimoGroupBox.Name = "mimoGroupBox";
            this.mimoGroupBox.Size = new System.Drawing.Size(285, 178);
            this.mimoGroupBox.TabIndex = 2;
            this.mimoGroupBox.TabStop = false;
            this.mimoGroupBox.Text = "MIMO";
            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(82, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Used Antennas:";
            //
            // antennasComboBox
            //
            this.antennasComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.antennasComboBox.FormattingEnabled = true;
            this.antennasComboBox.Items.AddRange(new object[] {
            "Off",
            "2 TX",
            "4 TX"});
            this.antennasComboBox.Location = new System.Drawing.Point(150, 19);
            this.antennasComboBox.Name = "antennasComboBox";
            this.antennasComboBox.Size = new System.Drawing.Size(129, 21);
            this.antennasComboBox.TabIndex = 1;
            //
            // label5
            //
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 48);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Precoding:";
            //
            // precodingComboBox
            //
            this.precodingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.precodingComboBox.FormattingEnabled = true;
            this.precodingComboBox.Items.AddRange(new object[] {
            "Spatial Multiplexing",
            "Transmit Diversity"});
            this.precodingComboBox.Location = new System.Drawing.Point(150, 45);
            this.precodingComboBox.Name = "precodingComboBox";
            this.precodingComboBox.Size = new System.Drawing.Size(129, 21);
            this.precodingComboBox.TabIndex = 3;
            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 74);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(43, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Layers:";
            //
            // layersNumericUpDown
            //
            this.layersNumericUpDown.Location = new System.Drawing.Point(150, 71);
            this.layersNumericUpDown.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.layersNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.layersNumericUpDown.Name = "layersNumericUpDown";
            this.layersNumericUpDown.Size = new System.Drawing.Size(129, 20);
            this.layersNumericUpDown.TabIndex = 5;
            //
            // label7
            //
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 100);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Codebook Index:";
            //
            // codebookIndexNumericUpDown
            //
            this.codebookIndexNumericUpDown.Location = new System.Drawing.Point(150, 97);
            this.codebookIndexNumericUpDown.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.codebookIndexNumericUpDown.Name = "codebookIndexNumericUpDown";
            this.codebookIndexNumericUpDown.Size = new System.Drawing.Size(129, 20);
            this.codebookIndexNumericUpDown.TabIndex = 7;
            //
            // cddCheckBox
            //
            this.cddCheckBox.AutoSize = true;
            this.cddCheckBox.Location = new System.Drawing.Point(9, 125);
            this.cddCheckBox.Name = "cddCheckBox";
            this.cddCheckBox.Size = new System.Drawing.Size(180, 17);
            this.cddCheckBox.TabIndex = 8;
            this.cddCheckBox.Text = "Cyclic Delay Diversity (CDD)";
            this.cddCheckBox.UseVisualStyleBackColor = true;
            //
            // label8
            //
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 152);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(138, 13);
            this.label8.TabIndex = 9;
            this.label8.Text = "2nd Codeword Modulation:";
            //
            // secondCodewordModulationComboBox
            //
            this.secondCodewordModulationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.secondCodewordModulationComboBox.FormattingEnabled = true;
            this.secondCodewordModulationComboBox.Items.AddRange(new object[] {
            "QPSK",
            "16QAM",
            "64QAM"});
            this.secondCodewordModulationComboBox.Location = new System.Drawing.Point(150, 149);
            this.secondCodewordModulationComboBox.Name = "secondCodewordModulationComboBox";
            this.secondCodewordModulationComboBox.Size = new System.Drawing.Size(129, 21);
            this.secondCodewordModulationComboBox.TabIndex = 10;
            //
            // signalGroupBox
            //
            this.signalGroupBox.Controls.Add(this.irSoftBufferSizeNumericUpDown);
            this.signalGroupBox.Controls.Add(this.label17);
            this.signalGroupBox.Controls.Add(this.redundancyVersionIndexNumericUpDown);
            this.signalGroupBox.Controls.Add(this.label16);
            this.signalGroupBox.Controls.Add(this.transportBlockSizeNumericUpDown);
            this.signalGroupBox.Controls.Add(this.label15);
            this.signalGroupBox.Controls.Add(this.ueidNumericUpDown);
            this.signalGroupBox.Controls.Add(this.label14);
            this.signalGroupBox.Controls.Add(this.scramblingCheckBox);
            this.signalGroupBox.Controls.Add(this.controlRegionNumericUpDown);
            this.signalGroupBox.Controls.Add(this.label13);
            this.signalGroupBox.Controls.Add(this.ressourceBlocksNumericUpDown);
            this.signalGroupBox.Controls.Add(this.label12);
            this.signalGroupBox.Controls.Add(this.modulationComboBox);
            this.signalGroupBox.Controls.Add(this.label11);
            this.signalGroupBox.Controls.Add(this.duplexingComboBox);
            this.signalGroupBox.Controls.Add(this.label10);
            this.signalGroupBox.Controls.Add(this.frequencyNumericUpDown);
            this.signalGroupBox.Controls.Add(this.label9);
            this.signalGroupBox.Location = new System.Drawing.Point(303, 12);
            this.signalGroupBox.Name = "signalGroupBox";
            this.signalGroupBox.Size = new System.Drawing.Size(285, 282);
            this.signalGroupBox.TabIndex = 3;
            this.signalGroupBox.TabStop = false;
            this.signalGroupBox.Text = "Signal";
            //
            // label9
            //
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(93, 13);
            this.label9.TabIndex = 0;
            this.label9.Text = "Frequency [MHz]:";
            //
            // frequencyNumericUpDown
            //
            this.frequencyNumericUpDown.Location = new System.Drawing.Point(150, 19);
            this.frequencyNumericUpDown.Maximum = new decimal(new int[] {
            6000,
            0,
            0,
            0});
            this.frequencyNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.frequencyNumericUpDown.Name = "frequencyNumericUpDown";
            this.frequencyNumericUpDown.Size = new System.Drawing.Size(129, 20);
            this.frequencyNumericUpDown.TabIndex = 1;
            //
            // label10
            //
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 48);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(60, 13);
            this.label10.TabIndex = 2;
            this.label10.Text = "Duplexing:";
            //
            // duplexingComboBox
            //
            this.duplexingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.duplexingComboBox.FormattingEnabled = true;
            this.duplexingComboBox.Items.AddRange(new object[] {
            "FDD",
            "TDD"});
            this.duplexingComboBox.Location = new System.Drawing.Point(150, 45);
            this.duplexingComboBox.Name = "duplexingComboBox";
            this.duplexingComboBox.Size = new System.Drawing.Size(129, 21);
            this.duplexingComboBox.TabIndex = 3;
            //
            // label11
            //
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 74);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 13);
            this.label11.TabIndex = 4;
            this.label11.Text = "Modulation:";
            //
            // modulationComboBox
            //
            this.modulationComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.modulationComboBox.FormattingEnabled = true;
            this.modulationComboBox.Items.AddRange(new object[] {
            "QPSK",
            "16QAM",
            "64QAM"});
            this.modulationComboBox.Location = new System.Drawing.Point(150, 71);
            this.modulationComboBox.Name = "modulationComboBox";
            this.modulationComboBox.Size = new System.Drawing.Size(129, 21);
            this.modulationComboBox.TabIndex = 5;
            //
            // label12
            //
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 100);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(93, 13);
            this.label12.TabIndex = 6;
            this.label12.Text = "Resource Blocks:";
            //
            // ressourceBlocksNumericUpDown
            //
            this.ressourceBlocksNumericUpDown.Location = new System.Drawing.Point(150, 97);
            this.ressourceBlocksNumericUpDown.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.ressourceBlocksNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.ressourceBlocksNumericUpDown.Name = "ressourceBlocksNumericUpDown";
            this.ressourceBlocksNumericUpDown.Size = new System.Drawing.Size(129, 20);
            this.ressourceBlocksNumericUpDown.TabIndex = 7;
            //
            // label13
            //
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 126);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(88, 13);
            this.label13.TabIndex = 8;
            this.label13.Text = "Control Region:";
            //
            // controlRegionNumericUpDown
            //
            this.controlRegionNumericUpDown.Location = new System.Drawing.Point(150, 123);
            this.controlRegionNumericUpDown.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.controlRegionNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.controlRegionNumericUpDown.Name = "controlRegionNumericUpDown";
            this.controlRegionNumericUpDown.Size = new System.Drawing.Size(129, 20);
            this.controlRegionNumericUpDown.TabIndex = 9;
            //
            // scramblingCheckBox
            //
            this.scramblingCheckBox.AutoSize = true;
            this.scramblingCheckBox.Location = new System.Drawing.Point(9, 151);
            this.scramblingCheckBox.Name = "scramblingCheckBox";
            this.scramblingCheckBox.Size = new System.Drawing.Size(80, 17);
            this.scramblingCheckBox.TabIndex = 10;
            this.scramblingCheckBox.Text = "Scrambling";
            this.scramblingCheckBox.UseVisualStyleBackColor = true;
            //
            // label14
            //
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 178);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(37, 13);
            this.label14.TabIndex = 11;
            this.label14.Text = "UE ID:";
            //
            // ueidNumericUpDown
            //
            this.ueidNumericUpDown.Location = new System.Drawing.Point(150, 175);
            this.ueidNumericUpDown.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.ueidNumericUpDown.Name = "ueidNumericUpDown";
            this.ueidNumericUpDown.Size = new System.Drawing.Size(129, 20);
            this.ueidNumericUpDown.TabIndex = 12;
            //
            // label15
            //
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(6, 204);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(121, 13);
            this.label15.TabIndex = 13;
            this.label15.Text = "Transport Block Size:";
            //
            // transportBlockSizeNumericUpDown
            //
            this.transportBlockSizeNumericUpDown.Location = new System.Drawing.Point(150, 201);
            this.transportBlockSizeNumericUpDown.Maximum = new decimal(new int[] {
            149776,
            0,
            0,
            0});
            this.transportBlockSizeNumericUpDown.Minimum = new decimal(new int[] {
            16,
            0,
            0,
            0});
            this.transportBlockSizeNumericUpDown.Name = "transportBlockSizeNumericUpDown";
            this.transportBlockSizeNumericUpDown.Size = new System.Drawing.Size(129, 20);
            this.transportBlockSizeNumericUpDown.TabIndex = 14;
            //
            // label16
            //
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(6, 230);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(144, 13);
            this.label16.TabIndex = 15;
            this.label16.Text = "Redundancy Version Index:";
            //
            // redundancyVersionIndexNumericUpDown
            //
            this.redundancyVersionIndexNumericUpDown.Location = new System.Drawing.Point(150, 227);
            this.redundancyVersionIndexNumericUpDown.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.redundancyVersionIndexNumericUpDown.Name = "redundancyVersionIndexNumericUpDown";
            this.redundancyVersionIndexNumericUpDown.Size = new System.Drawing.Size(129, 20);
            this.redundancyVersionIndexNumericUpDown.TabIndex = 16;
            //
            // label17
            //
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(6, 256);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(116, 13);
            this.label17.TabIndex = 17;
            this.label17.Text = "IR Soft Buffer Size:";
            //
            // irSoftBufferSizeNumericUpDown
            //
            this.irSoftBufferSizeNumericUpDown.Location = new System.Drawing.Point(150, 253);
            this.irSoftBufferSizeNumericUpDown.Maximum = new decimal(new int[] {
            3667200,
            0,
            0,
            0});
            this.irSoftBufferSizeNumericUpDown.Name = "irSoftBufferSizeNumericUpDown";
            this.irSoftBufferSizeNumericUpDown.Size = new System.Drawing.Size(129, 20);
            this.irSoftBufferSizeNumericUpDown.TabIndex = 18;
            //
            // okButton
            //
            this.okButton.Location = new System.Drawing.Point(303, 405);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(137, 23);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            //
            // cancelButton
            //
            this.cancelButton.Location = new System.Drawing.Point(451, 405);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(137, 23);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            //
            // SettingsForm
            //
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(600, 440);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.signalGroupBox);
            this.Controls.Add(this.mimoGroupBox);
            this.Controls.Add(this.fsxGroupBox);
            this.Controls.Add(this.smxGroupBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.smxGroupBox.ResumeLayout(false);
            this.smxGroupBox.PerformLayout();
            this.fsxGroupBox.ResumeLayout(false);
            this.fsxGroupBox.PerformLayout();
            this.mimoGroupBox.ResumeLayout(false);
            this.mimoGroupBox.PerformLayout();
            this.signalGroupBox.ResumeLayout(false);
            this.signalGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.simTimeoutNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.measTimeoutNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.measMultipleFsxNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layersNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.codebookIndexNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frequencyNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ressourceBlocksNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.controlRegionNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ueidNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.transportBlockSizeNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.redundancyVersionIndexNumericUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irSoftBufferSizeNumericUpDown)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
