using System;
using hldasvcLib;

namespace ServiceEvents
{
	/// <summary>
	/// Subscribes handlers to the service's four events, has the stand-in service raise them, and
	/// prints each step and what each handler received.
	/// </summary>
	class Program
	{
		static void Step(string text)
		{
			Console.WriteLine("-- " + text);
		}

		static void Main()
		{
			hlDevicesClass service = new hlDevicesClass();
			// The events are used through the interface; hlDevicesClass forwards each one to its
			// single event provider.
			hlDevices devices = service;

			_IhlEvents_SvcStoppedEventHandler first = delegate { Console.WriteLine("first SvcStopped handler: SvcStopped"); };
			_IhlEvents_SvcStoppedEventHandler second = delegate { Console.WriteLine("second SvcStopped handler: SvcStopped"); };
			_IhlEvents_UninstallApplicationsEventHandler uninstall = delegate { Console.WriteLine("UninstallApplications handler: UninstallApplications"); };
			_IhlEvents_RegisterApplicationsEventHandler register = delegate { Console.WriteLine("RegisterApplications handler: RegisterApplications"); };
			_IhlEvents_UnregisterApplicationsEventHandler unregister = delegate { Console.WriteLine("UnregisterApplications handler: UnregisterApplications"); };

			Step("subscribe two SvcStopped handlers and one handler to each other event");
			devices.SvcStopped += first;
			devices.SvcStopped += second;
			devices.UninstallApplications += uninstall;
			devices.RegisterApplications += register;
			devices.UnregisterApplications += unregister;

			// RaiseEvent hands the event to every advised sink, but each sink helper calls only
			// the delegate of its own event. So each raise prints one handler line, and SvcStopped
			// prints two.
			foreach(string name in new string[] { "UninstallApplications", "RegisterApplications", "UnregisterApplications", "SvcStopped" })
			{
				Step("the service raises " + name);
				service.RaiseEvent(name);
			}

			Step("remove the first SvcStopped handler; the service raises SvcStopped");
			devices.SvcStopped -= first;
			// Only the second handler is left, so one line prints.
			service.RaiseEvent("SvcStopped");

			Step("remove the other handlers, which releases the connection point");
			devices.SvcStopped -= second;
			devices.UninstallApplications -= uninstall;
			devices.RegisterApplications -= register;
			devices.UnregisterApplications -= unregister;

			Step("subscribe the first SvcStopped handler again; the service raises SvcStopped");
			devices.SvcStopped += first;
			service.RaiseEvent("SvcStopped");

			Step("dispose; the service raises SvcStopped");
			service.Dispose();
			service.RaiseEvent("SvcStopped");
		}
	}
}
