/*
 * Exposes COM objects and their events to .NET: an application object hands out camera objects and
 * storage figures, and a camera schedules jobs by acquisition id and location. State changes flow
 * back from COM through three event interfaces, each wired to .NET delegates by a sink helper and
 * an event provider. When code subscribes to an event on one of these objects, the runtime creates
 * the matching provider with the COM object as its container. The provider finds the COM
 * connection point, advises one sink helper per handler, and keeps the helpers in a list so a
 * later remove can unadvise by cookie. Removing the last handler releases the connection point,
 * and the next add finds it again.
 */
namespace Rendario.Acquisition.Storage.Applications.gen {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Handler signature for a connection-state change; the value arrives as the COM enum and is
    /// passed straight through.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IOffloadApplicationEvents_ConnectionStateChangedEventHandler([In] [ComAliasName("Rendario.Acquisition.Storage.Applications.gen.enConnectionState")] enConnectionState newConnectionState);
    
    [ComVisible(false)]
    public delegate void _IOffloadJobEvents_JobStateChangedEventHandler([In] [ComAliasName("Rendario.Acquisition.Storage.Applications.gen.enJobState")] enJobState newJobState);
    
    [ComVisible(false)]
    public delegate void _IOffloadCameraEvents_OffloadAvailabilityStateChangedEventHandler([In] [ComAliasName("Rendario.Acquisition.Storage.Applications.gen.enOffloadAvailabilityState")] enOffloadAvailabilityState newOffloadAvailabilityState);
    
    /// <summary>
    /// Receives ConnectionStateChanged calls from the COM source once advised, and forwards each to
    /// the one delegate it holds; one helper exists per subscribed handler.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IOffloadApplicationEvents_SinkHelper : _IOffloadApplicationEvents {
        
        /// <summary>
        /// Set by the provider's add accessor after Advise returns, and used by its remove accessor
        /// to find this helper by delegate equality.
        /// </summary>
        public _IOffloadApplicationEvents_ConnectionStateChangedEventHandler m_ConnectionStateChangedDelegate;
        
        /// <summary>
        /// Cookie returned by Advise; the provider passes it to Unadvise to detach exactly this
        /// helper.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// The null check drops a callback that arrives after Advise but before the add accessor
        /// has assigned the delegate.
        /// </summary>
        public void ConnectionStateChanged(enConnectionState newConnectionState) {
            if ((this.m_ConnectionStateChangedDelegate != null)) {
                this.m_ConnectionStateChangedDelegate(newConnectionState);
            }
        }
        
        internal _IOffloadApplicationEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_ConnectionStateChangedDelegate = null;
        }
    }
    
    internal sealed partial class _IOffloadApplicationEvents_EventProvider : _IOffloadApplicationEvents_Event, System.IDisposable {
        
        /// <summary>
        /// Holds the COM container without keeping it alive, so this provider alone does not extend
        /// the COM object's lifetime; Init reads Target to reach it.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        
        /// <summary>
        /// One sink helper per added handler, in add order; null before the first add and again
        /// after the last handler is removed.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Null until the first add and after the last remove; the add accessor uses that null to
        /// decide to call Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the connection point for the event interface and starts an empty helper list;
        /// both fields are replaced, so it runs only while no connection point is held.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            // The IID passed to FindConnectionPoint has the same value as the Guid attribute on
            // _IOffloadApplicationEvents, so the two must change together.
            System.Guid tmpIID = new System.Guid(0x4FCD06B5, 0xA679, 0x4080, 0x9E, 0x46, 0x0A, 0x93, 0xB3, 0x4D, 0x2E, 0x58);
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Add and remove lock the provider so the list, the connection point and the cookies stay
        /// consistent across threads.
        /// </summary>
        public event _IOffloadApplicationEvents_ConnectionStateChangedEventHandler ConnectionStateChanged {
            add {
                lock (this) {
                    // Lazy setup: the connection point is looked up on the first add, and again
                    // after a remove has cleared it.
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    _IOffloadApplicationEvents_SinkHelper tmpSinkHelper = new _IOffloadApplicationEvents_SinkHelper();
                    int cookie = 0;
                    // Advise registers the helper with the COM source and returns the cookie
                    // needed to unadvise it later.
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_ConnectionStateChangedDelegate = value;
                    // Adding the same delegate twice creates two helpers and two advisories, so it
                    // is invoked twice per event.
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
            }
            // Removes only the first helper whose delegate equals value; an unknown handler, or a
            // call when the list is null, changes nothing.
            remove {
                lock (this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        // cnt is the count before removal, so the test below asks whether other
                        // helpers remain after this one goes.
                        int cnt = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < cnt)) {
                            do {
                                _IOffloadApplicationEvents_SinkHelper tmpSinkHelper = ((_IOffloadApplicationEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                if (((tmpSinkHelper.m_ConnectionStateChangedDelegate != null) 
                                            && tmpSinkHelper.m_ConnectionStateChangedDelegate.Equals(value))) {
                                    // The helper leaves the list before Unadvise, so the list no
                                    // longer holds this helper even if Unadvise then throws.
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    // Example: with three helpers, removing one leaves two
                                    // advised, so the connection point stays; with one helper, the
                                    // branch below runs.
                                    if ((cnt > 1)) {
                                        break;
                                    }
                                    // Last handler gone: the connection point is released and both
                                    // fields are cleared, so the next add starts again through
                                    // Init.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < cnt));
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// The cast makes a container that does not support IConnectionPointContainer fail here, at
        /// construction, not at the first add.
        /// </summary>
        public _IOffloadApplicationEvents_EventProvider(object container) {
            this.m_wkConnectionPointContainer = new WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container)), false);
        }
        
        public void Dispose() {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Same sink pattern as the application events, for OffloadAvailabilityStateChanged on a
    /// camera.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IOffloadCameraEvents_SinkHelper : _IOffloadCameraEvents {
        
        /// <summary>
        /// Assigned by the camera provider after Advise; compared by Equals when a handler is
        /// removed.
        /// </summary>
        public _IOffloadCameraEvents_OffloadAvailabilityStateChangedEventHandler m_OffloadAvailabilityStateChangedDelegate;
        
        public int m_dwCookie;
        
        /// <summary>
        /// Forwards only when a delegate is set, for the same window between Advise and assignment.
        /// </summary>
        public void OffloadAvailabilityStateChanged(enOffloadAvailabilityState newOffloadAvailabilityState) {
            if ((this.m_OffloadAvailabilityStateChangedDelegate != null)) {
                this.m_OffloadAvailabilityStateChangedDelegate(newOffloadAvailabilityState);
            }
        }
        
        internal _IOffloadCameraEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_OffloadAvailabilityStateChangedDelegate = null;
        }
    }
    
    internal sealed partial class _IOffloadCameraEvents_EventProvider : _IOffloadCameraEvents_Event, System.IDisposable {
        
        /// <summary>
        /// Weak link to the camera's COM object; Init casts its Target to reach the connection
        /// point.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer;
        
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            // Must equal the Guid attribute on _IOffloadCameraEvents, which it does.
            System.Guid tmpIID = new System.Guid(0x51B63241, 0xA035, 0x46B2, 0xA0, 0xBD, 0x74, 0x8E, 0x97, 0x7F, 0xD5, 0xC4);
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Same add and remove rules as the application provider: one helper and cookie per add,
        /// first match removed, connection point released with the last handler.
        /// </summary>
        public event _IOffloadCameraEvents_OffloadAvailabilityStateChangedEventHandler OffloadAvailabilityStateChanged {
            add {
                lock (this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    _IOffloadCameraEvents_SinkHelper tmpSinkHelper = new _IOffloadCameraEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_OffloadAvailabilityStateChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
            }
            remove {
                lock (this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int cnt = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < cnt)) {
                            do {
                                _IOffloadCameraEvents_SinkHelper tmpSinkHelper = ((_IOffloadCameraEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                if (((tmpSinkHelper.m_OffloadAvailabilityStateChangedDelegate != null) 
                                            && tmpSinkHelper.m_OffloadAvailabilityStateChangedDelegate.Equals(value))) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    // Uses the count taken before RemoveAt; more than one means
                                    // other helpers are still advised.
                                    if ((cnt > 1)) {
                                        break;
                                    }
                                    // Releasing here and clearing both fields makes the next add
                                    // call Init again.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < cnt));
                        }
                    }
                }
            }
        }
        
        public _IOffloadCameraEvents_EventProvider(object container) {
            this.m_wkConnectionPointContainer = new WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container)), false);
        }
        
        public void Dispose() {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// Sink for job state changes; an OffloadJob returned by Schedule is the object whose events
    /// reach it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _IOffloadJobEvents_SinkHelper : _IOffloadJobEvents {
        
        public _IOffloadJobEvents_JobStateChangedEventHandler m_JobStateChangedDelegate;
        
        public int m_dwCookie;
        
        /// <summary>
        /// Passes the new job state to the subscribed delegate if one has been set.
        /// </summary>
        public void JobStateChanged(enJobState newJobState) {
            if ((this.m_JobStateChangedDelegate != null)) {
                this.m_JobStateChangedDelegate(newJobState);
            }
        }
        
        internal _IOffloadJobEvents_SinkHelper() {
            this.m_dwCookie = 0;
            this.m_JobStateChangedDelegate = null;
        }
    }
    
    internal sealed partial class _IOffloadJobEvents_EventProvider : _IOffloadJobEvents_Event, System.IDisposable {
        
        private WeakReference m_wkConnectionPointContainer;
        
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
        
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            // unchecked is needed because 0xC5334C74 is above int.MaxValue; the bits are kept as a
            // negative int and the Guid matches the attribute on _IOffloadJobEvents.
            System.Guid tmpIID = new System.Guid(unchecked((int)0xC5334C74), 0x4898, 0x498D, 0xA8, 0x9B, 0xF5, 0x68, 0xBB, 0xC8, 0x8C, 0x77);
            ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(m_wkConnectionPointContainer.Target)).FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = tmpConnectionPoint;
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Same subscription rules as the other providers, applied to JobStateChanged.
        /// </summary>
        public event _IOffloadJobEvents_JobStateChangedEventHandler JobStateChanged {
            add {
                lock (this) {
                    if ((this.m_ConnectionPoint == null)) {
                        this.Init();
                    }
                    _IOffloadJobEvents_SinkHelper tmpSinkHelper = new _IOffloadJobEvents_SinkHelper();
                    int cookie = 0;
                    this.m_ConnectionPoint.Advise(tmpSinkHelper, out cookie);
                    tmpSinkHelper.m_dwCookie = cookie;
                    tmpSinkHelper.m_JobStateChangedDelegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSinkHelper);
                }
            }
            remove {
                lock (this) {
                    if ((this.m_aEventSinkHelpers != null)) {
                        int cnt = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < cnt)) {
                            do {
                                _IOffloadJobEvents_SinkHelper tmpSinkHelper = ((_IOffloadJobEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                if (((tmpSinkHelper.m_JobStateChangedDelegate != null) 
                                            && tmpSinkHelper.m_JobStateChangedDelegate.Equals(value))) {
                                    this.m_aEventSinkHelpers.RemoveAt(index);
                                    this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                    // Example: two helpers, removing one leaves one advised, so
                                    // the connection point is kept.
                                    if ((cnt > 1)) {
                                        break;
                                    }
                                    // Removing the only handler releases the connection point so
                                    // no COM reference stays held.
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                    break;
                                }
                                index = (index + 1);
                            }
                            while ((index < cnt));
                        }
                    }
                }
            }
        }
        
        public _IOffloadJobEvents_EventProvider(object container) {
            this.m_wkConnectionPointContainer = new WeakReference(((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container)), false);
        }
        
        public void Dispose() {
            this.Finalize();
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Read-only storage figures obtained from GetOffloadInfo; as an IUnknown interface its member
    /// order sets the vtable slots, so members must not be reordered.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FNonExtensible|TypeLibTypeFlags.FOleAutomation)]
    [Guid("BDE57F8E-A3C9-44DA-BAEF-9EBE58CA517D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOffloadInfo {
        
        /// <summary>
        /// Unsigned 64-bit byte count, so large free space does not overflow as it would in a
        /// signed 32-bit value.
        /// </summary>
        [DispId(1610678272)]
        ulong StorageSpaceLeftInBytes {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        /// <summary>
        /// A count, kept apart from the byte figure below.
        /// </summary>
        [DispId(1610678273)]
        uint NumberOfAcquisitionsLeftToOffload {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
        
        [DispId(1610678274)]
        ulong NumberOfBytesLeftToOffload {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            get;
        }
    }
    
    /// <summary>
    /// Same names and values as enOffloadAvailabilityState, which is the type the event signatures
    /// use.
    /// </summary>
    public enum _enOffloadAvailabilityState {
        
        enOffloadAvailabilityState_Unavailable = 0,
        
        enOffloadAvailabilityState_Available = 1,
        
        enOffloadAvailabilityState_FirmwareMismatch = 2,
    }
    
    /// <summary>
    /// The value 1 matches the DispId on _IOffloadApplicationEvents.ConnectionStateChanged.
    /// </summary>
    public enum OffloadApplicationEventIds {
        
        dispid_IOffloadApplication_ConnectionStateChanged = 1,
    }
    
    /// <summary>
    /// Same values as enConnectionState, the type used by the event handler.
    /// </summary>
    public enum _enConnectionState {
        
        enConnectionState_Connected = 0,
        
        enConnectionState_Disconnected = 1,
        
        enConnectionState_VersionMismatch = 2,
    }
    
    /// <summary>
    /// Same values as enJobState, the type JobStateChanged delivers.
    /// </summary>
    public enum _enJobState {
        
        enJobState_Scheduled = 0,
        
        enJobState_Running = 1,
        
        enJobState_FinishedOk = 2,
    }
    
    /// <summary>
    /// Matches DispId(1) on JobStateChanged.
    /// </summary>
    public enum OffloadJobEventIds {
        
        dispid_IOffloadJob_JobStateChanged = 1,
    }
    
    /// <summary>
    /// Matches DispId(1) on OffloadAvailabilityStateChanged.
    /// </summary>
    public enum OffloadCameraEventIds {
        
        dispid_IOffloadCamera_AvailabilityStateChanged = 1,
    }
    
    /// <summary>
    /// The type carried by the camera availability event.
    /// </summary>
    public enum enOffloadAvailabilityState {
        
        enOffloadAvailabilityState_Unavailable = 0,
        
        enOffloadAvailabilityState_Available = 1,
        
        enOffloadAvailabilityState_FirmwareMismatch = 2,
    }
    
    /// <summary>
    /// The type carried by ConnectionStateChanged.
    /// </summary>
    public enum enConnectionState {
        
        enConnectionState_Connected = 0,
        
        enConnectionState_Disconnected = 1,
        
        enConnectionState_VersionMismatch = 2,
    }
    
    /// <summary>
    /// Job states in the order their values run, from 0 to 2.
    /// </summary>
    public enum enJobState {
        
        enJobState_Scheduled = 0,
        
        enJobState_Running = 1,
        
        enJobState_FinishedOk = 2,
    }

    /// <summary>
    /// Dispatch interface implemented by the sink helper; COM calls its member by DispId 1, so that
    /// id must stay in step with the source.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("4FCD06B5-A679-4080-9E46-0A93B34D2E58")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IOffloadApplicationEvents {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ConnectionStateChanged([In] [ComAliasName("Rendario.Acquisition.Storage.Applications.gen.enConnectionState")] enConnectionState newConnectionState);
    }
    
    /// <summary>
    /// ComEventInterface tells the runtime to use _IOffloadApplicationEvents_EventProvider whenever
    /// a handler is added to this event on a COM object.
    /// </summary>
    [ComEventInterface(typeof(_IOffloadApplicationEvents), typeof(_IOffloadApplicationEvents_EventProvider))]
    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IOffloadApplicationEvents_Event {
        
        event _IOffloadApplicationEvents_ConnectionStateChangedEventHandler ConnectionStateChanged;
    }
    
    /// <summary>
    /// Outgoing interface whose Guid the job provider's Init passes to FindConnectionPoint.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("C5334C74-4898-498D-A89B-F568BBC88C77")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IOffloadJobEvents {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void JobStateChanged([In] [ComAliasName("Rendario.Acquisition.Storage.Applications.gen.enJobState")] enJobState newJobState);
    }
    
    /// <summary>
    /// Maps JobStateChanged subscriptions on a COM object to _IOffloadJobEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(_IOffloadJobEvents), typeof(_IOffloadJobEvents_EventProvider))]
    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IOffloadJobEvents_Event {
        
        event _IOffloadJobEvents_JobStateChangedEventHandler JobStateChanged;
    }
    
    /// <summary>
    /// Outgoing camera interface; its Guid is the IID the camera provider looks up.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [Guid("51B63241-A035-46B2-A0BD-748E977FD5C4")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IOffloadCameraEvents {
        
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OffloadAvailabilityStateChanged([In] [ComAliasName("Rendario.Acquisition.Storage.Applications.gen.enOffloadAvailabilityState")] enOffloadAvailabilityState newOffloadAvailabilityState);
    }
    
    /// <summary>
    /// Maps camera availability subscriptions to _IOffloadCameraEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(_IOffloadCameraEvents), typeof(_IOffloadCameraEvents_EventProvider))]
    [ComVisible(false)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public interface _IOffloadCameraEvents_Event {
        
        event _IOffloadCameraEvents_OffloadAvailabilityStateChangedEventHandler OffloadAvailabilityStateChanged;
    }

    /// <summary>
    /// Entry interface of the application object; vtable order matters because it derives from
    /// IUnknown.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [Guid("6B6107DA-9C93-4AFD-8F74-65D6ACA7C6FA")]
    public interface IOffloadApplication2 {
        
        /// <summary>
        /// The camera name is marshaled as a BSTR; the returned camera exposes both Schedule and
        /// the availability event.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        OffloadCamera GetCamera([In] [MarshalAs(UnmanagedType.BStr)] string cameraName);
        
        /// <summary>
        /// Returns a fresh IOffloadInfo reference for reading storage space and outstanding offload
        /// work.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IOffloadInfo GetOffloadInfo();
    }
    
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [Guid("2E623C5B-7A61-4732-A72D-7047ECB83BB0")]
    public interface IOffloadCamera {
        
        /// <summary>
        /// Both strings go over as BSTRs; the returned job raises JobStateChanged as it moves
        /// through its states.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        OffloadJob Schedule([In] [MarshalAs(UnmanagedType.BStr)] string AcquisitionId, [In] [MarshalAs(UnmanagedType.BStr)] string Location);
    }
    
    /// <summary>
    /// A job exposes only its state-change event here; callers subscribe through the _Event
    /// interface it inherits.
    /// </summary>
    [ComImport]
    [Guid("6A9DEC6F-1836-4AC4-9F28-F216A2B87C3D")]
    public interface OffloadJob : _IOffloadJobEvents_Event {
    }
    
    /// <summary>
    /// Shares its Guid with IOffloadCamera and adds the event interface; CoClass lets new
    /// OffloadCamera() create an OffloadCameraClass.
    /// </summary>
    [ComImport]
    [Guid("2E623C5B-7A61-4732-A72D-7047ECB83BB0")]
    [CoClass(typeof(OffloadCameraClass))]
    public interface OffloadCamera : IOffloadCamera, _IOffloadCameraEvents_Event {
    }
    
    /// <summary>
    /// The Guid is the class id used for creation; ComSourceInterfaces names _IOffloadCameraEvents
    /// as the source its event binds to.
    /// </summary>
    [Guid("984B0457-EC67-47BA-BDB6-892603DED48A")]
    [ComSourceInterfaces("Rendario.Acquisition.Storage.Applications.gen._IOffloadCameraEvents\0\0")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComImport]
    public class OffloadCameraClass : IOffloadCamera, OffloadCamera, _IOffloadCameraEvents_Event {
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern OffloadJob Schedule([In] [MarshalAs(UnmanagedType.BStr)] string AcquisitionId, [In] [MarshalAs(UnmanagedType.BStr)] string Location);
        
        /// <summary>
        /// Adding a handler here goes through the camera event provider, which advises a sink
        /// helper on the object's connection point.
        /// </summary>
        public virtual extern event _IOffloadCameraEvents_OffloadAvailabilityStateChangedEventHandler OffloadAvailabilityStateChanged;
    }
    
    /// <summary>
    /// CoClass makes new OffloadApplication2() create an OffloadApplication2Class instance by its
    /// class id.
    /// </summary>
    [ComImport]
    [Guid("6B6107DA-9C93-4AFD-8F74-65D6ACA7C6FA")]
    [CoClass(typeof(OffloadApplication2Class))]
    public interface OffloadApplication2 : IOffloadApplication2 {
    }
    
    /// <summary>
    /// Creatable COM class; its methods are runtime calls into the COM object through
    /// IOffloadApplication2.
    /// </summary>
    [Guid("AD81FC26-A8A6-4707-8C13-EA153C9134CB")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    public class OffloadApplication2Class : IOffloadApplication2, OffloadApplication2 {
        
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern IOffloadInfo GetOffloadInfo();
        
        /// <summary>
        /// Returns the camera by name; the caller then schedules jobs on it and may subscribe to
        /// its availability changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern OffloadCamera GetCamera([In] [MarshalAs(UnmanagedType.BStr)] string cameraName);
    }
}
