/*
 * Fills the form's current-bike controls with values read from the ROM file chosen in the open
 * dialog. The click handler loads the whole file into a byte array and searches it with PatternAt
 * for byte patterns. A BinaryReader on the same file then reads values at fixed offsets from each
 * match: single bytes for acceleration, handling and nitro, and 16-bit values passed through
 * ReverseBytes16 and divided by 100 for top speeds. Two more flag bytes set the infinite-nitro and
 * nitro-top-speed checkboxes, and the improvement checkbox changes the offset used for the first
 * flag. If any search fails, the remaining reads stop and controls already filled keep their new
 * values.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Road_Rash_2_Bike_Editor_V10
{
    public partial class Form1 : Form
    {
        #region Event Handlers

        #region Bike Presets

        /// <summary>
        /// Press the preset current button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void presetCurrentButton_Click(object sender, EventArgs e)
        {
            // Checks if the text box is blank
            if (string.IsNullOrEmpty(this.textBox1.Text))
            {
                // Show message box error when trying to open a bike without the ROM being open first.
                MessageBox.Show("Open your Road Rash 2 ROM first", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Nothing is read when textBox1 is empty; a non-empty textBox1 is taken to mean
                // ofd.FileName names a readable ROM.
                return;
            }

            // The reader and the byte array both come from ofd.FileName, so offsets found in the
            // array are valid stream positions for the reader.
            using (BinaryReader reader = new BinaryReader(File.OpenRead(this.ofd.FileName)))
            {
                // Read the bytes of the ROM file to 
                // set the values of our acceleration and top speed numerical up downs according to the pattern.
                byte[] rom = File.ReadAllBytes(this.ofd.FileName);
                int index = 0;
                // This loop runs exactly once; it exists so that each failed search can use break
                // to skip every read after it.
                for (int i = 0; i < 1; i++)
                {
                    // Each search restarts from 0 with the same pattern and array, so every repeat
                    // finds the same first match as this one.
                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    // PatternAt returns a negative value when the pattern is not found, and
                    // nothing further is read in that case.
                    if (index < 0)
                    {
                        break;
                    }

                    // The six acceleration bytes sit two apart, ending just before the speeds.
                    // With a match at 1000 they are read from 953, 955, 957, 959, 961 and 963.
                    reader.BaseStream.Position = index - 47;
                    // Setting a NumericUpDown Value outside its Minimum and Maximum throws, so
                    // each control's range must cover a full byte read here.
                    this.accel1NUD.Value = reader.ReadByte();

                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    reader.BaseStream.Position = index - 45;
                    this.accel2NUD.Value = reader.ReadByte();

                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    reader.BaseStream.Position = index - 43;
                    this.accel3NUD.Value = reader.ReadByte();

                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    reader.BaseStream.Position = index - 41;
                    this.accel4NUD.Value = reader.ReadByte();

                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    reader.BaseStream.Position = index - 39;
                    this.accel5NUD.Value = reader.ReadByte();

                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    reader.BaseStream.Position = index - 37;
                    this.accel6NUD.Value = reader.ReadByte();

                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    reader.BaseStream.Position = index - 36;
                    // Speeds are 16-bit and packed back to back from index-36 to index-26. With a
                    // match at 1000, speed1 spans 964 to 965 and speed6 spans 974 to 975.
                    // ReadUInt16 reads little-endian, and ReverseBytes16 is applied to that value
                    // before the division by 100.
                    this.speed1NUD.Value = ReverseBytes16(reader.ReadUInt16()) / 100;

                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    reader.BaseStream.Position = index - 34;
                    this.speed2NUD.Value = ReverseBytes16(reader.ReadUInt16()) / 100;

                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    reader.BaseStream.Position = index - 32;
                    this.speed3NUD.Value = ReverseBytes16(reader.ReadUInt16()) / 100;

                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    reader.BaseStream.Position = index - 30;
                    this.speed4NUD.Value = ReverseBytes16(reader.ReadUInt16()) / 100;

                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    reader.BaseStream.Position = index - 28;
                    this.speed5NUD.Value = ReverseBytes16(reader.ReadUInt16()) / 100;

                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    reader.BaseStream.Position = index - 26;
                    this.speed6NUD.Value = ReverseBytes16(reader.ReadUInt16()) / 100;

                    // Set the numeric up down controls from the offsets found by our pattern search.
                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    // The handling and nitro bytes lie well before the same match, at index-409,
                    // -407, -406, -403 and -399. With a match at 1000 they are read from 591, 593,
                    // 594, 597 and 601.
                    reader.BaseStream.Position = index - 409;
                    this.handling1ReboundNUD.Value = reader.ReadByte();

                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    reader.BaseStream.Position = index - 407;
                    this.handling2ResponseNUD.Value = reader.ReadByte();

                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    reader.BaseStream.Position = index - 406;
                    this.handling3TurningNUD.Value = reader.ReadByte();

                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    reader.BaseStream.Position = index - 403;
                    this.handling4TractionNUD.Value = reader.ReadByte();

                    index = 0;
                    index = this.PatternAt(rom, this.accelTopSpeedPattern, index);
                    if (index < 0)
                    {
                        break;
                    }

                    reader.BaseStream.Position = index - 399;
                    this.nitroNUD.Value = reader.ReadByte();

                    index = 0;
                    // The infinite-nitro flag is located by its own pattern rather than by the
                    // acceleration/top speed match.
                    index = this.PatternAt(rom, this.infNitroPattern, index);
                    if (index < 0)
                    {
                        break;
                    }
                    reader.BaseStream.Position = index + 17;
                    //Road Rash 2 Improvement Mod Support
                    if (this.improvementChkBox.Checked)
                    {
                        // With the improvement mod checked, the flag is read 14 bytes further on,
                        // at index+31 instead of index+17.
                        reader.BaseStream.Position = index + 31;
                    }
                    var infNitroEnabler = reader.ReadByte();
                    // Only the values 0x60 and 0x53 change the checkbox; any other byte leaves its
                    // previous state unchanged.
                    if (infNitroEnabler == 0x60)
                    {
                        this.infNitroChkBox.Checked = true;
                    }
                    if (infNitroEnabler == 0x53)
                    {
                        this.infNitroChkBox.Checked = false;
                    }

                    index = 0;
                    // The nitro top speed flag uses a third pattern, with the byte read 137 bytes
                    // before its match.
                    index = this.PatternAt(rom, this.nitroBoostPattern, index);
                    if (index < 0)
                    {
                        break;
                    }
                    reader.BaseStream.Position = index - 137;
                    var toggleNitroTopSpeed = reader.ReadByte();
                    // As with the nitro flag, 0xE4 checks and 0xE6 clears the box, and any other
                    // byte leaves it unchanged.
                    if (toggleNitroTopSpeed == 0xE4)
                    {
                        this.nitroTopSpeedChkBox.Checked = true;
                    }
                    if (toggleNitroTopSpeed == 0xE6)
                    {
                        this.nitroTopSpeedChkBox.Checked = false;
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
