/*
 * Keeps the application's settings as key=value lines in Settings.ini under Compare.path, copying
 * each value to or from a field of the Compare object. saveSettingsToIni writes three comment
 * lines and a blank line, then one line per key. loadSettingsFromIni checks every line against
 * every key through getIniValue, so a key absent from the file leaves its field at its current
 * value. Keys match without regard to case and may come in any order. Lines that match no key,
 * including the ";" header lines, have no effect. Boolean settings are stored as "1" or "0".
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace LTE_Bitstream_Verification
{
    class IniFiles
    {
        /// <summary>
        /// These strings form the file format. Renaming one makes older files' values for it go
        /// unread, and the field keeps its current value.
        /// </summary>
        const string iniSimSource = "SimSource";
        const string iniMeasSource = "MeasSource";
        const string iniSimConnectionString = "SimVisaConnectionString";
        const string iniMeasConnectionString = "MeasVisaConnectionString";
        const string iniDemoConnectionString = "DemoVisaConnectionString";
        const string iniSimTimeout = "SimTimeout";
        const string iniMeasTimeout = "MeasTimeout";
        const string iniDemoCheckboxChecked = "SimulateUE";

        const string iniGenFrequency = "GenFrequency";
        const string iniGenDuplexing = "GenDuplexing";
        const string iniGenModulation = "GenModulation";
        const string iniGenNumberRessourceBlocks = "GenNumberRessourceBlocks";

        const string iniSimUEID = "SimUEID";
        const string iniSimTransportBlockSize = "SimTransportBlockSize";
        const string iniSimRedundancyVersionIndex = "SimRedundancyVersionIndex";
        const string iniSimIRSoftBufferSize = "SimIRSoftBufferSize";
        const string iniGenScrambling = "GenScrambling";
        const string iniGenControlRegion = "GenControlRegion";

        const string iniGenNumberOfUsedAntennas = "GenUsedAntennas";
        const string iniGenPrecodingScheme = "GenPrecodingScheme";
        const string iniGenNumberOfLayers = "GenNumberOfLayers";
        const string iniGenCodebookIndex = "GenCodebookIndex";
        const string iniGenCDD = "GenCDD";
        const string iniGenSecondCodewordModulation = "GenSecondCodewordModulation";

        const string iniMeasMultipleFSX = "MeasMultipleFSX";

        /// <summary>
        /// Returns the text after "key=" when the line starts with it, ignoring case, and otherwise
        /// returns def. For key "SimTimeout", the line "simtimeout=500" yields "500". The appended
        /// "=" stops a key from matching a longer key that merely starts with it. The value keeps
        /// its own case and is not trimmed.
        /// </summary>
        private static string getIniValue(string s, string iniString, string def)
        {
            if (s.ToLower().StartsWith(iniString.ToLower() + "="))
                return s.Remove(0, iniString.Length + 1);
            else
                return def;
        }

        /// <summary>
        /// Loads the settings from the Settings.ini file into the variables
        /// </summary>
        /// <returns>True on success, false on failure.</returns>
        public static bool loadSettingsFromIni(Compare comp)
        {
            // Returns false only for an IOException, such as a missing file (FileNotFoundException
            // derives from IOException); other exceptions reach the caller.
            try
            {
                StreamReader reader = new StreamReader(Compare.path + "\\Settings.ini");
                String s;
                // Peek returns -1 at the end of the stream, which ends the loop; any value that is
                // not positive also stops it.
                while (reader.Peek() > 0)
                {
                    s = reader.ReadLine();
                    try
                    {
                        // A value that does not parse throws FormatException, one too large for
                        // an int OverflowException. The rest of the assignments for this line are
                        // then skipped, but each line matches at most one key, so only that
                        // setting keeps its old value.
                        comp.simSource = int.Parse(getIniValue(s, iniSimSource, comp.simSource+""));
                        // When a line does not match, the default is the field's own value turned
                        // into a string, so int.Parse reads it back unchanged and cannot fail.
                        comp.measSource = int.Parse(getIniValue(s, iniMeasSource, comp.measSource+""));
                        comp.simVisaConnectionString = getIniValue(s, iniSimConnectionString, comp.simVisaConnectionString);
                        comp.measVisaConnectionString = getIniValue(s, iniMeasConnectionString, comp.measVisaConnectionString);
                        comp.simTimeout = int.Parse(getIniValue(s, iniSimTimeout, comp.simTimeout + ""));
                        comp.measTimeout = int.Parse(getIniValue(s, iniMeasTimeout, comp.measTimeout + ""));
                        // Only the exact text "1" gives true. Any other value after the key, such
                        // as "true" or "yes", sets false; the same holds for scrambling and CDD.
                        comp.demoCheckboxChecked = (getIniValue(s, iniDemoCheckboxChecked, (comp.demoCheckboxChecked)?"1":"0") == "1");

                        comp.genFrequency = int.Parse(getIniValue(s, iniGenFrequency, comp.genFrequency + ""));
                        comp.genDuplexing = int.Parse(getIniValue(s, iniGenDuplexing, comp.genDuplexing + ""));
                        comp.genModulation = int.Parse(getIniValue(s, iniGenModulation, comp.genModulation + ""));
                        comp.genNumberRessourceBlocks = int.Parse(getIniValue(s, iniGenNumberRessourceBlocks, comp.genNumberRessourceBlocks + ""));

                        comp.simTransportBlockSize = int.Parse(getIniValue(s, iniSimTransportBlockSize, comp.simTransportBlockSize + ""));
                        comp.simRedundancyVersionIndex = int.Parse(getIniValue(s, iniSimRedundancyVersionIndex, comp.simRedundancyVersionIndex + ""));
                        comp.simIRSoftBufferSize = int.Parse(getIniValue(s, iniSimIRSoftBufferSize, comp.simIRSoftBufferSize + ""));
                        comp.genControlRegion = int.Parse(getIniValue(s, iniGenControlRegion, comp.genControlRegion + ""));
                        comp.genScrambling = (getIniValue(s, iniGenScrambling, (comp.genScrambling) ? "1" : "0") == "1");
                        // UE ID
                        comp.simUEID = int.Parse(getIniValue(s, iniSimUEID, comp.simUEID + ""));

                        // MIMO
                        comp.genMimoNumberOfAntennas = int.Parse(getIniValue(s, iniGenNumberOfUsedAntennas, comp.genMimoNumberOfAntennas + ""));
                        comp.genMimoPrecodingScheme = int.Parse(getIniValue(s, iniGenPrecodingScheme, comp.genMimoPrecodingScheme + ""));
                        comp.genMimoNumberOfLayers = int.Parse(getIniValue(s, iniGenNumberOfLayers, comp.genMimoNumberOfLayers + ""));
                        comp.genMimoCodebookIndex = int.Parse(getIniValue(s, iniGenCodebookIndex, comp.genMimoCodebookIndex + ""));
                        comp.genMimoCDD = (getIniValue(s, iniGenCDD, (comp.genMimoCDD) ? "1" : "0") == "1");
                        comp.genMimoSecondCodewordModulation = int.Parse(getIniValue(s, iniGenSecondCodewordModulation, comp.genMimoSecondCodewordModulation + ""));

                        // Fsx settings
                        comp.measMultipleFSX = int.Parse(getIniValue(s, iniMeasMultipleFSX, comp.measMultipleFSX + ""));
                    }
                    catch (FormatException)
                    {
                    }
                    catch (OverflowException)
                    {
                    }
                }
                reader.Close();
            }
            catch (IOException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the current settings into the Settings.ini file.
        /// </summary>
        public static void saveSettingsToIni(Compare comp)
        {
            // Only an IOException is caught; the caller gets no status back, and the user sees a
            // message box instead.
            try
            {
                // This StreamWriter constructor replaces any existing Settings.ini, so keys that
                // this method does not write are lost from the file.
                StreamWriter writer = new StreamWriter(Compare.path + "\\Settings.ini");
                // The ";" lines match no key, so loadSettingsFromIni skips them.
                writer.WriteLine("; Example Instruments LTE Bitstream Verification Software Ini-File");
                writer.WriteLine("; Settings for Simulated Bitstream");
                writer.WriteLine("; All these settings can be changed in the software, please don't manually edit Ini-Files");
                writer.WriteLine("");
                writer.WriteLine(iniSimSource + "=" + comp.simSource);
                writer.WriteLine(iniMeasSource + "=" + comp.measSource);
                writer.WriteLine(iniSimConnectionString + "=" + comp.simVisaConnectionString);
                writer.WriteLine(iniMeasConnectionString + "=" + comp.measVisaConnectionString);
                writer.WriteLine(iniSimTimeout + "=" + comp.simTimeout);
                writer.WriteLine(iniMeasTimeout + "=" + comp.measTimeout);
                // Written as "1" or "0" because loading treats only "1" as true.
                if (comp.demoCheckboxChecked)
                    writer.WriteLine(iniDemoCheckboxChecked + "=1");
                else
                    writer.WriteLine(iniDemoCheckboxChecked + "=0");

                writer.WriteLine(iniGenFrequency + "=" + comp.genFrequency);
                writer.WriteLine(iniGenDuplexing + "=" + comp.genDuplexing);
                writer.WriteLine(iniGenModulation + "=" + comp.genModulation);
                writer.WriteLine(iniGenNumberRessourceBlocks + "=" + comp.genNumberRessourceBlocks);

                writer.WriteLine(iniSimTransportBlockSize + "=" + comp.simTransportBlockSize);
                writer.WriteLine(iniSimRedundancyVersionIndex + "=" + comp.simRedundancyVersionIndex);
                writer.WriteLine(iniSimIRSoftBufferSize + "=" + comp.simIRSoftBufferSize);
                writer.WriteLine(iniGenControlRegion + "=" + comp.genControlRegion);
                if (comp.genScrambling)
                    writer.WriteLine(iniGenScrambling + "=1");
                else
                    writer.WriteLine(iniGenScrambling + "=0");
                // UE ID
                writer.WriteLine(iniSimUEID + "=" + comp.simUEID);

                // MIMO
                writer.WriteLine(iniGenNumberOfUsedAntennas + "=" + comp.genMimoNumberOfAntennas);
                // The MIMO keys are written under the same names that loadSettingsFromIni reads,
                // so values written here come back unchanged on the next load.
                writer.WriteLine(iniGenPrecodingScheme + "=" + comp.genMimoPrecodingScheme);
                writer.WriteLine(iniGenNumberOfLayers + "=" + comp.genMimoNumberOfLayers);
                writer.WriteLine(iniGenCodebookIndex + "=" + comp.genMimoCodebookIndex);
                if (comp.genMimoCDD)
                    writer.WriteLine(iniGenCDD + "=1");
                else
                    writer.WriteLine(iniGenCDD + "=0");
                writer.WriteLine(iniGenSecondCodewordModulation + "=" + comp.genMimoSecondCodewordModulation);

                // FSX
                writer.WriteLine(iniMeasMultipleFSX + "=" + comp.measMultipleFSX);

                // Close flushes the buffered lines to the file; an IOException raised here is also
                // caught below.
                writer.Close();
            }
            catch (IOException)
            {
                MessageBox.Show("Error saving Settings!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
