/*
 * Holds what is known about one process as a mutable record. Each property is backed by its own
 * private field, with no validation or cross-checks between properties. Argument types such as
 * ProcessEventArgs and ProcessStateChangedEventArgs hold a reference to this object, so a change
 * made through one holder is visible through every other. Every field starts at zero, false or
 * null until it is assigned.
 */
using System;
using System.Runtime.InteropServices;

namespace DrateZa
{
    public class ProcessInfo
    {
        public UInt32 ProcessID
        {
            get { return m_ProcessID; }
            set { m_ProcessID = value; }
        }

        public String ProcessName
        {
            get { return m_ProcessName; }
            set { m_ProcessName = value; }
        }

        public String ProcessCommandLine
        {
            get { return m_ProcessCommandLine; }
            set { m_ProcessCommandLine = value; }
        }

        public eProcessRenderer Renderer
        {
            get { return m_Renderer; }
            set { m_Renderer = value; }
        }

        public bool IsAdmin
        {
            // The U1 attributes on the bool accessors give a one-byte form only when an accessor
            // is marshaled across interop; managed callers see an ordinary bool.
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get { return m_IsAdmin; }
            [param: MarshalAsAttribute(UnmanagedType.U1)]
            set { m_IsAdmin = value; }
        }

        public bool Is64Bit
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get { return m_Is64Bit; }
            [param: MarshalAsAttribute(UnmanagedType.U1)]
            set { m_Is64Bit = value; }
        }

        public bool IsOwInjected
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get { return m_IsOwInjected; }
            [param: MarshalAsAttribute(UnmanagedType.U1)]
            set { m_IsOwInjected = value; }
        }

        public uint[] ParentProcessTree
        {
            // The getter returns the stored array itself, not a copy, and the array stays null
            // until assigned. Readers must check for null and should change its elements only if
            // they mean to change this record.
            get { return m_ParentProcessTree; }
            set { m_ParentProcessTree = value; }
        }

        /// <summary>
        /// Modules is held as a single string rather than a list, and this class does not split or
        /// parse it.
        /// </summary>
        public String Modules
        {
            get { return m_Modules; }
            set { m_Modules = value; }
        }

        /// <summary>
        /// Stored as a raw signed 64-bit number; this class applies no time unit or conversion to
        /// it.
        /// </summary>
        public Int64 CreationTime
        {
            get { return m_CreationTime; }
            set { m_CreationTime = value; }
        }

        public bool DisableFullScreenOptimization
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get { return m_DisableFullScreenOptimization; }
            [param: MarshalAsAttribute(UnmanagedType.U1)]
            set { m_DisableFullScreenOptimization = value; }
        }

        public eDetectionSource DetectionSource
        {
            get { return m_DetectionSource; }
            set { m_DetectionSource = value; }
        }

        public uint ExitCode
        {
            get { return m_ExitCode; }
            set { m_ExitCode = value; }
        }

        public bool IsOOPO
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get { return m_IsOOPO; }
            [param: MarshalAsAttribute(UnmanagedType.U1)]
            set { m_IsOOPO = value; }
        }

        public int OOPOCrashCount
        {
            get { return m_OOPOCrashCount; }
            set { m_OOPOCrashCount = value; }
        }

        public bool IsApp
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get { return m_IsApp; }
            [param: MarshalAsAttribute(UnmanagedType.U1)]
            set { m_IsApp = value; }
        }

        /// <summary>
        /// WindowHandle is backed by m_MainWindowHandle, so both names refer to the same 32-bit
        /// value.
        /// </summary>
        public uint WindowHandle
        {
            get { return m_MainWindowHandle;  }
            set { m_MainWindowHandle = value;  }
        }

        private UInt32 m_ProcessID;
        private String m_ProcessName;
        private String m_ProcessCommandLine;
        private eProcessRenderer m_Renderer;
        private Boolean m_IsAdmin;
        private Boolean m_Is64Bit;
        private Boolean m_IsOwInjected;
        private uint[] m_ParentProcessTree;
        private String m_Modules;
        private Int64 m_CreationTime;
        private Boolean m_DisableFullScreenOptimization;
        private eDetectionSource m_DetectionSource;
        private uint m_ExitCode;
        private Boolean m_IsOOPO;
        private Boolean m_IsApp;
        private int m_OOPOCrashCount;
        private UInt32 m_MainWindowHandle;
    }
}
