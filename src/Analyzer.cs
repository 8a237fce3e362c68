using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.IO;

namespace LTE_Bitstream_Verification
{
    /// <summary>
    /// Wraps one VISA session to the analyzer. FeedSettings, Measure and Fetch need an open session
    /// and close it on any I/O failure.
    /// </summary>
    public class Analyzer
    {
        private char termChar;
        /// <summary>
        /// Seconds, because WaitForOPC polls once per second. 60 gives roughly a minute before the
        /// Timeout exception.
        /// </summary>
        private int waitTimeOut = 60; // Timeout for *OPC? 60 sec

        private string address = "";
        private uint session = 0;

        public Analyzer(int timeout) {
            waitTimeOut = timeout;
        }
        
        public string ConnectionString
        {
            get 
            {
                return address;
            }
            set 
            {
                address = value;            
            }
        }

        private void Write(string text) {
            if (session == 0) throw new IOException("Not connected");
            if(!Compare.visa.Write(session, text + termChar)) throw new IOException("Error writing to visa resource");
        }
        
        private string Read() {
            string retStr;
            uint retCount;
            if (session == 0) throw new IOException("Not connected");
            // The buffer is cut to the retCount characters actually received.
            if (Compare.visa.Read(session, out retStr, 0, out retCount))
            {
                retStr = retStr.Substring(0, (int)retCount);
                return retStr;  
            }
            else throw new IOException("Error reading from visa resource");            
        }
        
        private void WaitForOPC() {
            int time, esr; //timeout		
            if (session == 0) throw new IOException("Not connected");
            time = 0;
            while (time < waitTimeOut)
            {
                Thread.Sleep(1000); //Status polling every second
                try
                {
                    Write("*OPC; *ESR?");
                    // A reply with the operation complete bit (bit 0) set counts as done. I/O
                    // errors while polling are swallowed and cost one more second.
                    if (int.TryParse(Read(), out esr) && (esr & 1) == 1) return;
                } catch (IOException) {}
                time++;
            }
            throw new IOException("Timeout");            
        }

        /// <summary>
        /// Open the VISA session.
        /// </summary>
        /// <returns>true if we were successful</returns>
        public bool OpenSession() {            
            uint retVal;
            if (session != 0) {
                //before doing this we really should be sure that we close it e.g. set the session property back to zero
                //there is a possibility that calling open subsequently after close, without garbage collection could
                //cause strange or dangerous results with previously open and not closed visa.dll library devices
                CloseSession();
            }
            if (Compare.defaultRM == 0) Compare.visa.OpenDefaultRM(out Compare.defaultRM);
            if (ConnectionString == "") return false;
            if (Compare.visa.Open(Compare.defaultRM, ConnectionString, 1000, out session)) {
                // Enable termination character
                Compare.visa.SetAttribute(session, visactrl.VI_ATTR_TERMCHAR_EN, 1);
                // Read termination character
                Compare.visa.GetAttribute(session, visactrl.VI_ATTR_TERMCHAR, out retVal);
                // getNextValue and Fetch use this same character to find the end of the returned
                // data.
                termChar = (char)retVal;                
                return true;
            } else return false;            
        }

        /// <summary>
        /// Close the VISA session.
        /// </summary>
        public bool CloseSession() {
            // session is reset even if Close fails, so later calls throw "Not connected" instead
            // of using the old handle.
            bool temp = Compare.visa.Close(session);
            session = 0;
            return temp;
        }

        /// <summary>
        /// Identifies the instrument.
        /// </summary>
        public bool Identify() {
            string buf;            
            // OpenSession closes any session already open and the finally below closes this one,
            // so a caller must reopen after Identify.
            if (OpenSession()) {
                try
                {
                    Write("*IDN?");
                    buf = Read();
                    
                    if ((buf.Contains("FSW")) || (buf.Contains("FSQ")) || (buf.Contains("FSV")) || (buf.Contains("FPS")) || (buf.Contains("K10x")))
                    {
                        return true;
                    }
                    else return false;

                }
                catch (IOException) { return false; }
                finally { CloseSession(); }
            }
            else return false; 
        }

        /// <summary>
        /// Prepares the instrument according to the current settings of the program.
        /// </summary>
        /// <param name="comp">The compare class which is actually used</param>
        /// <returns>true if successful</returns>
        public bool FeedSettings(Compare comp) {
            string parameter, subframePrefix, idn;   
            if (session == 0) return false;
            try
            {

                Write("CONFigure:PRESet");
                Write("*ESE 1");
                Write("*CLS");
                Write("INSTrument:SELect LTE");
                // Waits for the preset and the switch to LTE to finish before any LTE setting is
                // sent.
                WaitForOPC();
                Write("SENSe:FREQuency:CENTer " + comp.genFrequency + " MHz");
                if (comp.genDuplexing == 0)
                    parameter = "FDD";
                else
                    parameter = "TDD";
                Write("CONFigure:LTE:DUPLexing " + parameter);
                // FDD allocates in subframe 1 and TDD in subframe 4. Fetch filters on the same
                // subframe numbers, so both places must change together.
                if (comp.genDuplexing == 0)
                {
                    subframePrefix = "CONFigure:LTE:DL:SUBFrame1:";
                }
                else
                {
                    subframePrefix = "CONFigure:LTE:DL:SUBFrame4:";
                    Write("CONFigure:LTE:DL:TDD:UDConf 1");
                }
                // The model in the *IDN? reply decides which command routes the bitstream result
                // to the display.
                Write("*IDN?");
                idn = Read();
                if (idn.Contains("FSW") || idn.Contains("FPS"))
                    Write("LAY:REPL:WIND '1',BSTR");
                else
                    Write("CALCulate2:FEED 'STAT:BSTR'");
                Write("UNIT:BSTR BITs");
                Write("SENSe:LTE:DL:DEMod:CBSCrambling OFF");
                Write("CONFigure:LTE:DL:BW BW20_00");
                Write("CONFigure:LTE:DL:CSUBframes 5");
                Write("CONFigure:LTE:DL:SUBFrame0:ALCount 0");
                Write("CONFigure:LTE:DL:SUBFrame1:ALCount 0");
                Write("CONFigure:LTE:DL:SUBFrame2:ALCount 0");
                Write("CONFigure:LTE:DL:SUBFrame3:ALCount 0");
                Write("CONFigure:LTE:DL:SUBFrame4:ALCount 0"); //these are set to zero (0) for SISO
                // All five allocation counts are zeroed first, so this single allocation in the
                // chosen subframe must come after them.
                Write(subframePrefix + "ALCount 1");
                Write("SENSe:LTE:DL:FORMat:PSCD OFF"); //once again the PSS and SSS exclusion must be set to 0
                Write("CONFigure:LTE:DL:PSOFfset 2"); //this is actually here to be sure that it is not set falsely
                Write("CONFigure:LTE:DL:PSOFfset " + comp.genControlRegion); //setting PDCCH        
                //by default we will be always forcing to choose MIMO if we want to make several measurements... so better only use it if we have sequential setting (e.g. in advanced setup not in fast setup)
                if (comp.genMimoNumberOfAntennas >= 1)
                {
                    // A value of 2 selects four transmit antennas, and any other value of 1 or
                    // more selects two. Zero or less takes the single-antenna branch below.
                    switch (comp.genMimoNumberOfAntennas)
                    {
                        case (2):
                            parameter = "TX4";
                            break;
                        default:
                            parameter = "TX2";
                            break;
                    }
                    Write("CONFigure:LTE:DL:MIMO:CONF " + parameter);                    
                    // In sequential mode only antenna 1 is measured, and
                    // mimoSetupForAnotherMeasurement switches antennas later. Otherwise all
                    // antennas are taken on an external trigger.
                    if (comp.Sequential)
                    {
                        Write("CONFigure:LTE:DL:MIMO:ASELection ANT1");
                    }
                    else
                    {
                        Write("CONFigure:LTE:DL:MIMO:ASELection ALL");
                        Write("TRIGger:SEQuence:MODE EXT");
                    }
                    if (comp.genMimoPrecodingScheme == 1) //TX diversity
                    {
                        Write(subframePrefix + "ALLoc0:PRECoding:SCHeme TXD");
                    }
                    else
                    {
                        Write(subframePrefix + "ALLoc0:PRECoding:SCHeme SPM");
                        Write(subframePrefix + "ALLoc0:PRECoding:NOLayers " + comp.genMimoNumberOfLayers);
                        Write(subframePrefix + "ALLoc0:PRECoding:CBINdex " + comp.genMimoCodebookIndex);
                        if (comp.genMimoCDD)
                            Write(subframePrefix + "ALLoc0:PRECoding:CDD ON");
                        else Write(subframePrefix + "ALLoc0:PRECoding:CDD OFF");
                    }
                    Write(subframePrefix + "ALLoc0:RBCount " + comp.genNumberRessourceBlocks);
                    // 1 is QAM16, 2 is QAM64 and anything else is QPSK. The same mapping repeats
                    // below.
                    switch (comp.genModulation)
                    {
                        case (1):
                            parameter = "QAM16";
                            break;
                        case (2):
                            parameter = "QAM64";
                            break;
                        default:
                            parameter = "QPSK";
                            break;
                    }
                    if (comp.Codewords == 2)
                    {
                        Write(subframePrefix + "ALLoc0:CW1:MODulation " + parameter);
                        switch (comp.genMimoSecondCodewordModulation)
                        {
                            case (1):
                                parameter = "QAM16";
                                break;
                            case (2):
                                parameter = "QAM64";
                                break;
                            default:
                                parameter = "QPSK";
                                break;
                        }
                        Write(subframePrefix + "ALLoc0:CW2:MODulation " + parameter);
                    }
                    else
                    {
                        Write(subframePrefix + "ALLoc0:MODulation " + parameter);                        
                    }
                }
                else
                {
                    switch (comp.genModulation)
                    {
                        case (1):
                            parameter = "QAM16";
                            break;
                        case (2):
                            parameter = "QAM64";
                            break;
                        default:
                            parameter = "QPSK";
                            break;
                    }
                    Write(subframePrefix + "ALLoc0:MODulation " + parameter);
                    Write(subframePrefix + "ALLoc0:RBCount " + comp.genNumberRessourceBlocks);
                }
            }
            catch (IOException)
            {                
                CloseSession();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Carry out LTE Measurement
        /// </summary>
        /// <returns>true if successful</returns>
        public bool Measure() {
            if (session == 0) return false;
            //all the configuration commands must have been sent at this point
            //so we can start the measurement
            try
            {
                Write("INITiate; *OPC");
                WaitForOPC();
                Write("*CLS");
            }
            catch (IOException)
            {
                CloseSession();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Change the antenna which we use in MIMO
        /// </summary>
        /// <param name="antenna">Antenna number, indexed from 1</param>
        /// <returns>true if successful</returns>
        public bool mimoSetupForAnotherMeasurement(int antenna) {            
            // Antenna is 1-based, e.g. 2 gives "ANT2". Like the other commands, a failure here
            // closes the session.
            string ant = "ANT" + antenna;              
            try
            {
                Write("CONFigure:LTE:DL:MIMO:ASELection " + ant);
            }
            catch (IOException)
            {
                CloseSession();
                return false;
            }            
            return true;
        }
        /// <summary>
        /// Analyzer returns a list of comma seperated values. This function isolates the first.
        /// </summary>
        /// <param name="s">The string we want to split; we need the return string</param>
        /// <param name="value">We will return this as the value</param>
        /// <param name="end">return true if we reach the end</param>
        /// <returns></returns>
        string getNextValue(string s, out string value, out bool end) {
            // Returns the rest of s. A value not followed by a comma must be followed by termChar,
            // or Substring throws. Example: "12,34<term>" gives "12" and leaves "34<term>"; the
            // next call gives "34", returns "" and sets end.
            int pos = s.IndexOf(',');
            if (pos == -1)
            {
                value = s.Substring(0, s.IndexOf(termChar));                
                s = "";
                end = true;
                return s;
            }
            else
            {
                value = s.Substring(0, pos);                
                s = s.Remove(0, pos+1);
                // A comma directly before termChar also ends the data.
                if (s.StartsWith("" + termChar)) end = true; else end = false;
                return s;
            }
        }
        /// <summary>
        /// Collects the result from the instrument.
        /// </summary>
        /// <param name="cw">Differentiator of the code word -1 means all, 0 means CW 0 and 1 means CW1; 2 can be used for single codeword</param>
        /// <param name="fdd">Is it FDD scheme; true says yes</param>
        /// <returns>The number of measurements that have been recorded</returns>
        public int Fetch(int cw, bool fdd) {
            int result = -1;
            string s;
            int pos;
            string value;
            int subframe, channelType, codeword, bitsPerSubframe;
            bool end, store;
            StreamWriter sw = null;
            if (session == 0) return -1;
            try
            {
                Write("TRACe:DATA? TRACE1");
                // Each block in the reply is five header fields, counted by pos from -5 to -1,
                // followed by bitsPerSubframe data values at pos 0 and up. pos goes back to -5
                // once all data values are consumed. Example: "1,0,2,7,3,1,0,1" is one block
                // holding three bits.
                pos = -5;
                subframe = 0; channelType = 0; codeword = -14; bitsPerSubframe = 1;
                end = false;
                store = false;
                s = Read();
                while (!s.Equals(""))
                {
                    while (s.Contains(",") || s.Contains("" + termChar))
                    {
                        s = getNextValue(s, out value, out end);
                        switch (pos)
                        {
                            case -5:
                                subframe = int.Parse(value);
                                break;
                            case -4:
                                codeword = int.Parse(value);
                                break;
                            case -3:
                                channelType = int.Parse(value);
                                // Only the block of the configured subframe with a zero codeword
                                // field is written: subframe 1 for FDD and 4 for TDD, matching
                                // FeedSettings. Every other block is parsed and dropped.
                                if ((fdd == true && subframe == 1 || fdd == false && subframe == 4) && codeword == 0)
                                {
                                    if (cw == 0)
                                    {
                                        // Files are overwritten, not appended, so a later matching
                                        // block replaces an earlier one. A missing temp folder
                                        // raises DirectoryNotFoundException, which is an
                                        // IOException, so Fetch returns -1.
                                        if (channelType > 1) sw = new StreamWriter(Compare.path + "\\temp\\m1.dat", false, new UTF8Encoding());
                                        else sw = new StreamWriter(Compare.path + "\\temp\\m0.dat", false, new UTF8Encoding()); 
                                        store = true;
                                    }
                                    // With cw 1 or 2, only the channelType equal to cw is stored,
                                    // into m0.dat or m1.dat respectively.
                                    if (cw == channelType && cw > 0)
                                    {
                                        sw = new StreamWriter(Compare.path + "\\temp\\m" + (channelType - 1) + ".dat", false, new UTF8Encoding());
                                        store = true;
                                    }
                                    if (cw == -1)
                                    {
                                        sw = new StreamWriter(Compare.path + "\\temp\\m1.dat", false, new UTF8Encoding());
                                        store = true;
                                    }
                                }
                                break;
                            case -2:
                                break;
                            case -1:
                                bitsPerSubframe = int.Parse(value);
                                break;
                            default:
                                if (store) { 
                                    sw.Write(value);
                                    result++;
                                }
                                break;
                        }
                        pos++;
                        if (pos == bitsPerSubframe)
                        {
                            if (store)
                            {
                                sw.Close();
                                store = false;
                            }
                            pos = -5;
                        }
                    }
                    // A reply can span several reads. An incomplete last value stays in s and is
                    // completed by the next Read before it is parsed.
                    if (!(end)) s = s + Read();
                }
            }
            catch (Exception e) when (e is IOException || e is FormatException) {                
                if (sw != null) sw.Close();
                CloseSession();
                return -1;
            }
            // result starts at -1 and counts stored values, so this returns the number of bits
            // written, and 0 when nothing matched. -1 only signals a failure.
            return result + 1;
        }
    }
}
