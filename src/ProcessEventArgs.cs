/*
 * Exposes one ProcessInfo to event handlers and surfaces a few of its properties directly on the
 * event. Each of those properties reads through the held ProcessInfo instead of keeping a copy, so
 * it always shows that object's current values. All of them except ProcessID are read-only here;
 * any other field must be changed through Info.
 */
using System;
using System.Runtime.InteropServices;

namespace DrateZa
{
    public class ProcessEventArgs : EventArgs
    {
        public ProcessInfo Info
        {
            get { return m_ProcessInfo; }
            set { m_ProcessInfo = value; }
        }

        public UInt32 ProcessID
        {
            // This dereferences m_ProcessInfo, so reading or writing any forwarding property
            // before Info is set throws NullReferenceException.
            get { return m_ProcessInfo.ProcessID; }
            // The value is written into the shared ProcessInfo object, so every other holder of
            // that instance sees the new id.
            set { m_ProcessInfo.ProcessID = value; }
        }

        public String ProcessName
        {
            get { return m_ProcessInfo.ProcessName; }
        }

        public String ProcessCommandLine
        {
            get { return m_ProcessInfo.ProcessCommandLine; }
        }

        public eProcessRenderer Renderer
        {
            get { return m_ProcessInfo.Renderer; }
        }

        public bool IsAdmin
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get { return m_ProcessInfo.IsAdmin; }
        }

        public bool Is64Bit
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get { return m_ProcessInfo.Is64Bit; }
        }

        public bool IsOwInjected
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get { return m_ProcessInfo.IsOwInjected; }
        }

        private ProcessInfo m_ProcessInfo;
    }
}
