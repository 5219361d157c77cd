using System;
using System.Drawing;
using System.Windows.Forms;

namespace hdlcom
{
	/// <summary>
	/// Shown modally by every catch block of hlGadgetCom: the disk service could not be read.
	/// </summary>
	public class Error : Form
	{
		public Error()
		{
			Label message = new Label();
			message.Text = "The disk service could not be read. It may not be installed or running.";
			message.SetBounds(12, 12, 296, 40);
			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(116, 60, 88, 26);
			Controls.Add(message);
			Controls.Add(ok);
			AcceptButton = ok;
			Text = "Error";
			ClientSize = new Size(320, 98);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
		}
	}
}
