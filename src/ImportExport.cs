using System;
using System.IO;
using System.Text;

namespace LTE_Bitstream_Verification
{
    /// <summary>
    /// Daten importieren und exportieren. Verwendetes Dateiformat (.lbc)
    /// </summary>
    public class ImportExport
    {
        /// <summary>
        /// The header line is the header text plus the version; the loader reads any line that
        /// begins with this text but carries another version as a file in a different format.
        /// </summary>
        private const string fileHeader = "SELTEZO LTE Bitstream Verification File, Format Version ";
        private const string fileHeader_Version = "1.01";

        /// <summary>
        /// Speichert ein Subframe in eine .lbc Datei. (Bits werden als Text gespeichert. Dadurch wird es etwas größer, lässt sich aber leichter einlesen.)
        /// </summary>
        /// <param name="filename">Datei</param>
        /// <param name="comp">Subframes (SimData, MeasData)</param>
        /// <param name="sim">true => SimData, false => MeasData</param>
        /// <returns>Wahr wenn erfolgreich</returns>
        public static bool saveToFile(string filename, Compare comp, bool sim)
        {
            try
            {
                // Line order below is the file format: loadFromFile reads the same fields in the
                // same order, so both methods must change together.
                StreamWriter sw = new StreamWriter(filename);

                //erste Zeile mit Dateikopf und Versionsnummer
                sw.WriteLine(fileHeader + fileHeader_Version);

                //alle Infos zum Subframe
                Subframe s;
                if (sim)
                { s = comp.SimData; }
                else
                { s = comp.MeasData; }
                sw.WriteLine(s.Duplexing);
                sw.WriteLine(s.Modulation);
                sw.WriteLine(s.NumberRessourceBlocks);
                sw.WriteLine(s.TransportBlockSize);
                sw.WriteLine(s.RedundancyVersionIndex);
                sw.WriteLine(s.IRSoftBufferSize);
                sw.WriteLine(s.ControlRegion);
                // Booleans are written as "1"/"0"; the loader only tests whether the line starts
                // with "1".
                if (s.Scrambling)
                    sw.WriteLine("1");
                else
                    sw.WriteLine("0");
                sw.WriteLine(s.UEID);
                sw.WriteLine(s.MimoUsedAntennas);
                sw.WriteLine(s.MimoPrecodingScheme);
                sw.WriteLine(s.MimoNumberOfLayers);
                sw.WriteLine(s.MimoCodebookIndex);
                if (s.MimoCDD)
                    sw.WriteLine("1");
                else
                    sw.WriteLine("0");

                // The stated size is written separately; the loader counts the bits it actually
                // reads rather than relying on this value.
                sw.WriteLine(s.Size);

                //Subframedaten
                StreamReader sr = new StreamReader(s.File, new UTF8Encoding());
                char[] input = new char[32];
                int n;
                do
                {
                    // The subframe file is copied in 32-character chunks, one chunk per line. The
                    // loop stops on the first short or empty chunk, which marks end of file.
                    n = sr.ReadBlock(input, 0, 32);
                    if (n > 0)
                        sw.WriteLine(new string(input).Substring(0, n));
                }
                while (n == 32);

                // An empty line ends the bit block; the loader reads lines until it finds an empty
                // one.
                sw.WriteLine();

                //close subframe reader
                sr.Close();

                // The second codeword is written whenever at least one antenna is used; the loader
                // reads it back under the same condition.
                if (s.MimoUsedAntennas >= 1)
                {
                    if (sim)
                    { s = comp.SimDataCW2; }
                    else
                    { s = comp.MeasDataCW2; }

                    // A side without its second codeword, as after an import that failed part
                    // way, cannot be written in full.
                    if (s == null)
                    { sw.Close(); return false; }

                    //Modulation
                    sw.WriteLine(s.Modulation);

                    //Size
                    sw.WriteLine(s.Size);

                    //Subframedaten
                    sr = new StreamReader(s.File, new UTF8Encoding());
                    char[] input2 = new char[32];
                    int n2;
                    do
                    {
                        n2 = sr.ReadBlock(input2, 0, 32);
                        if (n2 > 0)
                            sw.WriteLine(new string(input2).Substring(0, n2));
                    }
                    while (n2 == 32);

                    sw.WriteLine();

                    //close subframe reader
                    sr.Close();
                }

                //close file writer
                sw.Close();
            }
            catch (IOException)
            { return false; }

            return true;
        }

        /// <summary>
        /// Lädt einen Subframe aus einer .lbc Datei (mit Bits als Text).
        /// </summary>
        /// <param name="filename">Datei</param>
        /// <param name="comp">Zum hinzufügen des Subframe</param>
        /// <param name="sim">true => SimData, false => MeasData</param>
        /// <returns>Anzahl der geladenen Bits wenn erfolgreich, -1 wenn Fehler beim Datei öffnen, -2 wenn Fehler oder leeren Subframe beim einlesen, -3 wenn ältere Version erkannt.</returns>
        public static int loadFromFile(string filename, Compare comp, bool sim)
        {
            // size starts at -1 so that size + 1 is the count of bits read; it stays at -1,
            // meaning no bits, when nothing was loaded.
            int size = -1;
            try
            {
                StreamReader sr = new StreamReader(filename);
                StreamWriter sw = null;

                try
                {
                    string temp;

                    //file header check
                    string firstLine = sr.ReadLine();
                    // ReadLine returns null for an empty file; the catch below takes that as a
                    // wrong format.
                    if (!firstLine.Equals(fileHeader + fileHeader_Version))
                    {
                        //older version?
                        sr.Close();
                        // A matching header text with a different version returns -3 and loads
                        // nothing.
                        if (firstLine.StartsWith(fileHeader))
                        {
                            return -3;
                        }
                        else
                        {
                            //must be an older file, reload from start
                            sr = new StreamReader(filename);

                            //load subframe
                            if (sim)
                            { temp = Compare.path + "\\temp\\s0.dat"; }
                            else
                            { temp = Compare.path + "\\temp\\m0.dat"; }
                            sw = new StreamWriter(temp, false, new UTF8Encoding());
                            char[] input = new char[32];
                            int n;
                            do
                            {
                                n = sr.ReadBlock(input, 0, 32);
                                //write bits
                                for (int i = 0; i < n; i++)
                                {
                                    if (input[i] == '0' || input[i] == '1')
                                    {
                                        sw.Write(input[i]);
                                        size++;
                                    }
                                }
                            }
                            while (n == 32);

                            //close files
                            sw.Close(); sr.Close();

                            //kann die Datei genutzt werden?
                            if (sim)
                                comp.SimData = new Subframe(temp);
                            else
                                comp.MeasData = new Subframe(temp);

                            // The Subframe is assigned before this check, so a legacy file with no
                            // bits still replaces the current data while -2 is returned.
                            if (size == -1)
                            { return -2; }

                            return size + 1;
                        }
                    }

                    int td, ml, nrb, tbs, rvi, irsbs, crs, ueid, ant, pcs, no_layers, cbi,size2;
                    bool scrambling, cdd;
                    //subframe info
                    td = int.Parse(sr.ReadLine());
                    ml = int.Parse(sr.ReadLine());
                    nrb = int.Parse(sr.ReadLine());
                    tbs = int.Parse(sr.ReadLine());
                    rvi = int.Parse(sr.ReadLine());
                    irsbs = int.Parse(sr.ReadLine());
                    crs = int.Parse(sr.ReadLine());
                    scrambling = sr.ReadLine().StartsWith("1");

                    ueid = int.Parse(sr.ReadLine());
                    ant = int.Parse(sr.ReadLine());
                    pcs = int.Parse(sr.ReadLine());
                    no_layers = int.Parse(sr.ReadLine());
                    cbi = int.Parse(sr.ReadLine());
                    cdd = sr.ReadLine().StartsWith("1");

                    //Größe des Subframes
                    size2 = int.Parse(sr.ReadLine());

                    //load subframe
                    if (sim)
                    { temp = Compare.path + "\\temp\\s0.dat"; comp.SimData = new Subframe(temp, td, ml, nrb, tbs, rvi, irsbs, crs, scrambling, ueid, ant, pcs, no_layers, cbi, cdd, size2); }
                    else
                    { temp = Compare.path + "\\temp\\m0.dat"; comp.MeasData = new Subframe(temp, td, ml, nrb, tbs, rvi, irsbs, crs, scrambling, ueid, ant, pcs, no_layers, cbi, cdd, size2); }
                    sw = new StreamWriter(temp, false, new UTF8Encoding());

                    temp = sr.ReadLine();
                    // The bit block ends at the first empty line. If that line is missing,
                    // ReadLine returns null at end of file and the catch below returns -2.
                    while (!temp.Equals(""))
                    {
                        // size adds up the characters of every line; the CW2 bits below are added
                        // to the same total, so the return value covers both codewords.
                        size += temp.Length;
                        sw.Write(temp);
                        temp = sr.ReadLine();
                    }

                    //close writer
                    sw.Close();

                    //load 2nd Subframe for MIMO?
                    if (ant >= 1)
                    {
                        ml = int.Parse(sr.ReadLine());//ml
                        size2 = int.Parse(sr.ReadLine());

                        //load subframe
                        if (sim)
                        { temp = Compare.path + "\\temp\\s1.dat"; comp.SimDataCW2 = new Subframe(temp, td, ml, nrb, tbs, rvi, irsbs, crs, scrambling, ueid, ant, pcs, no_layers, cbi, cdd, size2); }
                        else
                        { temp = Compare.path + "\\temp\\m1.dat"; comp.MeasDataCW2 = new Subframe(temp, td, ml, nrb, tbs, rvi, irsbs, crs, scrambling, ueid, ant, pcs, no_layers, cbi, cdd, size2); }
                        sw = new StreamWriter(temp, false, new UTF8Encoding());

                        temp = sr.ReadLine();
                        while (!temp.Equals(""))
                        {
                            size += temp.Length;
                            sw.Write(temp);
                            temp = sr.ReadLine();
                        }

                        //close writer
                        sw.Close();
                    }
                    else
                    {
                        if (sim)
                        { comp.SimDataCW2 = null; }
                        else
                        { comp.MeasDataCW2 = null; }
                    }

                    sr.Close();
                }
                // A file that ends early gives null lines, on which int.Parse throws
                // ArgumentNullException and the string calls NullReferenceException.
                catch (Exception e) when (e is FormatException || e is ArgumentNullException || e is NullReferenceException)
                { if (sw != null) sw.Close(); sr.Close(); return -2; }
            }
            catch (IOException)
            { return -1; }

            return size + 1;
        }
    }
}
