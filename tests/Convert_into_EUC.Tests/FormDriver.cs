using Xunit;

// Message boxes and dialogs are found in the process-wide Application.OpenForms, so one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Convert_into_EUC.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the program's form and presses its buttons as a user does. While a button is pressed, a timer
    /// answers each message box with its first button (OK, or Yes) and, in a save dialog, types the
    /// suggested file name into a temporary folder of the test's own and presses DialogButton.
    /// </summary>
    internal sealed class FormDriver : IDisposable
    {
        private readonly Form form = new Convert_into_EUC_Form();

        internal FormDriver()
        {
            this.Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            this.form.Show();
        }

        /// <summary>The temporary folder that a save dialog saves in.</summary>
        internal string Folder { get; }

        /// <summary>The save dialog's button that is pressed: "Save" or "Cancel".</summary>
        internal string DialogButton { get; set; } = "Save";

        /// <summary>What was shown, in order: each message box's text and each dialog's title.</summary>
        internal List<string> Seen { get; } = new List<string>();

        internal TextBox Box(string name) => (TextBox)this.form.Controls.Find(name, true)[0];

        internal void Press(string buttonName)
        {
            var answered = new HashSet<Form>();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (open != this.form && open.Visible && answered.Add(open))
                        {
                            this.Answer(open);
                        }
                    }
                };
                timer.Start();
                ((Button)this.form.Controls.Find(buttonName, true)[0]).PerformClick();
            }
        }

        public void Dispose()
        {
            this.form.Dispose();
            Directory.Delete(this.Folder, true);
        }

        private static IEnumerable<Control> All(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));

        private void Answer(Form open)
        {
            try
            {
                FieldInfo message = open.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                Button button;
                if (message != null)
                {
                    this.Seen.Add((string)message.GetValue(open));
                    button = open.Controls.OfType<Button>().First();
                }
                else
                {
                    this.Seen.Add(open.Text);
                    ComboBox fileName = All(open).OfType<ComboBox>().Single(box => box.DropDownStyle == ComboBoxStyle.DropDown);
                    fileName.Text = Path.Combine(this.Folder, fileName.Text);
                    button = All(open).OfType<Button>().Single(b => b.Text == this.DialogButton);
                }

                // Pressed after this tick, so that a message box that the press opens is answered too.
                open.BeginInvoke(new Action(button.PerformClick));
            }
            catch (Exception ex)
            {
                this.Seen.Add("not answered: " + ex.Message);
                open.Close();
            }
        }
    }
}
