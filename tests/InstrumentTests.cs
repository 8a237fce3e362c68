using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace LTE_Bitstream_Verification.Tests
{
    /// <summary>
    /// Needs the instrument stand-ins that stubs/bench starts: SMx on 127.0.0.1:5025 and FSx on
    /// 127.0.0.1:5026.
    /// </summary>
    public class InstrumentTests : Workspace
    {
        const string Smx = "TCPIP0::127.0.0.1::5025::SOCKET";
        const string Fsx = "TCPIP0::127.0.0.1::5026::SOCKET";

        static Compare Bench()
        {
            Compare comp = new Compare();
            comp.simVisaConnectionString = Smx;
            comp.measVisaConnectionString = Fsx;
            Compare.generator1 = new Generator(comp.simTimeout);
            Compare.analyzer = new Analyzer(comp.measTimeout);
            return comp;
        }

        string Temp(string name)
        {
            return File.ReadAllText(Path.Combine(dir, "temp", name));
        }

        [Fact]
        public void SimulateThenMeasureWithDemoGivesTheSameBits()
        {
            Compare comp = Bench();

            int bits = WorkingForm.Execute(comp);
            // With the defaults of one resource block, control region 2 and 2 bits per symbol,
            // this gives 1 × 12 × 12 × 2 = 288 bits.
            Assert.Equal(1 * 12 * (14 - 2) * 2, bits);
            Assert.Equal(bits, Temp("s0.dat").Length);

            // As after the settings dialog: the demo sets the SMx up again before measuring.
            comp.DemoSmuSet = false;
            Assert.Equal(bits, WorkingForm.Execute(comp, true));
            Assert.True(comp.DemoSmuSet);
            double match;
            // The measured bits come from the SMx's logged signal through the FSx trace, so they
            // equal the simulated ones exactly.
            Assert.True(comp.compare(out match));
            Assert.Equal(1.0, match);
        }

        [Fact]
        public void TwoCodewordsFillBothFilesOnBothSides()
        {
            Compare comp = Bench();
            comp.genMimoNumberOfAntennas = 1;
            comp.genMimoSecondCodewordModulation = 1;
            comp.measMultipleFSX = 2;

            // The second codeword, at 4 bits per symbol, gives 576 bits beside the first's 288;
            // Execute returns the sum of both.
            Assert.Equal(288 + 576, WorkingForm.Execute(comp));
            Assert.Equal(288 + 576, WorkingForm.Execute(comp, false));

            Assert.Equal(288, Temp("s0.dat").Length);
            Assert.Equal(576, Temp("s1.dat").Length);
            Assert.Equal(Temp("s0.dat"), Temp("m0.dat"));
            Assert.Equal(Temp("s1.dat"), Temp("m1.dat"));
        }

        [Fact]
        public void GeneratorReadsALongBlockOverSeveralReads()
        {
            Compare comp = Bench();
            comp.genNumberRessourceBlocks = 100;
            comp.genModulation = 2;

            // 100 blocks of 12 × 12 symbols at 6 bits give 86400 bits, a reply longer than one
            // read.
            Assert.Equal(100 * 12 * 12 * 6, WorkingForm.Execute(comp));
            Assert.Equal(100 * 12 * 12 * 6, Temp("s0.dat").Length);
        }

        /// <summary>
        /// An SMW of the test's own on a free port, for one session: answers *IDN? and each
        /// MMEMory:DATA? with the next of the replies, byte for byte.
        /// </summary>
        static string Smw(params string[] replies)
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the connection string.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                Encoding latin1 = Encoding.GetEncoding(28591);
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    StreamReader reader = new StreamReader(client.GetStream(), latin1);
                    int next = 0;
                    string line, reply;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Replies go out exactly as given, with no newline added; Latin-1 maps
                        // each char to one byte, so reply.Length is the byte count.
                        reply = line.StartsWith("*IDN?") ? "Test,SMW,0,1.0\n" : line.StartsWith("MMEMory:DATA?") ? replies[next++] : null;
                        if (reply != null)
                            client.GetStream().Write(latin1.GetBytes(reply), 0, reply.Length);
                    }
                }
                listener.Stop();
            }) { IsBackground = true }.Start();
            return "TCPIP0::127.0.0.1::" + ((IPEndPoint)listener.LocalEndpoint).Port + "::SOCKET";
        }

        [Fact]
        public void GeneratorFetchesAgainAfterAnErrorReplyAndReadsZeroBytes()
        {
            Generator generator = new Generator(1);
            // The first fetch gets ERROR and returns -1. The second gets a block of 5 bytes in
            // which the zero byte is left out, so 4 bits, 0110, are written.
            generator.ConnectionString = Smw("ERROR\n", "#15" + "01\0" + "10\n");
            Assert.True(generator.OpenSession());

            Assert.Equal(-1, generator.Fetch(false, false, true, true, true));
            Assert.Equal(4, generator.Fetch(false, false, true, true, true));
            Assert.Equal("0110", Temp("s0.dat"));
            generator.CloseSession();
        }

        [Fact]
        public void IdentifyFindsTheInstrumentsAndNothingElse()
        {
            Compare comp = Bench();
            Compare.generator1.ConnectionString = Smx;
            Compare.analyzer.ConnectionString = Fsx;
            Assert.True(Compare.generator1.Identify());
            Assert.True(Compare.analyzer.Identify());

            Compare.analyzer.ConnectionString = Smx;
            Assert.False(Compare.analyzer.Identify());
            comp.simVisaConnectionString = "TCPIP0::127.0.0.1::5099::SOCKET";
            // Nothing listens on port 5099, so the simulation run ends with -1.
            Assert.Equal(-1, WorkingForm.Execute(comp));
        }
    }
}
