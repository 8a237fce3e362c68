/*
 * Records one bitstream file together with the generator and simulation settings it was made with,
 * so files are compared only when their settings agree. Settings are copied from a Compare object
 * for codeword 1 or 2, passed in explicitly, or marked unknown when only a file name is given.
 * sameSettings treats unknown settings as matching anything. Size is read from the file on disk by
 * the file-based constructors and passed in by the explicit one.
 */
using System;
using System.IO;

namespace LTE_Bitstream_Verification
{
    public class Subframe
    {
        private String file;
        /// <summary>
        /// The defaults below are never overwritten by the file-name-only constructor, which
        /// instead marks the settings as unknown.
        /// </summary>
        private bool unknownSettings = false;
        private int duplexing = 0;
        private int modulation = 0;
        private int numberRessourceBlocks = 1;
        private int transportBlockSize = 1500;
        private int redundancyVersionIndex = 0;
        private int irSoftBufferSize = 304000;
        private int ueid = 0;
        private Boolean scrambling = true;
        private int controlRegion = 2;
        private int mimoUsedAntennas = 0;
        private int mimoPrecodingScheme = 0;
        private int mimoNumberOfLayers = 2;
        private int mimoCodebookIndex = 0;
        private bool mimoCDD = false;
        private long size = 0;


        #region propertys

        public Boolean UnknownSettings
        {
            get { return unknownSettings; }
        }
        public String File
        {
            get { return file; }
        }

        public int Duplexing
        {
            get { return duplexing; }
        }

        public int Modulation
        {
            get { return modulation; }
        }

        public int NumberRessourceBlocks
        {
            get { return numberRessourceBlocks; }
        }

        public int TransportBlockSize
        {
            get { return transportBlockSize; }
        }

        public int RedundancyVersionIndex
        {
            get { return redundancyVersionIndex; }
        }

        public int IRSoftBufferSize
        {
            get { return irSoftBufferSize; }
        }

        public int ControlRegion
        {
            get { return controlRegion; }
        }

        public Boolean Scrambling
        {
            get { return scrambling; }
        }

        public int UEID
        {
            get { return ueid; }
        }

        public int MimoUsedAntennas
        {
            get { return mimoUsedAntennas; }
        }

        public int MimoPrecodingScheme
        {
            get { return mimoPrecodingScheme; }
        }

        public int MimoNumberOfLayers
        {
            get { return mimoNumberOfLayers; }
        }

        public int MimoCodebookIndex
        {
            get { return mimoCodebookIndex; }
        }

        public bool MimoCDD
        {
            get { return mimoCDD; }
        }

        public long Size
        {
            get { return size; }
        }

        /// <summary>
        /// Two codewords only for MIMO (antennas 1 or more) with precoding scheme 0 and at least
        /// two layers. For example, antennas 1, scheme 0 and 2 layers give 2, while scheme 1 or 1
        /// layer gives 1.
        /// </summary>
        public int Codewords
        {
            get
            {
                if (MimoUsedAntennas >= 1 && MimoPrecodingScheme == 0 && MimoNumberOfLayers >= 2)
                    return 2;
                else
                    return 1;
            }
        }
        #endregion propertys
        /// <summary>
        /// cw 1 takes the first codeword's modulation and any other value the second codeword's.
        /// All other settings are copied unchanged. FileInfo.Length throws if the file does not
        /// exist.
        /// </summary>
        public Subframe(String filename, Compare comp, int cw)
        {
            file = filename;
            duplexing = comp.genDuplexing;
            if (cw == 1)
                modulation = comp.genModulation;
            else
                modulation = comp.genMimoSecondCodewordModulation;
            numberRessourceBlocks = comp.genNumberRessourceBlocks;
            transportBlockSize = comp.simTransportBlockSize;
            redundancyVersionIndex = comp.simRedundancyVersionIndex;
            irSoftBufferSize = comp.simIRSoftBufferSize;
            controlRegion = comp.genControlRegion;
            scrambling = comp.genScrambling;
            ueid = comp.simUEID;
            mimoUsedAntennas = comp.genMimoNumberOfAntennas;
            mimoPrecodingScheme = comp.genMimoPrecodingScheme;
            mimoNumberOfLayers = comp.genMimoNumberOfLayers;
            mimoCodebookIndex = comp.genMimoCodebookIndex;
            mimoCDD = comp.genMimoCDD;
            size = (new FileInfo(filename)).Length;
            unknownSettings = false;
        }
        /// <summary>
        /// The int size is widened into the long field, so sizes are limited to the int range on
        /// this path.
        /// </summary>
        public Subframe(String filename, int dupl, int mod, int nrb, int tbs, int rvi, int isbs, int cr, bool scr, int uid, int mna, int mps, int mnl, int mci, bool mcd, int size)
        {
            file = filename;
            duplexing = dupl;
            modulation = mod;
            numberRessourceBlocks = nrb;
            transportBlockSize = tbs;
            redundancyVersionIndex = rvi;
            irSoftBufferSize = isbs;
            controlRegion = cr;
            scrambling = scr;
            ueid = uid;
            mimoUsedAntennas = mna;
            mimoPrecodingScheme = mps;
            mimoNumberOfLayers = mnl;
            mimoCodebookIndex = mci;
            mimoCDD = mcd;
            this.size = size;
            unknownSettings = false;
        }
        /// <summary>
        /// Only the name and length are known, so unknownSettings makes sameSettings accept any
        /// partner.
        /// </summary>
        public Subframe(String filename)
        {
            file = filename;
            size = (new FileInfo(filename)).Length;
            unknownSettings = true;
        }

        /// <summary>
        /// Returns true as soon as either side has unknown settings. Otherwise fields are compared
        /// only as far as this object's values make them relevant: UEID only with scrambling,
        /// nothing MIMO-related when antennas is 0, and no layers, codebook or CDD when precoding
        /// scheme is 1. For example, two TXD subframes with 2 and 4 layers still match.
        /// </summary>
        public Boolean sameSettings(Subframe other)
        {
            bool val = true;
            if (UnknownSettings || other.UnknownSettings)
                return true;
            val = val && Duplexing == other.Duplexing;
            val = val && Modulation == other.Modulation;
            val = val && NumberRessourceBlocks == other.NumberRessourceBlocks;
            val = val && TransportBlockSize == other.TransportBlockSize;
            val = val && RedundancyVersionIndex == other.RedundancyVersionIndex;
            val = val && IRSoftBufferSize == other.IRSoftBufferSize;
            val = val && ControlRegion == other.ControlRegion;
            val = val && Scrambling == other.Scrambling;
            if (Scrambling)
                val = val && UEID == other.UEID;
            val = val && MimoUsedAntennas == other.MimoUsedAntennas;
            if (MimoUsedAntennas == 0)
                return val;
            val = val && MimoPrecodingScheme == other.MimoPrecodingScheme;
            if (MimoPrecodingScheme == 1)
                return val;
            val = val && MimoNumberOfLayers == other.MimoNumberOfLayers;
            val = val && MimoCodebookIndex == other.MimoCodebookIndex;
            val = val && MimoCDD == other.MimoCDD;
            return val;
        }
    }
}
