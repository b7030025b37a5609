/*
 * Checks Form1 behaviour that needs no image, each test on the fresh shown form EditorTest builds.
 * Dialogs go through Answer, which clicks OK unless told otherwise and returns their captions in
 * order.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Road_Rash_2_Bike_Editor_V10;
using Xunit;

/// <summary>The jobs that need no image.</summary>
public class FormJobs : EditorTest
{
    [Fact]
    public void StartShowsEveryControlTheCodeNames()
    {
        // Every instance field Form1 itself declares whose type is Control or derives from it, so
        // new designer controls join the check without being named.
        var controls = typeof(Form1).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
            .Where(f => typeof(Control).IsAssignableFrom(f.FieldType)).ToList();
        // Without this floor an empty query would let the loop below pass with nothing checked.
        Assert.True(controls.Count > 100);
        foreach (var field in controls)
            Assert.True(((Control)field.GetValue(form)).Visible, field.Name);
        Assert.Equal("Create new ROM when patching", form.copyChkBox.Text);
        Assert.Equal("Patch", form.Patch1.Text);
    }

    [Fact]
    public void PresetsFillTheBikeFields()
    {
        form.nitroNUD.Value = 3;
        form.presetShurikenButton.PerformClick();
        // Order as Bike() returns it: six accelerations, six top speeds, four handling values,
        // then nitro.
        Assert.Equal(new decimal[] { 34, 26, 21, 18, 15, 12, 47, 62, 78, 92, 104, 120, 24, 32, 6, 192, 3 }, Bike());
        form.presetDiabloButton.PerformClick();
        Assert.Equal(new decimal[] { 46, 37, 33, 30, 27, 25, 58, 80, 102, 119, 135, 160, 22, 40, 10, 208, 8 }, Bike());
        form.presetWT2000Button.PerformClick();
        Assert.Equal(new decimal[] { 48, 40, 35, 32, 30, 28, 75, 100, 125, 150, 175, 200, 22, 80, 8, 208, 8 }, Bike());
    }

    [Fact]
    public void ColourPreviewFollowsTheColourField()
    {
        form.bikeColorNUD.Value = 16;
        Assert.Equal(Color.LightGreen, form.labelBackColor.BackColor);
        Assert.Equal("(clothes are blue)", form.colorClothesLabel.Text);
        form.bikeColorNUD.Value = 13;
        Assert.Equal(Color.Green, form.labelBackColor.BackColor);
        Assert.Equal("(clothes are white)", form.colorClothesLabel.Text);
        // A number without a colour of its own keeps the last one shown.
        form.bikeColorNUD.Value = 21;
        Assert.Equal(Color.Green, form.labelBackColor.BackColor);
    }

    [Fact]
    public void MiscInfoShowsItsText()
    {
        // One caption means the button opens exactly one dialog.
        Assert.Equal(new[] { "Misc Information..." }, Answer(() => form.miscInfoBtn.PerformClick()));
    }

    [Fact]
    public void LeavingAMoneyFieldRoundsItToTens()
    {
        form.prizeMoney7NUD.Value = 1234;
        Leave(form.prizeMoney7NUD);
        // 1234 is 4 past 1230, so it rounds down.
        Assert.Equal(1230, form.prizeMoney7NUD.Value);
        // Halves go to the even ten.
        form.prizeMoney15NUD.Value = 25;
        Leave(form.prizeMoney15NUD);
        Assert.Equal(20, form.prizeMoney15NUD.Value);
        form.startMoneyNUD.Value = 654328;
        Leave(form.startMoneyNUD);
        // 654328 is 2 short of 654330, so it rounds up.
        Assert.Equal(654330, form.startMoneyNUD.Value);
    }

    [Fact]
    public void GravityLimitBoxMovesTheMinimum()
    {
        Assert.Equal(new[] { "Important gravity information..." },
            Answer(() => form.gravityLowerValuesChkBox.Checked = true));
        form.gravityNUD.Value = 48;
        form.gravityLowerValuesChkBox.Checked = false;
        // Clearing the box raises the minimum to 70, and the 48 set while it was checked is lifted
        // to it.
        Assert.Equal(70, form.gravityNUD.Minimum);
        Assert.Equal(70, form.gravityNUD.Value);
    }
}
