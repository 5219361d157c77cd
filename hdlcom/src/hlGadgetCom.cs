/*
 * Exposes disk and volume monitoring data to COM clients as plain strings: each public method asks
 * the hldasvcLib device, volume or busy-statistics objects for data, formats the result (often as
 * dash- or comma-separated fields) and returns it. Several fields are shared between calls. Init
 * builds the device and volume collections and the alert form; some getters rebuild those
 * collections themselves, while others reuse what an earlier call left, so Init should run first.
 * Busy figures land in the shared hDiskbusy buffer, which each call overwrites. Most public
 * methods catch every failure, show the modal Error form and return a message string instead of
 * throwing.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;


using System.IO;
using Microsoft.Win32;


namespace hdlcom
{
	/// <summary>
	/// Summary description for hlGadgetCom.
	/// </summary>
	[Guid("099838F0-BC87-4787-9E59-8611F214EE97")]
	[ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	[ProgId("BS.hlGadgetCom")]
	[ComVisible(true)]
	public class hlGadgetCom : System.EnterpriseServices.ServicedComponent ,IGetMyString
	{
		/// <summary>
		/// PlaySound flags: SND_FILENAME makes the first argument a file path, and SND_ASYNC makes
		/// the call return while the sound keeps playing.
		/// </summary>
		private const int SND_FILENAME =  0x00020000;
		private const int SND_ASYNC = 0x0001;	

		/// <summary>
		/// Shared output buffer that every single-disk or single-partition busy query fills by ref,
		/// so its contents are only valid right after the call that filled it.
		/// </summary>
		private hldasvcLib.HL_BUSY_VALUES hDiskbusy;
		/// <summary>
		/// Per-volume busy results for GetAllPartBusy, kept between calls and reallocated only when
		/// the volume count changes.
		/// </summary>
		private hldasvcLib.HL_BUSY_VALUES[] hAllPbusy;
		private hldasvcLib.hlVolumes hlGVolumes;
		private hldasvcLib.hlDevices hlDev;
		/// <summary>
		/// Pop-up alert form; Init and Alert("1") close any previous instance before making a new
		/// one, so at most one is kept here.
		/// </summary>
		private DropDown alForm;

		/// <summary>
		/// Created with the object, so the busy queries work even if Init was never called.
		/// </summary>
		hldasvcLib.hlDiskBusy hlBusy = new hldasvcLib.hlDiskBusyClass();
		
		/////////////////////////
		//
		//	Play Alert
		///////////////////////

		[DllImport("Winmm.dll")]
		private static extern bool PlaySound(string strSound, IntPtr hModule ,int fdwSound);

		private bool PlayAlert(string fName)
		{
			try
			{
				// PlaySound reports false when the file cannot be played; the catch also maps any
				// interop failure to false.
				if(PlaySound(fName,IntPtr.Zero,SND_FILENAME | SND_ASYNC))
					return true;
				return false;
			}
			catch(Exception)
			{
				return false;
			}
		}

		private bool ShowMessage(string Text)
		{
			try
			{
				// Shows a modal error box with a single OK button; the result is true only when
				// the box closes with OK.
				if(MessageBox.Show(Text, "HDDlife DANGER", 
					MessageBoxButtons.OK, MessageBoxIcon.Error)
					== DialogResult.OK)
					return true;
				return false;
			}
			catch(Exception)
			{
				return false;
			}
		}
		
		//	Constructor
		public hlGadgetCom()
		{
		}


		///////////////////////
		//	Initialize object before trying receive data
		///////////////////////

		[STAThread]
		[ComVisible(true)]
		public void Init()
		{
			try
			{
				// Both collections must exist before the getters that reuse hlDev or hlGVolumes
				// without creating their own.
				hlGVolumes = new hldasvcLib.hlVolumesClass ();
				hlDev = new hldasvcLib.hlDevicesClass ();

				// Check(null) refreshes each collection, so Count and the items reflect the
				// current disks before anything reads them.
				hlDev.Check (null);
				hlGVolumes.Check (null);

				// Closing the old form first keeps repeated Init calls from leaving extra alert
				// windows open.
				if(alForm!=null)
					alForm.Close();
				alForm = new DropDown();

				hlBusy = new hldasvcLib.hlDiskBusyClass ();
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="fPart"></param>
		/// <returns></returns>
		[STAThread]
		[ComVisible(true)]
		public string GetTempretBypart(string fPart)
		{
			// Index 0 selects the first physical disk behind the volume, so a volume spanning
			// several disks reports only that one.
			int mNum = 0;
			try
			{
				hlDev = new hldasvcLib.hlDevicesClass ();
				hlGVolumes = new hldasvcLib.hlVolumesClass ();

				hlDev.Check (null);
				hlGVolumes.Check (null);

				// fPart is looked up as a volume path; an unknown path or a volume without disks
				// leads to an exception, which the catch turns into a message.
				byte UTemp = ((hlGVolumes.get_ItemByPath (fPart) as hldasvcLib.IhlVolume).get_Disk (mNum) as hldasvcLib.IhlDevice).Temperature;

				// Readings outside 1..99 are treated as unsupported. For 40 the result is
				// "40-104-313.15": Celsius, Fahrenheit rounded to an int, then Kelvin as a double
				// in the current culture's number format.
				if (UTemp > 0 && UTemp < 100)
					return UTemp.ToString ()+"-"+Convert.ToInt32(UTemp*1.8+32)+"-"+(UTemp+273.15);
				else
					return "This disk is unsupported to get tempreture";
			}
			catch(Exception Exc)
			{
				// The Error form is shown modally, so the COM call blocks until the user closes
				// it; the same pattern appears in every catch below that creates one.
				Error err = new Error ();
				err.ShowDialog ();

				return Exc.ToString ();
			}
		}

		///<summary>
		///  Full disk percent
		///</summary>
		///<param>
		///  fPart		-volumepath
		///</param>

		[STAThread]
		[ComVisible(true)]
		public string GetPercentFull(string fPart)
		{
			try
			{
				hlGVolumes = new hldasvcLib.hlVolumesClass ();
				hlGVolumes.Check (null);

				// FreeSpace times 100 over TotalSpace gives the free share in percent; dividing by
				// 10, rounding and multiplying by 10 snaps it to a multiple of ten. A zero
				// TotalSpace ends up in the catch or yields a non-finite result, depending on the
				// operand types.
				return Convert.ToString(Math.Round(Convert.ToDouble((hlGVolumes.get_ItemByPath(fPart) as hldasvcLib.IhlVolume).FreeSpace*100/((hlGVolumes.get_ItemByPath(fPart) as hldasvcLib.IhlVolume).TotalSpace)/10))*10);
			}
			catch(Exception Exc)
			{
				Error err = new Error ();
				err.ShowDialog ();

				return Exc.ToString ();
			}
		}
		
		//////////////////
		//	forms 
		//	close all forms
		//////////////////
		[ComVisible(true)]
		[STAThread]
		public bool CloseGenaratedForm()
		{
			try
			{
				// Before Init or Alert("1") has run, alForm is null, and the resulting exception
				// makes this return false.
				alForm.Close();
				return true;
			}
			catch(Exception)
			{
				return false;
			}
		}


		

		/// <summary>
		///Alerting 
		/// </summary>
		///<param name "mNum">
		///  mNum - disk number
		///</param>
		/// <returns>
		/// path to brousering file
		///</returns>
		[ComVisible(true)]
		[STAThread]
		public string Alert(string mNum,string fWay)
		{
			try
			{
				RegistryKey rkLocal = Registry.LocalMachine;
				RegistryKey rkCurrentUser=Registry.CurrentUser;
				string fName="";
				// "1" shows the pop-up form, "2" does nothing and returns an empty string, and any
				// other value plays an alert sound.
				if(mNum=="1")
				{
					if(alForm!=null)
						alForm.Close();
					alForm = new DropDown();
					// The form is placed 560 pixels left of the working area's right edge, with
					// its top at the working area's bottom edge.
					alForm.Location = new System.Drawing.Point(SystemInformation.WorkingArea.Width-560,SystemInformation.WorkingArea.Height);
					alForm.Show();
				}
				else
				{
					if(mNum!="2")
					{
						// OpenSubKey returns null when the key is absent, which replaces the root
						// key and selects the fallback branches below.
						rkLocal = rkLocal.OpenSubKey("SOFTWARE\\DorteLor\\HDDlife\\");
						rkCurrentUser = rkCurrentUser.OpenSubKey("Software\\DorteLor\\HDDlife\\");
						if(rkLocal!=null)
						{
							// A missing InstallDir value makes GetValue return null, so ToString
							// throws and the catch returns the error text instead of a path.
							fName=rkLocal.GetValue("InstallDir").ToString();
							if(rkCurrentUser!=null)
							{
								// Only the last backslash-separated segment of the stored sound
								// path is kept and appended directly to InstallDir, so the sound
								// file is looked up in the install directory itself.
								string[] way = rkCurrentUser.GetValue("m_csSoundFile").ToString().Split(new Char[] {'\\'});
								fName+=way[way.Length-1];
								PlayAlert(fName);
							}
							else
							{
								fName+="default.wav";
								PlayAlert(fName);
							}
						}
						else
						{
							// When the machine-wide key is missing, the process's current
							// directory supplies default.wav.
							fName=Directory.GetCurrentDirectory();
							fName+="\\default.wav";
							PlayAlert(fName);
						}
						if(rkLocal!=null)
							rkLocal.Close();
						if(rkCurrentUser!=null)
							rkCurrentUser.Close();
					}
				}
				// The returned string is the sound file path that was tried, even if PlaySound
				// failed; for "1" and "2" it is empty.
				return fName;
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();
				// Returns a fixed prefix followed by the full exception text.
				return "Системная ошибка"+Exc.ToString();
			}
		}

		////////////// string GetTempreture(string Mnum) 
		/// Return part of normalizing string
		///<param>
		/// mNum (Номер диска)
		///</param>
		///<returns>
		///string
		///</returns>
		[STAThread]
		[ComVisible(true)]
		public string GetTempreture(string mNum)
		{
			try
			{
				hlDev = new hldasvcLib.hlDevicesClass ();
				hlDev.Check (null);
				// Convert.ToByte throws for non-numeric text or values above 255, which ends in
				// the catch.
				byte mIndex = Convert.ToByte(mNum);
				if (mIndex < hlDev.Count)
				{
					byte UTemp = (hlDev[mIndex] as hldasvcLib.IhlDevice).Temperature;
					// Unlike GetTempretBypart, there is no range check, and the Fahrenheit value
					// stays a double: 41 gives "41-105.8-314.15".
					return (UTemp.ToString()+"-"+(UTemp*1.8+32)+"-"+(UTemp+273.15));
				}
				else
					return "Диска нет";
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();
				return "Получение температуры- "+Exc.Message;
			}
		}
		
		//	Get Disk Choice (returns - DiskChoice.Disk-DiskChoice.RWActivityIndex-
		//		DiskChoise.TempretIndex-DiskChoise.WarnIndex-DiskChoise.HealthIndex)
		[STAThread]
		[ComVisible(true)]
		public string GetAllChoice(string values)
		{
			try
			{
				DiskChoise DiskChoice = new DiskChoise();
				// Input shorter than six characters skips parsing, so the dialog opens with its
				// own defaults.
				if(values.Length>5)
				{
					// Expects seven dash-separated fields, e.g. "C-1-2-0-3-55-0"; fewer fields
					// throw IndexOutOfRangeException, and a Disk value containing '-' shifts every
					// later field.
					string[] allF = values.Split(new Char[] {'-'});
					DiskChoice.Disk = allF[0];
					DiskChoice.RWActivityIndex = Convert.ToByte(allF[1]);
					DiskChoice.TemprIndex = Convert.ToByte(allF[2]);
					DiskChoice.WarnIndex = Convert.ToByte(allF[3]);
					DiskChoice.HealthIndex = Convert.ToByte(allF[4]);
					DiskChoice.UrgentTempret=Convert.ToInt32(allF[5]);
					DiskChoice.TempUnit=Convert.ToByte(allF[6]);
				}
				// The dialog runs modally; its properties are read back afterwards to build the
				// reply.
				DiskChoice.ShowDialog();
				// A negative UrgentTempret is the signal for returning "Err"; otherwise the seven
				// values are rejoined in the same order and format as the input.
				if(DiskChoice.UrgentTempret>=0)
					return (DiskChoice.Disk+"-"+DiskChoice.RWActivityIndex+"-"+DiskChoice.TemprIndex+"-"+DiskChoice.WarnIndex+"-"+DiskChoice.HealthIndex+"-"+DiskChoice.UrgentTempret+"-"+DiskChoice.TempUnit);
				else
					return "Err";
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();
				return Exc.ToString();
			}
		}
		
		/// <summary>
		///Returns Disk firmware
		/// </summary>
		///<param name "mNum">
		///  mNum - disk number
		///</param>
		/// <returns>
		///Disk Firmware
		///</returns>
		[STAThread]
		[ComVisible(true)]
		public string GetDiskFirmware(string mNum)
		{
			try
			{
				// Reuses hlDev from an earlier call; if it was never created, the
				// NullReferenceException is reported through the catch.
				hlDev.Check (null);
				byte mIndex = Convert.ToByte(mNum);
				if (mIndex < hlDev.Count)
					return (hlDev[mIndex] as hldasvcLib.IhlDevice).Firmware.ToString();
				else
					return "Диска нет";
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();

				return "Возможно не установлен сервис системная ошибка описание- "+Exc.Message;
			}
		}

		//	VALUES RETURNS
		/// <summary>
		///Get Busy Percent Idle
		/// </summary>
		///<param name "mNum">
		///  mNum - disk number
		///</param>
		///<returns>
		/// Busy Percent Idle
		///</returns>
		[STAThread]
		[ComVisible(true)]
		public string GetDBusyIdleP (string mNum)
		{
			try
			{
				// Fills the shared hDiskbusy buffer for the disk index, then reads one field back;
				// the same sequence is used by the read and write variants.
				hlBusy.GetDiskBusy (Convert.ToByte(mNum), ref hDiskbusy);

				return hDiskbusy.btPercent_idle.ToString();
			}
			catch (Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();

				return "Возможно не установлен сервис системная ошибка описание- "+Exc.Message;
			}
		}

		/// <summary>
		///Get Busy Percent Write
		/// </summary>
		///<param name "mNum">
		///  mNum - disk number
		///</param>
		///<returns>
		/// Busy Percent Write
		/// </returns>
		[STAThread]
		[ComVisible(true)]
		public string GetDBusyWriteP (string mNum)
		{
			try
			{
				hlBusy.GetDiskBusy (Convert.ToByte(mNum), ref hDiskbusy);

				return hDiskbusy.btPercent_write.ToString();
			}
			catch (Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();

				return "Возможно не установлен сервис системная ошибка описание- "+Exc.Message;
			}
		}
		
		/// <summary>
		///Get Busy Percent Read
		/// </summary>
		///<param name "mNum">
		///  mNum - disk number
		///</param>
		///<returns>
		///Busy Percent Read
		///</returns>
		[STAThread]
		[ComVisible(true)]
		public string GetDBusyReadP (string mNum)
		{
			try
			{
				hlBusy.GetDiskBusy (Convert.ToByte(mNum), ref hDiskbusy);

				return hDiskbusy.btPercent_read.ToString();
			}
			catch (Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();

				return "Возможно не установлен сервис системная ошибка описание- "+Exc.Message;
			}
		}

		//	GET DISK MODEL NAME
		/// <summary>
		///Get Disk Model name
		/// </summary>
		///<param name "mNum">
		///  mNum - disk number
		///</param>
		///<returns >
		///Disk Model Name
		///</returns>
		[STAThread]
		[ComVisible(true)]
		public string GetDiskModel(string mNum)
		{
			
			try
			{
				hlDev.Check (null);
				byte mIndex = Convert.ToByte(mNum);
				if (mIndex < hlDev.Count)
					return (hlDev[mIndex] as hldasvcLib.IhlDevice).Model.ToString();
				else
					return "Диска нет";
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();

				return "Возможно не установлен сервис системная ошибка описание- "+Exc.Message;
			}
		}

		/// <summary>
		///Get Disk Serial
		/// </summary>
		///<param name "mNum">
		///  mNum - disk number
		///</param>
		///<returns >
		///Disk Serial
		///</returns>
		[STAThread]
		[ComVisible(true)]
		public string GetDiskSerial(string mNum)
		{
			try
			{
				hlDev.Check (null);
				byte mIndex = Convert.ToByte(mNum);
				if (mIndex < hlDev.Count)
					return (hlDev[mIndex] as hldasvcLib.IhlDevice).Serial.ToString();
				else
					return "Диска нет";
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();

				return "Возможно не установлен сервис системная ошибка описание- "+Exc.Message;
			}
		}

		/// <summary>
		///Get disk freespace
		/// </summary>
		///<param name "mNum">
		///  mNum - disk number
		///</param>
		///<returns>
		///Freespace
		///</returns>
		[ComVisible(true)]
		[STAThread]
		public string GetDiskFreespace(string mNum)
		{
			try
			{
				hlGVolumes = new hldasvcLib.hlVolumesClass ();
				hlGVolumes.Check (null);
				byte mIndex = Convert.ToByte(mNum);
				return (mIndex<hlGVolumes.Count)?(hlGVolumes.get_Item(mIndex) as hldasvcLib.IhlVolume).FreeSpace.ToString():"0";
				
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();

				return "Получение свободного места- "+Exc.Message;
			}
		}

		/// <summary>
		///Get disk commonly state of using
		/// </summary>
		///<param name "mNum">
		///  mNum - disk number
		///</param>
		///<returns >
		///  Read - Write - Idle percents
		///</returns>
		[STAThread]
		[ComVisible(true)]
		public string GetAllBusy(string mNum)
		{
			try
			{
				hlBusy.GetDiskBusy (Convert.ToByte(mNum), ref hDiskbusy);

				// Returns read, write and idle percentages as "read,write,idle", for example
				// "30,10,60".
				return hDiskbusy.btPercent_read.ToString()+","+hDiskbusy.btPercent_write.ToString()+","+hDiskbusy.btPercent_idle.ToString();
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();

				return "Общая загрузка- "+Exc.Message;
			}
		}

		[ComVisible(true)]
		[STAThread]
		public string GetPartitionBusy(string sPart)
		{
			try
			{
				// Only the first character of sPart is used, converted to its character code (e.g.
				// 'C' becomes 67); characters with codes above 127 overflow sbyte and end in the
				// catch.
				hlBusy.GetPartitionBusy (Convert.ToSByte(sPart[0]), ref hDiskbusy);

				return hDiskbusy.btPercent_read.ToString()+","+hDiskbusy.btPercent_write.ToString()+","+hDiskbusy.btPercent_idle.ToString();
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();

				return "Возможно не установлен сервис системная ошибка описание- "+Exc.Message;
			}
				
		}
		/// <summary>
		///Get disk commonly state of using
		/// </summary>
		///<param name "mNum">
		///  mNum - disk number
		///</param>
		///<returns >
		///  Round Read/10 - Write/10 - Idle/10 percents
		///</returns>
		[STAThread]
		[ComVisible(true)]
		public string getAllBusyRound(string mNum)
		{
			
			try
			{
				hlBusy.GetDiskBusy (Convert.ToByte(mNum), ref hDiskbusy);

				// Integer division truncates each percentage to tens: 47, 12 and 41 become
				// "4,1,4".
				return (hDiskbusy.btPercent_read/10).ToString()+","+(hDiskbusy.btPercent_write/10).ToString()+","+(hDiskbusy.btPercent_idle/10).ToString();
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();

				return "Возможно не установлен сервис системная ошибка описание- "+Exc.Message;
			}
		}

		/// <summary>
		///Get Disk Count
		/// </summary>
		///<returns >
		///  Count of Disks
		///</returns>
		[STAThread]
		[ComVisible(true)]
		public string GetDiskCount()
		{
			try
			{
				// Rebuilding the collection here means later calls to GetDiskFirmware,
				// GetDiskModel and GetDiskSerial use this fresh hlDev.
				hlDev = new hldasvcLib.hlDevicesClass ();
				hlDev.Check (null);
				
				return hlDev.Count.ToString();
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();

				return "Возможно не установлен сервис системная ошибка описание- "+Exc.Message;
			}
		}

		//////////////////////////////////////////
		// read + write + idle percents for all hdd
		//////////////////////////////////////////
		[STAThread]
		[ComVisible(true)]
		public string GetAllPartBusy()
		{
			try
			{
				int j=0,ri=0,wt=0,id=0;

				// Relies on hlGVolumes having been created by Init or an earlier getter.
				hlGVolumes.Check (null);
				int count = hlGVolumes.Count;
				if(hAllPbusy==null || hAllPbusy.Length!=count)
					hAllPbusy = new hldasvcLib.HL_BUSY_VALUES[count];

				foreach(hldasvcLib.IhlVolume item in hlGVolumes)
				{
					// j walks hAllPbusy in step with the volume enumeration, so the enumeration
					// must yield exactly Count items.
					hlBusy.GetPartitionBusy (Convert.ToSByte(item.VolumePath[0]), ref hAllPbusy[j]);
					j++;
				}
				foreach(hldasvcLib.HL_BUSY_VALUES item in hAllPbusy)
				{
					ri+=item.btPercent_read;
					wt+=item.btPercent_write;
					id+=item.btPercent_idle;
				}
				// Integer averages across volumes: idle values 90 and 75 give 165/2 = 82. With no
				// volumes, the division by zero is caught and "0,0,0" is returned.
				ri/=count;
				wt/=count;
				id/=count;
				
				return ri.ToString()+","+wt.ToString()+","+id.ToString();
			}
			catch(Exception)
			{
				Error err = new Error();
				err.ShowDialog();

				return "0,0,0";
			}
		}


		/// <summary>
		///Returns all volume count
		/// </summary>
		/// <returns >
		///All Volumes count
		///</returns>
		[STAThread]
		[ComVisible(true)]
		public string GetPathCount()
		{
			try
			{
				hlGVolumes = new hldasvcLib.hlVolumesClass ();
				hlGVolumes.Check (null);

				return hlGVolumes.Count.ToString();
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();

				return Exc.ToString();
			}
		}

		
		/// <summary>
		///Return path label
		/// </summary>
		///<param name "sPart">
		///  sPart - part's code
		///</param>
		/// <returns>
		///Partition label 
		///</returns>
		[STAThread]
		[ComVisible(true)]
		public string GetPathLable(string sPart)
		{
			try
			{
				hlGVolumes.Check (null);

				// Returns the label of the volume whose path matches sPart, using the hlGVolumes
				// left by an earlier call.
				return (hlGVolumes.get_ItemByPath(sPart) as hldasvcLib.IhlVolume).Label;
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();

				return Exc.ToString();
			}
		}
		
		/// <summary>
		///Return List of volumes
		/// </summary>
		///<returns>
		///sNumA-sNumB-sNumC..(List of VolumePath)
		///</returns>
		[ComVisible(true)]
		[STAThread]
		public string GetDiskPaths()
		{
			try
			{
				string sDisksPaths="";

				hlGVolumes = new hldasvcLib.hlVolumesClass ();
				hlGVolumes.Check (null);

				foreach(hldasvcLib.IhlVolume item in hlGVolumes)
				{
					// Every path is prefixed with '-', so the result starts with a dash and is
					// empty when there are no volumes.
					sDisksPaths+="-"+item.VolumePath;
				} 
				return sDisksPaths;
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();

				return "Getting partition error - "+Exc.ToString();
			}
		}

		//	Disk getting current Health status (current disk)
		/// <summary>
		///Returns health of the disk holding the volume
		/// </summary>
		///<returns >
		///  CurrDiskHealth - health color of the volume's first disk
		///</returns>
		[ComVisible(true)]
		[STAThread]
		public string GetCurrDiskHealth(string pDisk)
		{
			int mIndex = 0;
			hldasvcLib.HL_HEALTH_STATUS eHealth=hldasvcLib.HL_HEALTH_STATUS.HL_HS_NONE;

			try
			{
				hlDev = new hldasvcLib.hlDevicesClass ();
				hlDev.Check (null);
				hlGVolumes.Check (null);

				// Reads the health of the volume's first disk, using the shared hlGVolumes for the
				// lookup; the fresh hlDev refreshed above is not used in the lookup.
				eHealth = ((hlGVolumes.get_ItemByPath(pDisk) as hldasvcLib.IhlVolume).get_Disk(mIndex) as hldasvcLib.IhlDevice).HealthStatus;

				if (eHealth == hldasvcLib.HL_HEALTH_STATUS.HL_HS_GOOD)
					return "green";
				else
					if (eHealth == hldasvcLib.HL_HEALTH_STATUS.HL_HS_BAD)
					return "red";
				else
					if (eHealth == hldasvcLib.HL_HEALTH_STATUS.HL_HS_WARNING)
					return "yellow";
				else
					return "unknow";
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();

				return Exc.ToString();
			}
		}
		
		/// <summary>
		///Returns health of all disks
		/// </summary>
		///<returns >
		///  Disks health (the most dangerous (sevear) disk)
		///</returns>
		[ComVisible(true)]
		[STAThread]
		public string GetDiskHealth()
		{
			// Tracks the worst status seen so far, ordered BAD > WARNING > GOOD > NONE.
			hldasvcLib.HL_HEALTH_STATUS eWorst=hldasvcLib.HL_HEALTH_STATUS.HL_HS_NONE;

			try
			{
				hlDev = new hldasvcLib.hlDevicesClass ();
				hlDev.Check (null);

				foreach(hldasvcLib.IhlDevice item in hlDev)
				{
					// BAD returns at once, since nothing can be worse; WARNING sticks, because the
					// next branch only runs while eWorst is not WARNING.
					if (item.HealthStatus == hldasvcLib.HL_HEALTH_STATUS.HL_HS_BAD)
					{
						eWorst = hldasvcLib.HL_HEALTH_STATUS.HL_HS_BAD;
						return "red";
						
					}
					else if (item.HealthStatus == hldasvcLib.HL_HEALTH_STATUS.HL_HS_WARNING)
						eWorst = hldasvcLib.HL_HEALTH_STATUS.HL_HS_WARNING;
					else if (eWorst != hldasvcLib.HL_HEALTH_STATUS.HL_HS_WARNING)
					{
						if (item.HealthStatus == hldasvcLib.HL_HEALTH_STATUS.HL_HS_GOOD)
						{
							eWorst = hldasvcLib.HL_HEALTH_STATUS.HL_HS_GOOD;
						}
						else
						{
							// Any other status leaves an earlier GOOD in place, so GOOD, unknown,
							// WARNING ends as "yellow" and GOOD, unknown ends as "green".
							if (eWorst != hldasvcLib.HL_HEALTH_STATUS.HL_HS_GOOD)
								eWorst = hldasvcLib.HL_HEALTH_STATUS.HL_HS_NONE;
						}
					}
				}

				// An empty device list leaves eWorst at NONE and returns "unknow".
				if (eWorst == hldasvcLib.HL_HEALTH_STATUS.HL_HS_GOOD)
					return "green";
				else
				{
					if (eWorst == hldasvcLib.HL_HEALTH_STATUS.HL_HS_BAD)
						return "red";
					else
					{
						if (eWorst == hldasvcLib.HL_HEALTH_STATUS.HL_HS_WARNING)
							return "yellow";
						else
							return "unknow";
					}

				}
			}
			catch(Exception Exc)
			{
				Error err = new Error();
				err.ShowDialog();
                
				return Exc.ToString();
			}
		}
	}
}
