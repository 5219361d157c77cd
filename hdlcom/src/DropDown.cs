using System;
using System.Drawing;
using System.Windows.Forms;

namespace hdlcom
{
	/// <summary>
	/// The alert popup. Alert("1", ...) places it just below the bottom right of the working area
	/// and shows it; when shown, it rises by its own height to stand inside the working area.
	/// </summary>
	public class DropDown : Form
	{
		public DropDown()
		{
			Label message = new Label();
			message.Text = "DANGER: a disk is failing. Back up your data and replace the disk.";
			message.SetBounds(12, 12, 520, 36);
			Button close = new Button();
			close.Text = "Close";
			close.SetBounds(444, 56, 88, 26);
			close.Click += delegate { Close(); };
			Controls.Add(message);
			Controls.Add(close);
			Text = "Disk danger";
			ClientSize = new Size(544, 94);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			// Keeps the Location that Alert sets.
			StartPosition = FormStartPosition.Manual;
			ShowInTaskbar = false;
			TopMost = true;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			Top -= Height;
		}
	}
}
