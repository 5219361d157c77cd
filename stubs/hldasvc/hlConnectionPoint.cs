/*
 * Stand-in for the service's connection point for _IhlEvents. _IhlEvents_EventProvider hands it to
 * Marshal.ReleaseComObject, which takes only a COM object, so it is built as COM lays one out: a
 * block whose first word points to a table of functions, IUnknown's three and then
 * IConnectionPoint's five, each a delegate of this class. Only those the runtime and the provider
 * call are filled. GetObject wraps the block with Marshal.GetObjectForIUnknown.
 */
namespace hldasvcLib
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    
    
    internal sealed class hlConnectionPoint
    {
        
        private delegate int QueryInterfaceMethod(IntPtr pThis, ref Guid riid, out IntPtr ppvObject);
        
        private delegate int RefCountMethod(IntPtr pThis);
        
        private delegate int AdviseMethod(IntPtr pThis, IntPtr pUnkSink, out int pdwCookie);
        
        private delegate int UnadviseMethod(IntPtr pThis, int dwCookie);
        
        private const int E_NOINTERFACE = unchecked((int)0x80004002);
        
        private static readonly Guid IID_IUnknown = new Guid("00000000-0000-0000-C000-000000000046");
        
        /// <summary>
        /// The delegates behind the function table. They are static, and the blocks are never
        /// freed, because the garbage collector may finalize a wrapper, which calls Release, after
        /// the stand-in that made it.
        /// </summary>
        private static readonly Delegate[] s_Methods = new Delegate[] {
            new QueryInterfaceMethod(QueryInterface),
            new RefCountMethod(AddRefOrRelease),
            new RefCountMethod(AddRefOrRelease),
            null, // GetConnectionInterface
            null, // GetConnectionPointContainer
            new AdviseMethod(Advise),
            new UnadviseMethod(Unadvise),
            null, // EnumConnections
        };
        
        private static readonly IntPtr s_pVtable = Marshal.AllocHGlobal(IntPtr.Size * s_Methods.Length);
        
        /// <summary>
        /// The block: the function table, then a weak handle to this stand-in.
        /// </summary>
        private readonly IntPtr m_pUnk;
        
        private int m_NextCookie;
        
        /// <summary>
        /// The advised sinks by cookie, in the order they were advised.
        /// </summary>
        private readonly SortedList m_Sinks = new SortedList();
        
        static hlConnectionPoint()
        {
            for (int i = 0; i < s_Methods.Length; i++)
            {
                Marshal.WriteIntPtr(s_pVtable, i * IntPtr.Size, s_Methods[i] == null ? IntPtr.Zero : Marshal.GetFunctionPointerForDelegate(s_Methods[i]));
            }
        }
        
        public hlConnectionPoint()
        {
            m_pUnk = Marshal.AllocHGlobal(2 * IntPtr.Size);
            Marshal.WriteIntPtr(m_pUnk, s_pVtable);
            Marshal.WriteIntPtr(m_pUnk, IntPtr.Size, GCHandle.ToIntPtr(GCHandle.Alloc(this, GCHandleType.Weak)));
        }
        
        /// <summary>
        /// A live wrapper each time, also after an earlier one was released.
        /// </summary>
        public UCOMIConnectionPoint GetObject()
        {
            return ((UCOMIConnectionPoint)(Marshal.GetObjectForIUnknown(m_pUnk)));
        }
        
        public void Raise(string eventName)
        {
            System.Reflection.MethodInfo method = typeof(_IhlEvents).GetMethod(eventName);
            // A copy, so that a handler may unsubscribe while the event is raised.
            foreach (object sink in new ArrayList(m_Sinks.Values))
            {
                method.Invoke(sink, null);
            }
        }
        
        private static hlConnectionPoint FromBlock(IntPtr pThis)
        {
            return ((hlConnectionPoint)(GCHandle.FromIntPtr(Marshal.ReadIntPtr(pThis, IntPtr.Size)).Target));
        }
        
        private static int QueryInterface(IntPtr pThis, ref Guid riid, out IntPtr ppvObject)
        {
            if ((riid == IID_IUnknown || riid == typeof(UCOMIConnectionPoint).GUID))
            {
                ppvObject = pThis;
                return 0;
            }
            ppvObject = IntPtr.Zero;
            return E_NOINTERFACE;
        }
        
        /// <summary>
        /// The block lives as long as the process, so it counts no references.
        /// </summary>
        private static int AddRefOrRelease(IntPtr pThis)
        {
            return 1;
        }
        
        /// <summary>
        /// The sink comes as the IUnknown of a .NET object; GetObjectForIUnknown gives that object back.
        /// </summary>
        private static int Advise(IntPtr pThis, IntPtr pUnkSink, out int pdwCookie)
        {
            hlConnectionPoint connectionPoint = FromBlock(pThis);
            pdwCookie = ++connectionPoint.m_NextCookie;
            connectionPoint.m_Sinks.Add(pdwCookie, Marshal.GetObjectForIUnknown(pUnkSink));
            return 0;
        }
        
        private static int Unadvise(IntPtr pThis, int dwCookie)
        {
            FromBlock(pThis).m_Sinks.Remove(dwCookie);
            return 0;
        }
    }
}
