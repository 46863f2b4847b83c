/*
 * Reports the outcome of a capture to event handlers through two mutable property bags.
 * GifResultEventArgs holds a success flag, an id and an error text, and CaptureGifResultEventArgs
 * adds the output file name and a duration. Each value stays false, zero or null until the raiser
 * sets it.
 */
using System;
using System.Runtime.InteropServices;

namespace DrateZa
{
    public class GifResultEventArgs : EventArgs
    {
        public bool IsSucceded
        {
            // U1 makes this bool travel as a single byte when the accessor is marshaled across
            // interop; managed callers see an ordinary bool.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_IsSucceded; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_IsSucceded = value; }
        }

        public UInt32 Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public String Error
        {
            get { return m_Error; }
            set { m_Error = value; }
        }

        private Boolean m_IsSucceded;
        private UInt32 m_Id;
        private String m_Error;
    }

    public class CaptureGifResultEventArgs : GifResultEventArgs
    {
        public String FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public ulong VideoDuration
        {
            get { return m_VideoDuration; }
            set { m_VideoDuration = value; }
        }

        private String m_FileName;
        private ulong m_VideoDuration;        
    }
}
