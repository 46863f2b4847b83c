/*
 * Delivers a snapshot result as raw bytes rather than a file path, together with a success flag
 * and an int ID.
 */
using System;
using System.Runtime.InteropServices;

namespace DrateZa
{
    public class CaptureSnapshotReadyEventArgs : EventArgs
    {
        public bool IsSucceded
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_IsSucceded; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_IsSucceded = value; }
        }

        public int ID
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public byte[] Data
        {
            set { m_DataArray = value; }
            // The getter returns the stored array itself, so a handler that changes its bytes
            // changes them for every other reader.
            get { return m_DataArray; }
        }

        private Boolean m_IsSucceded;
        private byte[] m_DataArray;
        private int m_Id;      
    }
}
