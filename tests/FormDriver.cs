using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// The forms share one display and one message loop, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives a real form the way a user would: its boxes and buttons, found by name.
    /// </summary>
    static class FormDriver
    {
        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Runs the action while a timer closes every other form (the message boxes) that opens on
        /// top of the given one; returns how many were closed.
        /// </summary>
        public static int ClosingMessageBoxes(Form form, Action action)
        {
            int closed = 0;
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    {
                        open.Close();
                        closed++;
                    }
                };
                timer.Start();
                action();
                Application.DoEvents();
            }
            return closed;
        }

        public static int Click(Form form, string buttonName)
        {
            return ClosingMessageBoxes(form, () => Find<Button>(form, buttonName).PerformClick());
        }
    }
}
