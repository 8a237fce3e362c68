/*
 * Runs one comparison job between generator output and analyzer measurements: public fields hold
 * the VISA connection strings and LTE generation settings, and the four Subframe properties hold
 * the loaded data. getSimDataFromSmu drives the static generator1 through open, settings, EUTRA
 * file generation and fetch, then loads s0.dat and s1.dat from the temp folder under path.
 * getMeasDataFromFsx drives the static analyzer the same way, loads m0.dat and m1.dat, and pauses
 * for a cable move when Sequential is true. Both hand this object to FeedSettings, so the
 * instruments read the public fields, and path, analyzer and generator1 must be assigned before
 * these methods run. compare needs both loaded flags set and returns the fraction of matching
 * characters across one or two codewords.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace LTE_Bitstream_Verification
{
    public class Compare
    {

        //Working directory
        public static string path;

        //Connection parameters
        public string simVisaConnectionString = "";
        /// <summary>
        /// An empty string makes getMeasDataFromFsx return -1 before the analyzer is touched; the
        /// same check on simVisaConnectionString guards both generator methods.
        /// </summary>
        public string measVisaConnectionString = "";
        public int simTimeout = 20;
        public int measTimeout = 20;

        //Input Parameters
        public int genFrequency = 1000;
        /// <summary>
        /// Zero is passed as true in the duplexing flag of both instruments' Fetch calls; any other
        /// value passes false.
        /// </summary>
        public int genDuplexing = 0;
        public int genModulation = 0;
        public int genNumberRessourceBlocks = 1;
        public bool genScrambling = true;
        /// <summary>
        /// Any value of 1 or more turns on MIMO handling, so a second codeword Subframe is loaded;
        /// only exactly 1 sets the first flag of the generator Fetch.
        /// </summary>
        public int genMimoNumberOfAntennas = 0;
        public int genMimoPrecodingScheme = 0;
        public int genMimoNumberOfLayers = 2;
        public int genMimoCodebookIndex = 0;
        public bool genMimoCDD = false;
        public int genMimoSecondCodewordModulation = 0;
        public int genControlRegion = 2;
        public int simUEID = 0;
        public int simTransportBlockSize = 1500;
        public int simRedundancyVersionIndex = 0;
        public int simIRSoftBufferSize = 304000;
        /// <summary>
        /// Sequential can be true only while this is 1.
        /// </summary>
        public int measMultipleFSX = 1;
        public int simSource = 0;
        public int measSource = 0;

        //Global instances
        public static uint defaultRM = 0;
        public static visactrl visa = new visactrl();
        /// <summary>
        /// Starts null; getMeasDataFromFsx dereferences it as soon as the connection string is
        /// non-empty, so it must be assigned first, as must generator1 for the generator methods.
        /// </summary>
        public static Analyzer analyzer = null;
        public static Generator generator1 = null;
        public bool demoCheckboxChecked = false;


        //Simulation
        private Subframe simData = null;
        /// <summary>
        /// Second codeword data; set to null whenever MIMO is off.
        /// </summary>
        private Subframe simDataCW2 = null;
        public Subframe SimData
        {
            get { return simData; }
            set { simData = value; }
        }
        public Subframe SimDataCW2
        {
            get { return simDataCW2; }
            set { simDataCW2 = value; }
        }
        private Subframe measData = null;
        private Subframe measDataCW2 = null;
        public Subframe MeasData
        {
            get { return measData; }
            set { measData = value; }
        }
        public Subframe MeasDataCW2
        {
            get { return measDataCW2; }
            set { measDataCW2 = value; }
        }
        /// <summary>
        /// compare returns false until both this and measDataLoaded are true, and each is set only
        /// after its Subframes are built.
        /// </summary>
        private bool simDataLoaded = false;
        private bool measDataLoaded = false;
        /// <summary>
        /// Set to true after the generator accepts its settings and starts EUTRA generation, in
        /// both getSimDataFromSmu and simulateUeWithSmu.
        /// </summary>
        private bool demoSmuSet = false;
        public bool SimDataLoaded
        {
            get { return simDataLoaded; }
            set { simDataLoaded = value; }
        }
        public bool MeasDataLoaded
        {
            get { return measDataLoaded; }
            set { measDataLoaded = value; }
        }
        public bool DemoSmuSet
        {
            get { return demoSmuSet; }
            set { demoSmuSet = value; }
        }

        /// <summary>
        /// True only with MIMO on, measMultipleFSX at 1, and one of three cases: scheme 0 with one
        /// layer, two layers with codebook 0 and no CDD, or scheme 1; &amp;&amp; binds tighter than
        /// ||, so the middle line reads as these three alternatives. For example, antennas 1,
        /// scheme 0, layers 2, codebook 0, CDD false gives true.
        /// </summary>
        public bool Sequential
        {
            get
            {
                if (genMimoNumberOfAntennas >= 1 &&                                                                                                    //MIMO enabled
                    (genMimoPrecodingScheme == 0 && genMimoNumberOfLayers == 1 || genMimoNumberOfLayers == 2 && genMimoCodebookIndex == 0 && genMimoCDD == false || genMimoPrecodingScheme == 1) &&   //2 Transmission antennas
                    measMultipleFSX == 1)                                                                                                              //Not multiple FSX
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Two only with MIMO on, precoding scheme 0 and at least two layers; the defaults
        /// (antennas 0) give 1.
        /// </summary>
        public int Codewords
        {
            get
            {
                if (genMimoNumberOfAntennas >= 1 && genMimoPrecodingScheme == 0 &&  genMimoNumberOfLayers >= 2)//2 Layers, 2 Codewords
                    return 2;
                else
                    return 1;
            }
        }

        //Gets data from analyzer
        public int getMeasDataFromFsx(WorkingForm progress)
        {
            // Returns -1 at the first failed step, otherwise the sum of the Fetch results; each
            // stage sets the progress label and calls Refresh so the form repaints the new text at
            // once.
            int returnValue, returnValue2;
            if (measVisaConnectionString == "")
            {
                return -1;
            }

            // Analyzer Session ///////////////////////////////////////////////////
            analyzer.ConnectionString = measVisaConnectionString;
            //Initialize
            progress.progressLabel.Text = "Opening Connection...";
            progress.Refresh();

            //Open Session
            if (analyzer.OpenSession() == false)
            {
                return -1;
            }

            //Setups
            progress.progressLabel.Text = "Writing Settings to FSx...";
            progress.Refresh();

            //Feed Settings to analyzer
            if (analyzer.FeedSettings(this) == false)
            {
                return -1;
            }

            //Measure
            progress.progressLabel.Text = "Measuring...";
            progress.Refresh();

            //Perform Measurement
            if (analyzer.Measure() == false)
            {
                return -1;
            }

            //Fetch Data
            progress.progressLabel.Text = "Receiving Data...";
            progress.Refresh();

            returnValue = 0;
            returnValue2 = 0;

            // Without the cable move, a single measurement and a single fetch with index 0 are
            // used.
            if (!Sequential)
            {

                returnValue = analyzer.Fetch(0, genDuplexing == 0);

            }
            else
            {

                // The first fetch uses index 1 for two codewords and 0 otherwise; after the cable
                // move the second uses 2 or -1 respectively.
                if (Codewords == 2)
                {
                    //Fetch Data
                    returnValue = analyzer.Fetch(1, genDuplexing == 0);
                }
                else
                {
                    returnValue = analyzer.Fetch(0, genDuplexing == 0);
                }

                //Ask for reconnection
                if (System.Windows.Forms.MessageBox.Show("Please reattach Cable to Antenna 2 and click OK.", "Paused", MessageBoxButtons.OK, MessageBoxIcon.Information) == DialogResult.OK)
                {
                    // The box offers only OK, so once it is acknowledged the analyzer switches to
                    // antenna 2 and measures a second time.
                    progress.progressLabel.Text = "Measuring...";
                    progress.Refresh();

                    //Change antenna connection in new measurement
                    if (analyzer.mimoSetupForAnotherMeasurement(2) == false)
                    {
                        return -1;
                    }

                    //Perform Second Measurement
                    if (analyzer.Measure() == false)
                    {
                        return -1;
                    }

                    //Fetch Data
                    progress.progressLabel.Text = "Receiving Data...";
                    progress.Refresh();
                    
                    if (Codewords == 2)
                    {
                        returnValue2 = analyzer.Fetch(2, genDuplexing == 0);
                    }
                    else
                    {
                        returnValue2 = analyzer.Fetch(-1, genDuplexing == 0);
                    }
                }
                
            }

            
            // A -1 from either fetch aborts before any file is read; the analyzer has closed the
            // session on this and every other early return.
            if (returnValue == -1 || returnValue2 == -1)
            {
                return -1;
            }

                // m0.dat always becomes codeword 1 on every path that reaches this line.
                MeasData = new Subframe(path + "\\temp\\m0.dat", this, 1);

            if (genMimoNumberOfAntennas >= 1)
            {

                // With one fetch and one codeword, m0.dat is copied over m1.dat so codeword 2
                // holds the same data, and its result is counted twice: a Fetch result of 5 makes
                // the method return 10.
                if (!Sequential && Codewords == 1)
                {
                    new FileInfo(path + "\\temp\\m0.dat").CopyTo(path + "\\temp\\m1.dat",true);

                    returnValue2 = returnValue;
                }
                MeasDataCW2 = new Subframe(path + "\\temp\\m1.dat", this, 2);

            }
            else
            {
                // Without MIMO, compare skips codeword 2 entirely.
                MeasDataCW2 = null;
            }
            // Set only after both Subframes are built, so compare never sees a half-loaded
            // measurement.
            MeasDataLoaded = true;

            //Close Connection
            analyzer.CloseSession();

            return returnValue + returnValue2;
        }

	    //Gets data from simulation FILE: EUTRA/LTE
        public int getSimDataFromSmu(WorkingForm progress)
        {
            // Same -1 convention as the analyzer path; the result is the single Fetch value,
            // doubled when s0.dat is copied.
            int returnValue;
            if(simVisaConnectionString == "")
            {
                return -1;
            }

            // Generator Session ///////////////////////////////////////////////////
            generator1.ConnectionString = simVisaConnectionString;
            //Initialize
            progress.progressLabel.Text = "Opening Connection...";
            progress.Refresh();

            //Open Session
            if(generator1.OpenSession() == false)
            {
                return -1;
            }
		

            //Setups
            progress.progressLabel.Text = "Writing Settings to SMx...";
            progress.Refresh();

            //Feed Settings to generator
            if(generator1.FeedSettings(this) == false)
            {
                return -1;
            }

            //Start
            progress.progressLabel.Text = "Starting EUTRA/LTE Option...";
            progress.Refresh();

            //Start file generation
            if(generator1.StartEutraFileGeneration() == false)
            {
                return -1;
            }

            //Fetch Data
            progress.progressLabel.Text = "Receiving Data...";
            progress.Refresh();

            // Flags in order: exactly one MIMO antenna, two codewords, precoding scheme 0,
            // duplexing 0, and scrambling.
            returnValue = generator1.Fetch(genMimoNumberOfAntennas == 1, Codewords == 2, genMimoPrecodingScheme == 0, genDuplexing == 0, genScrambling);
            
            if(returnValue == -1)
            {
                return -1;
            }

                SimData = new Subframe(path + "\\temp\\s0.dat", this, 1);
            
            if (genMimoNumberOfAntennas >= 1)
            {

                // For one codeword, s0.dat is copied over s1.dat and the return value doubled,
                // e.g. 7 becomes 14, matching the measurement side.
                if (Codewords == 1)
                {
                    new FileInfo(path + "\\temp\\s0.dat").CopyTo(path + "\\temp\\s1.dat", true);

                    returnValue += returnValue;
                }
                SimDataCW2 = new Subframe(path + "\\temp\\s1.dat", this, 2);
            }
            else
            {
                SimDataCW2 = null;
            }
            SimDataLoaded = true;


            //Close Connection
            generator1.CloseSession();

            //For analyzer signal generation
            DemoSmuSet = true;

            return returnValue;
        }

        // Simulation of UE with SMu
        public bool simulateUeWithSmu(WorkingForm progress)
        {
            // Same open, settings and start sequence as getSimDataFromSmu but with no fetch and no
            // files, so the Subframes and loaded flags stay unchanged; only DemoSmuSet is updated.
            if (simVisaConnectionString == "")
            {
                return false;
            }


            // Generator Session ///////////////////////////////////////////////////
            generator1.ConnectionString = simVisaConnectionString;
            // Initialize
            progress.progressLabel.Text = "Setting up SMx...";
            progress.Refresh();

            //Open Session
            if (generator1.OpenSession() == false)
            {
                return false;
            }

            // Feed Settings to generator 
            if (generator1.FeedSettings(this) == false)
            {
                return false;
            }

            // Start signal generation
            if (generator1.StartEutraFileGeneration() == false)
            {
                return false;
            }



            generator1.CloseSession();

            DemoSmuSet = true;
            return true;

        }


        //Compare the files
        public bool compare(out double matchPercentage)
        {
            // Stays 0 on every false return, because it is assigned again only after all reading
            // succeeds.
            matchPercentage = 0;

            if (SimDataLoaded == false || MeasDataLoaded== false)
            {
                return false;
            }

            StreamReader simFile = null, measFile = null;
            try
            {
                long difference;
                long maxLength;
                // Both files are read as UTF-8 text in 32-character blocks, and each position
                // inside the overlap of the two blocks counts one difference when the characters
                // differ.
                char[] simBlock = new char[32];
                char[] measBlock = new char[32];
                int simByteCount = 0;
                int measByteCount = 0;
                
                //CW 1
                simFile = new StreamReader(SimData.File, new System.Text.UTF8Encoding());
                measFile = new StreamReader(MeasData.File, new System.Text.UTF8Encoding());
                difference = 0;
                // The denominator comes from the Subframe Size values, the larger of the two per
                // codeword.
                maxLength = Math.Max(SimData.Size, MeasData.Size);
                
                do
                {
                    simByteCount = simFile.ReadBlock(simBlock, 0, 32);
                    measByteCount = measFile.ReadBlock(measBlock, 0, 32);
                    for (int i = 0; i < Math.Min(simByteCount, measByteCount); i++)
                    {
                        if (simBlock[i] != measBlock[i])
                        {
                            difference++;
                        }
                    }
                } while (simByteCount == 32 && measByteCount == 32);
                // The loop ends at the first short block; if the counts then differ, the Size gap
                // is added once, e.g. sizes 100 and 90 add 10. When both files end on an equal
                // short block, nothing is added.
                if (simByteCount != measByteCount)
                {
                    difference += Math.Abs(SimData.Size - MeasData.Size);
                }
                simFile.Close();
                measFile.Close();

                //CW 2
                if (SimData.MimoUsedAntennas >= 1 || MeasData.MimoUsedAntennas >= 1)
                {

                    // When only one side used MIMO, the other side's codeword 2 counts as entirely
                    // different: a MeasDataCW2 of size 50 adds 50 to both maxLength and
                    // difference.
                    if (SimData.MimoUsedAntennas == 0)
                    {
                        maxLength += MeasDataCW2.Size;
                        difference += MeasDataCW2.Size;
                    }

                    if (MeasData.MimoUsedAntennas == 0)
                    {
                        maxLength += SimDataCW2.Size;
                        difference += SimDataCW2.Size;
                    }

                    if (SimData.MimoUsedAntennas >= 1 && MeasData.MimoUsedAntennas >= 1)
                    {

                        // Both sides report MIMO, but a missing codeword 2 ends the comparison
                        // with false; the codeword 1 readers are already closed.
                        if (SimDataCW2 == null || MeasDataCW2 == null)
                        {
                            return false;
                        }

                        simFile = new StreamReader(SimDataCW2.File, new System.Text.UTF8Encoding());
                        measFile = new StreamReader(MeasDataCW2.File, new System.Text.UTF8Encoding());
                        // Codeword 2 goes through the same block loop and length rule, and its
                        // larger size is added to the shared denominator.
                        maxLength += Math.Max(SimDataCW2.Size, MeasDataCW2.Size);

                        do
                        {
                            simByteCount = simFile.ReadBlock(simBlock, 0, 32);
                            measByteCount = measFile.ReadBlock(measBlock, 0, 32);
                            for (int i = 0; i < Math.Min(simByteCount, measByteCount); i++)
                            {
                                if (simBlock[i] != measBlock[i])
                                {
                                    difference++;
                                }
                            }
                        } while (simByteCount == 32 && measByteCount == 32);

                        if (simByteCount != measByteCount)
                        {
                            difference += Math.Abs(SimDataCW2.Size - MeasDataCW2.Size);
                        }
                        simFile.Close();
                        measFile.Close();

                    }
                    
                }

                // The result is a fraction, not a percentage: maxLength 200 and difference 10 give
                // 0.95. Zero length reports 0.
                if (maxLength == 0)
                    matchPercentage = 0;
                else
                    matchPercentage = (double)(maxLength - difference) / maxLength;

            }
            catch (IOException)
            {
                // On a read failure both open readers are closed and false is returned, leaving
                // matchPercentage at 0.
                if (simFile != null) simFile.Close();
                if (measFile != null) measFile.Close();
                return false;
            }

            return true;

        }

    }
}
