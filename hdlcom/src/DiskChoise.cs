/*
 * A modal settings form whose public fields carry values in and out: the caller sets them, calls
 * ShowDialog, then reads them back. The constructor asks the service for its volumes, lists their
 * paths and stacks one labelled row for each setting. OnLoad copies the fields into the controls.
 * OnFormClosed copies the controls back on OK, and otherwise marks the result with UrgentTempret
 * set to -1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace hdlcom
{
	/// <summary>
	/// The settings dialog of GetAllChoice. It opens showing the values set before ShowDialog;
	/// OK stores the chosen values, and Cancel sets UrgentTempret to -1.
	/// </summary>
	public class DiskChoise : Form
	{
		//	A volume path of the service
		public string Disk;
		//	0 shows the figure, 1 hides it
		public byte RWActivityIndex;
		public byte TemprIndex;
		public byte HealthIndex;
		//	Alert's first argument: 0 sound, 1 popup, 2 none
		public byte WarnIndex;
		//	0 Celsius, 1 Fahrenheit, 2 Kelvin, as GetTempreture returns them
		public byte TempUnit;
		/// <summary>
		/// This must lie between 0 and 1000 before ShowDialog, because OnLoad gives it to a
		/// NumericUpDown with that range, whose Value throws outside it.
		/// </summary>
		public int UrgentTempret;

		private ComboBox cbDisk, cbRWActivity, cbTempr, cbHealth, cbWarn, cbTempUnit;
		private NumericUpDown nudUrgentTempret = new NumericUpDown();
		/// <summary>
		/// This is the top of the next row, and each AddChoice adds 30. The six choices end it at
		/// 192, where the spinner sits; the buttons go at 228 and the client area is 266 high.
		/// </summary>
		private int nextTop = 12;

		public DiskChoise()
		{
			hldasvcLib.hlVolumes volumes = new hldasvcLib.hlVolumesClass();
			// Check fills the list before foreach reads it; a failed service read throws out of
			// the constructor.
			volumes.Check(null);
			cbDisk = AddChoice("Disk");
			foreach(hldasvcLib.IhlVolume item in volumes)
				cbDisk.Items.Add(item.VolumePath);
			cbRWActivity = AddChoice("Read/write activity", "Show", "Hide");
			cbTempr = AddChoice("Temperature", "Show", "Hide");
			cbHealth = AddChoice("Health", "Show", "Hide");
			cbWarn = AddChoice("Alert", "Sound", "Popup", "None");
			cbTempUnit = AddChoice("Temperature unit", "Celsius", "Fahrenheit", "Kelvin");
			AddLabel("Urgent temperature");
			nudUrgentTempret.Maximum = 1000;
			nudUrgentTempret.SetBounds(150, nextTop, 150, 24);
			Controls.Add(nudUrgentTempret);

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(118, nextTop + 36, 88, 26);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(212, nextTop + 36, 88, 26);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			Text = "Settings";
			ClientSize = new Size(312, nextTop + 74);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
		}

		private void AddLabel(string text)
		{
			Label label = new Label();
			label.Text = text;
			label.SetBounds(12, nextTop + 3, 136, 20);
			Controls.Add(label);
		}

		private ComboBox AddChoice(string text, params string[] items)
		{
			AddLabel(text);
			ComboBox choice = new ComboBox();
			choice.DropDownStyle = ComboBoxStyle.DropDownList;
			choice.Items.AddRange(items);
			choice.SetBounds(150, nextTop, 150, 24);
			Controls.Add(choice);
			nextTop += 30;
			return choice;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			cbDisk.SelectedItem = Disk;
			// Each index must fit its list, or setting it throws: 0 or 1 for the three Show/Hide
			// rows, and 0 to 2 for Alert and unit.
			cbRWActivity.SelectedIndex = RWActivityIndex;
			cbTempr.SelectedIndex = TemprIndex;
			cbHealth.SelectedIndex = HealthIndex;
			cbWarn.SelectedIndex = WarnIndex;
			cbTempUnit.SelectedIndex = TempUnit;
			nudUrgentTempret.Value = UrgentTempret;
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Closing by the title bar or Escape leaves Cancel, so it too yields -1.
			if(DialogResult == DialogResult.OK)
			{
				Disk = (string)cbDisk.SelectedItem;
				RWActivityIndex = (byte)cbRWActivity.SelectedIndex;
				TemprIndex = (byte)cbTempr.SelectedIndex;
				HealthIndex = (byte)cbHealth.SelectedIndex;
				WarnIndex = (byte)cbWarn.SelectedIndex;
				TempUnit = (byte)cbTempUnit.SelectedIndex;
				UrgentTempret = (int)nudUrgentTempret.Value;
			}
			else
				UrgentTempret = -1;
			base.OnFormClosed(e);
		}
	}
}
