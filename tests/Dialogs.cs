using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Road_Rash_2_Bike_Editor_V10;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the editor as a person would: a shown Form1, and a timer that answers each dialog the
/// job opens, in order. An answer is "OK", "Cancel", or a file name typed into a file dialog
/// before its accept button is clicked.
/// </summary>
public abstract class EditorTest : IDisposable
{
    protected readonly Form1 form = new Form1();
    protected readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    protected EditorTest()
    {
        Directory.CreateDirectory(dir);
        form.Show();
    }

    public void Dispose()
    {
        form.Dispose();
        Directory.Delete(dir, true);
    }

    /// <summary>Runs the job and returns the captions of the dialogs it showed.</summary>
    protected List<string> Answer(Action job, params string[] answers)
    {
        var captions = new List<string>();
        var done = new HashSet<Form>();
        using (var timer = new Timer { Interval = 50 })
        {
            timer.Tick += (s, e) =>
            {
                foreach (Form dialog in Application.OpenForms)
                {
                    if (dialog == form || !dialog.Visible || done.Contains(dialog))
                        continue;
                    done.Add(dialog);
                    string answer = captions.Count < answers.Length ? answers[captions.Count] : "OK";
                    captions.Add(dialog.Text);
                    if (answer != "OK" && answer != "Cancel")
                        Type(dialog, answer);
                    IButtonControl button = answer == "Cancel" ? dialog.CancelButton : dialog.AcceptButton;
                    // Clicked after this tick returns, so that a dialog the click opens is answered too.
                    dialog.BeginInvoke((Action)button.PerformClick);
                    return;
                }
            };
            timer.Start();
            job();
        }
        return captions;
    }

    static void Type(Control parent, string name)
    {
        foreach (Control c in parent.Controls)
        {
            if (c is ComboBox box && box.DropDownStyle == ComboBoxStyle.DropDown)
                box.Text = name;
            Type(c, name);
        }
    }

    /// <summary>The player bike's fields: acceleration, top speed, handling, nitro.</summary>
    protected decimal[] Bike()
    {
        return new[] { form.accel1NUD, form.accel2NUD, form.accel3NUD, form.accel4NUD, form.accel5NUD,
            form.accel6NUD, form.speed1NUD, form.speed2NUD, form.speed3NUD, form.speed4NUD, form.speed5NUD,
            form.speed6NUD, form.handling1ReboundNUD, form.handling2ResponseNUD, form.handling3TurningNUD,
            form.handling4TractionNUD, form.nitroNUD }.Select(n => n.Value).ToArray();
    }

    /// <summary>Moves the focus into the field and out again.</summary>
    protected void Leave(Control field)
    {
        form.ActiveControl = field;
        form.ActiveControl = form.Open;
    }
}
