/*
 * Event handlers for the editor form that display and tidy settings. The ROM buttons open the file
 * named by ofd.FileName and first read the starting money at offset 0x1f7e. They then find byte
 * patterns with PatternAt and read values a fixed distance before or after each match, filling
 * numeric boxes and checkboxes. The matching "normal" buttons write fixed default numbers into the
 * same controls without touching the file. Leave handlers round money boxes to multiples of ten,
 * the gravity checkbox moves the gravity box's minimum, and the color box picks a preview color
 * and clothing text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;

namespace Road_Rash_2_Bike_Editor_V10
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Maps the color number to a preview back color and a clothing note. Several numbers share
        /// a color: 0 and 10 give Tomato, and 2, 7 and 13 give Green. Numbers 15 to 20 each have
        /// their own color and a clothing color other than white.
        /// </summary>
        private void bikeColorNUD_ValueChanged_1(object sender, EventArgs e)                                                                                                                                    //changes colors of the bike pretty much
        {
            // Each value is tested by its own if rather than an else chain, so for 0 to 20 exactly
            // one branch fires. Any other value leaves the label and text as they were.
            if (bikeColorNUD.Value == 0 | bikeColorNUD.Value == 10)
            {
                labelBackColor.BackColor = Color.Tomato;
                colorClothesLabel.Text = "(clothes are white)";
            }

            if (bikeColorNUD.Value == 1)
            {
                labelBackColor.BackColor = Color.LightSkyBlue;
                colorClothesLabel.Text = "(clothes are white)";
            }

            if (bikeColorNUD.Value == 2 | bikeColorNUD.Value == 7 | bikeColorNUD.Value == 13)
            {
                labelBackColor.BackColor = Color.Green;
                colorClothesLabel.Text = "(clothes are white)";
            }

            if (bikeColorNUD.Value == 3)
            {
                labelBackColor.BackColor = Color.Yellow;
                colorClothesLabel.Text = "(clothes are white)";
            }

            if (bikeColorNUD.Value == 4 | bikeColorNUD.Value == 8)
            {
                labelBackColor.BackColor = Color.DodgerBlue;
                colorClothesLabel.Text = "(clothes are white)";
            }

            if (bikeColorNUD.Value == 5 | bikeColorNUD.Value == 11)
            {
                labelBackColor.BackColor = Color.Magenta;
                colorClothesLabel.Text = "(clothes are white)";
            }

            if (bikeColorNUD.Value == 6 | bikeColorNUD.Value == 12)
            {
                labelBackColor.BackColor = Color.Blue;
                colorClothesLabel.Text = "(clothes are white)";
            }

            if (bikeColorNUD.Value == 9 | bikeColorNUD.Value == 14)
            {
                labelBackColor.BackColor = Color.Red;
                colorClothesLabel.Text = "(clothes are white)";
            }

            if (bikeColorNUD.Value == 15)
            {
                labelBackColor.BackColor = Color.Black;
                colorClothesLabel.Text = "(clothes are gray)";
            }

            if (bikeColorNUD.Value == 16)
            {
                labelBackColor.BackColor = Color.LightGreen;
                colorClothesLabel.Text = "(clothes are blue)";
            }

            if (bikeColorNUD.Value == 17)
            {
                labelBackColor.BackColor = Color.DodgerBlue;
                colorClothesLabel.Text = "(clothes are blue)";
            }

            if (bikeColorNUD.Value == 18)
            {
                labelBackColor.BackColor = Color.Yellow;
                colorClothesLabel.Text = "(clothes are blue)";
            }

            if (bikeColorNUD.Value == 19)
            {
                labelBackColor.BackColor = Color.Fuchsia;
                colorClothesLabel.Text = "(clothes are green)";
            }

            if (bikeColorNUD.Value == 20)
            {
                labelBackColor.BackColor = Color.Gold;
                colorClothesLabel.Text = "(clothes are black)";
            }

        }

        /// <summary>
        /// Only fills the controls with fixed default numbers. Nothing is read from or written to
        /// the ROM file here.
        /// </summary>
        private void showNormalMiscBtn_Click(object sender, EventArgs e)                               //shows the normal/original level 1, walking speed, bike crash distance, bike damage, and player health
        {
            levelNUD.Value = 1;
            walkingSpeedNUD.Value = 20;
            bikeCrashDistanceNUD.Value = 10;
            bikeDamageNUD.Value = 2;
            playerHealthNUD.Value = 10;
        }

        /// <summary>
        /// Fills the starting money, level, walking speed, crash distance, bike damage and player
        /// health boxes from the open ROM. Each value except starting money is found through its
        /// own pattern search.
        /// </summary>
        private void showROMMiscBtn_Click(object sender, EventArgs e)                                  //shows the info in the ROM itself
        {
            // The guard only checks that textBox1 holds text. The bytes are read from
            // ofd.FileName, so both must refer to the same loaded ROM.
            if (string.IsNullOrEmpty(textBox1.Text))
            {
                MessageBox.Show("Open your Road Rash 2 ROM first", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // The reader is used to read values at computed positions. The byte array loaded below
            // is used only for pattern searching, and both come from the same file.
            using (BinaryReader reader = new BinaryReader(File.OpenRead(ofd.FileName)))
            {

                reader.BaseStream.Position = 0x1f7e;
                // BinaryReader reads little-endian, and the result passes through ReverseBytes16
                // before scaling. The stored number is multiplied by 10, so a stored 150 shows as
                // 1500. Assigning a Value outside the box's Minimum to Maximum range throws
                // ArgumentOutOfRangeException.
                startMoneyNUD.Value = ReverseBytes16(reader.ReadUInt16()) * 10;

                byte[] rom = File.ReadAllBytes(ofd.FileName);
                int index = 0;                                  //apply position variable

                // The body runs once. A return inside it leaves the whole handler, not just the
                // loop.
                for (int loop = 0; loop < 1; loop++)
                {
                    index = 0;                                    //apply position variable
                    // Every search starts at offset 0 and yields the match offset, or a negative
                    // number when the pattern is absent.
                    index = PatternAt(rom, startingMoneyLevelPattern, index);
                    // An early return keeps whatever was already filled in. If the walking speed
                    // pattern is missing, money and level are updated, but walking speed, crash
                    // distance, damage and health keep their old values.
                    if (index < 0)
                    {
                        return;
                    }
                    reader.BaseStream.Position = index + 0x05;
                    levelNUD.Value = reader.ReadByte();

                    index = 0;
                    index = PatternAt(rom, walkingSpeedPattern, index);
                    if (index < 0)
                    {
                        return;
                    }
                    // This value sits two bytes before its pattern rather than after it, so the
                    // pattern must not start at offset 0 or 1.
                    reader.BaseStream.Position = index - 0x02;
                    // The ushort divided by the int 100 is integer division, so fractions are
                    // dropped. A stored 2050 shows as 20, and 2099 also shows as 20.
                    walkingSpeedNUD.Value = ReverseBytes16(reader.ReadUInt16()) / 100;

                    index = 0;
                    index = PatternAt(rom, bikeCrashDistancePattern, index);
                    if (index < 0)
                    {
                        return;
                    }
                    reader.BaseStream.Position = index + 0x06;
                    bikeCrashDistanceNUD.Value = reader.ReadByte();

                    index = 0;
                    index = PatternAt(rom, bikeDamagePattern, index);
                    if (index < 0)
                    {
                        return;
                    }
                    reader.BaseStream.Position = index + 0x0b;
                    // The byte goes up by 2 per step: 0xe2 gives 1, and so on up to 0xee, which
                    // gives 7. That is (byte - 0xe0) / 2.
                    byte bikeDamageCheck = reader.ReadByte();

                    // Only the seven even bytes from 0xe2 to 0xee are recognised. Any other byte,
                    // including an odd one, leaves the damage box unchanged.
                    if (bikeDamageCheck == 0xe2)
                    { bikeDamageNUD.Value = 1; }

                    if (bikeDamageCheck == 0xe4)
                    { bikeDamageNUD.Value = 2; }

                    if (bikeDamageCheck == 0xe6)
                    { bikeDamageNUD.Value = 3; }

                    if (bikeDamageCheck == 0xe8)
                    { bikeDamageNUD.Value = 4; }

                    if (bikeDamageCheck == 0xea)
                    { bikeDamageNUD.Value = 5; }

                    if (bikeDamageCheck == 0xec)
                    { bikeDamageNUD.Value = 6; }

                    if (bikeDamageCheck == 0xee)
                    { bikeDamageNUD.Value = 7; }


                    index = 0;
                    index = PatternAt(rom, playerHealthPattern, index);
                    if (index < 0)
                    {
                        return;
                    }
                    // Player health is a single byte 0x2f bytes before the match. The gravity
                    // reader elsewhere uses the same anchor at 0x0f before it.
                    reader.BaseStream.Position = index - 0x2f;
                    playerHealthNUD.Value = reader.ReadByte();

                }
            }
        }

        /// <summary>
        /// Reads 16-bit values at fixed distances from pattern matches and compares each against
        /// two known values to set the option checkboxes. The starting money box is refreshed as
        /// well.
        /// </summary>
        private void showEnabledOptionsBtn_Click(object sender, EventArgs e)                                //show enabled options from the ROM (traffic, cops walking, cops racing, nitro slowdown, straight tracks)
        {
            if (string.IsNullOrEmpty(textBox1.Text))
            {
                MessageBox.Show("Open your Road Rash 2 ROM first", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            using (BinaryReader reader = new BinaryReader(File.OpenRead(ofd.FileName)))
            {
                reader.BaseStream.Position = 0x1f7e;             //starting money amount from the ROM
                startMoneyNUD.Value = ReverseBytes16(reader.ReadUInt16()) * 10;
                byte[] rom = File.ReadAllBytes(ofd.FileName);
                int index = 0;                                  //apply position variable

                for (int loop = 0; loop < 1; loop++)
                {

                    index = 0;                                    //apply position variable
                    // The nitroBoostPattern match anchors three checks: cops walking at +0xe3,
                    // nitro slowdown at +0x53 and traffic at -0x221. Each check repeats the search
                    // from 0, which gives the same offset each time.
                    index = PatternAt(rom, nitroBoostPattern, index);
                    if (index < 0)
                    {
                        return;
                    }
                    reader.BaseStream.Position = index + 0xe3;
                    // Each option is recognised by one of two word values. A word matching neither
                    // leaves the checkbox as it was.
                    ushort noCopsWalkCheck = ReverseBytes16(reader.ReadUInt16());

                    if (noCopsWalkCheck == 0x33c0)                                     //No cops on foot
                    { noCopsWalkingChkBox.Checked = false; }

                    else if (noCopsWalkCheck == 0x6004)
                    { noCopsWalkingChkBox.Checked = true; }

 //--------------------------------------------NO COPS RACING---------------------------------------------
                    index = 0;
                    index = PatternAt(rom, noCopsRacingPattern, index);
                    if (index < 0)
                    {
                        return;
                    }
                    reader.BaseStream.Position = index + 0x06;
                    // Read 6 bytes past the match and reversed like the other words. 0x6A00 clears
                    // the box and 0x6000 sets it.
                    ushort noCopsRideCheck = ReverseBytes16(reader.ReadUInt16());

                    if (noCopsRideCheck == 0x6A00)                                     //No cops racing
                    { noCopsRacingChkBox.Checked = false; }

                    else if (noCopsRideCheck == 0x6000)
                    { noCopsRacingChkBox.Checked = true; }

//----------------------------------------NO NITRO SLOWDOWN----------------------------------------
                    index = 0;
                    index = PatternAt(rom, nitroBoostPattern, index);
                    if (index < 0)
                    {
                        return;
                    }
                    reader.BaseStream.Position = index + 0x53;
                    // Here 0x4E71 sets the box and 0x9242 clears it. Any other word leaves it
                    // untouched.
                    ushort noSlowdownCheck = ReverseBytes16(reader.ReadUInt16());

                    if (noSlowdownCheck == 0x9242)                                     //No nitro slowdown
                    { noSlowdownChkBox.Checked = false; }

                    else if (noSlowdownCheck == 0x4E71)
                    { noSlowdownChkBox.Checked = true; }

//-----------------------------------------STRAIGHT TRACKS-------------------------------------------------
                    index = 0;
                    index = PatternAt(rom, straightTracksPattern, index);      //straight tracks
                    if (index < 0)
                    {
                        return;
                    }
                    reader.BaseStream.Position = index + 0x07;
                    // The straight tracks word starts at an odd distance, 7, past its match.
                    // 0x6004 sets the box and 0x13C0 clears it.
                    ushort straightTracks = ReverseBytes16(reader.ReadUInt16());

                    if (straightTracks == 0x13C0)
                    { straightTracksChkBox.Checked = false; }

                    else if (straightTracks == 0x6004)
                    { straightTracksChkBox.Checked = true; }

//---------Traffic---------
                    index = 0;
                    index = PatternAt(rom, nitroBoostPattern, index);
                    if (index < 0)
                    {
                        return;
                    }

                    // The only negative offset in this handler. The nitro pattern must lie at
                    // least 0x221 bytes into the file for the position to be valid.
                    reader.BaseStream.Position = index - 0x221;   //traffic
                    // 0x6006 sets the traffic box and 0x2540 clears it. Any other word keeps its
                    // state.
                    ushort trafficCheck = ReverseBytes16(reader.ReadUInt16());

                    if (trafficCheck == 0x2540)                                     //No traffic
                    { trafficCheckBox.Checked = false; }

                    else if (trafficCheck == 0x6006)
                    { trafficCheckBox.Checked = true; }
                }
            }
        }

        /// <summary>
        /// Fixed defaults, written to the controls only: weapon 0 and gravity 72, which is above
        /// both possible gravity minimums.
        /// </summary>
        private void showNormalWeaponBtn_Click(object sender, EventArgs e)
        {
            weaponYouNUD.Value = 0;
            gravityNUD.Value = 72;
        }

        /// <summary>
        /// Fills the starting money, starting weapon and gravity boxes from the ROM.
        /// </summary>
        private void showROMWeaponBtn_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBox1.Text))
            {
                MessageBox.Show("Open your Road Rash 2 ROM first", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            using (BinaryReader reader = new BinaryReader(File.OpenRead(ofd.FileName)))
            {
                reader.BaseStream.Position = 0x1f7e;
                startMoneyNUD.Value = ReverseBytes16(reader.ReadUInt16()) * 10;

                byte[] rom = File.ReadAllBytes(ofd.FileName);
                int index = 0;                                  //apply position variable

                for (int loop = 0; loop < 1; loop++)
                {

                    index = 0;                                    //apply position variable
                    index = PatternAt(rom, prizeMoneyMultiplierWeaponsPattern, index);     //weapon you start with
                    if (index < 0)
                    {
                        return;
                    }
                    // The weapon byte lies 0x4aa bytes past the match of
                    // prizeMoneyMultiplierWeaponsPattern.
                    reader.BaseStream.Position = index + 0x4aa;
                    // Only 0x00, 0x10 and 0x30 map to weapons 0, 1 and 2. A byte such as 0x20
                    // leaves the weapon box unchanged.
                    byte changeWeaponCheck = reader.ReadByte();

                    if (changeWeaponCheck == 0x00)                                     //bat
                    { weaponYouNUD.Value = 0; }

                    if (changeWeaponCheck == 0x10)                                     //chain
                    { weaponYouNUD.Value = 1; }

                    if (changeWeaponCheck == 0x30)                                     //spray
                    { weaponYouNUD.Value = 2; }

                    index = 0;                                    //apply position variable
                    // Gravity shares the player health anchor and sits 0x0f bytes before the
                    // match.
                    index = PatternAt(rom, playerHealthPattern, index);      //gravity
                    if (index < 0)
                    {
                        return;
                    }
                    reader.BaseStream.Position = index - 0x0f;
                    // 0x45 is 69, one below the minimum of 70 used while the box is unchecked.
                    // Checking the box first runs its CheckedChanged handler, which lowers the
                    // minimum to 48. Only then can a low value be assigned without an exception. A
                    // byte above 0x45 never unchecks the box.
                    if (reader.ReadByte() <= 0x45)
                    { gravityLowerValuesChkBox.Checked = true; }

                    // ReadByte moved the position forward by one, so it is set back to read the
                    // same gravity byte again.
                    reader.BaseStream.Position = index - 0x0f;
                    gravityNUD.Value = reader.ReadByte();
                }
            }
        }

        /// <summary>
        /// Fixed default health for the six CPU groups, written to the controls only.
        /// </summary>
        private void showNormalCPUhealthBtn_Click(object sender, EventArgs e)
        {
            cpuHealth1NUD.Value = 5;
            cpuHealth2NUD.Value = 6;
            cpuHealth3NUD.Value = 7;
            cpuHealth4NUD.Value = 8;
            cpuHealth5NUD.Value = 10;
            cpuHealth6NUD.Value = 10;

        }

        /// <summary>
        /// Reads six single-byte CPU health values that lie before the accelTopSpeedPattern match.
        /// </summary>
        private void showROMCPUhealthBtn_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBox1.Text))
            {
                MessageBox.Show("Open your Road Rash 2 ROM first", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            using (BinaryReader reader = new BinaryReader(File.OpenRead(ofd.FileName)))
            {
                reader.BaseStream.Position = 0x1f7e;
                startMoneyNUD.Value = ReverseBytes16(reader.ReadUInt16()) * 10;

                byte[] rom = File.ReadAllBytes(ofd.FileName);
                int index = 0;                                  //apply position variable

                for (int loop = 0; loop < 1; loop++)
                {

                    index = 0;                                    //apply position variable
                    // Each of the six reads repeats the same search from 0. Only the offset
                    // subtracted afterwards differs.
                    index = PatternAt(rom, accelTopSpeedPattern, index);     //cpu 1 health
                    if (index < 0)
                    {
                        return;
                    }
                    // The first five health bytes are 0x10 apart, at 0x61a, 0x60a, 0x5fa, 0x5ea
                    // and 0x5da before the match. The sixth is 0x30 past the fifth, at 0x5aa.
                    reader.BaseStream.Position = index - 0x61a;            //cpu 1 health
                    cpuHealth1NUD.Value = reader.ReadByte();

                    index = 0;                                    //apply position variable
                    index = PatternAt(rom, accelTopSpeedPattern, index);     //cpu 2 health
                    if (index < 0)
                    {
                        return;
                    }
                    reader.BaseStream.Position = index - 0x60a;            //cpu 2 health
                    cpuHealth2NUD.Value = reader.ReadByte();

                    index = 0;                                    //apply position variable
                    index = PatternAt(rom, accelTopSpeedPattern, index);     //cpu 3 health
                    if (index < 0)
                    {
                        return;
                    }
                    reader.BaseStream.Position = index - 0x5fa;            //cpu 3 health
                    cpuHealth3NUD.Value = reader.ReadByte();

                    index = 0;                                    //apply position variable
                    index = PatternAt(rom, accelTopSpeedPattern, index);     //cpu 4 health
                    if (index < 0)
                    {
                        return;
                    }
                    reader.BaseStream.Position = index - 0x5ea;            //cpu 4 health
                    cpuHealth4NUD.Value = reader.ReadByte();

                    index = 0;                                    //apply position variable
                    index = PatternAt(rom, accelTopSpeedPattern, index);     //cpu 5 health
                    if (index < 0)
                    {
                        return;
                    }
                    reader.BaseStream.Position = index - 0x5da;            //cpu 5 health
                    cpuHealth5NUD.Value = reader.ReadByte();

                    index = 0;                                    //apply position variable
                    index = PatternAt(rom, accelTopSpeedPattern, index);     //cpu 6 health
                    if (index < 0)
                    {
                        return;
                    }
                    // A missing pattern would already have returned at the first read. In practice
                    // these later checks only repeat that result.
                    reader.BaseStream.Position = index - 0x5aa;            //cpu 6 health
                    cpuHealth6NUD.Value = reader.ReadByte();

                }
            }
        }

        /// <summary>
        /// Shows a fixed help text describing the miscellaneous, weapon, gravity and CPU health
        /// settings. It reads no state.
        /// </summary>
        private void miscInfoBtn_Click(object sender, EventArgs e)                                           //shows some info about miscellaeneous options
        {
            MessageBox.Show("Starting level lets you decide what level you start a new game on.  The level shown when you start the game may still say level 1, but" +
                " it will be whatever level you adjusted it to.  Setting this to 6 will let you start on a secret level where you get to race against all of the cops in the game." +
                "\n\nWalking speed lets you adjust how fast you walk when you're off your bike.  Using really high MPH can make him hard to control, so you may need to experiment with" +
                " different values to see what works well." +
                "\n\nDistance from bike lets you adjust how far you are from your bike when you crash, and can make a big difference on how long it takes you to get back on (lower values" +
                " lets you get back on quicker since it's closer)." +
                "\n\nBike protection: using higher values means your bike will take less damage when you crash." +
                "\n\nPlayer health lets you adjust how much health you have (not the same as bike health).  When your player health gets to zero from other riders hitting you, you will fall off of your bike.  This value is loaded at the very beginning of the game, so you will need to start a new game to see the effects.  However, I think you can use passwords once you've started a new game, or choose your starting level with the editor and your new health amount should work." +
                "\n\nWeapon: you can choose which weapon you start each race with." +
                "\n\nGravity: Higher values mean more gravity and keeps your bike closer to the ground when going over jumps or bumps.  More gravity tends to give you more control over" +
                " your bike, since you are back on the ground sooner (you have zero control when you're in the air).  Lower values means less gravity and makes your bike go higher" +
                " when going over jumps." +
                "  This value is loaded at the very beginning of the game, so you'll need to start a new game to see the effects.  However, I think you can use passwords once" +
                " your new game has started, or choose your starting level with the editor and the new gravity amount should work." +
                "\n\nCPU Health: this lets you adjust how much health each CPU and Cop player has.  Works on all CPU and Cops.  I haven't done a lot of testing on these, but I'm pretty sure" +
                " that groups 1 thru 4 are for the CPU riders, and the rest are for the CPU/Cops.  Setting these to lower values will allow you to knock them off their bikes easier," +
                " and of course setting them to higher values will make them harder to knock off.  Setting them to zero, will let you knock them off with one hit.", "Misc Information...");
        }

        /// <summary>
        /// Rounds the box to the nearest multiple of ten when focus leaves it.
        /// </summary>
        private void prizeMoney1NUD_Leave(object sender, EventArgs e)                               //rounds the money to the nearest 10
        {
            // The decimal is truncated to int before dividing by 10.0. Math.Round rounds halves to
            // even, so 127 becomes 130, 125 becomes 120 and 135 becomes 140. Values already
            // divisible by ten skip the assignment.
            if (prizeMoney1NUD.Value % 10 != 0)
                prizeMoney1NUD.Value = (int)Math.Round((int)prizeMoney1NUD.Value / 10.0) * 10;
        }

        /// <summary>
        /// Boxes 2 through 15 repeat the same rounding, each on its own control. A change made in
        /// one copy has to be made in every copy.
        /// </summary>
        private void prizeMoney2NUD_Leave(object sender, EventArgs e)
        {
            if (prizeMoney2NUD.Value % 10 != 0)
                prizeMoney2NUD.Value = (int)Math.Round((int)prizeMoney2NUD.Value / 10.0) * 10;
        }

        private void prizeMoney3NUD_Leave(object sender, EventArgs e)
        {
            if (prizeMoney3NUD.Value % 10 != 0)
                prizeMoney3NUD.Value = (int)Math.Round((int)prizeMoney3NUD.Value / 10.0) * 10;
        }

        private void prizeMoney4NUD_Leave(object sender, EventArgs e)
        {
            if (prizeMoney4NUD.Value % 10 != 0)
                prizeMoney4NUD.Value = (int)Math.Round((int)prizeMoney4NUD.Value / 10.0) * 10;
        }

        private void prizeMoney5NUD_Leave(object sender, EventArgs e)
        {
            if (prizeMoney5NUD.Value % 10 != 0)
                prizeMoney5NUD.Value = (int)Math.Round((int)prizeMoney5NUD.Value / 10.0) * 10;
        }

        private void prizeMoney6NUD_Leave(object sender, EventArgs e)
        {
            if (prizeMoney6NUD.Value % 10 != 0)
                prizeMoney6NUD.Value = (int)Math.Round((int)prizeMoney6NUD.Value / 10.0) * 10;
        }

        private void prizeMoney7NUD_Leave(object sender, EventArgs e)
        {
            if (prizeMoney7NUD.Value % 10 != 0)
                prizeMoney7NUD.Value = (int)Math.Round((int)prizeMoney7NUD.Value / 10.0) * 10;
        }

        private void prizeMoney8NUD_Leave(object sender, EventArgs e)
        {
            if (prizeMoney8NUD.Value % 10 != 0)
                prizeMoney8NUD.Value = (int)Math.Round((int)prizeMoney8NUD.Value / 10.0) * 10;
        }

        private void prizeMoney9NUD_Leave(object sender, EventArgs e)
        {
            if (prizeMoney9NUD.Value % 10 != 0)
                prizeMoney9NUD.Value = (int)Math.Round((int)prizeMoney9NUD.Value / 10.0) * 10;
        }

        private void prizeMoney10NUD_Leave(object sender, EventArgs e)
        {
            if (prizeMoney10NUD.Value % 10 != 0)
                prizeMoney10NUD.Value = (int)Math.Round((int)prizeMoney10NUD.Value / 10.0) * 10;
        }

        private void prizeMoney11NUD_Leave(object sender, EventArgs e)
        {
            if (prizeMoney11NUD.Value % 10 != 0)
                prizeMoney11NUD.Value = (int)Math.Round((int)prizeMoney11NUD.Value / 10.0) * 10;
        }

        private void prizeMoney12NUD_Leave(object sender, EventArgs e)
        {
            if (prizeMoney12NUD.Value % 10 != 0)
                prizeMoney12NUD.Value = (int)Math.Round((int)prizeMoney12NUD.Value / 10.0) * 10;
        }

        private void prizeMoney13NUD_Leave(object sender, EventArgs e)
        {
            if (prizeMoney13NUD.Value % 10 != 0)
                prizeMoney13NUD.Value = (int)Math.Round((int)prizeMoney13NUD.Value / 10.0) * 10;
        }

        private void prizeMoney14NUD_Leave(object sender, EventArgs e)
        {
            if (prizeMoney14NUD.Value % 10 != 0)
                prizeMoney14NUD.Value = (int)Math.Round((int)prizeMoney14NUD.Value / 10.0) * 10;
        }

        private void prizeMoney15NUD_Leave(object sender, EventArgs e)
        {
            if (prizeMoney15NUD.Value % 10 != 0)
                prizeMoney15NUD.Value = (int)Math.Round((int)prizeMoney15NUD.Value / 10.0) * 10;
        }

        /// <summary>
        /// The starting money box gets the same rounding. This fits the ROM readers, which show the
        /// stored number times 10.
        /// </summary>
        private void startMoneyNUD_Leave(object sender, EventArgs e)
        {
            if (startMoneyNUD.Value % 10 != 0)
                startMoneyNUD.Value = (int)Math.Round((int)startMoneyNUD.Value / 10.0) * 10;
        }

        /// <summary>
        /// Switches the gravity box between a lower minimum of 48 when checked and 70 when
        /// unchecked.
        /// </summary>
        private void gravityLowerValuesChkBox_CheckedChanged(object sender, EventArgs e)
        {

            if (gravityLowerValuesChkBox.Checked == true)
            {
                // Lowering the minimum is what lets the ROM reader assign gravity bytes from 48 to
                // 69. The warning appears every time the box becomes checked, including when a ROM
                // reader checks it.
                gravityNUD.Minimum = 48;
                MessageBox.Show("Caution, setting gravity values too low can cause problems with faster bikes staying up in the air too long (although it is kind of fun)." +
                    "\n\nIf your bike's top speed is over 190 MPH, you may want to leave the gravity limit box unchecked so it limits how low you can set your gravity.  If your bike's top speed is under 190 MPH, it should be safe to check the gravity limit box and use lower gravity values.  You may have to experiment to see what gravity values to use." +
                    "\n\nIf you're getting this message when loading a ROM or clicking on the 'Show values from ROM' button, it means your gravity was previously set to a lower value and this is just a reminder." +
                    "\n\nHigher gravity values are not affected by this checkbox.", "Important gravity information...", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }

            if (gravityLowerValuesChkBox.Checked == false)
            {
                // NumericUpDown raises its Value to a new Minimum that is above it. So unchecking
                // while gravity is, for example, 55 moves the box to 70.
                gravityNUD.Minimum = 70;
            }
        }

        /// <summary>
        /// Disposes the designer's component container when called with disposing true, then lets
        /// the base Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
