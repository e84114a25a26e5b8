/*
 * Tears down the COM event connections of three event providers, for application, camera and job
 * events, with one Finalize each that follows the same steps. Under a lock on the provider, each
 * Finalize walks the list of sink helpers in order, passes each helper's cookie to Unadvise on the
 * connection point, and then releases that connection point. Any exception is caught and dropped,
 * so the method never throws.
 */
namespace Rendario.Acquisition.Storage.Applications.gen {
    using System;
    
    
    /// <summary>
    /// The finalizing parts of the event providers: Dispose calls Finalize, which unadvises every
    /// sink that is still in the list and releases the connection point.
    /// </summary>
    internal sealed partial class _IOffloadApplicationEvents_EventProvider {
        
        public void Finalize() {
            // Locking this instance keeps any other code that locks the same provider from
            // changing the sink list or connection point during teardown.
            lock (this) {
                // As a finalizer's work, nothing that goes wrong here may leave this method.
                try {
                    if ((this.m_ConnectionPoint != null)) {
                        int cnt = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        // The do-while runs its body before testing, so this guard keeps an empty
                        // list from reading element 0. With cnt 2, the cookies at index 0 and 1
                        // are unadvised and then the loop ends.
                        if ((0 < cnt)) {
                            do {
                                _IOffloadApplicationEvents_SinkHelper tmpSinkHelper = ((_IOffloadApplicationEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                // If an Unadvise throws, the catch below skips the remaining sinks
                                // and the release as well.
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                index = (index + 1);
                            }
                            while ((index < cnt));
                        }
                        // Release comes after the loop because each Unadvise call still goes
                        // through this connection point.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    }
                }
                catch (System.Exception) {
                }
            }
        }
    }
    
    internal sealed partial class _IOffloadCameraEvents_EventProvider {
        
        public void Finalize() {
            // Same teardown as the application events provider, over camera sink helpers.
            lock (this) {
                // As a finalizer's work, nothing that goes wrong here may leave this method.
                try {
                    if ((this.m_ConnectionPoint != null)) {
                        int cnt = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < cnt)) {
                            do {
                                _IOffloadCameraEvents_SinkHelper tmpSinkHelper = ((_IOffloadCameraEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                index = (index + 1);
                            }
                            while ((index < cnt));
                        }
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    }
                }
                catch (System.Exception) {
                }
            }
        }
    }
    
    internal sealed partial class _IOffloadJobEvents_EventProvider {
        
        public void Finalize() {
            // Same teardown again, over job sink helpers.
            lock (this) {
                // As a finalizer's work, nothing that goes wrong here may leave this method.
                try {
                    if ((this.m_ConnectionPoint != null)) {
                        int cnt = this.m_aEventSinkHelpers.Count;
                        int index = 0;
                        if ((0 < cnt)) {
                            do {
                                _IOffloadJobEvents_SinkHelper tmpSinkHelper = ((_IOffloadJobEvents_SinkHelper)(this.m_aEventSinkHelpers[index]));
                                this.m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                                index = (index + 1);
                            }
                            while ((index < cnt));
                        }
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                    }
                }
                catch (System.Exception) {
                }
            }
        }
    }
}
