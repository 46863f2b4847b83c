// Stand-in for the native game-overlay engine, which is not rebuilt here: the native types that
// the wrapper in src/ names. Enums carry only the members the code names; the wrapper casts the
// rest by number.

public struct VelnoTra
{
}

public unsafe struct APIManager
{
    public void* start_overlay_callback;
    public VelnoTra* server;
}

public unsafe struct APIManagerWrapper
{
    public APIManager* manager;
}

public struct HWND__
{
}

public struct tagRECT
{
    public int left;
    public int top;
    public int right;
    public int bottom;
}

public unsafe struct OWProcessInfo
{
    public uint process_id;
    public char* process_name;
    public char* process_command_line;
    public int renderer;
    public bool is_admin;
    public bool is_64bit;
    public bool is_ow_injected;
    public uint* parent_process_tree;
    public uint parent_process_tree_size;
    public char* modules;
    public long creation_time;
    public bool disable_full_screen_optimization;
    public int detection_source;
    public uint exit_code;
    public bool is_oopo;
    public int oopo_crash_count;
    public bool is_app;
    public uint window_handle;
}

public unsafe struct OWResolutionChangesArgs
{
    public bool fullscreen;
    public uint width;
    public uint height;
    public HWND__* window;
    public void* monitor;
}

namespace texture_recognition
{
    public struct CommunicationsHashInfo
    {
        public ulong hash;
        public ulong alt_hash;
        public ulong alt2_hash;
    }
}

namespace Overlay.Streaming.Models
{
    public class EncoderConfig
    {
        public enum EncoderName
        {
            INTEL = 0,
            X264,
            NVIDIA_NVENC,
            AMD_AMF,
            NVIDIA_NVENC_NEW
        }
    }
}

public enum Callback_Type
{
    CBT_ProcessStateChanged_Event_CallBack = 0,
    CBT_OnUnknownProcessFound_Event_CallBack,
    CBT_OnAgentEvent_Event_CallBack,
    CBT_ForegroundChanged_Event_CallBack,
    CBT_CaptureImageReady_Event_CallBack,
    CBT_CaptureSnapshotInMemoryReady_Event_CallBack,
    CBT_CaptureGifResult_Event_CallBack,
    CBT_StartRecordGif_Event_CallBack,
    CBT_OnResolutionChange_Event_CallBack,
    CBT_ErrorNotification_Event_CallBack,
    CBT_FrameRender_Event_CallBack,
    CBT_OnGameFPSStateChanged_Event_CallBack,
    CBT_OnHotKeyPressed_Event_CallBack,
    CBT_TouchControl_Event_CallBack,
    CBT_ControlMode_Event_CallBack,
    CBT_LaunchUrl_Event_CallBack,
    CBT_InGameBlockedFeature_Event_CallBack,
    CBT_StreamingStarted_Event_CallBack,
    CBT_StreamingStateChanged_Event_CallBack,
    CBT_StreamingStopped_Event_CallBack,
    CBT_StreamingError_Event_CallBack,
    CBT_StreamingWarning_Event_CallBack,
    CBT_StreamingSourceImageChanged_Event_CallBack,
    CBT_StreamingDropFrame_Event_CallBack,
    CBT_StreamingFullyPopulatedBuffer_Event_CallBack,
    CBT_StreamingReplayCaptureStarted_Event_CallBack,
    CBT_StreamingReplayCaptureStopped_Event_CallBack,
    CBT_StreamingReplayCaptureError_Event_CallBack,
    CBT_StreamingVideoFileSplit_Event_CallBack,
    CBT_OverlayClientConnected_Event_CallBack,
    CBT_WidgetEndDraging_CallBack_Event,
    CBT_WidgetExclusiveModeChanged_CallBack_Event,
    CBT_LauncerUpdatedWindow_Event_CallBack,
    CBT_Generic_Event_CallBack,
    CBT_VideoComposition_Event_CallBack,
    CBT_HashesOfInterestAppeared_Event_CallBack,
    CBT_InGamePluginLoaded_Event_CallBack,
    CBT_HashEmailCandidate_Event_CallBack
}

public enum CrashType { }
public enum PROCESS_STATE { }
public enum StreamType { }
public enum CAPTURE_FRAME_FORMAT { }
public enum FRAME_RENDER_STATE { }
public enum FRAME_RENDERER_TYPE { }
public enum FPS_MONITOR_STATE { }
public enum StreamLiveSourceType { }
public enum LauncherWindowUpdateType { }
public enum PROCESS_REQUEST { }
public enum OVERLAY_SHOW_MODE { }
public enum OVERLAY_CONTROL_MODE { }
public enum FPSCounterDisplay { }
public enum WidgetDragMode { }
public enum GESTURE_TYPE { }
