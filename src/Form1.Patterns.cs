using System;
using System.Windows.Forms;

namespace Road_Rash_2_Bike_Editor_V10
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The image that Patch1_Click writes into: the opened image itself, or the patched copy.
        /// </summary>
        private string file;

        // Placeholder signatures: the genuine image's bytes are not part of this source, so each
        // one is a distinct stand-in, no longer than the gap to the nearest value after it. The
        // stand-in image in stubs/ is laid out around these same bytes.
        private byte[] accelTopSpeedPattern = { 0xA7, 0x3C, 0x51, 0x01 };
        private byte[] infNitroPattern = { 0xA7, 0x3C, 0x51, 0x02 };
        private byte[] nitroBoostPattern = { 0xA7, 0x3C, 0x51, 0x03 };
        private byte[] bikeColorPattern = { 0xA7, 0x3C, 0x51, 0x04 };
        private byte[] musicPattern = { 0xA7, 0x3C, 0x51, 0x05 };
        private byte[] cpuTempSpeedPattern = { 0xA7, 0x3C, 0x51, 0x06 };
        private byte[] prizeMoneyPattern = { 0xA7, 0x3C, 0x51, 0x07 };
        private byte[] prizeMoneyMultiplierWeaponsPattern = { 0xA7, 0x3C, 0x51, 0x08 };
        private byte[] startingMoneyLevelPattern = { 0xA7, 0x3C, 0x51, 0x09 };
        private byte[] repairFinePattern = { 0xA7, 0x3C, 0x51, 0x0A };
        private byte[] walkingSpeedPattern = { 0xA7, 0x3C, 0x51, 0x0B };
        private byte[] bikeCrashDistancePattern = { 0xA7, 0x3C, 0x51, 0x0C };
        private byte[] bikeDamagePattern = { 0xA7, 0x3C, 0x51, 0x0D };
        private byte[] playerHealthPattern = { 0xA7, 0x3C, 0x51, 0x0E };
        private byte[] noCopsRacingPattern = { 0xA7, 0x3C, 0x51, 0x0F };
        private byte[] straightTracksPattern = { 0xA7, 0x3C, 0x51, 0x10 };
        private byte[] masterCodePattern = { 0xA7, 0x3C, 0x51, 0x11 };

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Index of the first match of pattern in data at or after start, or -1 when there is none.
        /// </summary>
        private int PatternAt(byte[] data, byte[] pattern, int start)
        {
            for (int i = Math.Max(start, 0); i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The image holds big-endian words; BinaryReader and BinaryWriter use little-endian.
        /// </summary>
        private ushort ReverseBytes16(ushort value)
        {
            return (ushort)((value >> 8) | (value << 8));
        }

        private uint ReverseBytes32(uint value)
        {
            return (value >> 24) | ((value >> 8) & 0xFF00) | ((value << 8) & 0xFF0000) | (value << 24);
        }
    }
}
