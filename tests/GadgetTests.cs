/*
 * Calls the public methods of hlGadgetCom the way the gadget does, with values read from the data
 * file named by HLDASVC_DATA. OnGadgetThread creates and initializes a gadget on a fresh STA
 * thread, runs the test body there, and answers each modal dialog from an Application.Idle handler
 * so that a blocking dialog cannot hang the run. Call reaches a method by its name, so one theory
 * row covers each string-returning method. Every test sets the process-wide environment variable,
 * and one test points it at a missing file, so the tests must run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using hdlcom;
using Xunit;

// The tests share the data file's environment variable and the forms of one process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Calls hlGadgetCom as the gadget does, on the stand-in service reading data.txt.
	/// </summary>
	public class GadgetTests
	{
		/// <summary>
		/// The file is resolved next to the test assembly, so the working directory does not change
		/// which file is read.
		/// </summary>
		static readonly string DataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.txt");

		public GadgetTests()
		{
			// xUnit creates a new instance for each test, so this resets the variable before every
			// test, including after the missing-service case has changed it.
			Environment.SetEnvironmentVariable("HLDASVC_DATA", DataFile);
		}

		/// <summary>
		/// Runs body on an STA thread with a gadget after Init. Each modal dialog is handed to
		/// answer, by default a click on its accept button, and a dialog left open fails the test.
		/// </summary>
		static T OnGadgetThread<T>(Func<hlGadgetCom, T> body, Action<Form> answer = null)
		{
			// The thread lambda captures result and failure, and they are read only after Join
			// returns.
			T result = default(T);
			Exception failure = null;
			Thread thread = new Thread(() =>
			{
				// Idle fires when a modal dialog's message loop runs out of messages, so this
				// handler can close the dialog that body is blocked on.
				EventHandler idle = delegate
				{
					// ToArray takes a snapshot because a click that closes a form changes
					// OpenForms during the loop.
					foreach(Form form in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToArray())
						(answer ?? (dialog => ((Button)dialog.AcceptButton).PerformClick()))(form);
				};
				Application.Idle += idle;
				try
				{
					// Creation, Init and body all run inside the try, so an exception from any of
					// them is rethrown on the test thread.
					hlGadgetCom gadget = new hlGadgetCom();
					gadget.Init();
					result = body(gadget);
				}
				catch(Exception e)
				{
					failure = e;
				}
				finally
				{
					Application.Idle -= idle;
				}
			});
			// A background thread that is still stuck after the timeout does not keep the test
			// process alive.
			thread.IsBackground = true;
			// Windows Forms dialogs need a single-threaded apartment.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			// If body never returns, for example because a dialog was not closed, this assertion
			// fails after 60 seconds instead of hanging.
			Assert.True(thread.Join(TimeSpan.FromSeconds(60)), "a dialog was left open");
			if(failure != null)
				throw failure;
			return result;
		}

		static string Call(hlGadgetCom gadget, string method, string arg)
		{
			// A null arg means a method with no parameters, so an empty argument array is passed;
			// the cast expects every method called here to return a string.
			return (string)typeof(hlGadgetCom).GetMethod(method).Invoke(gadget, arg == null ? new object[0] : new object[] { arg });
		}

		[Theory]
		[InlineData("GetDiskCount", null, "2")]
		[InlineData("GetDiskModel", "0", "Model A")]
		[InlineData("GetDiskSerial", "1", "SERIAL-B")]
		[InlineData("GetDiskFirmware", "0", "FW-A")]
		[InlineData("GetDiskModel", "2", "Диска нет")]
		[InlineData("GetTempreture", "0", "40-104-313.15")]
		[InlineData("GetTempretBypart", "C:\\", "40-104-313.15")]
		[InlineData("GetTempretBypart", "D:\\", "This disk is unsupported to get tempreture")]
		[InlineData("GetPathCount", null, "2")]
		[InlineData("GetDiskPaths", null, "-C:\\-D:\\")]
		[InlineData("GetPathLable", "D:\\", "Data")]
		[InlineData("GetDiskFreespace", "1", "900")]
		[InlineData("GetDiskFreespace", "2", "0")]
		[InlineData("GetPercentFull", "C:\\", "20")]
		[InlineData("GetAllBusy", "1", "50,30,20")]
		[InlineData("getAllBusyRound", "1", "5,3,2")]
		[InlineData("GetDBusyReadP", "0", "10")]
		[InlineData("GetDBusyWriteP", "0", "20")]
		[InlineData("GetDBusyIdleP", "0", "70")]
		[InlineData("GetPartitionBusy", "D:\\", "30,40,30")]
		[InlineData("GetAllPartBusy", null, "20,30,50")]
		[InlineData("GetDiskHealth", null, "red")]
		[InlineData("GetCurrDiskHealth", "C:\\", "green")]
		[InlineData("GetCurrDiskHealth", "D:\\", "red")]
		public void EachMethodAnswersFromTheService(string method, string arg, string expected)
		{
			Assert.Equal(expected, OnGadgetThread(gadget => Call(gadget, method, arg)));
		}

		[Theory]
		[InlineData(false, "GetTempreture", "x", "Получение температуры- ")]
		[InlineData(true, "GetDiskCount", null, "Возможно не установлен сервис")]
		public void AFailedCallShowsTheErrorDialogAndAnswersTheErrorText(bool serviceMissing, string method, string arg, string expected)
		{
			// A path that does not exist makes the service look absent.
			if(serviceMissing)
				Environment.SetEnvironmentVariable("HLDASVC_DATA", DataFile + ".missing");
			Form shown = null;
			// The answer callback keeps the dialog it was given, so the test can check that it was
			// an Error form.
			string answer = OnGadgetThread(gadget => Call(gadget, method, arg),
				dialog => { shown = dialog; ((Button)dialog.AcceptButton).PerformClick(); });
			Assert.IsType<Error>(shown);
			Assert.StartsWith(expected, answer);
		}

		[Fact]
		public void AlertShowsThePopupInsideTheWorkingAreaAndCloseGenaratedFormClosesIt()
		{
			OnGadgetThread(gadget =>
			{
				Assert.Equal("", gadget.Alert("1", ""));
				// Single also fails if more than one DropDown is open.
				DropDown popup = Application.OpenForms.OfType<DropDown>().Single();
				Assert.True(popup.Visible);
				Assert.True(SystemInformation.WorkingArea.Contains(popup.Bounds), popup.Bounds + " outside " + SystemInformation.WorkingArea);
				Assert.True(gadget.CloseGenaratedForm());
				Assert.Empty(Application.OpenForms.OfType<DropDown>());
				return 0;
			});
		}

		[Fact]
		public void AlertPlaysTheDefaultSoundOfTheCurrentDirectoryOrNothing()
		{
			OnGadgetThread(gadget =>
			{
				// With "0" the expected answer is the current directory plus \default.wav; with
				// "2" it is empty.
				Assert.Equal(Directory.GetCurrentDirectory() + "\\default.wav", gadget.Alert("0", ""));
				Assert.Equal("", gadget.Alert("2", ""));
				return 0;
			});
		}

		[Fact]
		public void GetAllChoiceAnswersTheChosenValuesOnOkAndErrOnCancel()
		{
			string chosen = OnGadgetThread(gadget => gadget.GetAllChoice("C:\\-0-1-2-1-55-2"), dialog =>
			{
				// Only the leading path changes: "C:\\-0-1-2-1-55-2" is expected to come back as
				// "D:\\-0-1-2-1-55-2".
				dialog.Controls.OfType<ComboBox>().First().SelectedItem = "D:\\";
				((Button)dialog.AcceptButton).PerformClick();
			});
			Assert.Equal("D:\\-0-1-2-1-55-2", chosen);
			Assert.Equal("Err", OnGadgetThread(gadget => gadget.GetAllChoice("C:\\-0-1-2-1-55-2"), dialog => ((Button)dialog.CancelButton).PerformClick()));
		}
	}
}
