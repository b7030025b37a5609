using System;
using System.IO;
using System.Windows.Forms;

namespace Road_Rash_2_Bike_Editor_V10
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Writes every setting on the form into the chosen image. Each value goes at a fixed byte
        /// offset from where a known byte pattern sits, so the offsets only hold for an image whose
        /// layout matches those patterns.
        /// </summary>
        private void Patch1_Click(object sender, EventArgs e)
        {
            sfd.FileName = Path.GetFileName(ofd.FileName);

            // Nothing is opened, read or written while textBox1 is empty.
            if (string.IsNullOrEmpty(textBox1.Text))
            {
                MessageBox.Show("Open your Road Rash 2 ROM first", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //create new rom with patch
            if (copyChkBox.Checked == false)
            {
                if (MessageBox.Show("You have selected to not create a new ROM before patching.  This will simply patch your changes into the ROM you have opened in the editor, and will not make a new ROM.\n\nClick 'OK' if you want to proceed with patching without making a new ROM.\n\nClick 'Cancel' if you want to cancel the patching process so you can go back and check the Create new ROM when patching' box.", "Continue patching?...", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    MessageBox.Show("You have canceled the patching process.", "Patching canceled...", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // In-place mode patches the opened file itself, so its earlier contents are
                // overwritten.
                file = ofd.FileName;
            }

            //do this if copy & patch is checked
            if (copyChkBox.Checked == true)
            {
                if (MessageBox.Show("You have selected to create a new ROM when patching.\n\nThe program will automatically add 'Patched' to the end of your file name to make it easy to tell which ROM was patched, but you can change the name to whatever you want, as long as it's not the same as the original file name.  This will keep your original ROM safe.\n\nClick 'OK' if you want to proceed with making your newly patched ROM.\n\nClick 'Cancel' if you want to cancel the file copy process so you can go back and uncheck the Create new ROM when patching' box.", "Continue patching?...", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    MessageBox.Show("You have canceled the patching process.", "Patching canceled...", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                sfd.FileName = Path.GetFileName(ofd.FileName);

                string nameNoExt = Path.GetFileNameWithoutExtension(sfd.FileName);

                string filenameExt = Path.GetExtension(sfd.FileName);

                // Suggests a name such as "game.bin" becoming "game Patched.bin". The user can
                // still change it in the dialog.
                sfd.FileName = nameNoExt + " Patched" + filenameExt;

                // Refusing the opened path stops the copy from landing on the source, which would
                // then be patched itself.
                if (sfd.ShowDialog() != DialogResult.OK || sfd.FileName == ofd.FileName)
                {
                    MessageBox.Show("The copy/patch process has been canceled because you clicked cancel, or because you tried to use the same file name.\n\nYou can't use the original file name (you must make a new file name).  This keeps your original ROM safe.\n\nRemember that the file you are re-naming will be the file that gets patched.  The program will automatically add 'Patched' to the end of your file name to make it easy to tell which file was patched, although you can change the name to anything you like.\n\nMake sure to use the same file extension (eg: .bin, .md, etc).\n\nSince this process was canceled, you'll need to click the 'Patch' button again if you want to patch your ROM.", "Copy/Patch process canceled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The third argument lets the copy replace a file that already exists under the
                // chosen name.
                File.Copy(ofd.FileName, sfd.FileName, true);

                file = sfd.FileName;
            }

            // The whole image is read once, before any write, and every search below runs on this
            // array. Writes go only to the file, so later searches still see the unpatched bytes
            // and always return the same position for the same pattern.
            byte[] b = File.ReadAllBytes(file);
            int ind = 0;

            // File.OpenWrite opens the existing file without truncating it, so only the bytes
            // written below change.
            using (BinaryWriter w = new BinaryWriter(File.OpenWrite(file)))
            {
                // Runs exactly once. It exists so that a missing pattern can break out and skip
                // every remaining write. The writes made before the break are undone below.
                for (int i = 0; i < 1; i++)
                {
                    // Written only when both japanChkBox and improvementChkBox are unchecked.
                    // Otherwise the bytes at this spot are left as they are.
                    if (japanChkBox.Checked == false && improvementChkBox.Checked == false)
                    {
                        //master code deal fix
                        ind = 0;
                        ind = PatternAt(b, masterCodePattern, ind);
                        if (ind < 0)
                            break;
                        // BinaryWriter stores multi-byte values low byte first, so every 16- and
                        // 32-bit value here goes through ReverseBytes16 or ReverseBytes32 before
                        // being written.
                        w.BaseStream.Position = ind - 2;
                        w.Write(ReverseBytes16(0x4E75));
                    }

                    //acceleration & top speed settings
                    ind = 0;
                    // Player acceleration is one byte per bike, at -47, -45 and on to -37 from the
                    // match, two bytes apart, bikes 1 to 6 in order.
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 47;
                    // The (byte) cast throws OverflowException for values below 0 or above 255. An
                    // exception here leaves all earlier writes in the file.
                    w.Write((byte)accel1NUD.Value);

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 45;
                    w.Write((byte)accel2NUD.Value);

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 43;
                    w.Write((byte)accel3NUD.Value);

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 41;
                    w.Write((byte)accel4NUD.Value);

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 39;
                    w.Write((byte)accel5NUD.Value);

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 37;
                    w.Write((byte)accel6NUD.Value);


                    // Player top speeds are 16-bit words at -36 to -26, two bytes apart, starting
                    // right after the last acceleration byte at -37. Each is stored times 100, so
                    // 123.45 becomes 12345. The cast truncates any further fraction and throws
                    // above 655.35.
                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 36;
                    w.Write(ReverseBytes16((ushort)(speed1NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 34;
                    w.Write(ReverseBytes16((ushort)(speed2NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 32;
                    w.Write(ReverseBytes16((ushort)(speed3NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 30;
                    w.Write(ReverseBytes16((ushort)(speed4NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 28;
                    w.Write(ReverseBytes16((ushort)(speed5NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 26;
                    w.Write(ReverseBytes16((ushort)(speed6NUD.Value * 100)));

                    //handling settings
                    ind = 0;
                    // Handling bytes sit far before the same match: rebound at -409, response at
                    // -407, turning at -406, traction at -403. The nitro amount follows at -399.
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 409;
                    w.Write((byte)handling1ReboundNUD.Value);

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 407;
                    w.Write((byte)handling2ResponseNUD.Value);

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 406;
                    w.Write((byte)handling3TurningNUD.Value);

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 403;
                    w.Write((byte)handling4TractionNUD.Value);

                    //nitro amount
                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 399;
                    w.Write((byte)nitroNUD.Value);

                    //unlimited nitro
                    ind = 0;
                    ind = PatternAt(b, infNitroPattern, ind);
                    if (ind < 0)
                        break;

                    // With improvementChkBox checked, the unlimited-nitro word is at +31 instead
                    // of +17.
                    w.BaseStream.Position = ind + 17;
                    if (improvementChkBox.Checked == true)
                        w.BaseStream.Position = ind + 31;
                    // Each on/off option writes one of two words in either state, so an image
                    // patched earlier can be switched back by patching again with the box
                    // unchecked.
                    if (infNitroChkBox.Checked == true)
                        w.Write(ReverseBytes16(0x6004));
                    if (infNitroChkBox.Checked == false)
                        w.Write(ReverseBytes16(0x5379));

                    //nitro adds 35 percent faster top speed
                    ind = 0;
                    ind = PatternAt(b, nitroBoostPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 137;
                    if (nitroTopSpeedChkBox.Checked == true)
                        w.Write((byte)0xE4);
                    if (nitroTopSpeedChkBox.Checked == false)
                        w.Write((byte)0xE6);

                    //player bike color
                    if (bikeColorDisableChkBox.Checked == false)
                    {
                        ind = 0;
                        ind = PatternAt(b, bikeColorPattern, ind);
                        if (ind < 0)
                            break;
                        // Both colour branches rewrite the same six bytes, +23 to +28, so either
                        // state fully replaces the other. In this branch the last byte is the
                        // colour from bikeColorNUD.
                        w.BaseStream.Position = ind + 23;
                        w.Write(ReverseBytes32(0x4E714E71));

                        w.BaseStream.Position = ind + 27;
                        w.Write((byte)0x70);

                        w.BaseStream.Position = ind + 28;
                        w.Write((byte)bikeColorNUD.Value);
                    }

                    if (bikeColorDisableChkBox.Checked == true)
                    {
                        ind = 0;
                        ind = PatternAt(b, bikeColorPattern, ind);
                        if (ind < 0)
                            break;
                        // Puts fixed values into the six bytes +23 to +28 in place of a chosen
                        // colour.
                        w.BaseStream.Position = ind + 23;
                        w.Write(ReverseBytes32(0x303900FF));

                        w.BaseStream.Position = ind + 27;
                        w.Write(ReverseBytes16(0xF502));
                    }

                    //menu music
                    ind = 0;
                    // Music bytes lie two apart in the image in the order Alaska -23, Hawaii -21,
                    // Tennessee -19, Arizona -17, Vermont -15. That is not the order in which they
                    // are written below.
                    ind = PatternAt(b, musicPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 23;
                    w.Write((byte)musicAlaskaNUD.Value);

                    ind = 0;
                    ind = PatternAt(b, musicPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 19;
                    w.Write((byte)musicTennesseeNUD.Value);

                    ind = 0;
                    ind = PatternAt(b, musicPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 15;
                    w.Write((byte)musicVermontNUD.Value);

                    ind = 0;
                    ind = PatternAt(b, musicPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 21;
                    w.Write((byte)musicHawaiiNUD.Value);

                    ind = 0;
                    ind = PatternAt(b, musicPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 17;
                    w.Write((byte)musicArizonaNUD.Value);

                    //cpu bikes

                    //cpu top speed
                    ind = 0;
                    // Opponent entries are 38 bytes apart. Their top-speed words run from +354 to
                    // +810. The WT2000 entry at +696 sits between entries 9 and 10. Values are
                    // stored times 100, like the player speeds.
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 354;
                    w.Write(ReverseBytes16((ushort)(cpuTopSpeed1NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 392;
                    w.Write(ReverseBytes16((ushort)(cpuTopSpeed2NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 430;
                    w.Write(ReverseBytes16((ushort)(cpuTopSpeed3NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 468;
                    w.Write(ReverseBytes16((ushort)(cpuTopSpeed4NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 506;
                    w.Write(ReverseBytes16((ushort)(cpuTopSpeed5NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 544;
                    w.Write(ReverseBytes16((ushort)(cpuTopSpeed6NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 582;
                    w.Write(ReverseBytes16((ushort)(cpuTopSpeed7NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 620;
                    w.Write(ReverseBytes16((ushort)(cpuTopSpeed8NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 658;
                    w.Write(ReverseBytes16((ushort)(cpuTopSpeed9NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 696;
                    w.Write(ReverseBytes16((ushort)(cpuTopSpeedWT2000NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 734;
                    w.Write(ReverseBytes16((ushort)(cpuTopSpeed10NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 772;
                    w.Write(ReverseBytes16((ushort)(cpuTopSpeed11NUD.Value * 100)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 810;
                    w.Write(ReverseBytes16((ushort)(cpuTopSpeed12NUD.Value * 100)));

                    //cpu temp top speed
                    ind = 0;
                    ind = PatternAt(b, cpuTempSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 5;
                    w.Write((byte)cpuTempTopSpeedNUD.Value);

                    //cpu gears 
                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    // Each opponent entry holds its gear count minus one, 23 bytes before its
                    // top-speed word, so 5 gears is stored as 4. The twelve numbered entries share
                    // cpuGearsNUD. A value of 0 gives -1, which makes the byte cast throw.
                    w.BaseStream.Position = ind + 331;
                    w.Write((byte)(cpuGearsNUD.Value - 1));

                    w.BaseStream.Position = ind + 369;
                    w.Write((byte)(cpuGearsNUD.Value - 1));

                    w.BaseStream.Position = ind + 407;
                    w.Write((byte)(cpuGearsNUD.Value - 1));

                    w.BaseStream.Position = ind + 445;
                    w.Write((byte)(cpuGearsNUD.Value - 1));

                    w.BaseStream.Position = ind + 483;
                    w.Write((byte)(cpuGearsNUD.Value - 1));

                    w.BaseStream.Position = ind + 521;
                    w.Write((byte)(cpuGearsNUD.Value - 1));

                    w.BaseStream.Position = ind + 559;
                    w.Write((byte)(cpuGearsNUD.Value - 1));

                    w.BaseStream.Position = ind + 597;
                    w.Write((byte)(cpuGearsNUD.Value - 1));

                    w.BaseStream.Position = ind + 635;
                    w.Write((byte)(cpuGearsNUD.Value - 1));

                    w.BaseStream.Position = ind + 711;
                    w.Write((byte)(cpuGearsNUD.Value - 1));

                    w.BaseStream.Position = ind + 749;
                    w.Write((byte)(cpuGearsNUD.Value - 1));

                    w.BaseStream.Position = ind + 787;
                    w.Write((byte)(cpuGearsNUD.Value - 1));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 673;
                    // The WT2000 gear byte fills the slot skipped above, at +673, 23 bytes before
                    // its top-speed word at +696.
                    w.Write((byte)(cpuGearsWT2000NUD.Value - 1));

                    //end cpu

                    //money settings
                    //prize money
                    ind = 0;
                    ind = PatternAt(b, prizeMoneyPattern, ind);
                    if (ind < 0)
                        break;
                    // Prize money is stored in tens, one byte per race, at +7 to +35, two bytes
                    // apart. 1500 becomes 150, and 1505 also becomes 150 because the fraction is
                    // dropped. Anything from 2560 up throws.
                    w.BaseStream.Position = ind + 7;
                    w.Write((byte)(prizeMoney1NUD.Value / 10));

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 9;


                    w.Write((byte)(prizeMoney2NUD.Value / 10));

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 11;
                    w.Write((byte)(prizeMoney3NUD.Value / 10));

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 13;
                    w.Write((byte)(prizeMoney4NUD.Value / 10));

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 15;
                    w.Write((byte)(prizeMoney5NUD.Value / 10));

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 17;
                    w.Write((byte)(prizeMoney6NUD.Value / 10));

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 19;
                    w.Write((byte)(prizeMoney7NUD.Value / 10));

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 21;
                    w.Write((byte)(prizeMoney8NUD.Value / 10));

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 23;
                    w.Write((byte)(prizeMoney9NUD.Value / 10));

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 25;
                    w.Write((byte)(prizeMoney10NUD.Value / 10));

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 27;
                    w.Write((byte)(prizeMoney11NUD.Value / 10));

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 29;
                    w.Write((byte)(prizeMoney12NUD.Value / 10));

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 31;
                    w.Write((byte)(prizeMoney13NUD.Value / 10));

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 33;
                    w.Write((byte)(prizeMoney14NUD.Value / 10));

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 35;
                    w.Write((byte)(prizeMoney15NUD.Value / 10));

                    //prize money multpliers
                    ind = 0;
                    ind = PatternAt(b, prizeMoneyMultiplierWeaponsPattern, ind);
                    if (ind < 0)
                        break;
                    // The five multiplier bytes lie two apart, from -67 to -59. The same match
                    // also anchors the starting weapon byte at +1194.
                    w.BaseStream.Position = ind - 67;
                    w.Write((byte)prizeMoneyMultiplier1NUD.Value);

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyMultiplierWeaponsPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 65;
                    w.Write((byte)prizeMoneyMultiplier2NUD.Value);

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyMultiplierWeaponsPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 63;
                    w.Write((byte)prizeMoneyMultiplier3NUD.Value);

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyMultiplierWeaponsPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 61;
                    w.Write((byte)prizeMoneyMultiplier4NUD.Value);

                    ind = 0;
                    ind = PatternAt(b, prizeMoneyMultiplierWeaponsPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 59;
                    w.Write((byte)prizeMoneyMultiplier5NUD.Value);

                    //starting money
                    ind = 0;
                    ind = PatternAt(b, startingMoneyLevelPattern, ind);
                    if (ind < 0)
                        break;
                    // Starting money is stored in tens as a 16-bit word, so 5000 becomes 500
                    // (0x01F4). The largest value that fits is 655359.
                    w.BaseStream.Position = ind - 60;
                    w.Write(ReverseBytes16((UInt16)(startMoneyNUD.Value / 10)));

                    //repair & fine multipliers
                    ind = 0;
                    ind = PatternAt(b, repairFinePattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 6;
                    w.Write((byte)bikeRepairMultiplierNUD.Value);

                    ind = 0;
                    ind = PatternAt(b, repairFinePattern, ind);
                    if (ind < 0)
                        break;
                    // The fine multiplier sits 18 bytes before the match, while the repair
                    // multiplier is 6 bytes after it.
                    w.BaseStream.Position = ind - 18;
                    w.Write((byte)fineMultiplierNUD.Value);

                    //starting level
                    ind = 0;
                    ind = PatternAt(b, startingMoneyLevelPattern, ind);
                    if (ind < 0)
                        break;
                    // Shares the starting-money match: the level byte is at +5 and the money word
                    // is at -60.
                    w.BaseStream.Position = ind + 5;
                    w.Write((byte)levelNUD.Value);

                    //walking speed
                    ind = 0;
                    ind = PatternAt(b, walkingSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    // Walking speed is a 16-bit word stored times 100, just before the match, so
                    // 1.5 becomes 150.
                    w.BaseStream.Position = ind - 2;
                    w.Write(ReverseBytes16((UInt16)(walkingSpeedNUD.Value * 100)));

                    //bike crash distance
                    ind = 0;
                    ind = PatternAt(b, bikeCrashDistancePattern, ind);
                    if (ind < 0)
                        break;
                    // The same distance goes into two bytes, +6 and +16, so both always hold the
                    // same value.
                    w.BaseStream.Position = ind + 6;
                    w.Write((byte)bikeCrashDistanceNUD.Value);

                    w.BaseStream.Position = ind + 16;
                    w.Write((byte)bikeCrashDistanceNUD.Value);

                    //bike damage setting percent
                    ind = 0;
                    ind = PatternAt(b, bikeDamagePattern, ind);
                    if (ind < 0)
                        break;
                    // Settings 1 to 7 map to 0xE0 plus twice the setting, so 4 gives 0xE8. Any
                    // other value writes nothing and leaves the byte as it was.
                    w.BaseStream.Position = ind + 11;
                    if (bikeDamageNUD.Value == 1)
                        w.Write((byte)0xE2);
                    if (bikeDamageNUD.Value == 2)
                        w.Write((byte)0xE4);
                    if (bikeDamageNUD.Value == 3)
                        w.Write((byte)0xE6);
                    if (bikeDamageNUD.Value == 4)
                        w.Write((byte)0xE8);
                    if (bikeDamageNUD.Value == 5)
                        w.Write((byte)0xEA);
                    if (bikeDamageNUD.Value == 6)
                        w.Write((byte)0xEC);
                    if (bikeDamageNUD.Value == 7)
                        w.Write((byte)0xEE);

                    //player health
                    ind = 0;
                    ind = PatternAt(b, playerHealthPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 47;
                    w.Write((byte)playerHealthNUD.Value);

                    //do not cops when nitro boosting & walking
                    ind = 0;
                    ind = PatternAt(b, nitroBoostPattern, ind);
                    if (ind < 0)
                        break;
                    // The nitro boost match also anchors the nitro top-speed byte (-137), the
                    // slowdown word (+83) and the traffic word (-545).
                    w.BaseStream.Position = ind + 227;

                    //no cops when walking
                    if (noCopsWalkingChkBox.Checked == false)
                        w.Write(ReverseBytes16(0x33C0));
                    if (noCopsWalkingChkBox.Checked == true)
                        w.Write(ReverseBytes16(0x6004));

                    //do not cops when racing
                    ind = 0;
                    ind = PatternAt(b, noCopsRacingPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 6;
                    if (noCopsRacingChkBox.Checked == false)
                        w.Write(ReverseBytes16(0x6A00));
                    if (noCopsRacingChkBox.Checked == true)
                        w.Write(ReverseBytes16(0x6000));

                    //nitro doesnt cause slowdown
                    ind = 0;
                    ind = PatternAt(b, nitroBoostPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 83;

                    //noslowdown
                    if (noSlowdownChkBox.Checked == false)
                        w.Write(ReverseBytes16(0x9242));
                    if (noSlowdownChkBox.Checked == true)
                        w.Write(ReverseBytes16(0x4E71));

                    //fix straight tracks
                    ind = 0;
                    ind = PatternAt(b, straightTracksPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind + 7;
                    if (straightTracksChkBox.Checked == false)
                        w.Write(ReverseBytes16(0x13C0));
                    if (straightTracksChkBox.Checked == true)
                        w.Write(ReverseBytes16(0x6004));

                    //no traffic
                    ind = 0;
                    ind = PatternAt(b, nitroBoostPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 545;

                    if (trafficCheckBox.Checked == false)
                        w.Write(ReverseBytes16(0x2540));
                    if (trafficCheckBox.Checked == true)
                        w.Write(ReverseBytes16(0x6006));

                    //change weapon you start with
                    ind = 0;
                    ind = PatternAt(b, prizeMoneyMultiplierWeaponsPattern, ind);
                    if (ind < 0)
                        break;
                    // Only settings 0, 1 and 2 write anything. Any other value leaves the starting
                    // weapon byte unchanged.
                    w.BaseStream.Position = ind + 1194;
                    if (weaponYouNUD.Value == 0)
                        w.Write((byte)0x00);
                    if (weaponYouNUD.Value == 1)
                        w.Write((byte)0x10);
                    if (weaponYouNUD.Value == 2)
                        w.Write((byte)0x30);

                    //higher gravity settings
                    ind = 0;
                    ind = PatternAt(b, playerHealthPattern, ind);
                    if (ind < 0)
                        break;
                    // Gravity shares the player health match, 32 bytes after the health byte at
                    // -47.
                    w.BaseStream.Position = ind - 15;
                    w.Write(((byte)gravityNUD.Value));

                    //cpu health
                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    // Opponent health words are 16 bytes apart, ten slots from -1562 to -1418. The
                    // match must lie at least 1562 bytes into the image, because a negative
                    // Position throws. The setting is stored times 256, so 3 becomes 0x0300 and
                    // 2.5 becomes 0x0280. Values of 256 and above overflow. Slots 5 to 7 all take
                    // cpuHealth5NUD, and slots 8 to 10 take cpuHealth6NUD.
                    w.BaseStream.Position = ind - 1562;
                    w.Write(ReverseBytes16((ushort)(cpuHealth1NUD.Value * 256)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 1546;
                    w.Write(ReverseBytes16((ushort)(cpuHealth2NUD.Value * 256)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 1530;
                    w.Write(ReverseBytes16((ushort)(cpuHealth3NUD.Value * 256)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 1514;
                    w.Write(ReverseBytes16((ushort)(cpuHealth4NUD.Value * 256)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 1498;
                    w.Write(ReverseBytes16((ushort)(cpuHealth5NUD.Value * 256)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 1482;
                    w.Write(ReverseBytes16((ushort)(cpuHealth5NUD.Value * 256)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 1466;
                    w.Write(ReverseBytes16((ushort)(cpuHealth5NUD.Value * 256)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 1450;
                    w.Write(ReverseBytes16((ushort)(cpuHealth6NUD.Value * 256)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 1434;
                    w.Write(ReverseBytes16((ushort)(cpuHealth6NUD.Value * 256)));

                    ind = 0;
                    ind = PatternAt(b, accelTopSpeedPattern, ind);
                    if (ind < 0)
                        break;
                    w.BaseStream.Position = ind - 1418;
                    w.Write(ReverseBytes16((ushort)(cpuHealth6NUD.Value * 256)));
                }

                // A break leaves ind below 0: the image is put back as it was read, and the user
                // is told that nothing was patched.
                if (ind < 0)
                {
                    w.BaseStream.Position = 0; w.Write(b); w.BaseStream.SetLength(b.Length);
                    MessageBox.Show("Could not find every setting in this ROM, so nothing was patched and the ROM was left as it was.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MessageBox.Show("Have finished patching your Road Rash 2 ROM.", "Finished patching...");
            }
        }
    }
}
