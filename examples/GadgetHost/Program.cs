using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace GadgetHost
{
	/// <summary>
	/// Plays the gadget: creates hlGadgetCom, calls Init as the gadget does on load, then makes each
	/// call of the command line, a method name followed by as many string arguments as the method
	/// takes, and prints each result on its own line. While a form that a call opened is still open,
	/// it runs the message loop.
	/// </summary>
	class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			hdlcom.hlGadgetCom gadget = new hdlcom.hlGadgetCom();
			gadget.Init();
			int next = 0;
			while(next < args.Length)
			{
				MethodInfo method = typeof(hdlcom.hlGadgetCom).GetMethod(args[next++]);
				if(method == null)
				{
					Console.Error.WriteLine("No method " + args[next - 1]);
					return 2;
				}
				object[] arguments = new object[method.GetParameters().Length];
				if(next + arguments.Length > args.Length)
				{
					Console.Error.WriteLine(method.Name + " takes " + arguments.Length + " arguments");
					return 2;
				}
				Array.Copy(args, next, arguments, 0, arguments.Length);
				next += arguments.Length;
				Console.WriteLine(method.Invoke(gadget, arguments));
			}
			while(Application.OpenForms.Count > 0)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			return 0;
		}
	}
}
