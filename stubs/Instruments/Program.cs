// Stand-in for the two instruments that the program drives over VISA, which are not on these
// machines: a signal generator (SMx) and a signal analyzer (FSx), each a SCPI server on a socket of
// 127.0.0.1. It keeps what src/Generator.cs and src/Analyzer.cs send and answers only what they
// ask. Started by stubs/bench.
//
// Arguments, each optional: smx=SMW|SMU fsx=FSW|FSV|... smxport=5025 fsxport=5026
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Instruments
{
    /// <summary>
    /// One SCPI instrument. Commands end in '\n', several in one line are split at ';', and only
    /// queries answer. All instruments share one lock, since the FSx reads the SMx's signal.
    /// </summary>
    abstract class Instrument
    {
        public static readonly object Lock = new object();
        protected readonly string model;

        protected Instrument(string model)
        {
            this.model = model;
        }

        /// <summary>
        /// Handles one command; header upper case, without a leading ':' or "SOURCE:". Returns
        /// the reply of a query, or null.
        /// </summary>
        protected abstract string Command(string header, string value);

        protected static string RandomBits(Random random, int count)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < count; i++)
                sb.Append(random.Next(2) == 0 ? '0' : '1');
            return sb.ToString();
        }

        public string Handle(string command)
        {
            int space = command.IndexOf(' ');
            string header = (space < 0 ? command : command.Substring(0, space)).ToUpperInvariant().TrimStart(':');
            string value = space < 0 ? "" : command.Substring(space + 1).Trim();
            if (header.StartsWith("SOURCE:"))
                header = header.Substring(7);
            switch (header)
            {
                case "*IDN?": return "Instrument stand-in," + model + ",000000,1.0";
                // Every operation completes at once, so the operation complete bit is always set.
                case "*ESR?": return "1";
                default: return Command(header, value);
            }
        }

        public void Serve(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Session(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        void Session(TcpClient client)
        {
            Encoding latin1 = Encoding.GetEncoding(28591);
            using (client)
            using (StreamReader reader = new StreamReader(client.GetStream(), latin1))
            using (StreamWriter writer = new StreamWriter(client.GetStream(), latin1))
            {
                string line;
                try
                {
                    while ((line = reader.ReadLine()) != null)
                    {
                        foreach (string part in line.Split(';'))
                        {
                            string reply;
                            if (part.Trim() == "")
                                continue;
                            lock (Lock)
                            {
                                reply = Handle(part.Trim());
                            }
                            if (reply != null)
                            {
                                writer.Write(reply + "\n");
                                writer.Flush();
                            }
                        }
                    }
                }
                catch (IOException)
                {
                }
            }
        }
    }

    /// <summary>
    /// The signal generator: keeps the EUTRA settings, logs the PDSCH bits of each codeword when
    /// the baseband is switched on, and serves the log files by name.
    /// </summary>
    class SignalGenerator : Instrument
    {
        readonly Dictionary<string, string> settings = new Dictionary<string, string>();
        readonly Dictionary<string, string> files = new Dictionary<string, string>();

        /// <summary>The bits of each codeword, while OUTPut1 carries them to the FSx.</summary>
        public List<string> Signal = new List<string>();
        public int SignalSubframe;
        public bool SignalOn;
        List<string> logged = new List<string>();
        int loggedSubframe;

        public SignalGenerator(string model) : base(model)
        {
        }

        string Setting(string header, string def)
        {
            string value;
            return settings.TryGetValue(header, out value) ? value.Trim('\'') : def;
        }

        static int BitsPerSymbol(string modulation)
        {
            switch (modulation)
            {
                case "QAM16": return 4;
                case "QAM64": return 6;
                default: return 2;
            }
        }

        /// <summary>
        /// FNV-1a over all EUTRA settings and the codeword, so that the same settings give the
        /// same bits and any change gives others.
        /// </summary>
        int Seed(int codeword)
        {
            List<string> keys = new List<string>(settings.Keys);
            keys.Sort(StringComparer.Ordinal);
            uint hash = 2166136261;
            foreach (string key in keys)
                if (key.StartsWith("BB:EUTRA:"))
                    foreach (char c in key + "=" + settings[key] + "\n")
                        hash = (hash ^ c) * 16777619;
            hash = (hash ^ (uint)codeword) * 16777619;
            return (int)hash;
        }

        void Log()
        {
            bool fdd = Setting("BB:EUTRA:DUPLEXING", "FDD") == "FDD";
            string sub = "BB:EUTRA:DL:SUBF" + (fdd ? 1 : 4) + ":";
            int codewords = int.Parse(Setting(sub + "ALLOC1:CODWORDS", "1"));
            int bits = int.Parse(Setting(sub + "ALLOC1:RBCOUNT", "1")) * 12 * (14 - int.Parse(Setting(sub + "ENCC:PCFICH:CREGION", "2")));
            bool mimo = settings.ContainsKey("BB:EUTRA:DL:MIMO:CONF");

            logged = new List<string>();
            loggedSubframe = fdd ? 1 : 4;
            for (int cw = 0; cw < codewords; cw++)
            {
                string modulation = codewords == 2 ? Setting(sub + "ALLOC1:CW" + (cw + 1) + ":MODULATION", "QPSK") : Setting(sub + "ALLOC1:MODULATION", "QPSK");
                logged.Add(RandomBits(new Random(Seed(cw)), bits * BitsPerSymbol(modulation)));
            }

            if (Setting("BB:EUTRA:LOGGEN:STATE", "OFF") != "ON")
                return;
            string prefix = Setting("BB:EUTRA:LOGGEN:OUTPUT", "") + Setting("BB:EUTRA:LOGGEN:LFP", "") + "_"
                + (model.Contains("SMW") && mimo ? "CC0_" : "") + "F000_SF" + loggedSubframe + "_PDSCH_ALL001_";
            for (int cw = 0; cw < codewords; cw++)
            {
                if (Setting("BB:EUTRA:LOGGEN:DL:LOGPOINT5", "OFF") == "ON")
                    files[prefix + "PT05_CW" + cw + "_CBCON.dat"] = logged[cw];
                if (Setting("BB:EUTRA:LOGGEN:DL:LOGPOINT6", "OFF") == "ON")
                    files[prefix + "PT06_CW" + cw + "_SCR.dat"] = logged[cw];
            }
        }

        protected override string Command(string header, string value)
        {
            switch (header)
            {
                case "*RST":
                    settings.Clear();
                    SignalOn = false;
                    return null;
                case "BB:EUTRA:STATE":
                    if (value == "ON")
                        Log();
                    return null;
                case "OUTPUT1:STATE":
                    SignalOn = value == "ON";
                    Signal = logged;
                    SignalSubframe = loggedSubframe;
                    return null;
                case "MMEMORY:DATA?":
                    string bits;
                    if (!files.TryGetValue(value.Trim('\''), out bits))
                        return "#10";
                    return "#" + bits.Length.ToString().Length + bits.Length + bits;
                default:
                    if (!header.EndsWith("?") && !header.StartsWith("*"))
                        settings[header] = value;
                    return null;
            }
        }
    }

    /// <summary>
    /// The signal analyzer: its trace holds a block of subframe 0, then, while the SMx's
    /// signal is on, a block for each codeword with the SMx's bits.
    /// </summary>
    class SignalAnalyzer : Instrument
    {
        readonly SignalGenerator smx;
        readonly Random random = new Random();

        public SignalAnalyzer(string model, SignalGenerator smx) : base(model)
        {
            this.smx = smx;
        }

        static string Block(int subframe, int codeword, string bits)
        {
            // Subframe, allocation, codeword, modulation, number of bits, then the bits.
            return subframe + ",0," + codeword + ",0," + bits.Length + "," + string.Join(",", bits.ToCharArray());
        }

        protected override string Command(string header, string value)
        {
            if (header != "TRACE:DATA?")
                return null;
            List<string> blocks = new List<string>();
            blocks.Add(Block(0, 1, RandomBits(random, 24)));
            if (smx.SignalOn)
                for (int cw = 0; cw < smx.Signal.Count; cw++)
                    blocks.Add(Block(smx.SignalSubframe, cw + 1, smx.Signal[cw]));
            return string.Join(",", blocks.ToArray());
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            options["smx"] = "SMW";
            options["fsx"] = "FSW";
            options["smxport"] = "5025";
            options["fsxport"] = "5026";
            foreach (string arg in args)
            {
                string[] kv = arg.Split(new char[] { '=' }, 2);
                if (kv.Length != 2 || !options.ContainsKey(kv[0].ToLowerInvariant()))
                {
                    Console.Error.WriteLine("usage: Instruments [smx=SMW|SMU] [fsx=FSW|FSV|...] [smxport=N] [fsxport=N]");
                    Environment.Exit(2);
                }
                options[kv[0].ToLowerInvariant()] = kv[1];
            }

            SignalGenerator smx = new SignalGenerator(options["smx"].ToUpperInvariant());
            smx.Serve(int.Parse(options["smxport"]));
            new SignalAnalyzer(options["fsx"].ToUpperInvariant(), smx).Serve(int.Parse(options["fsxport"]));
            Console.WriteLine(options["smx"] + " on 127.0.0.1:" + options["smxport"] + ", " + options["fsx"] + " on 127.0.0.1:" + options["fsxport"]);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
