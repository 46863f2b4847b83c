/*
 * Describes a finished image capture for event handlers: whether it succeeded, the file it was
 * written to, its numeric Id and its file format. Each property reads or writes only its own
 * private field, so every value stays false, null or zero until the raiser assigns it.
 */
using System;
using System.Runtime.InteropServices;

namespace DrateZa
{
    public class CaptureImageReadyEventArgs : EventArgs
    {
        public bool IsSucceded
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_IsSucceded; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_IsSucceded = value; }
        }

        public String FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public UInt32 Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        public eCaptureImageFileFormat FileFormat
        {
            get { return m_FileFormat; }
            set { m_FileFormat = value; }
        }

        private Boolean m_IsSucceded;
        private String m_FileName;
        private UInt32 m_Id;
        private eCaptureImageFileFormat m_FileFormat;
    }
}
