/*
 * Declares a dual COM interface, callable both through IDispatch late binding and through its
 * vtable, with a fixed GUID that COM clients bind to. Every member except Init returns a string,
 * and all parameters are strings.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace hdlcom
{
    // Guid is the value for the interface 
    [Guid("D38E72C3-8CB6-4e6d-B8CC-1A20BC2634DF")]

    // Register as Dual Interface
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]

    // Make it visible to COM
    [ComVisible(true)]
    public interface IGetMyString
    {
        /// <summary>
        /// Arguments such as mNum, fPart, sPart and pDisk cross COM as plain strings, so the caller
        /// formats any number as text.
        /// </summary>
        string GetTempreture(string mNum);
        string GetDiskFirmware(string mNum);
        string GetDBusyWriteP(string mNum);
        string GetDBusyReadP(string mNum);
        string GetDBusyIdleP(string mNum);
        string GetDiskModel(string mNum);
        string GetDiskSerial(string mNum);
        string GetDiskFreespace(string mNum);
        string GetAllBusy(string mNum);
        string getAllBusyRound(string mNum);
        string GetDiskCount();
        string GetDiskPaths();
        string GetDiskHealth();
        string Alert(string mNum,string fWay);
        string GetAllPartBusy();
        string GetPercentFull(string fPart);
        string GetTempretBypart(string fPart);
        string GetPathCount();
        string GetPartitionBusy(string sPart);
        string GetPathLable(string sPart);
        string GetCurrDiskHealth(string pDisk);
        string GetAllChoice(string values);
        /// <summary>
        /// Init is the only member with no return value.
        /// </summary>
        void Init();
    }
    
    
}
