/*
 * Forwards managed calls to the native overlay engine through Module1 and turns engine callbacks
 * into managed events. StartServer has to run first: it hands the engine the start-overlay
 * delegate and sets m_pAPIManager. Every command in this file checks that pointer and, while it is
 * null, returns its failure value (-1 or false) instead of calling the engine. The callback
 * methods copy the engine's pointers and strings into event-args objects with marshalWchar and
 * marshalUtf8, and raise the matching m_ event field only when it has handlers. The helpers at the
 * end turn native process-info and hash-list structs into managed objects.
 */
using DrateZa.Streaming;
using System;
using System.Runtime.InteropServices;

namespace DrateZa
{
    public unsafe partial class DrateZa
    {
        #region Server
        /// <summary>
        /// Creates the engine's API manager for this server. The combined start-overlay delegate
        /// stays in m_StartOverlayCallbacks, which keeps it alive while the engine holds its pointer.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool StartServer(StartOverlayCallbacksDelegate i_Callback)
        {
            // Subscribing first means m_StartOverlayCallbacks, read on the next line, already
            // includes i_Callback when its function pointer is taken.
            StartOverlayCallbacks += i_Callback;
            IntPtr p = Marshal.GetFunctionPointerForDelegate(m_StartOverlayCallbacks);
            // The engine receives only raw pointers: the callback's address and the m_VelnoTra
            // server pointer.
            m_pAPIManagerWrapper = Module1.APIManager_create(p.ToPointer(), m_VelnoTra);
            // Reading ->manager only after the null test keeps a failed create from dereferencing
            // a null wrapper; both pointers stay in fields for the later calls.
            m_pAPIManager = m_pAPIManagerWrapper != null ? m_pAPIManagerWrapper->manager : null;
            // True only when the engine produced a manager, so false means no command below will
            // reach the engine.
            return m_pAPIManager != null;
        }
        #endregion

        #region Streaming
        /// <summary>
        /// Every argument passes through unchanged except the stream type, which is cast by number:
        /// eStreamType.Replay, value 2, reaches the engine as (StreamType)2. The engine writes the
        /// new id through i_StreamId and its return code comes back as is. With no manager the id
        /// is left untouched and -1 is returned.
        /// </summary>
        public unsafe int StartStreaming(StreamingRTMPParams i_StreamingParams, StreamingVideoOptions i_StreamingVideoOptions, StreamingAudioOptions i_StreamingAudioOptions, eStreamType i_eStreamType, ref int i_StreamId, StreamingAuthParams i_AuthParams, StreamingIngestServer i_IngestServer)
        {
            if (m_pAPIManager != null)
            {
                return Module1.StartStreaming(m_pAPIManager, i_StreamingParams, i_StreamingVideoOptions, i_StreamingAudioOptions, (StreamType)i_eStreamType, ref i_StreamId, i_AuthParams, i_IngestServer);
            }
            return -1;
        }

        /// <summary>
        /// Asks the engine to capture a replay for an existing stream id; the file name, head
        /// duration and metadata JSON pass through unread, and false comes back when no manager
        /// exists.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool StartCaptureReplay(int i_StreamId, string i_FileName, uint i_HeadDuration, string i_MetadataJson)
        {
            if (m_pAPIManager != null)
            {
                return Module1.StartCaptureReplay(m_pAPIManager, i_StreamId, i_FileName, i_HeadDuration, i_MetadataJson);
            }
            return false;
        }
        #endregion

        #region Capture
        /// <summary>
        /// The file format is cast by number, so FORMAT_PNG, value 1, reaches the engine as
        /// (CAPTURE_FRAME_FORMAT)1. The answer is the engine's, or false without a manager.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool DoCaptureFrame(UInt32 i_Id, string i_FileName, UInt32 i_width, UInt32 i_height, [MarshalAsAttribute(UnmanagedType.U1)] bool i_KeepAspectRatio, eCaptureImageFileFormat i_FileFormat)
        {
            if (m_pAPIManager != null)
            {
                return Module1.DoCaptureFrame(m_pAPIManager, i_Id, i_FileName, i_width, i_height, i_KeepAspectRatio, (CAPTURE_FRAME_FORMAT)i_FileFormat);
            }
            return false;
        }
        #endregion

        #region InGamePlugin
        /// <summary>
        /// Both plugin paths, the request id, the extra data and the out_of_process flag go to the
        /// engine unchanged.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool InjectInGamePlugin(uint i_ProcessId, string pluginPath, string pluginPath64, int request_id, string extraData, [MarshalAsAttribute(UnmanagedType.U1)] bool out_of_process)
        {
            if (m_pAPIManager != null)
            {
                return Module1.InjectInGamePlugin(m_pAPIManager, i_ProcessId, pluginPath, pluginPath64, request_id, extraData, out_of_process);
            }
            return false;
        }
        #endregion

        #region WidgetControl
        /// <summary>
        /// Besides the manager check, a zero window handle is refused before the engine is called;
        /// any other handle's value is reused as an HWND__ pointer.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe bool SetWidgetPropertiesImpl(IntPtr hWnd, sWidgetProperties i_WidgetProperties)
        {
            if (m_pAPIManager == null || hWnd == IntPtr.Zero)
            {
                return false;
            }
            return Module1.SetWidgetProperties(m_pAPIManager, (HWND__*)hWnd, i_WidgetProperties);
        }

        /// <summary>
        /// i_WidgetProperties is overwritten only on success, so on every false return the caller's
        /// value is left as it was.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe bool GetWidgetPropertiesImpl(IntPtr hWnd, ref sWidgetProperties i_WidgetProperties)
        {
            if (m_pAPIManager == null || hWnd == IntPtr.Zero)
            {
                return false;
            }
            sWidgetProperties held = Module1.GetWidgetProperties(m_pAPIManager, (HWND__*)hWnd);
            // A null answer from the engine is reported as false rather than copied out.
            if (held == null)
            {
                return false;
            }
            i_WidgetProperties = held;
            return true;
        }
        #endregion

        #region Callbacks
        /// <summary>
        /// Event args are built only when m_StreamingStoppedEvent has handlers. Every string is
        /// copied into a managed string before the handler runs, so handlers never read the
        /// engine's buffers. The engine gets true whether or not anyone listened.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe bool StreamingStoppedEventCB(int i_StreamId, uint i_ProcessID, UInt64 i_VideoDuration, sbyte* i_MetadataJson, StreamType i_StreamType, [MarshalAsAttribute(UnmanagedType.U1)] bool disconnected, sbyte* i_VideoInfoJson, char* i_FilePath, sbyte* i_dReason)
        {
            if (m_StreamingStoppedEvent != null)
            {
                var eventArgs = new StreamingStopEventArgs();
                eventArgs.StreamId = i_StreamId;
                eventArgs.ProcessId = i_ProcessID;
                eventArgs.VideoDuration = i_VideoDuration;
                // Metadata, video info and reason arrive as UTF-8 bytes while the file path
                // arrives as UTF-16, so each goes through the matching helper.
                eventArgs.MetadataJson = marshalUtf8(i_MetadataJson);
                // The engine's StreamType goes back to eStreamType by number, the reverse of the
                // cast in StartStreaming.
                eventArgs.StreamType = (eStreamType)i_StreamType;
                eventArgs.Disconnected = disconnected;
                eventArgs.VideoInfoJson = marshalUtf8(i_VideoInfoJson);
                eventArgs.FilePath = marshalWchar(i_FilePath);
                eventArgs.Reason = marshalUtf8(i_dReason);
                m_StreamingStoppedEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Follows the same pattern as the stop callback: arguments become managed args only when
        /// there are handlers, and true is returned either way.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe bool StreamingReplayCaptureStopEventCB(Int32 i_StreamId, char* file_name, UInt64 i_video_duration, Int64 i_video_system_start_time, [MarshalAsAttribute(UnmanagedType.U1)] bool has_tobii_replay, sbyte* i_VideoInfoJson, sbyte* i_MetadataJson)
        {
            if (m_StreamingReplayCaptureStopEvent != null)
            {
                var eventArgs = new StreamingReplayCaptureStopEventArgs();
                eventArgs.StreamId = i_StreamId;
                eventArgs.FilePath = marshalWchar(file_name);
                eventArgs.VideoDuration = i_video_duration;
                eventArgs.VideoStartTime = i_video_system_start_time;
                // The bool flag is stored as an int, 1 for true and 0 for false.
                eventArgs.HasTobiiReplay = has_tobii_replay ? 1 : 0;
                eventArgs.VideoInfoJson = marshalUtf8(i_VideoInfoJson);
                eventArgs.MetadataJson = marshalUtf8(i_MetadataJson);
                m_StreamingReplayCaptureStopEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// duration goes to VideoDurationFromStart and split_video_duration to SplitVideoDuration,
        /// keeping the two durations apart. Both file names are UTF-16, and a null next_file_name
        /// becomes null.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe bool StreamingVideoFileSpiltEventCB(int stream_id, char* file_name, UInt64 duration, int count, char* next_file_name, UInt64 split_video_duration, UInt64 last_frame_pts_epoch, sbyte* metadata_json)
        {
            if (m_StreamingVideoFileSpiltEvent != null)
            {
                var eventArgs = new StreamingVideoSplitEventArgs();
                eventArgs.StreamId = stream_id;
                eventArgs.FilePath = marshalWchar(file_name);
                eventArgs.VideoDurationFromStart = duration;
                eventArgs.Count = count;
                eventArgs.NextFilePath = marshalWchar(next_file_name);
                eventArgs.SplitVideoDuration = split_video_duration;
                eventArgs.LastFramePTSEpoch = last_frame_pts_epoch;
                eventArgs.MetadataJson = marshalUtf8(metadata_json);
                m_StreamingVideoFileSpiltEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// The engine passes one struct by pointer; its fields are read inside the callback, and
        /// the window and monitor pointers are kept only as IntPtr values, never dereferenced.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe bool resolutionChangedCB(OWResolutionChangesArgs* args)
        {
            if (m_ResolutionChangeEvent != null)
            {
                var eventArgs = new ResolutionChangeEventArgs();
                eventArgs.IsFullscreen = args->fullscreen;
                eventArgs.Width = args->width;
                eventArgs.Height = args->height;
                eventArgs.GameWindow = (IntPtr)args->window;
                eventArgs.WindowMonitor = (IntPtr)args->monitor;
                m_ResolutionChangeEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Unlike the other callbacks it returns nothing to the engine. The native rectangle is
        /// copied field by field into a managed sRectangle, and the update type is cast by number,
        /// so Created, Changed and Destroyed are 0, 1 and 2.
        /// </summary>
        unsafe void LauncherWindowUpdatedEventCB(Int32 process_id, [MarshalAsAttribute(UnmanagedType.U1)] bool is_in_focus, tagRECT window_rect, UInt32 window_handle, LauncherWindowUpdateType update_type)
        {
            if (m_LauncerWindowUpdatedEvent != null)
            {
                var eventArgs = new LauncherWindowUpdateEventArgs();
                eventArgs.PrcoessId = process_id;
                eventArgs.IsInFocus = is_in_focus;
                eventArgs.WinodwRect = new sRectangle { left = window_rect.left, top = window_rect.top, right = window_rect.right, bottom = window_rect.bottom };
                eventArgs.WindowHandle = window_handle;
                eventArgs.UpdateType = (eLauncharWindowUpdateType)update_type;
                m_LauncerWindowUpdatedEvent(this, eventArgs);
            }
        }

        /// <summary>
        /// The JSON text is handed over as a string without parsing; a null pointer gives null
        /// JsonData.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe bool OnGenericEventCB(sbyte* event_data_json)
        {
            if (m_GenericEvent != null)
            {
                var eventArgs = new GenericEventArgs();
                eventArgs.JsonData = marshalUtf8(event_data_json);
                m_GenericEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// A null error pointer leaves Error null; the success flag and video id are passed through
        /// as is.
        /// </summary>
        public unsafe void NotifyVideoCompositionCompleted(int videoId, [MarshalAsAttribute(UnmanagedType.U1)] bool success, char* error)
        {
            if (m_VideoCompositionCompletedEvent != null)
            {
                var eventArgs = new VideoCompositionEventArgs();
                eventArgs.VideoId = videoId;
                eventArgs.Success = success;
                eventArgs.Error = marshalWchar(error);
                m_VideoCompositionCompletedEvent(this, eventArgs);
            }
        }

        /// <summary>
        /// Each list arrives as a pointer and a count. An empty or null list becomes null, not an
        /// empty array, so handlers have to check both Appeared and Disappeared for null.
        /// </summary>
        public unsafe void NotifyHashesOfInterestAppearanceChanged(texture_recognition.CommunicationsHashInfo* appeared_list, uint appeared_list_size, texture_recognition.CommunicationsHashInfo* disappeared_list, uint disappeared_list_size)
        {
            if (m_HashesOfInterestAppearanceChangedEvent != null)
            {
                var eventArgs = new HashesOfInterestAppearanceChangedEventArgs();
                eventArgs.Appeared = ConvertHashList(appeared_list, appeared_list_size);
                eventArgs.Disappeared = ConvertHashList(disappeared_list, disappeared_list_size);
                m_HashesOfInterestAppearanceChangedEvent(this, eventArgs);
            }
        }
        #endregion

        #region ChecksAndHelpers
        /// <summary>
        /// A UTF-16 string from the engine, or null for a null pointer.
        /// </summary>
        private static unsafe string marshalWchar(char* i_String)
        {
            // new string(char*) reads UTF-16 units up to the first NUL, so a buffer holding
            // "ab\0cd" gives "ab".
            return i_String != null ? new string(i_String) : null;
        }

        /// <summary>
        /// A narrow UTF-8 string from the engine, or null for a null pointer.
        /// </summary>
        private static unsafe string marshalUtf8(sbyte* i_String)
        {
            // PtrToStringUTF8 decodes bytes up to the first zero byte and gives null for
            // IntPtr.Zero, which is where the null-pointer case comes from.
            return Marshal.PtrToStringUTF8((IntPtr)i_String);
        }

        /// <summary>
        /// Copies every field of the native record into a fresh ProcessInfo: name, command line and
        /// modules become managed strings, and renderer and detection source are cast by number.
        /// </summary>
        private static unsafe ProcessInfo ConvertProcessInfo(OWProcessInfo* i_ProcessInfo)
        {
            var info = new ProcessInfo();
            info.ProcessID = i_ProcessInfo->process_id;
            info.ProcessName = marshalWchar(i_ProcessInfo->process_name);
            info.ProcessCommandLine = marshalWchar(i_ProcessInfo->process_command_line);
            info.Renderer = (eProcessRenderer)i_ProcessInfo->renderer;
            info.IsAdmin = i_ProcessInfo->is_admin;
            info.Is64Bit = i_ProcessInfo->is_64bit;
            info.IsOwInjected = i_ProcessInfo->is_ow_injected;
            // The parent tree is copied into a new array, so the result does not depend on the
            // engine's buffer. A size of 0 gives an empty array. A size above int.MaxValue turns
            // negative in the cast and makes the span constructor throw.
            info.ParentProcessTree = new ReadOnlySpan<uint>(i_ProcessInfo->parent_process_tree, (int)i_ProcessInfo->parent_process_tree_size).ToArray();
            info.Modules = marshalWchar(i_ProcessInfo->modules);
            info.CreationTime = i_ProcessInfo->creation_time;
            info.DisableFullScreenOptimization = i_ProcessInfo->disable_full_screen_optimization;
            info.DetectionSource = (eDetectionSource)i_ProcessInfo->detection_source;
            info.ExitCode = i_ProcessInfo->exit_code;
            info.IsOOPO = i_ProcessInfo->is_oopo;
            info.OOPOCrashCount = i_ProcessInfo->oopo_crash_count;
            info.IsApp = i_ProcessInfo->is_app;
            info.WindowHandle = i_ProcessInfo->window_handle;
            return info;
        }

        /// <summary>
        /// The engine's hash list as managed details, or null when the list is null or empty.
        /// </summary>
        private static unsafe HashOfInterestDetails[] ConvertHashList(texture_recognition.CommunicationsHashInfo* i_List, uint i_Size)
        {
            // A size of 0 with a valid pointer also gives null, the same as a null pointer.
            if (i_List == null || i_Size == 0)
            {
                return null;
            }
            // There is one entry per native element: for a size of 2, elements 0 and 1 have their
            // hash, alt_hash and alt2_hash copied into new objects.
            var details = new HashOfInterestDetails[i_Size];
            for (int i = 0; i < details.Length; i++)
            {
                details[i] = new HashOfInterestDetails { Hash = i_List[i].hash, AltHash = i_List[i].alt_hash, Alt2Hash = i_List[i].alt2_hash };
            }
            return details;
        }
        #endregion
    }
}
