/*
 * Writes the form's settings into a ROM image on disk when the Patch button is clicked. The
 * handler first chooses the target file: either the opened ROM itself, after a confirmation, or a
 * copy made through sfd under a name that must differ from ofd's. The form field file carries that
 * choice to the second half. The second half reads the whole target into memory, finds each
 * setting by searching that snapshot for a byte pattern with PatternAt, and writes control values
 * at fixed offsets from each match through one BinaryWriter on the same file. If any pattern is
 * missing, the snapshot is written back, so the file ends as it was read.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Road_Rash_2_Bike_Editor_V10
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs the whole patch in one pass on the UI thread. It returns early, with nothing
        /// written, when no ROM is shown as open, on any Cancel answer, or when the chosen save
        /// path equals the opened one.
        /// </summary>
        private void Patch1_Click(object sender, EventArgs e)
        {
            // Seeds the save dialog with the opened file's name. The copy branch below sets it
            // again before the dialog is shown, so this value only matters until then.
            sfd.FileName = Path.GetFileName(ofd.FileName);

            // An empty textBox1 is taken to mean no ROM is open. The path actually patched comes
            // from ofd.FileName or sfd.FileName, never from this text.
            if (string.IsNullOrEmpty(textBox1.Text))
            {
                MessageBox.Show("Open your Road Rash 2 ROM first", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //create new rom with patch
            if (copyChkBox.Checked == false)
            {
                // OK continues and patches ofd.FileName in place. Cancel returns before any file
                // is opened or changed.
                if (MessageBox.Show("You have selected to not create a new ROM before patching.  This will simply patch your changes into the ROM you have opened in the editor, and will not make a new ROM.\n\nClick 'OK' if you want to proceed with patching without making a new ROM.\n\nClick 'Cancel' if you want to cancel the patching process so you can go back and check the Create new ROM when patching' box.", "Continue patching?...", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    MessageBox.Show("You have canceled the patching process.", "Patching canceled...", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // file is a form field. It carries the chosen target path to the read and the
                // writer below.
                file = ofd.FileName;
            }

            //do this if copy & patch is checked
            if (copyChkBox.Checked == true)
            {
                // Checked is a bool, so exactly one of the two branches runs. Unless the handler
                // returns first, file has been set by that branch before the read.
                if (MessageBox.Show("You have selected to create a new ROM when patching.\n\nThe program will automatically add 'Patched' to the end of your file name to make it easy to tell which ROM was patched, but you can change the name to whatever you want, as long as it's not the same as the original file name.  This will keep your original ROM safe.\n\nClick 'OK' if you want to proceed with making your newly patched ROM.\n\nClick 'Cancel' if you want to cancel the file copy process so you can go back and uncheck the Create new ROM when patching' box.", "Continue patching?...", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    MessageBox.Show("You have canceled the patching process.", "Patching canceled...", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                sfd.FileName = Path.GetFileName(ofd.FileName);

                string nameNoExt = Path.GetFileNameWithoutExtension(sfd.FileName);

                string filenameExt = Path.GetExtension(sfd.FileName);

                // Example: for "game.bin", nameNoExt is "game" and filenameExt is ".bin", so the
                // proposed name is "game Patched.bin". The user may still change it in the dialog.
                sfd.FileName = nameNoExt + " Patched" + filenameExt;

                // Either Cancel or choosing exactly the opened path aborts. The test is a plain
                // string equality of the two full paths, checked only after the dialog closes with
                // OK.
                if (sfd.ShowDialog() != DialogResult.OK || sfd.FileName == ofd.FileName)
                {
                    // Reached before any copy is made, so no new file exists when this message
                    // appears.
                    MessageBox.Show("The copy/patch process has been canceled because you clicked cancel, or because you tried to use the same file name.\n\nYou can't use the original file name (you must make a new file name).  This keeps your original ROM safe.\n\nRemember that the file you are re-naming will be the file that gets patched.  The program will automatically add 'Patched' to the end of your file name to make it easy to tell which file was patched, although you can change the name to anything you like.\n\nMake sure to use the same file extension (eg: .bin, .md, etc).\n\nSince this process was canceled, you'll need to click the 'Patch' button again if you want to patch your ROM.", "Copy/Patch process canceled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The third argument lets File.Copy replace an existing file at that path. An
                // earlier patched copy with the same name is therefore overwritten by a fresh copy
                // of the original before patching starts.
                File.Copy(ofd.FileName, sfd.FileName, true);

                // From here on only the copy is written; the file at ofd.FileName is not opened
                // for writing.
                file = sfd.FileName;
            }

            // The whole target is read before the writer opens it. Every pattern search runs on
            // this unmodified snapshot, and the same array is written back if any pattern is
            // missing.
            byte[] rom = File.ReadAllBytes(file);
            // Starting at 0 gives the test after the loop a value. Each search below overwrites
            // it, and a negative search result is the only thing that triggers the restore.
            int index = 0;

            // File.OpenWrite opens the existing file without truncating it, so every byte not
            // written below keeps its value. The stream and the writer are closed when this using
            // block ends.
            using (BinaryWriter writer = new BinaryWriter(File.OpenWrite(file)))
            {
                // Runs exactly once. It exists so that a missing pattern can break out and skip
                // every remaining write. The writes made before the break are undone below.
                for (int i = 0; i < 1; i++)
                {
                    // The two bytes at index-2 are written only when both japanChkBox and
                    // improvementChkBox are clear. With either box checked they are left alone and
                    // this pattern is not even searched for. When it is searched and missing, the
                    // break still rolls back the whole patch.
                    if (japanChkBox.Checked == false && improvementChkBox.Checked == false)
                    {
                        //master code deal fix
                        index = 0;
                        // Each search starts at 0 and rom is never modified, so repeated searches
                        // for one pattern return the same offset. A negative return is treated as
                        // not found.
                        index = PatternAt(rom, masterCodePattern, index);
                        if (index < 0)
                            break;
                        // Offsets are taken from the start of the match and may be negative. If
                        // the match lies nearer the file start than the offset, Position becomes
                        // negative. The stream rejects that with an exception rather than a break,
                        // and the method then leaves before the restore step.
                        writer.BaseStream.Position = index - 2;
                        // On its own, BinaryWriter writes multi-byte values least significant byte
                        // first. Every 16- and 32-bit value in this method is therefore passed
                        // through ReverseBytes16 or ReverseBytes32, and the result is what gets
                        // written.
                        writer.Write(ReverseBytes16(0x4E75));
                    }

                    //acceleration & top speed settings
                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    // The six acceleration bytes sit at -47, -45, -43, -41, -39 and -37, one every
                    // second byte. Each decimal Value is cast to byte, which drops any fraction
                    // and throws OverflowException outside 0 to 255.
                    writer.BaseStream.Position = index - 47;
                    writer.Write((byte)accel1NUD.Value);

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 45;
                    writer.Write((byte)accel2NUD.Value);

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 43;
                    writer.Write((byte)accel3NUD.Value);

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 41;
                    writer.Write((byte)accel4NUD.Value);

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 39;
                    writer.Write((byte)accel5NUD.Value);

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 37;
                    writer.Write((byte)accel6NUD.Value);


                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    // The six top speeds are 16-bit words at -36, -34, -32, -30, -28 and -26. Each
                    // is Value times 100: 1.5 becomes 150. 655.35 is the largest value that fits;
                    // 655.36 gives 65536, and the ushort cast throws OverflowException.
                    writer.BaseStream.Position = index - 36;
                    writer.Write(ReverseBytes16((ushort)(speed1NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 34;
                    writer.Write(ReverseBytes16((ushort)(speed2NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 32;
                    writer.Write(ReverseBytes16((ushort)(speed3NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 30;
                    writer.Write(ReverseBytes16((ushort)(speed4NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 28;
                    writer.Write(ReverseBytes16((ushort)(speed5NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 26;
                    writer.Write(ReverseBytes16((ushort)(speed6NUD.Value * 100)));

                    //handling settings
                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    // The handling and nitro bytes lie further back from the same match, at -409,
                    // -407, -406, -403 and -399. They use the same byte cast rules as the
                    // acceleration values.
                    writer.BaseStream.Position = index - 409;
                    writer.Write((byte)handling1ReboundNUD.Value);

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 407;
                    writer.Write((byte)handling2ResponseNUD.Value);

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 406;
                    writer.Write((byte)handling3TurningNUD.Value);

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 403;
                    writer.Write((byte)handling4TractionNUD.Value);

                    //nitro amount
                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 399;
                    // Written as a single byte from nitroNUD. A value above 255 throws during the
                    // cast.
                    writer.Write((byte)nitroNUD.Value);

                    //unlimited nitro
                    index = 0;
                    index = PatternAt(rom, infNitroPattern, index);
                    if (index < 0)
                        break;

                    // Offset 17 is the default. With improvementChkBox checked the word goes to
                    // offset 31 instead, and the position is settled before either word is
                    // written.
                    writer.BaseStream.Position = index + 17;
                    if (improvementChkBox.Checked == true)
                        writer.BaseStream.Position = index + 31;
                    // The two tests cover true and false, so exactly one word is written. Clearing
                    // the box later writes the other word back over an earlier patch. The same
                    // holds for each checkbox pair below.
                    if (infNitroChkBox.Checked == true)
                        writer.Write(ReverseBytes16(0x6004));
                    if (infNitroChkBox.Checked == false)
                        writer.Write(ReverseBytes16(0x5379));

                    //nitro adds 35 percent faster top speed
                    index = 0;
                    index = PatternAt(rom, nitroBoostPattern, index);
                    if (index < 0)
                        break;
                    // A single byte at -137 from nitroBoostPattern: 0xE4 when the box is checked,
                    // 0xE6 when it is clear.
                    writer.BaseStream.Position = index - 137;
                    if (nitroTopSpeedChkBox.Checked == true)
                        writer.Write((byte)0xE4);
                    if (nitroTopSpeedChkBox.Checked == false)
                        writer.Write((byte)0xE6);

                    //player bike color
                    if (bikeColorDisableChkBox.Checked == false)
                    {
                        index = 0;
                        index = PatternAt(rom, bikeColorPattern, index);
                        if (index < 0)
                            break;
                        // Both color branches start writing at offset 23 from bikeColorPattern and
                        // also write at offset 27. Switching the checkbox therefore overwrites
                        // what the other branch put there.
                        writer.BaseStream.Position = index + 23;
                        writer.Write(ReverseBytes32(0x4E714E71));

                        writer.BaseStream.Position = index + 27;
                        writer.Write((byte)0x70);

                        writer.BaseStream.Position = index + 28;
                        // The chosen color number itself goes at offset 28 as one byte, after the
                        // fixed bytes at 23 and 27.
                        writer.Write((byte)bikeColorNUD.Value);
                    }

                    if (bikeColorDisableChkBox.Checked == true)
                    {
                        index = 0;
                        index = PatternAt(rom, bikeColorPattern, index);
                        // A missing pattern rolls back the whole patch whichever of the two
                        // branches ran.
                        if (index < 0)
                            break;
                        writer.BaseStream.Position = index + 23;
                        writer.Write(ReverseBytes32(0x303900FF));

                        writer.BaseStream.Position = index + 27;
                        writer.Write(ReverseBytes16(0xF502));
                    }

                    //menu music
                    index = 0;
                    index = PatternAt(rom, musicPattern, index);
                    if (index < 0)
                        break;
                    // Five music bytes sit at -23, -21, -19, -17 and -15. The writes are not in
                    // offset order, which does not matter because each goes to its own byte.
                    writer.BaseStream.Position = index - 23;
                    writer.Write((byte)musicAlaskaNUD.Value);

                    index = 0;
                    index = PatternAt(rom, musicPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 19;
                    writer.Write((byte)musicTennesseeNUD.Value);

                    index = 0;
                    index = PatternAt(rom, musicPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 15;
                    writer.Write((byte)musicVermontNUD.Value);

                    index = 0;
                    index = PatternAt(rom, musicPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 21;
                    writer.Write((byte)musicHawaiiNUD.Value);

                    index = 0;
                    index = PatternAt(rom, musicPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 17;
                    writer.Write((byte)musicArizonaNUD.Value);

                    //cpu bikes

                    //cpu top speed
                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    // CPU top speeds are 13 words from +354 to +810 in steps of 38.
                    // cpuTopSpeedWT2000NUD fills the tenth slot at +696. They use the same
                    // times-100 scaling and 655.35 limit as the player speeds.
                    writer.BaseStream.Position = index + 354;
                    writer.Write(ReverseBytes16((ushort)(cpuTopSpeed1NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 392;
                    writer.Write(ReverseBytes16((ushort)(cpuTopSpeed2NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 430;
                    writer.Write(ReverseBytes16((ushort)(cpuTopSpeed3NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 468;
                    writer.Write(ReverseBytes16((ushort)(cpuTopSpeed4NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 506;
                    writer.Write(ReverseBytes16((ushort)(cpuTopSpeed5NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 544;
                    writer.Write(ReverseBytes16((ushort)(cpuTopSpeed6NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 582;
                    writer.Write(ReverseBytes16((ushort)(cpuTopSpeed7NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 620;
                    writer.Write(ReverseBytes16((ushort)(cpuTopSpeed8NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 658;
                    writer.Write(ReverseBytes16((ushort)(cpuTopSpeed9NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 696;
                    writer.Write(ReverseBytes16((ushort)(cpuTopSpeedWT2000NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 734;
                    writer.Write(ReverseBytes16((ushort)(cpuTopSpeed10NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 772;
                    writer.Write(ReverseBytes16((ushort)(cpuTopSpeed11NUD.Value * 100)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 810;
                    writer.Write(ReverseBytes16((ushort)(cpuTopSpeed12NUD.Value * 100)));

                    //cpu temp top speed
                    index = 0;
                    index = PatternAt(rom, cpuTempSpeedPattern, index);
                    if (index < 0)
                        break;
                    // This byte is found through its own pattern, cpuTempSpeedPattern, at +5
                    // rather than through the speed table.
                    writer.BaseStream.Position = index + 5;
                    writer.Write((byte)cpuTempTopSpeedNUD.Value);

                    //cpu gears 
                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    // Each gear byte sits 23 bytes before a top-speed word of the same stride-38
                    // table: 331 + 23 = 354. These twelve writes share one search result. The slot
                    // at +673 is skipped here and filled from cpuGearsWT2000NUD below. The stored
                    // byte is the control value minus one, so 5 gears stores 4, and 0 gives -1,
                    // which throws in the byte cast.
                    writer.BaseStream.Position = index + 331;
                    writer.Write((byte)(cpuGearsNUD.Value - 1));

                    writer.BaseStream.Position = index + 369;
                    writer.Write((byte)(cpuGearsNUD.Value - 1));

                    writer.BaseStream.Position = index + 407;
                    writer.Write((byte)(cpuGearsNUD.Value - 1));

                    writer.BaseStream.Position = index + 445;
                    writer.Write((byte)(cpuGearsNUD.Value - 1));

                    writer.BaseStream.Position = index + 483;
                    writer.Write((byte)(cpuGearsNUD.Value - 1));

                    writer.BaseStream.Position = index + 521;
                    writer.Write((byte)(cpuGearsNUD.Value - 1));

                    writer.BaseStream.Position = index + 559;
                    writer.Write((byte)(cpuGearsNUD.Value - 1));

                    writer.BaseStream.Position = index + 597;
                    writer.Write((byte)(cpuGearsNUD.Value - 1));

                    writer.BaseStream.Position = index + 635;
                    writer.Write((byte)(cpuGearsNUD.Value - 1));

                    writer.BaseStream.Position = index + 711;
                    writer.Write((byte)(cpuGearsNUD.Value - 1));

                    writer.BaseStream.Position = index + 749;
                    writer.Write((byte)(cpuGearsNUD.Value - 1));

                    writer.BaseStream.Position = index + 787;
                    writer.Write((byte)(cpuGearsNUD.Value - 1));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    // 673 + 23 = 696 lines up with the WT2000 top-speed slot written above.
                    writer.BaseStream.Position = index + 673;
                    writer.Write((byte)(cpuGearsWT2000NUD.Value - 1));

                    //end cpu

                    //money settings
                    //prize money
                    index = 0;
                    index = PatternAt(rom, prizeMoneyPattern, index);
                    if (index < 0)
                        break;
                    // There are fifteen prize bytes from +7 to +35 in steps of 2. Each holds the
                    // amount divided by 10, cast to byte. 2500 stores 250, and 2505 gives 250.5,
                    // which stores 250. 2550 is the largest amount that fits; 2560 gives 256 and
                    // throws OverflowException.
                    writer.BaseStream.Position = index + 7;
                    writer.Write((byte)(prizeMoney1NUD.Value / 10));

                    index = 0;
                    index = PatternAt(rom, prizeMoneyPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 9;


                    writer.Write((byte)(prizeMoney2NUD.Value / 10));

                    index = 0;
                    index = PatternAt(rom, prizeMoneyPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 11;
                    writer.Write((byte)(prizeMoney3NUD.Value / 10));

                    index = 0;
                    index = PatternAt(rom, prizeMoneyPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 13;
                    writer.Write((byte)(prizeMoney4NUD.Value / 10));

                    index = 0;
                    index = PatternAt(rom, prizeMoneyPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 15;
                    writer.Write((byte)(prizeMoney5NUD.Value / 10));

                    index = 0;
                    index = PatternAt(rom, prizeMoneyPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 17;
                    writer.Write((byte)(prizeMoney6NUD.Value / 10));

                    index = 0;
                    index = PatternAt(rom, prizeMoneyPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 19;
                    writer.Write((byte)(prizeMoney7NUD.Value / 10));

                    index = 0;
                    index = PatternAt(rom, prizeMoneyPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 21;
                    writer.Write((byte)(prizeMoney8NUD.Value / 10));

                    index = 0;
                    index = PatternAt(rom, prizeMoneyPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 23;
                    writer.Write((byte)(prizeMoney9NUD.Value / 10));

                    index = 0;
                    index = PatternAt(rom, prizeMoneyPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 25;
                    writer.Write((byte)(prizeMoney10NUD.Value / 10));

                    index = 0;
                    index = PatternAt(rom, prizeMoneyPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 27;
                    writer.Write((byte)(prizeMoney11NUD.Value / 10));

                    index = 0;
                    index = PatternAt(rom, prizeMoneyPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 29;
                    writer.Write((byte)(prizeMoney12NUD.Value / 10));

                    index = 0;
                    index = PatternAt(rom, prizeMoneyPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 31;
                    writer.Write((byte)(prizeMoney13NUD.Value / 10));

                    index = 0;
                    index = PatternAt(rom, prizeMoneyPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 33;
                    writer.Write((byte)(prizeMoney14NUD.Value / 10));

                    index = 0;
                    index = PatternAt(rom, prizeMoneyPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 35;
                    writer.Write((byte)(prizeMoney15NUD.Value / 10));

                    //prize money multpliers
                    index = 0;
                    index = PatternAt(rom, prizeMoneyMultiplierWeaponsPattern, index);
                    if (index < 0)
                        break;
                    // Five multiplier bytes run from -67 to -59 in steps of 2. The same pattern
                    // also anchors the starting weapon byte at +1194 further down.
                    writer.BaseStream.Position = index - 67;
                    writer.Write((byte)prizeMoneyMultiplier1NUD.Value);

                    index = 0;
                    index = PatternAt(rom, prizeMoneyMultiplierWeaponsPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 65;
                    writer.Write((byte)prizeMoneyMultiplier2NUD.Value);

                    index = 0;
                    index = PatternAt(rom, prizeMoneyMultiplierWeaponsPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 63;
                    writer.Write((byte)prizeMoneyMultiplier3NUD.Value);

                    index = 0;
                    index = PatternAt(rom, prizeMoneyMultiplierWeaponsPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 61;
                    writer.Write((byte)prizeMoneyMultiplier4NUD.Value);

                    index = 0;
                    index = PatternAt(rom, prizeMoneyMultiplierWeaponsPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 59;
                    writer.Write((byte)prizeMoneyMultiplier5NUD.Value);

                    //starting money
                    index = 0;
                    index = PatternAt(rom, startingMoneyLevelPattern, index);
                    if (index < 0)
                        break;
                    // Starting money is divided by 10 and stored as a 16-bit word: 1000 stores
                    // 100, and up to 655350 fits. The same pattern also gives the starting level
                    // byte at +5 below.
                    writer.BaseStream.Position = index - 60;
                    writer.Write(ReverseBytes16((UInt16)(startMoneyNUD.Value / 10)));

                    //repair & fine multipliers
                    index = 0;
                    index = PatternAt(rom, repairFinePattern, index);
                    if (index < 0)
                        break;
                    // The repair multiplier lies after the match at +6, and the fine multiplier
                    // lies before it at -18.
                    writer.BaseStream.Position = index + 6;
                    writer.Write((byte)bikeRepairMultiplierNUD.Value);

                    index = 0;
                    index = PatternAt(rom, repairFinePattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 18;
                    writer.Write((byte)fineMultiplierNUD.Value);

                    //starting level
                    index = 0;
                    index = PatternAt(rom, startingMoneyLevelPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 5;
                    writer.Write((byte)levelNUD.Value);

                    //walking speed
                    index = 0;
                    index = PatternAt(rom, walkingSpeedPattern, index);
                    if (index < 0)
                        break;
                    // The walking speed word begins two bytes before the match. It is scaled by
                    // 100 like the bike speeds, so 2.5 becomes 250.
                    writer.BaseStream.Position = index - 2;
                    writer.Write(ReverseBytes16((UInt16)(walkingSpeedNUD.Value * 100)));

                    //bike crash distance
                    index = 0;
                    index = PatternAt(rom, bikeCrashDistancePattern, index);
                    if (index < 0)
                        break;
                    // The same distance value is written to two bytes, at +6 and +16 from one
                    // match.
                    writer.BaseStream.Position = index + 6;
                    writer.Write((byte)bikeCrashDistanceNUD.Value);

                    writer.BaseStream.Position = index + 16;
                    writer.Write((byte)bikeCrashDistanceNUD.Value);

                    //bike damage setting percent
                    index = 0;
                    index = PatternAt(rom, bikeDamagePattern, index);
                    if (index < 0)
                        break;
                    // Damage levels 1 to 7 map to 0xE0 plus twice the level: 3 gives 0xE6, and 7
                    // gives 0xEE. A value outside 1 to 7, or one with a fraction, matches no test.
                    // Nothing is written in that case, and the byte keeps what the file already
                    // had.
                    writer.BaseStream.Position = index + 11;
                    if (bikeDamageNUD.Value == 1)
                        writer.Write((byte)0xE2);
                    if (bikeDamageNUD.Value == 2)
                        writer.Write((byte)0xE4);
                    if (bikeDamageNUD.Value == 3)
                        writer.Write((byte)0xE6);
                    if (bikeDamageNUD.Value == 4)
                        writer.Write((byte)0xE8);
                    if (bikeDamageNUD.Value == 5)
                        writer.Write((byte)0xEA);
                    if (bikeDamageNUD.Value == 6)
                        writer.Write((byte)0xEC);
                    if (bikeDamageNUD.Value == 7)
                        writer.Write((byte)0xEE);

                    //player health
                    index = 0;
                    index = PatternAt(rom, playerHealthPattern, index);
                    if (index < 0)
                        break;
                    // playerHealthPattern anchors two bytes: health at -47 here and gravity at -15
                    // further down.
                    writer.BaseStream.Position = index - 47;
                    writer.Write((byte)playerHealthNUD.Value);

                    //do not cops when nitro boosting & walking
                    index = 0;
                    index = PatternAt(rom, nitroBoostPattern, index);
                    if (index < 0)
                        break;
                    // nitroBoostPattern is searched four times in all, for offsets -137, +83, +227
                    // and -545. This position is the walking-cops word.
                    writer.BaseStream.Position = index + 227;

                    //no cops when walking
                    if (noCopsWalkingChkBox.Checked == false)
                        writer.Write(ReverseBytes16(0x33C0));
                    if (noCopsWalkingChkBox.Checked == true)
                        writer.Write(ReverseBytes16(0x6004));

                    //do not cops when racing
                    index = 0;
                    index = PatternAt(rom, noCopsRacingPattern, index);
                    if (index < 0)
                        break;
                    // The racing-cops word is 6 bytes past its own pattern. Exactly one of the two
                    // words below is written.
                    writer.BaseStream.Position = index + 6;
                    if (noCopsRacingChkBox.Checked == false)
                        writer.Write(ReverseBytes16(0x6A00));
                    if (noCopsRacingChkBox.Checked == true)
                        writer.Write(ReverseBytes16(0x6000));

                    //nitro doesnt cause slowdown
                    index = 0;
                    index = PatternAt(rom, nitroBoostPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index + 83;

                    //noslowdown
                    if (noSlowdownChkBox.Checked == false)
                        writer.Write(ReverseBytes16(0x9242));
                    if (noSlowdownChkBox.Checked == true)
                        writer.Write(ReverseBytes16(0x4E71));

                    //fix straight tracks
                    index = 0;
                    index = PatternAt(rom, straightTracksPattern, index);
                    if (index < 0)
                        break;
                    // The straight-track word is 7 bytes past straightTracksPattern.
                    writer.BaseStream.Position = index + 7;
                    if (straightTracksChkBox.Checked == false)
                        writer.Write(ReverseBytes16(0x13C0));
                    if (straightTracksChkBox.Checked == true)
                        writer.Write(ReverseBytes16(0x6004));

                    //no traffic
                    index = 0;
                    index = PatternAt(rom, nitroBoostPattern, index);
                    if (index < 0)
                        break;
                    // The traffic word lies 545 bytes before the nitroBoostPattern match.
                    writer.BaseStream.Position = index - 545;

                    if (trafficCheckBox.Checked == false)
                        writer.Write(ReverseBytes16(0x2540));
                    if (trafficCheckBox.Checked == true)
                        writer.Write(ReverseBytes16(0x6006));

                    //change weapon you start with
                    index = 0;
                    index = PatternAt(rom, prizeMoneyMultiplierWeaponsPattern, index);
                    if (index < 0)
                        break;
                    // Weapon 0, 1 and 2 write 0x00, 0x10 and 0x30. Any other value matches no test
                    // and writes nothing.
                    writer.BaseStream.Position = index + 1194;
                    if (weaponYouNUD.Value == 0)
                        writer.Write((byte)0x00);
                    if (weaponYouNUD.Value == 1)
                        writer.Write((byte)0x10);
                    if (weaponYouNUD.Value == 2)
                        writer.Write((byte)0x30);

                    //higher gravity settings
                    index = 0;
                    index = PatternAt(rom, playerHealthPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 15;
                    writer.Write((byte)gravityNUD.Value);

                    //cpu health
                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    // CPU health is ten words from -1562 to -1418 in steps of 16. Each is Value
                    // times 256: 3 becomes 768. A value of 256 or more overflows the ushort cast
                    // and throws. cpuHealth5NUD fills slots five to seven, and cpuHealth6NUD fills
                    // slots eight to ten.
                    writer.BaseStream.Position = index - 1562;
                    writer.Write(ReverseBytes16((ushort)(cpuHealth1NUD.Value * 256)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 1546;
                    writer.Write(ReverseBytes16((ushort)(cpuHealth2NUD.Value * 256)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 1530;
                    writer.Write(ReverseBytes16((ushort)(cpuHealth3NUD.Value * 256)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 1514;
                    writer.Write(ReverseBytes16((ushort)(cpuHealth4NUD.Value * 256)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 1498;
                    writer.Write(ReverseBytes16((ushort)(cpuHealth5NUD.Value * 256)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 1482;
                    writer.Write(ReverseBytes16((ushort)(cpuHealth5NUD.Value * 256)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 1466;
                    writer.Write(ReverseBytes16((ushort)(cpuHealth5NUD.Value * 256)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 1450;
                    writer.Write(ReverseBytes16((ushort)(cpuHealth6NUD.Value * 256)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 1434;
                    writer.Write(ReverseBytes16((ushort)(cpuHealth6NUD.Value * 256)));

                    index = 0;
                    index = PatternAt(rom, accelTopSpeedPattern, index);
                    if (index < 0)
                        break;
                    writer.BaseStream.Position = index - 1418;
                    writer.Write(ReverseBytes16((ushort)(cpuHealth6NUD.Value * 256)));
                }

                // A break leaves index below 0: the image is put back as it was read, and the user
                // is told that nothing was patched.
                if (index < 0)
                {
                    // Writing the snapshot back from position 0 replaces every byte changed before
                    // the break. SetLength trims anything a write placed past the original end.
                    // When patching a copy, the restored copy stays on disk under its new name.
                    writer.BaseStream.Position = 0; writer.Write(rom); writer.BaseStream.SetLength(rom.Length);
                    MessageBox.Show("Could not find every setting in this ROM, so nothing was patched and the ROM was left as it was.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Returning here still leaves through the using block, so the writer and file
                    // are closed.
                    return;
                }
                // This box appears while the using block is still open. The stream is closed, and
                // any buffered bytes are written, only after the box is dismissed and the block
                // exits.
                MessageBox.Show("Have finished patching your Road Rash 2 ROM.", "Finished patching...");
            }
        }
    }
}
