/*
 * Drives a signal generator over VISA by sending SCPI text commands and reading the replies,
 * through a driver and resource manager held as static members of Compare. OpenSession connects
 * and reads *IDN? to pick the instrument-side output directory. FeedSettings then resets the
 * instrument and programs an LTE downlink setup plus file logging from a Compare object.
 * StartEutraFileGeneration switches the baseband on so the log files get written, and Fetch copies
 * one or two of those files back as bit strings into local temp files. All methods share one
 * session handle that is 0 when closed, and FeedSettings, StartEutraFileGeneration and Fetch close
 * it whenever an IOException reaches them, so the sequence has to restart from OpenSession after
 * such a failure.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading;

namespace LTE_Bitstream_Verification
{
    public class Generator
    {
        /// <summary>
        /// Termination character read from the session's VISA attribute in OpenSession and appended
        /// to every command by Write; it stays '\0' until a session has been opened.
        /// </summary>
        private char termChar;
        /// <summary>
        /// Number of one-second polls WaitForOPC makes before it throws; the constructor always
        /// overwrites the initial 60.
        /// </summary>
        private int waitTimeOut = 60;
        /// <summary>
        /// VISA resource string used by OpenSession; while it is empty OpenSession returns false
        /// without opening anything.
        /// </summary>
        private string address = "";
        /// <summary>
        /// Directory on the instrument, set by OpenSession from the model. It ends in a separator
        /// because FeedSettings and Fetch append file names to it directly.
        /// </summary>
        private string path = "";
        /// <summary>
        /// VISA session handle, 0 meaning not connected. Write, Read and WaitForOPC throw
        /// IOException on 0, and the public methods return false or -1 early.
        /// </summary>
        private UInt32 session = 0;

        /// <summary>
        /// The timeout counts polls, not milliseconds: each poll sleeps 1000 ms plus the I/O time,
        /// so 60 means a bit over a minute.
        /// </summary>
        public Generator(int timeout)
        {
            waitTimeOut = timeout;
        }

        public String ConnectionString
        {
            get { return address; }
            set { address = value; }
        }

        public String OutputPath
        {
            get { return path; }
            set { path = value; }
        }
        #region privates
        /// <summary>
        /// Appends the termination character so the instrument sees a complete command. A closed
        /// session and a driver failure both surface as IOException, which the public methods catch
        /// in order to close the session.
        /// </summary>
        private void Write(String text)
        {
            if (session == 0)
                throw new IOException("Not connected");
            if (!Compare.visa.Write(session, text + termChar))
                throw new IOException("Error writing to VISA Resource!");
        }
        /// <summary>
        /// The driver reports the number of valid characters separately from the returned string,
        /// so the text is cut to that count; for example, length 5 keeps the first five characters.
        /// A failed read throws IOException instead of returning partial text.
        /// </summary>
        private String Read()
        {
            String text;
            UInt32 length;
            if (session == 0)
                throw new IOException("Not connected");
            if (Compare.visa.Read(session, out text, 0, out length))
            {
                text = text.Substring(0, (int)length);
                return text;
            }
            else
            {
                throw new IOException("Error reading from VISA Resource!");
            }
        }
        /// <summary>
        /// Polls once a second with *OPC followed by *ESR?, and returns once the event status reply
        /// has its operation complete bit (bit 0) set. This needs *ESE 1 to have been sent and the
        /// status cleared first, which FeedSettings does. Read and write errors while the instrument
        /// is busy are swallowed and count as one failed poll.
        /// </summary>
        private void WaitForOPC()
        {
            int i, esr;
            if (session == 0)
                throw new IOException("Not connected");
            i = 0;
            while (i < waitTimeOut)
            {
                Thread.Sleep(1000);
                try
                {
                    // *ESR? reads the event status register, which IEEE 488.2 clears on reading,
                    // so each poll sees fresh status. Examples: reply "1" or "33" has bit 0 set
                    // and returns; "32" keeps polling; a non-numeric reply fails TryParse and also
                    // counts as a failed poll.
                    Write("*OPC; *ESR?");
                    if (int.TryParse(Read(), out esr) && (esr & 1) == 1)
                        return;
                }
                catch (IOException) { }
                i++;
            }
            // Reached only after waitTimeOut polls without the operation complete bit.
            throw new IOException("Timeout");
        }
        #endregion privates

        #region communication methods

        /// <summary>
        /// Any open session is closed first, so calling this again reconnects. It returns true only
        /// when the *IDN? reply names SMW or SMU; otherwise the session ends up closed.
        /// </summary>
        public bool OpenSession()
        {
            UInt32 status;
            String resp;
            if (session != 0)
            {
                CloseSession();
            }
            // The resource manager is opened once and kept in Compare.defaultRM, so all Generator
            // instances share it.
            if (Compare.defaultRM == 0)
                Compare.visa.OpenDefaultRM(out Compare.defaultRM);
            if (ConnectionString == "")
                return false;
            if (Compare.visa.Open(Compare.defaultRM, ConnectionString, 1000, out session))
            {
                // Enables the termination character for reads and then reads it back, so writes
                // use the same character that ends a reply.
                Compare.visa.SetAttribute(session, visactrl.VI_ATTR_TERMCHAR_EN, 1);
                Compare.visa.GetAttribute(session, visactrl.VI_ATTR_TERMCHAR, out status);
                termChar = (char)status;
                try
                {
                    Write("*IDN?");
                    resp = Read();
                    // SMW is tested before SMU. The SMW directory uses forward slashes and the SMU
                    // directory a drive letter with backslashes, and Fetch builds its file names
                    // on the one chosen here.
                    if (resp.Contains("SMW"))
                    {
                        OutputPath = "/var/user/LTEBSV/";
                        return true;
                    }
                    else if (resp.Contains("SMU"))
                    {
                        OutputPath = "D:\\LTEBSV\\";
                        return true;
                    }
                }
                catch (IOException)
                {
                    CloseSession();
                    return false;
                }
                // The reply names neither model: the session is closed again.
                CloseSession();
            }
            return false;
        }

        /// <summary>
        /// The handle is reset to 0 even if the driver's Close fails, so later calls see no
        /// connection; the return value is only the driver's result. It is also called with a
        /// handle of 0 from other methods' error paths.
        /// </summary>
        public bool CloseSession()
        {
            bool temp = Compare.visa.Close(session);
            session = 0;
            return temp;
        }

        /// <summary>
        /// Uses its own OpenSession, which replaces any existing session, and the finally block
        /// always closes it. After Identify the generator is therefore disconnected and OpenSession
        /// must be called before FeedSettings.
        /// </summary>
        public bool Identify()
        {
            String resp;
            if (!OpenSession())
                return false;
            try
            {
                Write("*IDN?");
                resp = Read();
                if (resp.Contains("SMW") || resp.Contains("SMU"))
                    return true;
                return false;
            }
            finally
            {
                CloseSession();
            }
        }
        #endregion
        /// <summary>
        /// Needs an open session and returns false without one. No error query is sent after the
        /// setting commands, so only VISA I/O failures make it return false.
        /// </summary>
        public bool FeedSettings(Compare comp)
        {
            String resp;
            String parameter;
            String subframePrefix;
            if (session == 0)
                return false;
            try
            {
                // *ESE 1 and *CLS come before the reset so the status that WaitForOPC polls starts
                // clear; the *CLS after the wait clears the operation complete bit left behind by
                // the reset.
                Write("*ESE 1");
                Write("*CLS");
                Write("*RST; *OPC");
                WaitForOPC();
                Write("*CLS");
                // The model is queried again here because the MIMO system configuration and the
                // second source frequency apply only to an SMW.
                Write("*IDN?");
                resp = Read();
                if (resp.Contains("SMW"))
                {
                    // On an SMW, any antenna count of 1 or more sends these four system
                    // configuration commands before the frequency is set.
                    if (comp.genMimoNumberOfAntennas >= 1)
                    {
                        Write("SCON:MODE ADV");
                        Write("SCON:BAS:SOUR COUP");
                        Write("SCON:APPL");
                        Write("FSIM:BYP:STAT ON");
                    }
                }
                Write("SOURce:FREQuency " + comp.genFrequency + " MHz");
                if (resp.Contains("SMW"))
                {
                    Write("SOURce2:FREQuency " + comp.genFrequency + " MHz");
                }
                // Duplexing 0 selects FDD; any other value selects TDD.
                if (comp.genDuplexing == 0)
                    parameter = "FDD";
                else
                    parameter = "TDD";
                Write("BB:EUTRa:DUPLexing " + parameter);
                // FDD configures downlink subframe 1, and TDD configures subframe 4 with UL/DL
                // configuration 1. Fetch picks the SF1 or SF4 file names to match this choice.
                if (comp.genDuplexing == 0)
                {
                    subframePrefix = "BB:EUTRa:DL:SUBF1:";
                }
                else
                {
                    subframePrefix = "BB:EUTRa:DL:SUBF4:";
                    Write("BB:EUTRa:TDD:UDConf 1");
                }
                // Fixed part of the setup: 20 MHz bandwidth, DTX burst mode, 4 configured
                // subframes and two allocations in the chosen subframe. Allocation 1 then receives
                // all PDSCH settings from comp.
                Write("BB:EUTRa:DL:BW BW20_00");
                Write("BB:EUTRa:DL:BUR DTX");
                Write("BB:EUTRa:DL:CONSubframes 4");
                Write(subframePrefix + "ALCount 2");
                Write(subframePrefix + "ENCC:STATe ON");
                Write(subframePrefix + "ALLoc1:CCODing:STATE ON");
                Write(subframePrefix + "ALLoc0:STATe ON");

                Write(subframePrefix + "ENCC:PCFich:CREGion " + comp.genControlRegion);

                // Antenna count 1 gives TX2 and any higher count TX4; for example, 3 antennas
                // still gives TX4.
                if (comp.genMimoNumberOfAntennas >= 1)
                {
                    switch (comp.genMimoNumberOfAntennas)
                    {
                        case 1: parameter = "TX2"; break;
                        default: parameter = "TX4"; break;
                    }
                    Write("BB:EUTRa:DL:MIMO:CONF " + parameter);
                    Write("BB:EUTRa:DL:MIMO:ANTA ANT1");
                    Write("BB:EUTRa:DL:MIMO:ANTB ANT2");
                    // Precoding scheme 1 selects transmit diversity with no further precoding
                    // parameters. Any other value selects spatial multiplexing and sends
                    // codewords, layers, codebook index and the CDD choice.
                    if (comp.genMimoPrecodingScheme == 1)
                    {
                        Write(subframePrefix + "ALLoc1:PRECoding:SCHeme TXD");
                    }
                    else
                    {
                        Write(subframePrefix + "ALLoc1:PRECoding:SCHeme SPM");
                        Write(subframePrefix + "ALLoc1:CODWords " + comp.Codewords);
                        Write(subframePrefix + "ALLoc1:PRECoding:NOLayers " + comp.genMimoNumberOfLayers);
                        Write(subframePrefix + "ALLoc1:PRECoding:CBINdex " + comp.genMimoCodebookIndex);
                        if (comp.genMimoCDD)
                            Write(subframePrefix + "ALLoc1:PRECoding:CDD LADelay");
                        else
                            Write(subframePrefix + "ALLoc1:PRECoding:CDD NOCDd");
                    }
                    Write(subframePrefix + "ALLoc1:RBCount " + comp.genNumberRessourceBlocks);
                    // Modulation mapping 1 to QAM16, 2 to QAM64 and anything else to QPSK. The
                    // same mapping is used for the second codeword and in the non-MIMO branch.
                    switch (comp.genModulation)
                    {
                        case 1: parameter = "QAM16"; break;
                        case 2: parameter = "QAM64"; break;
                        default: parameter = "QPSK"; break;
                    }
                    // With two codewords, CW1 gets genModulation and CW2 gets
                    // genMimoSecondCodewordModulation. Both share one transport block size,
                    // redundancy version, soft buffer size and UEID.
                    if (comp.Codewords == 2)
                    {
                        Write(subframePrefix + "ALLoc1:CW1:MODulation " + parameter);
                        // parameter is overwritten only after CW1's modulation has been sent, and
                        // the new value is not used until the CW2 modulation command.
                        switch (comp.genMimoSecondCodewordModulation)
                        {
                            case 1: parameter = "QAM16"; break;
                            case 2: parameter = "QAM64"; break;
                            default: parameter = "QPSK"; break;
                        }
                        // With scrambling on, the UEID is sent as well; with scrambling off, only
                        // the state is switched off.
                        if (comp.genScrambling)
                        {
                            Write(subframePrefix + "Alloc1:CW1:SCRambling:STATe ON");
                            Write(subframePrefix + "ALLoc1:CW1:SCRambling:UEID " + comp.simUEID);
                        }
                        else
                            Write(subframePrefix + "Alloc1:CW1:SCRambling:STATe OFF");
                        Write(subframePrefix + "ALLoc1:CW1:CCODing:STATe ON");
                        Write(subframePrefix + "ALLoc1:CW1:CCODing:TBSize " + comp.simTransportBlockSize);
                        Write(subframePrefix + "ALLoc1:CW1:CCODing:RVINdex " + comp.simRedundancyVersionIndex);
                        Write(subframePrefix + "ALLoc1:CW1:CCODing:ISBSize " + comp.simIRSoftBufferSize);
                        Write(subframePrefix + "ALLoc1:CW2:MODulation " + parameter);
                        if (comp.genScrambling)
                        {
                            Write(subframePrefix + "Alloc1:CW2:SCRambling:STATe ON");
                            Write(subframePrefix + "ALLoc1:CW2:SCRambling:UEID " + comp.simUEID);
                        }
                        else
                            Write(subframePrefix + "Alloc1:CW2:SCRambling:STATe OFF");
                        Write(subframePrefix + "ALLoc1:CW2:CCODing:STATe ON");
                        Write(subframePrefix + "ALLoc1:CW2:CCODing:TBSize " + comp.simTransportBlockSize);
                        Write(subframePrefix + "ALLoc1:CW2:CCODing:RVINdex " + comp.simRedundancyVersionIndex);
                        Write(subframePrefix + "ALLoc1:CW2:CCODing:ISBSize " + comp.simIRSoftBufferSize);
                    }
                    else
                    {
                        Write(subframePrefix + "ALLoc1:MODulation " + parameter);
                        if (comp.genScrambling)
                        {
                            Write(subframePrefix + "Alloc1:SCRambling:STATe ON");
                            Write(subframePrefix + "ALLoc1:SCRambling:UEID " + comp.simUEID);
                        }
                        else
                            Write(subframePrefix + "Alloc1:SCRambling:STATe OFF");
                        Write(subframePrefix + "ALLoc1:CCODing:STATe ON");
                        Write(subframePrefix + "ALLoc1:CCODing:TBSize " + comp.simTransportBlockSize);
                        Write(subframePrefix + "ALLoc1:CCODing:RVINdex " + comp.simRedundancyVersionIndex);
                        Write(subframePrefix + "ALLoc1:CCODing:ISBSize " + comp.simIRSoftBufferSize);
                    }
                }
                else
                {
                    // Without MIMO, the single allocation is configured the same way as one MIMO
                    // codeword, and the resource block count is sent last.
                    switch (comp.genModulation)
                    {
                        case 1: parameter = "QAM16"; break;
                        case 2: parameter = "QAM64"; break;
                        default: parameter = "QPSK"; break;
                    }
                    Write(subframePrefix + "ALLoc1:MODulation " + parameter);
                    if (comp.genScrambling)
                    {
                        Write(subframePrefix + "Alloc1:SCRambling:STATe ON");
                        Write(subframePrefix + "ALLoc1:SCRambling:UEID " + comp.simUEID);
                    }
                    else
                        Write(subframePrefix + "Alloc1:SCRambling:STATe OFF");
                    Write(subframePrefix + "ALLoc1:CCODing:STATe ON");
                    Write(subframePrefix + "ALLoc1:CCODing:TBSize " + comp.simTransportBlockSize);
                    Write(subframePrefix + "ALLoc1:CCODing:RVINdex " + comp.simRedundancyVersionIndex);
                    Write(subframePrefix + "ALLoc1:CCODing:ISBSize " + comp.simIRSoftBufferSize);
                    Write(subframePrefix + "ALLoc1:RBCount " + comp.genNumberRessourceBlocks);
                }

                // Logging is switched off before the output directory and file prefix change and
                // switched on again at the end. MDIRectory creates the directory under OutputPath,
                // and the prefix 'LTEBSV' is the start of every name that Fetch requests.
                Write(":SOURce:BB:EUTRa:LOGGen:STATe OFF");
                Write("MMEMory:MDIRectory '" + OutputPath + "'");
                Write(":SOURce:BB:EUTRa:LOGGen:OUTPut '" + OutputPath + "'");
                Write(":SOURce:BB:EUTRa:LOGGen:LFP 'LTEBSV'");
                Write(":SOURce:BB:EUTRa:LOGGen:DL:EDLogging OFF");
                Write(":SOURce:BB:EUTRa:LOGGen:DL:PDSCh ON");
                Write(":SOURce:BB:EUTRa:LOGGen:DL:PBCH OFF");
                Write(":SOURce:BB:EUTRa:LOGGen:DL:ENCC OFF");
                Write(":SOURce:BB:EUTRa:LOGGen:DL:DALL");
                // Log point 6 with scrambling or 5 without produces the PT06_..._SCR or
                // PT05_..._CBCON files that Fetch reads back.
                if (comp.genScrambling)
                {
                    Write(":SOURce:BB:EUTRa:LOGGen:DL:LOGPoint6 ON");
                }
                else
                {
                    Write(":SOURce:BB:EUTRa:LOGGen:DL:LOGPoint5 ON");
                }
                Write(":SOURce:BB:EUTRa:LOGGen:STATe ON");
            }
            catch (IOException)
            {
                CloseSession();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Turning on the EUTRA baseband produces the log files. The wait for completion comes
        /// before the IQ and RF outputs are enabled. Like the other methods, a failure here
        /// closes the session.
        /// </summary>
        public bool StartEutraFileGeneration()
        {
            if (session == 0)
                return false;
            try
            {
                // The first wait covers the baseband start; the second follows the IQ and RF
                // output switches.
                Write("BB:EUTRa:STATe ON");
                WaitForOPC();
                Write("IQ:STATe ON");
                Write("OUTPut1:STATe ON");
                Write("OUTPut2:STATe ON");
                WaitForOPC();
            }
            catch (IOException)
            {
                CloseSession();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the number of '0' and '1' characters written to the temp files, or -1 without a
        /// session, on a reply without '#' or on an IOException. nb starts at -1 and nb + 1 is
        /// returned, so a file with no bit characters gives 0.
        /// </summary>
        public int Fetch(bool mimo, bool cw2, bool multiplexing, bool fdd, bool scrambling)
        {
            int nb = -1;
            String resp;
            String data;
            StreamWriter fs = null;
            int headerLength, currentLength, byteCount;
            if (session == 0)
                return -1;
            try
            {
                Write("*IDN?");
                resp = Read();
                // SMW with MIMO uses the CC0-prefixed names. Every name takes SF1 for FDD or SF4
                // for TDD, and PT06_..._SCR with scrambling or PT05_..._CBCON without.
                if (resp.Contains("SMW") && mimo)
                {
                    if (fdd)
                    {
                        if (scrambling)
                        {
                            Write("MMEMory:DATA? '" + OutputPath + "LTEBSV_CC0_F000_SF1_PDSCH_ALL001_PT06_CW0_SCR.dat'");
                        }
                        else
                        {
                            Write("MMEMory:DATA? '" + OutputPath + "LTEBSV_CC0_F000_SF1_PDSCH_ALL001_PT05_CW0_CBCON.dat'");
                        }
                    }
                    else
                    {
                        if (scrambling)
                        {
                            Write("MMEMory:DATA? '" + OutputPath + "LTEBSV_CC0_F000_SF4_PDSCH_ALL001_PT06_CW0_SCR.dat'");
                        }
                        else
                        {
                            Write("MMEMory:DATA? '" + OutputPath + "LTEBSV_CC0_F000_SF4_PDSCH_ALL001_PT05_CW0_CBCON.dat'");
                        }
                    }
                }
                else
                {
                    if (fdd)
                    {
                        if (scrambling)
                        {
                            Write("MMEMory:DATA? '" + OutputPath + "LTEBSV_F000_SF1_PDSCH_ALL001_PT06_CW0_SCR.dat'");
                        }
                        else
                        {
                            Write("MMEMory:DATA? '" + OutputPath + "LTEBSV_F000_SF1_PDSCH_ALL001_PT05_CW0_CBCON.dat'");
                        }
                    }
                    else
                    {
                        if (scrambling)
                        {
                            Write("MMEMory:DATA? '" + OutputPath + "LTEBSV_F000_SF4_PDSCH_ALL001_PT06_CW0_SCR.dat'");
                        }
                        else
                        {
                            Write("MMEMory:DATA? '" + OutputPath + "LTEBSV_F000_SF4_PDSCH_ALL001_PT05_CW0_CBCON.dat'");
                        }
                    }
                }
                // The local file is overwritten each time, and UTF8Encoding created this way
                // writes no byte order mark. The writer exists before the reply is read, so an
                // early return leaves it empty.
                fs = new StreamWriter(Compare.path + "\\temp\\s0.dat", false, new UTF8Encoding());
                data = Read();
                // The reply is an IEEE 488.2 definite length block: '#', one digit n, then n
                // digits giving the payload length. For "#3128..." headerLength is 3,
                // currentLength is 128 and Remove(0, 5) leaves the payload.
                if (!data.StartsWith("#"))
                {
                    fs.Close();
                    return -1;
                }
                headerLength = int.Parse(data.Substring(1, 1));
                currentLength = int.Parse(data.Substring(2, headerLength));
                data = data.Remove(0, headerLength + 2);
                // One character of the declared payload is consumed per iteration. Any reply chunk
                // that runs out is refilled with a further Read, and characters other than '0' and
                // '1' are skipped without being counted; the ordinal test keeps a zero byte, which
                // a culture comparison ignores, from passing for the bit after it.
                for (byteCount = 0; byteCount < currentLength; byteCount++)
                {
                    if (data.Equals(""))
                        data = Read();
                    if (data.StartsWith("0", StringComparison.Ordinal) || data.StartsWith("1", StringComparison.Ordinal))
                    {
                        fs.Write(data.Substring(0, 1));
                        nb = nb + 1;
                    }
                    data = data.Remove(0, 1);
                }
                fs.Close();
                // The second codeword file is read only when both multiplexing and cw2 are set.
                // Here an SMW gets the CC0 names whatever the mimo argument, and other models use
                // the fixed D:\LTEBSV\ directory, which is the one OpenSession assigns to an SMU.
                if (multiplexing && cw2)
                {
                    if (resp.Contains("SMW"))
                    {
                        if (fdd)
                        {
                            if (scrambling)
                            {
                                Write("MMEMory:DATA? '" + OutputPath + "LTEBSV_CC0_F000_SF1_PDSCH_ALL001_PT06_CW1_SCR.dat'");
                            }
                            else
                            {
                                Write("MMEMory:DATA? '" + OutputPath + "LTEBSV_CC0_F000_SF1_PDSCH_ALL001_PT05_CW1_CBCON.dat'");
                            }
                        }
                        else
                        {
                            if (scrambling)
                            {
                                Write("MMEMory:DATA? '" + OutputPath + "LTEBSV_CC0_F000_SF4_PDSCH_ALL001_PT06_CW1_SCR.dat'");
                            }
                            else
                            {
                                Write("MMEMory:DATA? '" + OutputPath + "LTEBSV_CC0_F000_SF4_PDSCH_ALL001_PT05_CW1_CBCON.dat'");
                            }
                        }
                    }
                    else
                    {
                        if (fdd)
                        {
                            if (scrambling)
                            {
                                Write("MMEMory:DATA? 'D:\\LTEBSV\\LTEBSV_F000_SF1_PDSCH_ALL001_PT06_CW1_SCR.dat'");
                            }
                            else
                            {
                                Write("MMEMory:DATA? 'D:\\LTEBSV\\LTEBSV_F000_SF1_PDSCH_ALL001_PT05_CW1_CBCON.dat'");
                            }
                        }
                        else
                        {
                            if (scrambling)
                            {
                                Write("MMEMory:DATA? 'D:\\LTEBSV\\LTEBSV_F000_SF4_PDSCH_ALL001_PT06_CW1_SCR.dat'");
                            }
                            else
                            {
                                Write("MMEMory:DATA? 'D:\\LTEBSV\\LTEBSV_F000_SF4_PDSCH_ALL001_PT05_CW1_CBCON.dat'");
                            }
                        }
                    }
                    // Same block parsing as for s0.dat; bits from both files add to the one count.
                    fs = new StreamWriter(Compare.path + "\\temp\\s1.dat", false, new UTF8Encoding());
                    data = Read();
                    if (!data.StartsWith("#"))
                    {
                        fs.Close();
                        return -1;
                    }
                    headerLength = int.Parse(data.Substring(1, 1));
                    currentLength = int.Parse(data.Substring(2, headerLength));
                    data = data.Remove(0, headerLength + 2);
                    for (byteCount = 0; byteCount < currentLength; byteCount++)
                    {
                        if (data.Equals(""))
                            data = Read();
                        if (data.StartsWith("0", StringComparison.Ordinal) || data.StartsWith("1", StringComparison.Ordinal))
                        {
                            fs.Write(data.Substring(0, 1));
                            nb = nb + 1;
                        }
                        data = data.Remove(0, 1);
                    }
                    fs.Close();
                }
            }
            catch (IOException)
            {
                // The writer may still be open if the failure came while the payload was being
                // read.
                if (fs != null)
                    fs.Close();
                CloseSession();
                return -1;
            }
            return nb + 1;
        }
    }
}
