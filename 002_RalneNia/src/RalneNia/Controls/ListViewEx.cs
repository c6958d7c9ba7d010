using System.Windows.Forms;

namespace RalneNia.Controls
{
    /// <summary>
    /// Provides an improved ListView control that eliminates common issues.
    /// </summary>
    public class ListViewEx : ListView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ListViewEx"/> class.
        /// </summary>
        public ListViewEx()
        {
            // EnableNotifyMessage is what routes messages to OnNotifyMessage below; the other two
            // flags draw through a back buffer, within WM_PAINT only, which removes flicker.
            base.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.EnableNotifyMessage | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Processes Windows messages for the ListView control.
        /// </summary>
        /// <param name="m">
        /// A <see cref="System.Windows.Forms.Message"/> that represents the Windows message to process.
        /// </param>
        protected override void OnNotifyMessage(Message m)
        {
            if (m.Msg == 0x14)
            {
                // Filter out the WM_ERASEBKGND message
                return;
            }

            base.OnNotifyMessage(m);
        }
    }
}
