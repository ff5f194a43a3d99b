// Stand-in for the control processor's SIMPL# library: the threading types that the modules'
// wrappers use, doing real waits through System.Threading. The processor itself is not rebuilt.
using System.Threading;

namespace Crestron.SimplSharp
{
    /// <summary>
    /// A lock that the modules create; nothing in them enters it.
    /// </summary>
    public class CCriticalSection
    {
    }

    /// <summary>
    /// An event that releases one waiter each time it is set.
    /// </summary>
    public class CEvent
    {
        readonly EventWaitHandle m_handle = new EventWaitHandle( false, EventResetMode.AutoReset );

        public void Close() { m_handle.Dispose(); }
        public bool Reset() { return m_handle.Reset(); }
        public bool Set() { return m_handle.Set(); }
        /// <summary>
        /// Waits until the event is set or timeOutInMs has passed (-1 waits for ever); true when set.
        /// </summary>
        public bool Wait( int timeOutInMs ) { return m_handle.WaitOne( timeOutInMs ); }
    }

    /// <summary>
    /// A mutex held by the thread that waited for it until that thread releases it.
    /// </summary>
    public class CMutex
    {
        readonly Mutex m_mutex = new Mutex();

        public void Close() { m_mutex.Dispose(); }
        public void ReleaseMutex() { m_mutex.ReleaseMutex(); }
        public bool WaitForMutex() { return m_mutex.WaitOne(); }
    }
}

// The modules import these namespaces and call nothing from them; a namespace of another assembly
// is only found by `using` when a type stands in it.
namespace Crestron.SimplSharpPro { internal class NamespaceMarker { } }
namespace Crestron.SimplSharpPro.CrestronThread { internal class NamespaceMarker { } }
namespace Crestron.SimplSharpPro.Diagnostics { internal class NamespaceMarker { } }
namespace Crestron.SimplSharpPro.DeviceSupport { internal class NamespaceMarker { } }
namespace Crestron.SimplSharpPro.UI { internal class NamespaceMarker { } }
