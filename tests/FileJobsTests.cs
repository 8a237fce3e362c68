/*
 * Tests the file side of the program with xUnit: the main form's start state from a settings file,
 * import of .lbc and plain bit files with their error codes, an export that loads back on the
 * other side, the match fraction of Compare.compare, and the details view of MIMO data. Each test
 * works in the directory that the Workspace base class gives as dir. Results are checked through
 * the bit files an import writes and through controls found by name. The boolean passed to import
 * and export picks the side: true for the simulation data, false for the measurement data.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace LTE_Bitstream_Verification.Tests
{
    public class FileJobsTests : Workspace
    {
        const string Header = "SELTEZO LTE Bitstream Verification File, Format Version ";

        [Fact]
        public void Start_ShowsLoadedSettingsAndUndefinedConnection()
        {
            string data = Path.Combine(dir, "data");
            string app = Path.Combine(data, "Bellefen-Prisator", "LTE Bitstream Verification");
            Directory.CreateDirectory(app);
            // The settings file is placed under the data directory that the form finds through
            // XDG_DATA_HOME, so the assertions below check values loaded from it rather than the
            // form's own start values.
            File.WriteAllText(Path.Combine(app, "Settings.ini"), "SimSource=1\nMeasSource=0\nSimulateUE=1\n");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
            try
            {
                using (MainForm form = new MainForm())
                {
                    Assert.Equal("File", Find<ComboBox>(form, "simTypeComboBox").SelectedItem);
                    Assert.Equal("Load", Find<Button>(form, "simStartButton").Text);
                    Assert.Equal("R&S FSx", Find<ComboBox>(form, "measTypeComboBox").SelectedItem);
                    Assert.True(Find<CheckBox>(form, "demoCheckBox").Checked);
                    // No VISA connection string is set, so the status says so and measuring can't
                    // be started.
                    Assert.Equal("VISA Connection undefined!", Find<Label>(form, "measStatusLabel").Text);
                    Assert.False(Find<Button>(form, "measStartButton").Enabled);
                }
            }
            finally
            {
                // Cleared in finally, even when an assertion fails, so that later tests in the
                // same process don't read this data directory.
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
            }
        }

        [Fact]
        public void Import_ReadsLbcAndPlainBitFiles()
        {
            Compare comp = new Compare();
            string lbc = Path.Combine(dir, "a.lbc");
            File.WriteAllText(lbc, Header + "1.01\n1\n2\n50\n1500\n0\n304000\n2\n1\n7\n0\n0\n2\n0\n0\n8\n0110\n1001\n\n");
            string txt = Path.Combine(dir, "b.txt");
            // Characters other than 0 and 1, such as spaces, line ends and the x, are dropped:
            // this text yields 01101, five bits, and with no settings in it the data is marked as
            // unknown.
            File.WriteAllText(txt, "0 1 1\r\n0x1");

            // Import returns the number of bits read and writes them, joined across lines, to the
            // file named by that side's data: the two bit lines give 01101001.
            Assert.Equal(8, WorkingForm.Execute(comp, lbc, true));
            Assert.Equal("01101001", File.ReadAllText(comp.SimData.File));
            Assert.Equal(2, comp.SimData.Modulation);
            Assert.Equal(7, comp.SimData.UEID);
            // A file with one codeword leaves the second codeword's data null.
            Assert.Null(comp.SimDataCW2);

            Assert.Equal(5, WorkingForm.Execute(comp, txt, false));
            Assert.Equal("01101", File.ReadAllText(comp.MeasData.File));
            Assert.True(comp.MeasData.UnknownSettings);
        }

        [Fact]
        public void Import_ReportsVersionMissingFileAndFormatErrors()
        {
            Compare comp = new Compare();
            string older = Path.Combine(dir, "older.lbc");
            File.WriteAllText(older, Header + "1.00\n0\n");
            string bad = Path.Combine(dir, "bad.lbc");
            File.WriteAllText(bad, Header + "1.01\n0\nQPSK\n");
            string empty = Path.Combine(dir, "empty.lbc");
            File.WriteAllText(empty, "");

            // Error codes are -3 for an older format version, -1 for a file that doesn't exist,
            // and -2 for content that can't be parsed, which includes an empty file.
            Assert.Equal(-3, WorkingForm.Execute(comp, older, true));
            Assert.Equal(-1, WorkingForm.Execute(comp, Path.Combine(dir, "none.lbc"), true));
            Assert.Equal(-2, WorkingForm.Execute(comp, bad, true));
            Assert.Equal(-2, WorkingForm.Execute(comp, empty, true));
        }

        [Fact]
        public void Export_MimoSideWithOneCodewordLoadsBack()
        {
            string cw1 = Repeat("0110", 10), cw2 = Repeat("1", 12);
            Compare comp = new Compare();
            // These MIMO settings go into the saved file and must come back equal, which
            // sameSettings checks for each codeword below.
            comp.genMimoNumberOfAntennas = 1;
            comp.genMimoPrecodingScheme = 1;
            comp.genMimoSecondCodewordModulation = 2;
            comp.simUEID = 42;
            comp.SimData = Bits(comp, "s0.txt", cw1, 1);
            comp.SimDataCW2 = Bits(comp, "s1.txt", cw2, 2);
            string file = Path.Combine(dir, "mimo.lbc");

            // The data is saved from the simulation side and loaded into the measurement side; 52
            // is the 40 bits of cw1 plus the 12 of cw2.
            Assert.True(ImportExport.saveToFile(file, comp, true));
            Compare loaded = new Compare();
            Assert.Equal(52, ImportExport.loadFromFile(file, loaded, false));

            Assert.Equal(cw1, File.ReadAllText(loaded.MeasData.File));
            Assert.Equal(cw2, File.ReadAllText(loaded.MeasDataCW2.File));
            Assert.True(comp.SimData.sameSettings(loaded.MeasData));
            Assert.True(comp.SimDataCW2.sameSettings(loaded.MeasDataCW2));
            // The loaded file is free again, so it can be saved over.
            Assert.True(ImportExport.saveToFile(file, loaded, false));

            // An import that fails in the second codeword leaves that side without one to save.
            string text = File.ReadAllText(file), broken = Path.Combine(dir, "broken.lbc");
            // Only the text up to the first blank line is kept, and a line holding x follows it,
            // so parsing the second codeword fails.
            File.WriteAllText(broken, text.Substring(0, text.IndexOf("\n\n") + 2) + "x\n");
            Compare failed = new Compare();
            Assert.Equal(-2, ImportExport.loadFromFile(broken, failed, true));
            Assert.False(ImportExport.saveToFile(Path.Combine(dir, "out.lbc"), failed, true));
        }

        [Fact]
        public void Compare_GivesTheMatchFraction()
        {
            string bits = Repeat("0110100101", 10);
            string fiveOff = Flip(bits, 5);
            Compare comp = new Compare();
            comp.SimDataLoaded = true;
            comp.MeasDataLoaded = true;
            double match;

            comp.SimData = Bits(comp, "s0.txt", bits, 1);
            comp.MeasData = Bits(comp, "m0.txt", bits, 1);
            // match is the fraction of equal bits: 100 equal bits give 1.0, and 5 flipped bits out
            // of 100 give 0.95.
            Assert.True(comp.compare(out match));
            Assert.Equal(1.0, match);

            comp.MeasData = Bits(comp, "m0.txt", fiveOff, 1);
            Assert.True(comp.compare(out match));
            // Compared to 10 decimal places, since the fraction is a floating point result.
            Assert.Equal(0.95, match, 10);

            // Sizes 100 and 90 add the missing 10 bits as differences.
            comp.MeasData = Bits(comp, "m0.txt", bits.Substring(0, 90), 1);
            Assert.True(comp.compare(out match));
            Assert.Equal(0.9, match, 10);

            // CW1 with 5 and CW2 with 15 differences give (200-20)/200.
            comp.genMimoNumberOfAntennas = 1;
            comp.SimData = Bits(comp, "s0.txt", bits, 1);
            comp.SimDataCW2 = Bits(comp, "s1.txt", bits, 2);
            comp.MeasData = Bits(comp, "m0.txt", fiveOff, 1);
            comp.MeasDataCW2 = Bits(comp, "m1.txt", Flip(bits, 15), 2);
            Assert.True(comp.compare(out match));
            Assert.Equal(0.9, match, 10);

            comp = new Compare();
            comp.SimDataLoaded = true;
            comp.MeasDataLoaded = true;
            // Two empty bitstreams still compare successfully, but the fraction is 0.0 rather than
            // 1.0, since there are no bits to match.
            comp.SimData = Bits(comp, "s0.txt", "", 1);
            comp.MeasData = Bits(comp, "m0.txt", "", 1);
            Assert.True(comp.compare(out match));
            Assert.Equal(0.0, match);
        }

        /// <summary>
        /// Inverts the first n bits, swapping 0 and 1 through a placeholder x so the second Replace
        /// doesn't undo the first: Flip("0110", 2) gives "1010".
        /// </summary>
        static string Flip(string bits, int n)
        {
            return bits.Substring(0, n).Replace('0', 'x').Replace('1', '0').Replace('x', '1') + bits.Substring(n);
        }

        [Fact]
        public void Details_ShowsBothAntennasOfMimoData()
        {
            Compare comp = new Compare();
            comp.genMimoNumberOfAntennas = 1;
            comp.SimData = Bits(comp, "s0.txt", Repeat("01", 32), 1);
            comp.MeasData = Bits(comp, "m0.txt", Repeat("10", 32), 1);
            comp.SimDataCW2 = Bits(comp, "s1.txt", Repeat("1", 100), 2);
            comp.MeasDataCW2 = Bits(comp, "m1.txt", Repeat("0", 100), 2);

            using (DetailsForm details = new DetailsForm(comp))
            {
                details.Show();
                PictureBox lines = Find<PictureBox>(details, "linesPictureBox");
                // The image holds a 53 pixel header and 20 pixels for each line of 32 bits.
                Assert.True(lines.Visible);
                // The first antenna's 64 bits fill 2 lines of 32.
                Assert.Equal(53 + 2 * 20 + 8, lines.Image.Height);

                // Index 1 shows the second codeword, whose 100 bits need 4 lines, because 3 lines
                // hold only 96.
                Find<ComboBox>(details, "antennaComboBox").SelectedIndex = 1;
                Assert.True(lines.Visible);
                Assert.Equal(53 + 4 * 20 + 8, lines.Image.Height);
            }

            // A bitstream that can't be read leaves the view hidden and the selector disabled.
            File.Delete(comp.SimData.File);
            using (DetailsForm details = new DetailsForm(comp))
            {
                details.Show();
                Assert.False(Find<PictureBox>(details, "linesPictureBox").Visible);
                Assert.False(Find<ComboBox>(details, "frontComboBox").Enabled);
            }
        }
    }
}
