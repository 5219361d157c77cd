/*
 * Checks how hlDevicesClass manages event subscriptions. Each test adds and removes handlers,
 * fires events by name with RaiseEvent, and then compares the names that the handlers recorded.
 * xUnit creates a new instance for each test, so received and service always start empty. The
 * tests fix the expected behaviour: a remove detaches one matching subscription, removing when
 * nothing is subscribed does not throw, and Dispose detaches everything.
 */
using System.Collections.Generic;
using hldasvcLib;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Subscribes to the service's events through hlDevices, as a caller does, and has the
	/// stand-in service raise them.
	/// </summary>
	public class ServiceEventsTests
	{
		/// <summary>
		/// Each handler appends its event's name, so assertions can check both which handlers ran
		/// and in what order.
		/// </summary>
		readonly List<string> received = new List<string>();
		readonly hlDevicesClass service = new hlDevicesClass();

		void OnSvcStopped()
		{
			received.Add("SvcStopped");
		}

		[Fact]
		public void EachHandlerRunsWhenTheServiceRaisesItsEvent()
		{
			// Subscribing through the interface type checks that its event accessors reach the
			// class.
			hlDevices devices = service;
			devices.UninstallApplications += () => received.Add("UninstallApplications");
			devices.RegisterApplications += () => received.Add("RegisterApplications");
			devices.UnregisterApplications += () => received.Add("UnregisterApplications");
			devices.SvcStopped += OnSvcStopped;
			// The raise order differs from the subscription order, and the expected list follows
			// the raise order.
			foreach(string name in new string[] { "SvcStopped", "RegisterApplications", "UninstallApplications", "UnregisterApplications" })
				service.RaiseEvent(name);
			Assert.Equal(new string[] { "SvcStopped", "RegisterApplications", "UninstallApplications", "UnregisterApplications" }, received);
		}

		[Fact]
		public void ARemoveDetachesOnlyTheFirstMatchingSubscription()
		{
			service.SvcStopped += OnSvcStopped;
			service.SvcStopped += OnSvcStopped;
			// After two adds and one remove, one subscription is left, so the handler runs once.
			service.SvcStopped -= OnSvcStopped;
			service.RaiseEvent("SvcStopped");
			Assert.Single(received);
		}

		[Fact]
		public void AnAddAfterTheLastRemoveAttachesAgain()
		{
			service.SvcStopped += OnSvcStopped;
			service.SvcStopped -= OnSvcStopped;
			// This raise follows the only remove, so it adds nothing; the single entry comes from
			// the raise after the add.
			service.RaiseEvent("SvcStopped");
			service.SvcStopped += OnSvcStopped;
			service.RaiseEvent("SvcStopped");
			Assert.Single(received);
		}

		[Fact]
		public void ARemoveWithNoSubscriptionDoesNothing()
		{
			// No handler is subscribed to these events, so these removes must do nothing and must
			// not throw.
			service.UninstallApplications -= () => received.Add("UninstallApplications");
			service.RegisterApplications -= () => received.Add("RegisterApplications");
			service.UnregisterApplications -= () => received.Add("UnregisterApplications");
			service.SvcStopped += OnSvcStopped;
			service.SvcStopped -= OnSvcStopped;
			// This second remove comes after the only subscription is gone.
			service.SvcStopped -= OnSvcStopped;
			service.RaiseEvent("SvcStopped");
			Assert.Empty(received);
		}

		[Fact]
		public void DisposeLeavesNoSinkAttached()
		{
			service.SvcStopped += OnSvcStopped;
			service.RegisterApplications += () => received.Add("RegisterApplications");
			service.Dispose();
			service.RaiseEvent("SvcStopped");
			service.RaiseEvent("RegisterApplications");
			Assert.Empty(received);
		}
	}
}
