/*
 * Defines the argument types for streaming and related events. StreamingEventArgs carries the
 * stream id, stream type and metadata JSON shared by every streaming event. Each subclass adds the
 * fields for one event kind, so handlers can tell events apart by type even when a subclass adds
 * nothing. Classes such as VideoCompositionEventArgs and PluginLoadedEventArgs derive directly
 * from EventArgs and sit outside that hierarchy. Every property simply wraps a private field, so
 * unset values read as zero, false or null.
 */
using System;
using System.Runtime.InteropServices;
using DrateZa.Streaming;

namespace DrateZa
{
    /// <summary>
    /// Stores the four edges of a rectangle as signed 32-bit values rather than a position and a
    /// size.
    /// </summary>
    public class sRectangle
    {
        public Int32  left;
        public Int32  top;
        public Int32  right;
        public Int32  bottom;
    }

    public class StreamingEventArgs : EventArgs
    {
        public int StreamId
        {
            get { return m_StreamId; }
            set { m_StreamId = value; }
        }

        public eStreamType StreamType
        {
            get { return m_StreamType; }
            set { m_StreamType = value; }
        }

        /// <summary>
        /// Carried as an unparsed JSON string; this class does not validate it.
        /// </summary>
        public String MetadataJson
        {
            get { return m_MetadataJson; }
            set { m_MetadataJson = value; }
        }


        private int m_StreamId;
        private eStreamType m_StreamType;
        private string m_MetadataJson;
    }

    public class StreamingStateChangedEventArgs : StreamingEventArgs
    {
        public bool Paused
        {
            // U1 on these bool accessors affects only interop marshaling, where the value travels
            // as one byte; managed handlers see an ordinary bool.
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get { return m_Paused; }
            [param: MarshalAsAttribute(UnmanagedType.U1)]
            set { m_Paused = value; }
        }

        private Boolean m_Paused;
    }

    public class StreamingStartEventArgs : StreamingEventArgs
    {
        public bool HasTobiiDevice
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get { return m_HasTobiiDevice; }
            [param: MarshalAsAttribute(UnmanagedType.U1)]
            set { m_HasTobiiDevice = value; }
        }

        public bool IsWgcCapture
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get { return m_IsWgcCapture; }
            [param: MarshalAsAttribute(UnmanagedType.U1)]
            set { m_IsWgcCapture = value; }
        }

        private Boolean m_HasTobiiDevice;
        private Boolean m_IsWgcCapture;                
    }

    public class StreamingStopEventArgs : StreamingEventArgs
    {
        /// <summary>
        /// Only the number is stored; this class fixes no time unit for it.
        /// </summary>
        public UInt64 VideoDuration
        {
            get { return m_VideoDuration; }
            set { m_VideoDuration = value; }
        }

        public String VideoInfoJson
        {
            get { return m_VideoInfoJson; }
            set { m_VideoInfoJson = value; }
        }


        public bool Disconnected
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get { return m_Disconnected; }
            [param: MarshalAsAttribute(UnmanagedType.U1)]
            set { m_Disconnected = value; }
        }

        public string Reason
        {
            get { return m_Reason; }
            set { m_Reason = value; }
        }

        public string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }

        /// <summary>
        /// The stop and error events carry the related process id, which the base
        /// StreamingEventArgs does not have.
        /// </summary>
        public uint ProcessId
        {
            get { return m_ProcessId; }
            set { m_ProcessId = value; }
        }

        private ulong m_VideoDuration;
        private string m_Reason;
        private string m_FilePath;
        private Boolean m_Disconnected;
        private UInt32 m_ProcessId;
        private String m_VideoInfoJson;
    }

    public class StreamingErrorEventArgs : StreamingEventArgs
    {
        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
            set { m_ErrorMessage = value; }
        }

        /// <summary>
        /// The error event splits its text into a main message and a sub message. Either may be
        /// null if the raiser sets only one.
        /// </summary>
        public string SubErrorMessage
        {
            get { return m_SubErrorMessage; }
            set { m_SubErrorMessage = value; }
        }

        public uint ProcessId
        {
            get { return m_ProcessId; }
            set { m_ProcessId = value; }
        }

        private string m_ErrorMessage;
        private string m_SubErrorMessage;
        private UInt32 m_ProcessId;
    }

    public class StreamingSourceImageChangedEventArgs : StreamingEventArgs
    {
        /// <summary>
        /// Holds both the previous and the new image source, so a handler can act on the transition
        /// without tracking earlier events.
        /// </summary>
        public eStreamImageSourceType OldSource
        {
            get { return m_OldSource; }
            set { m_OldSource = value; }
        }

        public eStreamImageSourceType NewSource
        {
            get { return m_NewSource; }
            set { m_NewSource = value; }
        }

        private eStreamImageSourceType m_OldSource;
        private eStreamImageSourceType m_NewSource;
    }

    public class StreamingDropFrameWraningEventArgs : StreamingEventArgs
    {
        public UInt32 DroppedFrames
        {
            get { return m_DroppedFrames; }
            set { m_DroppedFrames = value; }
        }

        /// <summary>
        /// Frame counts are unsigned and default to 0, so a handler that divides DroppedFrames by
        /// SumbitFrames must guard against a zero count.
        /// </summary>
        public UInt32 SumbitFrames
        {
            get { return m_SumbitFrames; }
            set { m_SumbitFrames = value; }
        }

        public UInt32 DropFrameTimeoutInSec
        {
            get { return m_DropFrameTimeoutInSec; }
            set { m_DropFrameTimeoutInSec = value; }
        }

        private UInt32 m_DroppedFrames;
        private UInt32 m_SumbitFrames;
        private UInt32 m_DropFrameTimeoutInSec;
    }

    /// <summary>
    /// Adds no fields. The type itself identifies the event, and the stream id, type and metadata
    /// come from the base.
    /// </summary>
    public class StreamingReplayCacheFullyArmedEventArgs : StreamingEventArgs
    {
      
    }

    /// <summary>
    /// This also adds no fields; only its type distinguishes it from the other streaming events.
    /// </summary>
    public class StreamingReplayCaptureStartEventArgs : StreamingEventArgs
    {
      
    }

    public class StreamingReplayCaptureStopEventArgs : StreamingEventArgs
    {
        public UInt64 VideoDuration
        {
            get { return m_VideoDuration; }
            set { m_VideoDuration = value; }
        }

        public Int64 VideoStartTime
        {
            get { return m_VideoStartTime; }
            set { m_VideoStartTime = value; }
        }

        /// <summary>
        /// Exposed as Int64 but stored as a bool. The setter maps any nonzero value to true and the
        /// getter returns 1 or 0, so setting 5 or -1 reads back as 1.
        /// </summary>
        public Int64 HasTobiiReplay
        {
            get { return m_TobiiReplay ? 1 : 0; }
            set { m_TobiiReplay = value != 0; }
        }

        public string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }

        public String VideoInfoJson
        {
            get { return m_VideoInfoJson; }
            set { m_VideoInfoJson = value; }
        }

        private UInt64 m_VideoDuration;
        private Int64 m_VideoStartTime;
        private Boolean m_TobiiReplay;
        private string m_FilePath;
        private String m_VideoInfoJson;        
    }

    public class StreamingVideoSplitEventArgs : StreamingEventArgs
    {
        /// <summary>
        /// This 'new' StreamId hides the base property and reads and writes the base value, so it
        /// is the same through a StreamingEventArgs reference.
        /// </summary>
        public new int StreamId
        {
            get { return base.StreamId; }
            set { base.StreamId = value; }
        }

        public int Count
        {
            get { return m_Count; }
            set { m_Count = value; }
        }

        public UInt64 VideoDurationFromStart
        {
            get { return m_VideoDurationFromStart; }
            set { m_VideoDurationFromStart = value; }
        }

        /// <summary>
        /// SplitVideoDuration is backed by the field m_VideoDuration and is separate from
        /// VideoDurationFromStart; setting one does not change the other.
        /// </summary>
        public UInt64 SplitVideoDuration
        {
            get { return m_VideoDuration; }
            set { m_VideoDuration = value; }
        }

        public UInt64 LastFramePTSEpoch
        {
            get { return m_LastFramePTSEpoch; }
            set { m_LastFramePTSEpoch = value; }
        }

        public string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }

        /// <summary>
        /// Carries the next file path alongside FilePath, so a handler receives both paths in one
        /// event.
        /// </summary>
        public string NextFilePath
        {
            get { return m_NextFilePath; }
            set { m_NextFilePath = value; }
        }


        public bool CanvasExpand
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get { return m_CanvasExpand; }
            [param: MarshalAsAttribute(UnmanagedType.U1)]
            set { m_CanvasExpand = value; }
        }

        private UInt64 m_VideoDurationFromStart;
        private UInt64 m_VideoDuration;
        private UInt64 m_LastFramePTSEpoch;
        private string m_FilePath;
        private string m_NextFilePath;
        private int m_Count;
        private Boolean m_CanvasExpand;
    }

    public class StreamingReplayCaptureErrorEventArgs : StreamingEventArgs
    {
        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
            set { m_ErrorMessage = value; }
        }

        private string m_ErrorMessage;
    }

    /// <summary>
    /// Derives from EventArgs rather than StreamingEventArgs, so it carries its own VideoId instead
    /// of StreamId and StreamType.
    /// </summary>
    public class VideoCompositionEventArgs : EventArgs
    {
        public int VideoId
        {
            get { return m_VideoId; }
            set { m_VideoId = value; }
        }

        public bool Success
        {
            [return: MarshalAsAttribute(UnmanagedType.U1)]
            get { return m_Success; }
            [param: MarshalAsAttribute(UnmanagedType.U1)]
            set { m_Success = value; }
        }

        public string Error
        {
            get { return m_Error; }
            set { m_Error = value; }
        }

        private int m_VideoId;
        private Boolean m_Success;
        private string m_Error;
    }

    public class HashesOfInterestAppearanceChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Both arrays are public fields that stay null until assigned. This class does not replace
        /// null with an empty array, so handlers must check for null.
        /// </summary>
        public HashOfInterestDetails[] Appeared;
        public HashOfInterestDetails[] Disappeared;
    }

    public class PluginLoadedEventArgs : EventArgs
    {
        /// <summary>
        /// Both fields are plain ints left at 0 unless set; this class gives no meaning to any
        /// particular code.
        /// </summary>
        public int ErrorCode;
        public int RequestId;
    }
}
