/*
 * Loads bike, CPU, money and gameplay settings from a Road Rash 2 Genesis ROM into the form's
 * controls. It also offers three buttons that fill the player-bike controls with fixed preset
 * values. Open_Click first checks a version word near the start of the file. It then reads the
 * whole file into a byte array and, for each setting, finds a byte pattern with PatternAt and
 * reads at a fixed offset from that match through a BinaryReader on the same file. The preset
 * handlers only set NumericUpDown values and read nothing from the ROM.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace Road_Rash_2_Bike_Editor_V10
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Loads every setting of the chosen ROM into the form. The version word at 390 and the
        /// improvement word at 300 are read first, so later reads can depend on improvementChkBox.
        /// Each value is then found by searching rom for a known pattern and reading at a signed
        /// offset from the match. Check boxes are driven by comparing the byte or word read against
        /// two known values.
        /// </summary>
        private void Open_Click(object sender, EventArgs e)
        {
            if (ofd.ShowDialog() != DialogResult.OK) { return; } ///Opens the open file dialog & checks to make sure you select something before open
            // These two boxes are set only when a check below matches, so they are cleared first;
            // otherwise a Japan or improvement ROM opened earlier would leave them checked for the
            // next one.
            japanChkBox.Checked = false; improvementChkBox.Checked = false;
            // The reader stays open for the whole load and is disposed by the using block on every
            // early return as well.
            using (BinaryReader reader = new BinaryReader(File.OpenRead(ofd.FileName)))
            {
                reader.BaseStream.Position = 390; ///Open the ROM file
                // Offsets are counted from byte 0 of the file, so a copier header in front of the
                // data would shift every position and fail this check. The value goes through
                // ReverseBytes32 before it is compared with the constants below.
                uint romCheck = ReverseBytes32(reader.ReadUInt32()); ///Verify its a supported ROM (need to remove the header with tools if its SMD) 
                if (romCheck == 0x30343936 || romCheck == 0x30363134) ///Check to see if the ROM is a supported version (0x30363134 is Japan)
                {
                    if (romCheck == 0x30363134) { japanChkBox.Checked = true; } ///If its a Japan ROM check the Japan Version Check Box
                    // The improvement word is read only once the version check has passed, and it
                    // must be known before the nitro read further down, whose offset depends on
                    // it.
                    reader.BaseStream.Position = 300; romCheck = ReverseBytes32(reader.ReadUInt32());
                    if (romCheck == 0x494D5052) ///Improvement Pack is installed
                    {
                        improvementChkBox.Checked = true;
                    }
                    // The path is shown only for a supported ROM; the else branch below clears it
                    // instead.
                    textBox1.Text = ofd.FileName;
                    MessageBox.Show("Have successfully opened your Road Rash 2 ROM and will now load all the values from the ROM.", "Important!", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // rom and the reader's stream are the same file from byte 0, so an index found
                    // in rom is also a valid stream Position; patterns are searched in the array
                    // and values are read through the reader.
                    byte[] rom = File.ReadAllBytes(ofd.FileName);
                    int index = 0;
                    ///// Stats Section //////
                    for (int i = 0; i < 1; i++) ///All of the ACCEL MPH & INFO PATTERNS
                    {
                        // The loop body runs once. Each block resets index to 0 and searches from
                        // the start of rom, so the same pattern gives the same match every time. A
                        // negative result means the pattern was not found and ends the load there:
                        // controls filled before that point keep their new values, and all later
                        // ones keep whatever they showed before.
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        // The six acceleration bytes sit 2 bytes apart, from 47 down to 37 bytes
                        // before the match. Assigning a NumericUpDown a value outside its Minimum
                        // and Maximum throws, so each control's range must cover the bytes a ROM
                        // can hold.
                        reader.BaseStream.Position = index - 47; accel1NUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 45; accel2NUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 43; accel3NUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 41; accel4NUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 39; accel5NUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 37; accel6NUD.Value = reader.ReadByte();
                        ///All of the TOP SPEED MPH & INFO PATTERNS
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        // Top speeds are 16-bit words 2 bytes apart, from 36 to 26 bytes before
                        // the match. They are turned by ReverseBytes16 and divided by 100 with
                        // integer division, so a stored 12050 shows as 120 and the remainder is
                        // dropped.
                        reader.BaseStream.Position = index - 36; speed1NUD.Value = ReverseBytes16(reader.ReadUInt16()) / 100;
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 34; speed2NUD.Value = ReverseBytes16(reader.ReadUInt16()) / 100;
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 32; speed3NUD.Value = ReverseBytes16(reader.ReadUInt16()) / 100;
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 30; speed4NUD.Value = ReverseBytes16(reader.ReadUInt16()) / 100;
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 28; speed5NUD.Value = ReverseBytes16(reader.ReadUInt16()) / 100;
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 26; speed6NUD.Value = ReverseBytes16(reader.ReadUInt16()) / 100;
                        /// Handling Bytes
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        // The four handling bytes and the nitro byte are spaced unevenly, at 409,
                        // 407, 406, 403 and 399 bytes before the match; each is a single byte
                        // shown as is.
                        reader.BaseStream.Position = index - 409; handling1ReboundNUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 407; handling2ResponseNUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 406; handling3TurningNUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 403; handling4TractionNUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 399; nitroNUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, infNitroPattern, index);
                        if (index < 0) { return; }
                        // The nitro flag is 17 bytes past its pattern in a plain ROM but 31 bytes
                        // past it when the improvement pack was detected above.
                        reader.BaseStream.Position = index + 17; if (improvementChkBox.Checked == true) { reader.BaseStream.Position = index + 31; }
                        byte nitroCheck = reader.ReadByte();
                        // Only these two bytes change the box; any other byte leaves it as the
                        // previous ROM left it.
                        if (nitroCheck == 0x60) { infNitroChkBox.Checked = true; }
                        if (nitroCheck == 0x53) { infNitroChkBox.Checked = false; }
                        index = 0; index = PatternAt(rom, nitroBoostPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 137;
                        byte nitroBoostCheck = reader.ReadByte();
                        // The nitro top speed flag lies 137 bytes before nitroBoostPattern. As
                        // with the other flags, a byte other than 0xE4 or 0xE6 leaves the box
                        // unchanged.
                        if (nitroBoostCheck == 0xE4) { nitroTopSpeedChkBox.Checked = true; }
                        if (nitroBoostCheck == 0xE6) { nitroTopSpeedChkBox.Checked = false; }
                        /// Bike Color PATTERN
                        index = 0; index = PatternAt(rom, bikeColorPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 27;
                        // A 0xF5 at +27 is shown as colour 0; otherwise the colour is the byte at
                        // +28. For example, bytes F5 at +27 give 0, while 12 at +27 and 03 at +28
                        // give 3.
                        if (reader.ReadByte() == 0xF5) { bikeColorNUD.Value = 0; }
                        else { reader.BaseStream.Position = index + 28; bikeColorNUD.Value = reader.ReadByte(); }
                        /// Music PATTERN
                        index = 0; index = PatternAt(rom, musicPattern, index);
                        if (index < 0) { return; }
                        // The five music bytes lie at 23, 19, 15, 21 and 17 bytes before the
                        // match. The controls are filled in a different order from the bytes'
                        // order in the ROM.
                        reader.BaseStream.Position = index - 23; musicAlaskaNUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, musicPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 19; musicTennesseeNUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, musicPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 15; musicVermontNUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, musicPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 21; musicHawaiiNUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, musicPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 17; musicArizonaNUD.Value = reader.ReadByte();
                        /// CPU Bike Top Speed
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        // CPU top speeds are 16-bit words spaced 38 bytes apart, from +354 to
                        // +810, each divided by 100 like the player speeds.
                        reader.BaseStream.Position = index + 354; cpuTopSpeed1NUD.Value = (ReverseBytes16(reader.ReadUInt16()) / 100);
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 392; cpuTopSpeed2NUD.Value = (ReverseBytes16(reader.ReadUInt16()) / 100);
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 430; cpuTopSpeed3NUD.Value = (ReverseBytes16(reader.ReadUInt16()) / 100);
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 468; cpuTopSpeed4NUD.Value = (ReverseBytes16(reader.ReadUInt16()) / 100);
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 506; cpuTopSpeed5NUD.Value = (ReverseBytes16(reader.ReadUInt16()) / 100);
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 544;
                        // The sixth slot is special. If it holds 0x272c, the control shows a fixed
                        // 140 and cpuBugFixedChkBox is cleared. Any other word is shown as word /
                        // 100 with the box checked.
                        if (ReverseBytes16(reader.ReadUInt16()) == 0x272c)
                        {
                            cpuTopSpeed6NUD.Value = 140; cpuBugFixedChkBox.Checked = false;
                        }
                        else { reader.BaseStream.Position = index + 544; cpuTopSpeed6NUD.Value = (ReverseBytes16(reader.ReadUInt16()) / 100); cpuBugFixedChkBox.Checked = true; }
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 582; cpuTopSpeed7NUD.Value = (ReverseBytes16(reader.ReadUInt16()) / 100);
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 620; cpuTopSpeed8NUD.Value = (ReverseBytes16(reader.ReadUInt16()) / 100);
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 658; cpuTopSpeed9NUD.Value = (ReverseBytes16(reader.ReadUInt16()) / 100);
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 696; cpuTopSpeedWT2000NUD.Value = (ReverseBytes16(reader.ReadUInt16()) / 100);
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 734; cpuTopSpeed10NUD.Value = (ReverseBytes16(reader.ReadUInt16()) / 100);
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 772; cpuTopSpeed11NUD.Value = (ReverseBytes16(reader.ReadUInt16()) / 100);
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 810; cpuTopSpeed12NUD.Value = (ReverseBytes16(reader.ReadUInt16()) / 100);
                        /// CPU Bike Ultra Nitro Top Speed
                        index = 0; index = PatternAt(rom, cpuTempSpeedPattern, index);
                        if (index < 0) { return; }
                        // This speed is one raw byte, 5 bytes past its pattern, with no scaling.
                        reader.BaseStream.Position = index + 5; cpuTempTopSpeedNUD.Value = reader.ReadByte();
                        /// CPU Bike Gear Checks
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        // The gear byte is shown plus one, so a stored 5 appears as 6. The WT2000
                        // count below uses the same rule at +673.
                        reader.BaseStream.Position = index + 331; cpuGearsNUD.Value = (reader.ReadByte() + 1);
                        /// CPU Bike Gear Checks WT2000
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 673; cpuGearsWT2000NUD.Value = (reader.ReadByte() + 1);
                        /// Gameplay Section //////
                        /// Prize Money
                        index = 0; index = PatternAt(rom, prizeMoneyPattern, index);
                        if (index < 0) { return; }
                        // The fifteen prize bytes are 2 bytes apart, from +7 to +35, each shown
                        // times 10. A stored 25 appears as 250, and the largest byte, 255, gives
                        // 2550.
                        reader.BaseStream.Position = index + 7; prizeMoney1NUD.Value = (reader.ReadByte() * 10);
                        index = 0; index = PatternAt(rom, prizeMoneyPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 9; prizeMoney2NUD.Value = (reader.ReadByte() * 10);
                        index = 0; index = PatternAt(rom, prizeMoneyPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 11; prizeMoney3NUD.Value = (reader.ReadByte() * 10);
                        index = 0; index = PatternAt(rom, prizeMoneyPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 13; prizeMoney4NUD.Value = (reader.ReadByte() * 10);
                        index = 0; index = PatternAt(rom, prizeMoneyPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 15; prizeMoney5NUD.Value = (reader.ReadByte() * 10);
                        index = 0; index = PatternAt(rom, prizeMoneyPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 17; prizeMoney6NUD.Value = (reader.ReadByte() * 10);
                        index = 0; index = PatternAt(rom, prizeMoneyPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 19; prizeMoney7NUD.Value = (reader.ReadByte() * 10);
                        index = 0; index = PatternAt(rom, prizeMoneyPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 21; prizeMoney8NUD.Value = (reader.ReadByte() * 10);
                        index = 0; index = PatternAt(rom, prizeMoneyPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 23; prizeMoney9NUD.Value = (reader.ReadByte() * 10);
                        index = 0; index = PatternAt(rom, prizeMoneyPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 25; prizeMoney10NUD.Value = (reader.ReadByte() * 10);
                        index = 0; index = PatternAt(rom, prizeMoneyPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 27; prizeMoney11NUD.Value = (reader.ReadByte() * 10);
                        index = 0; index = PatternAt(rom, prizeMoneyPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 29; prizeMoney12NUD.Value = (reader.ReadByte() * 10);
                        index = 0; index = PatternAt(rom, prizeMoneyPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 31; prizeMoney13NUD.Value = (reader.ReadByte() * 10);
                        index = 0; index = PatternAt(rom, prizeMoneyPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 33; prizeMoney14NUD.Value = (reader.ReadByte() * 10);
                        index = 0; index = PatternAt(rom, prizeMoneyPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 35; prizeMoney15NUD.Value = (reader.ReadByte() * 10);
                        /// Prize Money Multiplier Bytes
                        index = 0; index = PatternAt(rom, prizeMoneyMultiplierWeaponsPattern, index);
                        if (index < 0) { return; }
                        // The five multiplier bytes are 2 bytes apart, from 67 down to 59 bytes
                        // before the match, and are shown unscaled.
                        reader.BaseStream.Position = index - 67; prizeMoneyMultiplier1NUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, prizeMoneyMultiplierWeaponsPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 65; prizeMoneyMultiplier2NUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, prizeMoneyMultiplierWeaponsPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 63; prizeMoneyMultiplier3NUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, prizeMoneyMultiplierWeaponsPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 61; prizeMoneyMultiplier4NUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, prizeMoneyMultiplierWeaponsPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 59; prizeMoneyMultiplier5NUD.Value = reader.ReadByte();
                        /// Starting Money
                        index = 0; index = PatternAt(rom, startingMoneyLevelPattern, index);
                        if (index < 0) { return; }
                        // Starting money is a 16-bit word 60 bytes before the match, shown times
                        // 10. For example, a stored 100 appears as 1000.
                        reader.BaseStream.Position = index - 60; startMoneyNUD.Value = (ReverseBytes16(reader.ReadUInt16()) * 10);
                        /// Repair Bonus
                        index = 0; index = PatternAt(rom, repairFinePattern, index);
                        if (index < 0) { return; }
                        // Repair and fine share one anchor: repair is the byte 6 past the match,
                        // fine the byte 18 before it.
                        reader.BaseStream.Position = index + 6; bikeRepairMultiplierNUD.Value = reader.ReadByte();
                        /// Fine
                        index = 0; index = PatternAt(rom, repairFinePattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 18; fineMultiplierNUD.Value = reader.ReadByte();
                        /// Starting Level
                        index = 0; index = PatternAt(rom, startingMoneyLevelPattern, index);
                        if (index < 0) { return; }
                        // Level is one byte 5 past the same pattern that anchors starting money.
                        reader.BaseStream.Position = index + 5; levelNUD.Value = reader.ReadByte();
                        /// Walking Speed
                        index = 0; index = PatternAt(rom, walkingSpeedPattern, index);
                        if (index < 0) { return; }
                        // Walking speed is the 16-bit word that starts 2 bytes before its pattern,
                        // divided by 100 with integer division.
                        reader.BaseStream.Position = index - 2; walkingSpeedNUD.Value = ReverseBytes16(reader.ReadUInt16()) / 100;
                        /// Bike Crash Distance
                        index = 0; index = PatternAt(rom, bikeCrashDistancePattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 6; bikeCrashDistanceNUD.Value = reader.ReadByte();
                        /// Damage
                        index = 0; index = PatternAt(rom, bikeDamagePattern, index);
                        if (index < 0) { return; }
                        // Damage is one byte 11 past its pattern. The even bytes 0xE2 to 0xEE map
                        // to 1 to 7, so 0xE8 gives 4. Any other byte leaves the control unchanged.
                        reader.BaseStream.Position = index + 11; byte bikeDamageCheck = reader.ReadByte();
                        if (bikeDamageCheck == 0xE2) { bikeDamageNUD.Value = 1; }
                        if (bikeDamageCheck == 0xE4) { bikeDamageNUD.Value = 2; }
                        if (bikeDamageCheck == 0xE6) { bikeDamageNUD.Value = 3; }
                        if (bikeDamageCheck == 0xE8) { bikeDamageNUD.Value = 4; }
                        if (bikeDamageCheck == 0xEA) { bikeDamageNUD.Value = 5; }
                        if (bikeDamageCheck == 0xEC) { bikeDamageNUD.Value = 6; }
                        if (bikeDamageCheck == 0xEE) { bikeDamageNUD.Value = 7; }
                        /// Player Health
                        index = 0; index = PatternAt(rom, playerHealthPattern, index);
                        if (index < 0) { return; }
                        // Player health is the single byte 47 before its pattern, shown as is.
                        reader.BaseStream.Position = index - 47; playerHealthNUD.Value = reader.ReadByte();
                        /// No Cops While Walking Check (The RAD Opcode)
                        index = 0; index = PatternAt(rom, nitroBoostPattern, index);
                        if (index < 0) { return; }
                        // nitroBoostPattern anchors three of the cheat checks: no cops while
                        // walking at +227, no slowdown at +83 and traffic at -545. Each compares a
                        // 16-bit word with two known values and leaves its box unchanged for any
                        // other word.
                        reader.BaseStream.Position = index + 227;
                        ushort noCopsWalkCheck = ReverseBytes16(reader.ReadUInt16());
                        if (noCopsWalkCheck == 0x33C0) { noCopsWalkingChkBox.Checked = false; }
                        if (noCopsWalkCheck == 0x6004) { noCopsWalkingChkBox.Checked = true; }
                        /// No Cops While Riding Check (Pig Cave) 
                        index = 0; index = PatternAt(rom, noCopsRacingPattern, index);
                        if (index < 0) { return; }
                        // Riding is checked with the word 6 past noCopsRacingPattern. 0x6A00
                        // clears the box and 0x6000 checks it.
                        reader.BaseStream.Position = index + 6;
                        ushort noCopsRideCheck = ReverseBytes16(reader.ReadUInt16());
                        if (noCopsRideCheck == 0x6A00) { noCopsRacingChkBox.Checked = false; }
                        if (noCopsRideCheck == 0x6000) { noCopsRacingChkBox.Checked = true; }
                        /// No Slowdown Check (2x RAD Opcodes)
                        index = 0; index = PatternAt(rom, nitroBoostPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index + 83;
                        ushort noSlowdownCheck = ReverseBytes16(reader.ReadUInt16());
                        if (noSlowdownCheck == 0x9242) { noSlowdownChkBox.Checked = false; }
                        if (noSlowdownCheck == 0x4E71) { noSlowdownChkBox.Checked = true; }
                        /// Straight Track Walking
                        index = 0; index = PatternAt(rom, straightTracksPattern, index);
                        if (index < 0) { return; }
                        // The straight-track word starts 7 past its own pattern. 0x13C0 clears the
                        // box and 0x6004 checks it.
                        reader.BaseStream.Position = index + 7;
                        ushort straightTrackCheck = ReverseBytes16(reader.ReadUInt16());
                        if (straightTrackCheck == 0x13C0) { straightTracksChkBox.Checked = false; }
                        if (straightTrackCheck == 0x6004) { straightTracksChkBox.Checked = true; }
                        /// Traffic Walking
                        index = 0; index = PatternAt(rom, nitroBoostPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 545;
                        ushort trafficCheck = ReverseBytes16(reader.ReadUInt16());
                        if (trafficCheck == 0x2540) { trafficCheckBox.Checked = false; }
                        if (trafficCheck == 0x6006) { trafficCheckBox.Checked = true; }
                        /// Change Weapon You
                        index = 0; index = PatternAt(rom, prizeMoneyMultiplierWeaponsPattern, index);
                        if (index < 0) { return; }
                        // The weapon byte lies 1194 past the multiplier pattern. 0x00, 0x10 and
                        // 0x30 give 0, 1 and 2; any other byte keeps the current value.
                        reader.BaseStream.Position = index + 1194; byte changeWeaponCheck = reader.ReadByte();
                        if (changeWeaponCheck == 0x00) { weaponYouNUD.Value = 0; }
                        if (changeWeaponCheck == 0x10) { weaponYouNUD.Value = 1; }
                        if (changeWeaponCheck == 0x30) { weaponYouNUD.Value = 2; }
                        /// Gravity - go to the player health as it starts at negative value
                        index = 0; index = PatternAt(rom, playerHealthPattern, index);
                        if (index < 0) { return; }
                        // Gravity is one byte 15 before the player health pattern. It is read
                        // twice: once for the lower-values test and once for the control.
                        reader.BaseStream.Position = index - 15;
                        // The box follows each ROM, so a higher value clears it again after an
                        // earlier ROM checked it.
                        if (reader.ReadByte() <= 0x45) ///If the gravity is in the lower value set the check box as such
                            gravityLowerValuesChkBox.Checked = true;
                        else
                            gravityLowerValuesChkBox.Checked = false;
                        // The read in the test above moved the stream one byte on, so the position
                        // is set again before the value is read for the control.
                        reader.BaseStream.Position = index - 15; gravityNUD.Value = reader.ReadByte();
                        /// CPU Bike Health
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        // The first five CPU health bytes are 16 apart, from 1562 down to 1498
                        // before the match. The sixth is at 1450, 48 past the fifth.
                        reader.BaseStream.Position = index - 1562; cpuHealth1NUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 1546; cpuHealth2NUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 1530; cpuHealth3NUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 1514; cpuHealth4NUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 1498; cpuHealth5NUD.Value = reader.ReadByte();
                        index = 0; index = PatternAt(rom, accelTopSpeedPattern, index);
                        if (index < 0) { return; }
                        reader.BaseStream.Position = index - 1450; cpuHealth6NUD.Value = reader.ReadByte();
                    }
                }
                else 
                {
                    // For an unsupported ROM no setting is loaded; the path box is cleared, and
                    // the Japan and improvement boxes stay cleared from the start of the method.
                    MessageBox.Show("Looks like you do not have a Sega Genesis Road Rash 2 ROM." +
                        "\n\nEditor works on all 3 versions of Road Rash 2, so please try a different ROM." +
                        "\n\nWill not work on ROMs with a 'smd' file extension (must be .bin, .gen, .md, etc).",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error); textBox1.Clear();
                } 
            }
        } 
        /// <summary>
        /// Fills the acceleration, speed and handling controls with fixed values. Unlike the other
        /// two presets it leaves nitroNUD as it was. Speeds are whole numbers on the same scale the
        /// loader shows after dividing by 100.
        /// </summary>
        private void presetShurikenButton_Click(object sender, EventArgs e)
        {
            accel1NUD.Value = 34; accel2NUD.Value = 26; //Accel
            accel3NUD.Value = 21; accel4NUD.Value = 18;
            accel5NUD.Value = 15; accel6NUD.Value = 12;
            speed1NUD.Value = 47; speed2NUD.Value = 62; //Speed
            speed3NUD.Value = 78; speed4NUD.Value = 92;
            speed5NUD.Value = 104; speed6NUD.Value = 120;
            handling1ReboundNUD.Value = 24; handling2ResponseNUD.Value = 32; //Handling
            handling3TurningNUD.Value = 6; handling4TractionNUD.Value = 192;
        }

        /// <summary>
        /// Sets the same acceleration, speed and handling controls as the other presets, with
        /// higher values than Shuriken, and sets nitroNUD to 8. Only the form's controls change.
        /// </summary>
        private void presetDiabloButton_Click(object sender, EventArgs e)
        {
            accel1NUD.Value = 46; accel2NUD.Value = 37; //Accel
            accel3NUD.Value = 33; accel4NUD.Value = 30;
            accel5NUD.Value = 27; accel6NUD.Value = 25;
            speed1NUD.Value = 58; speed2NUD.Value = 80; //Speed
            speed3NUD.Value = 102; speed4NUD.Value = 119;
            speed5NUD.Value = 135; speed6NUD.Value = 160;
            handling1ReboundNUD.Value = 22; handling2ResponseNUD.Value = 40; //Handling
            handling3TurningNUD.Value = 10; handling4TractionNUD.Value = 208;
            nitroNUD.Value = 8;
        }

        /// <summary>
        /// Sets the highest acceleration and speed of the three presets, rising by 25 per gear from
        /// 75 to 200. Nitro is 8, the same as the Diablo preset.
        /// </summary>
        private void presetWT2000Button_Click(object sender, EventArgs e)
        {
            accel1NUD.Value = 48; accel2NUD.Value = 40; //Accel
            accel3NUD.Value = 35; accel4NUD.Value = 32;
            accel5NUD.Value = 30; accel6NUD.Value = 28;
            speed1NUD.Value = 75; speed2NUD.Value = 100; //Speed
            speed3NUD.Value = 125; speed4NUD.Value = 150;
            speed5NUD.Value = 175; speed6NUD.Value = 200;
            handling1ReboundNUD.Value = 22; handling2ResponseNUD.Value = 80; //Handling
            handling3TurningNUD.Value = 8; handling4TractionNUD.Value = 208;
            nitroNUD.Value = 8;
        }
    }
}
