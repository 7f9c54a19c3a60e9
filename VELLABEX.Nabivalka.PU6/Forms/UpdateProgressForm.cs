/*
 * Builds in code a small top-most window centred on the screen, holding a caption and a marquee
 * bar. With ControlBox off it has no close button, so the code that shows it must close it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VELLABEX.Nabivalka.PU6.Forms
{
    /// <summary>
    /// Заставка на время долгой операции: подпись и бегущая полоса по центру экрана
    /// </summary>
    public class UpdateProgressForm : Form
    {
        public UpdateProgressForm(string caption)
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 80);

            var label = new Label
            {
                Text = caption,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(Font.FontFamily, 10f),
                Location = new Point(10, 10),
                Size = new Size(340, 30)
            };
            // Marquee style animates without a value, so callers need not report any progress
            // count.
            var progressBar = new ProgressBar
            {
                Style = ProgressBarStyle.Marquee,
                Location = new Point(10, 48),
                Size = new Size(340, 18)
            };
            Controls.Add(label);
            Controls.Add(progressBar);
        }
    }
}
