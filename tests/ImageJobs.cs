/*
 * Tests the Form1 jobs that read or write an image, each on a file StandInRom.Write builds in the
 * test's temporary directory. Most tests open an image, change fields or options, patch, then
 * reopen and compare what the form shows. Reflection over Form1's own fields reads every
 * NumericUpDown at once, so the round trip covers fields no test names.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Road_Rash_2_Bike_Editor_V10;
using Xunit;

/// <summary>The jobs that read or write an image, on images that the stand-in builds.</summary>
public class ImageJobs : EditorTest
{
    /// <summary>
    /// The bug-fixed flag is passed as false, so each image here carries the marker word and opens
    /// with cpuBugFixedChkBox clear.
    /// </summary>
    string Image(string name, bool japan = false, bool improvement = false)
    {
        string path = Path.Combine(dir, name);
        StandInRom.Write(path, japan, improvement, false);
        return path;
    }

    void Open(string path)
    {
        form.ofd.FileName = path;
        // A good open shows the open dialog and then an Important! message, both answered with OK;
        // asserting the captions makes a refused image fail here rather than later.
        Assert.Equal(new[] { "Open", "Important!" }, Answer(() => form.Open.PerformClick()));
    }

    IEnumerable<FieldInfo> Fields<T>()
    {
        return typeof(Form1).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
            .Where(f => f.FieldType == typeof(T));
    }

    /// <summary>Every numeric field's value, by name.</summary>
    Dictionary<string, decimal> Values()
    {
        return Fields<NumericUpDown>().ToDictionary(f => f.Name, f => ((NumericUpDown)f.GetValue(form)).Value);
    }

    CheckBox[] Options()
    {
        return new[] { form.infNitroChkBox, form.nitroTopSpeedChkBox, form.noCopsWalkingChkBox, form.noCopsRacingChkBox,
            form.noSlowdownChkBox, form.straightTracksChkBox, form.trafficCheckBox };
    }

    [Fact]
    public void OpenLoadsTheImage()
    {
        string rom = Image("rom.bin");
        Open(rom);
        Assert.Equal(rom, form.textBox1.Text);
        // StandInRom's player bike read back: speed words 4700 to 12000 show as 47 to 120,
        // acceleration and handling bytes as written, nitro as 5.
        Assert.Equal(new decimal[] { 34, 26, 21, 18, 15, 12, 47, 62, 78, 92, 104, 120, 24, 32, 6, 192, 5 }, Bike());
        var v = Values();
        // Worked readings: prize money bytes 100 and 240 show as 1000 and 2400, the starting money
        // word 100 as 1000, the walking speed word 2500 as 25, opponent gear bytes 4 and 5 as 5
        // and 6, and a CPU health word of 3 * 256 as 3.
        var expected = new Dictionary<string, decimal>
        {
            ["bikeColorNUD"] = 3, ["musicAlaskaNUD"] = 1, ["musicHawaiiNUD"] = 2, ["musicTennesseeNUD"] = 3,
            ["musicArizonaNUD"] = 4, ["musicVermontNUD"] = 5, ["cpuTopSpeed1NUD"] = 130, ["cpuTopSpeed6NUD"] = 140,
            ["cpuTopSpeed9NUD"] = 170, ["cpuTopSpeedWT2000NUD"] = 175, ["cpuTopSpeed10NUD"] = 180,
            ["cpuTopSpeed12NUD"] = 190, ["cpuTempTopSpeedNUD"] = 180, ["cpuGearsNUD"] = 5, ["cpuGearsWT2000NUD"] = 6,
            ["prizeMoney1NUD"] = 1000, ["prizeMoney15NUD"] = 2400, ["prizeMoneyMultiplier1NUD"] = 1,
            ["prizeMoneyMultiplier5NUD"] = 5, ["startMoneyNUD"] = 1000, ["bikeRepairMultiplierNUD"] = 3,
            ["fineMultiplierNUD"] = 2, ["levelNUD"] = 2, ["walkingSpeedNUD"] = 25, ["bikeCrashDistanceNUD"] = 12,
            ["bikeDamageNUD"] = 3, ["playerHealthNUD"] = 11, ["weaponYouNUD"] = 1, ["gravityNUD"] = 72,
            ["cpuHealth1NUD"] = 3, ["cpuHealth4NUD"] = 6, ["cpuHealth5NUD"] = 8, ["cpuHealth6NUD"] = 9,
        };
        // The message names the field and the value it showed, which a whole-dictionary assert
        // would not.
        foreach (var e in expected)
            Assert.True(e.Value == v[e.Key], e.Key + " shows " + v[e.Key]);
        Assert.DoesNotContain(Options().Concat(new[] { form.cpuBugFixedChkBox, form.japanChkBox, form.improvementChkBox,
            form.gravityLowerValuesChkBox }), box => box.Checked);
    }

    [Fact]
    public void HeadersMarkTheVersionAndTheImprovementPack()
    {
        Open(Image("japan.bin", japan: true));
        Assert.True(form.japanChkBox.Checked);
        Assert.False(form.improvementChkBox.Checked);

        // The improvement pack keeps the infinite-nitro word at +31.
        string rom = Image("improved.bin", improvement: true);
        byte[] bytes = File.ReadAllBytes(rom);
        // Only this byte differs from a freshly built improvement image, and the box reads as
        // checked, so the form looks at +31 rather than +17 once the improvement header is found.
        bytes[StandInRom.InfNitro + 31] = 0x60;
        File.WriteAllBytes(rom, bytes);
        Open(rom);
        Assert.False(form.japanChkBox.Checked);
        Assert.True(form.improvementChkBox.Checked);
        Assert.True(form.infNitroChkBox.Checked);

        // Patching it writes the word there, and leaves the master code alone.
        form.copyChkBox.Checked = false;
        form.infNitroChkBox.Checked = false;
        Answer(() => form.Patch1.PerformClick());
        bytes = File.ReadAllBytes(rom);
        Assert.Equal(new byte[] { 0x53, 0x79 }, bytes.Skip(StandInRom.InfNitro + 31).Take(2));
        // A plain image gets these two bytes written, as PatchInPlaceAfterTheQuestion shows.
        Assert.Equal(new byte[] { 0, 0 }, bytes.Skip(StandInRom.MasterCode - 2).Take(2));
    }

    [Fact]
    public void OpenRefusesAnotherFileAndCancelChangesNothing()
    {
        string rom = Image("rom.bin"), other = Path.Combine(dir, "other.bin");
        // Same size but all zero, so none of the signatures, which start with 0xA7, can be found
        // in it.
        File.WriteAllBytes(other, new byte[0x2400]);
        Open(rom);
        form.ofd.FileName = other;
        Assert.Equal(new[] { "Open", "Error" }, Answer(() => form.Open.PerformClick()));
        Assert.Equal("", form.textBox1.Text);

        Open(rom);
        form.accel1NUD.Value = 99;
        form.ofd.FileName = other;
        // Cancelling the open dialog shows only its own caption and keeps both the loaded path and
        // the edited field.
        Assert.Equal(new[] { "Open" }, Answer(() => form.Open.PerformClick(), "Cancel"));
        Assert.Equal(rom, form.textBox1.Text);
        Assert.Equal(99, form.accel1NUD.Value);
    }

    [Fact]
    public void PatchWritesEveryFieldIntoACopy()
    {
        string rom = Image("rom.bin");
        byte[] original = File.ReadAllBytes(rom);
        Open(rom);
        foreach (var field in Fields<NumericUpDown>())
        {
            var nud = (NumericUpDown)field.GetValue(form);
            // Money amounts step by ten so that rounding to tens leaves the new value intact;
            // multipliers and all other fields step by one.
            nud.Value += field.Name.Contains("Money") && !field.Name.Contains("Multiplier") ? 10 : 1;
        }
        foreach (var box in Options())
            box.Checked = true;
        var edited = Values();

        form.sfd.InitialDirectory = dir;
        Assert.Equal(new[] { "Continue patching?...", "Save As", "Finished patching..." },
            Answer(() => form.Patch1.PerformClick()));
        Assert.Equal(original, File.ReadAllBytes(rom));
        // Reopening the original first puts every field back to its unedited value, so the match
        // below can only come from the copy.
        Open(rom);
        Open(Path.Combine(dir, "rom Patched.bin"));
        Assert.Equal(edited, Values());
        Assert.All(Options(), box => Assert.True(box.Checked));
        // It was clear on the unpatched image and never set here, so the patch itself changes what
        // this box reads.
        Assert.True(form.cpuBugFixedChkBox.Checked);
    }

    [Fact]
    public void PatchInPlaceAfterTheQuestion()
    {
        string rom = Image("rom.bin");
        Open(rom);
        form.copyChkBox.Checked = false;
        form.accel1NUD.Value = 99;
        form.bikeColorDisableChkBox.Checked = true;
        Assert.Equal(new[] { "Continue patching?...", "Finished patching..." }, Answer(() => form.Patch1.PerformClick()));
        byte[] bytes = File.ReadAllBytes(rom);
        Assert.Equal(new byte[] { 0x4E, 0x75 }, bytes.Skip(StandInRom.MasterCode - 2).Take(2));
        // Changed after patching so that the values checked below must come from the file.
        form.accel1NUD.Value = 1;
        form.bikeColorNUD.Value = 7;
        Open(rom);
        Assert.Equal(99, form.accel1NUD.Value);
        Assert.Equal(0, form.bikeColorNUD.Value);

        // An image that lacks one of the late patterns is left as it was, with an error.
        bytes = File.ReadAllBytes(rom);
        // Breaking the first byte of the straight-tracks signature leaves that pattern unfound.
        bytes[StandInRom.StraightTracks] = 0;
        File.WriteAllBytes(rom, bytes);
        form.accel1NUD.Value = 98;
        Assert.Equal(new[] { "Continue patching?...", "Error" }, Answer(() => form.Patch1.PerformClick()));
        // Not even accel1, changed to 98, reached the file, so nothing is written when a pattern
        // is missing.
        Assert.Equal(bytes, File.ReadAllBytes(rom));
    }

    [Fact]
    public void PatchStopsAtCancelAndRefusesTheOpenedPath()
    {
        string rom = Image("rom.bin");
        byte[] original = File.ReadAllBytes(rom);
        Open(rom);
        form.accel1NUD.Value = 99;
        Assert.Equal(new[] { "Continue patching?...", "Patching canceled..." },
            Answer(() => form.Patch1.PerformClick(), "Cancel"));
        Assert.Equal(new[] { "Continue patching?...", "Save As", "Copy/Patch process canceled" },
            Answer(() => form.Patch1.PerformClick(), "OK", "Cancel"));
        form.sfd.InitialDirectory = dir;
        // The opened name typed into the save dialog: it asks to replace the file, then refuses.
        Assert.Equal(new[] { "Continue patching?...", "Save As", "Save", "Copy/Patch process canceled" },
            Answer(() => form.Patch1.PerformClick(), "OK", "rom.bin", "OK"));
        form.copyChkBox.Checked = false;
        Assert.Equal(new[] { "Continue patching?...", "Patching canceled..." },
            Answer(() => form.Patch1.PerformClick(), "Cancel"));
        Assert.Equal(original, File.ReadAllBytes(rom));
        // The only file left is rom.bin, so none of the attempts made a copy.
        Assert.Single(Directory.GetFiles(dir));
    }

    [Fact]
    public void JobsThatReadTheImageAskForOneFirst()
    {
        // On a fresh form with no image opened, each button shows just one Error dialog.
        foreach (var button in new[] { form.Patch1, form.presetCurrentButton, form.showROMMiscBtn,
            form.showEnabledOptionsBtn, form.showROMWeaponBtn, form.showROMCPUhealthBtn })
            Assert.Equal(new[] { "Error" }, Answer(() => button.PerformClick()));
    }

    [Fact]
    public void CurrentBikeReadsTheImage()
    {
        Open(Image("rom.bin"));
        // The WT2000 preset and the two nitro boxes move the form away from the image, so the
        // Current preset must read both back.
        form.presetWT2000Button.PerformClick();
        form.infNitroChkBox.Checked = true;
        form.nitroTopSpeedChkBox.Checked = true;
        form.presetCurrentButton.PerformClick();
        Assert.Equal(new decimal[] { 34, 26, 21, 18, 15, 12, 47, 62, 78, 92, 104, 120, 24, 32, 6, 192, 5 }, Bike());
        Assert.False(form.infNitroChkBox.Checked);
        Assert.False(form.nitroTopSpeedChkBox.Checked);
    }

    [Fact]
    public void ShowButtonsShowNormalValuesAndTheImages()
    {
        string rom = Image("rom.bin");
        Open(rom);
        // Zeroed so that the read-back of 1000 below shows showROMMiscBtn also loads the starting
        // money.
        form.startMoneyNUD.Value = 0;
        form.showNormalMiscBtn.PerformClick();
        Assert.Equal(new decimal[] { 1, 20, 10, 2, 10 }, Misc());
        form.showROMMiscBtn.PerformClick();
        Assert.Equal(new decimal[] { 2, 25, 12, 3, 11 }, Misc());
        Assert.Equal(1000, form.startMoneyNUD.Value);

        foreach (var box in Options().Skip(2))
            box.Checked = true;
        form.showEnabledOptionsBtn.PerformClick();
        Assert.DoesNotContain(Options(), box => box.Checked);

        form.showNormalCPUhealthBtn.PerformClick();
        Assert.Equal(new decimal[] { 5, 6, 7, 8, 10, 10 }, Health());
        form.showROMCPUhealthBtn.PerformClick();
        Assert.Equal(new decimal[] { 3, 4, 5, 6, 8, 9 }, Health());

        form.showNormalWeaponBtn.PerformClick();
        Assert.Equal(0, form.weaponYouNUD.Value);
        Assert.Equal(72, form.gravityNUD.Value);
        form.showROMWeaponBtn.PerformClick();
        Assert.Equal(1, form.weaponYouNUD.Value);
        // A gravity under the limit checks the limit box, with its caution.
        Answer(() => form.gravityLowerValuesChkBox.Checked = true);
        // 60 is under the minimum of 70 that holds while the box is clear, so the box is checked
        // just before.
        form.gravityNUD.Value = 60;
        form.copyChkBox.Checked = false;
        Answer(() => form.Patch1.PerformClick());
        form.gravityLowerValuesChkBox.Checked = false;
        // Reading an image gravity under the limit shows the caution and checks the box again,
        // keeping 60.
        Assert.Equal(new[] { "Important gravity information..." }, Answer(() => form.showROMWeaponBtn.PerformClick()));
        Assert.True(form.gravityLowerValuesChkBox.Checked);
        Assert.Equal(60, form.gravityNUD.Value);
    }

    decimal[] Misc()
    {
        return new[] { form.levelNUD, form.walkingSpeedNUD, form.bikeCrashDistanceNUD, form.bikeDamageNUD,
            form.playerHealthNUD }.Select(n => n.Value).ToArray();
    }

    decimal[] Health()
    {
        return new[] { form.cpuHealth1NUD, form.cpuHealth2NUD, form.cpuHealth3NUD, form.cpuHealth4NUD,
            form.cpuHealth5NUD, form.cpuHealth6NUD }.Select(n => n.Value).ToArray();
    }
}
