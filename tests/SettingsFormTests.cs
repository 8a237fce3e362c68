/*
 * Drives SettingsForm through its controls to check that OK copies the edited values into the
 * Compare it was opened on and that Cancel leaves that Compare as it was.
 */
using System.Windows.Forms;
using Xunit;

namespace LTE_Bitstream_Verification.Tests
{
    public class SettingsFormTests : Workspace
    {
        /// <summary>
        /// Opens the dialog on comp, changes values and presses the button.
        /// </summary>
        static void ChangeAndPress(Compare comp, string button)
        {
            using (SettingsForm sf = new SettingsForm(comp))
            {
                sf.Show();
                Change(sf);
                // The click runs while the form is open, and the using block then disposes it, so
                // each call works on a fresh dialog.
                Find<Button>(sf, button).PerformClick();
            }
        }

        static void Change(SettingsForm sf)
        {
            Find<TextBox>(sf, "measConnectionTextBox").Text = "TCPIP0::127.0.0.1::5026::SOCKET";
            Find<NumericUpDown>(sf, "simTimeoutNumericUpDown").Value = 5;
            Find<NumericUpDown>(sf, "frequencyNumericUpDown").Value = 2140;
            Find<ComboBox>(sf, "duplexingComboBox").SelectedIndex = 1;
            Find<CheckBox>(sf, "scramblingCheckBox").Checked = false;
            Find<ComboBox>(sf, "antennasComboBox").SelectedIndex = 2;
            Find<ComboBox>(sf, "secondCodewordModulationComboBox").SelectedIndex = 2;
        }

        [Fact]
        public void OkStoresTheValuesAndCancelKeepsThem()
        {
            Compare comp = new Compare();
            // Set to true so the OK run can show that the dialog clears it.
            comp.DemoSmuSet = true;
            // The current generator and analyzer are kept so the test can see that OK puts new
            // instances in their place.
            Generator generator = Compare.generator1 = new Generator(comp.simTimeout);
            Analyzer analyzer = Compare.analyzer = new Analyzer(comp.measTimeout);

            // Cancel is pressed first, after the same edits, so the same Compare can then go
            // through OK.
            ChangeAndPress(comp, "cancelButton");
            Assert.Equal("", comp.measVisaConnectionString);
            Assert.Equal(1000, comp.genFrequency);
            Assert.True(comp.genScrambling);
            Assert.True(comp.DemoSmuSet);

            ChangeAndPress(comp, "okButton");
            Assert.Equal("TCPIP0::127.0.0.1::5026::SOCKET", comp.measVisaConnectionString);
            Assert.Equal(5, comp.simTimeout);
            Assert.Equal(2140, comp.genFrequency);
            Assert.Equal(1, comp.genDuplexing);
            Assert.False(comp.genScrambling);
            Assert.Equal(2, comp.genMimoNumberOfAntennas);
            Assert.Equal(2, comp.genMimoSecondCodewordModulation);
            Assert.False(comp.DemoSmuSet);
            Assert.NotSame(generator, Compare.generator1);
            Assert.NotSame(analyzer, Compare.analyzer);
        }
    }
}
