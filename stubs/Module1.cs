// Stand-in for the native game-overlay engine, which is not rebuilt here. It records every
// command it is told in Log (the manager pointer left out) and keeps the callbacks the wrapper
// registers in Callbacks, so that a test or the example can call them as the engine would. No
// command fires a callback by itself.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DrateZa;
using DrateZa.Streaming;
using EncoderName = Overlay.Streaming.Models.EncoderConfig.EncoderName;

public static unsafe class Module1
{
    public static readonly List<(string Name, object[] Args)> Log = new List<(string Name, object[] Args)>();
    public static readonly Dictionary<Callback_Type, IntPtr> Callbacks = new Dictionary<Callback_Type, IntPtr>();
    public static readonly Dictionary<IntPtr, sWidgetProperties> WidgetProperties = new Dictionary<IntPtr, sWidgetProperties>();
    public static IntPtr StartOverlayCallback;
    public static IntPtr AsyncOperationCallback;

    // What the getters answer.
    public static int StatusCode;
    public static int ErrorCode;
    public static bool Supported;
    public static int StartStreamingCode;
    public static int LastStreamId;
    public static EncoderName[] SupportedEncoders = { EncoderName.X264 };

    private static bool Record(string i_Name, params object[] i_Args)
    {
        Log.Add((i_Name, i_Args));
        return true;
    }

    #region Memory and server
    public static void* @new(ulong i_Size)
    {
        return (void*)Marshal.AllocHGlobal((nint)i_Size);
    }

    public static void delete(void* i_Block, ulong i_Size)
    {
        Marshal.FreeHGlobal((IntPtr)i_Block);
    }

    public static VelnoTra* CreateServer(VelnoTra* i_Server)
    {
        Record("CreateServer");
        i_Server->running = 1;
        return i_Server;
    }

    public static bool IsServerRunning(VelnoTra* i_Server)
    {
        Record("IsServerRunning");
        return i_Server != null && i_Server->running != 0;
    }

    public static void DestroyServer(VelnoTra* i_Server)
    {
        Record("DestroyServer");
        i_Server->running = 0;
    }

    public static APIManagerWrapper* APIManager_create(void* i_StartOverlayCallback, VelnoTra* i_Server)
    {
        Record("APIManager_create");
        APIManager* manager = (APIManager*)@new((ulong)sizeof(APIManager));
        manager->start_overlay_callback = i_StartOverlayCallback;
        manager->server = i_Server;
        APIManagerWrapper* wrapper = (APIManagerWrapper*)@new((ulong)sizeof(APIManagerWrapper));
        wrapper->manager = manager;
        StartOverlayCallback = (IntPtr)i_StartOverlayCallback;
        return wrapper;
    }

    public static void APIManager_destroy(APIManagerWrapper* i_Wrapper, uint i_Flags)
    {
        Record("APIManager_destroy", i_Flags);
        delete(i_Wrapper->manager, (ulong)sizeof(APIManager));
        delete(i_Wrapper, (ulong)sizeof(APIManagerWrapper));
        Callbacks.Clear();
        StartOverlayCallback = IntPtr.Zero;
        AsyncOperationCallback = IntPtr.Zero;
    }

    public static void RegisterCallback(APIManager* i_Manager, Callback_Type i_Type, void* i_Callback)
    {
        if (i_Manager == null)
        {
            return;
        }
        Record("RegisterCallback", i_Type);
        Callbacks[i_Type] = (IntPtr)i_Callback;
    }
    #endregion

    #region Getters
    public static bool IsSupported()
    {
        Record("IsSupported");
        return Supported;
    }

    public static int GetStatusCode(APIManager* i_Manager)
    {
        Record("GetStatusCode");
        return StatusCode;
    }

    public static int GetErrorCode(APIManager* i_Manager)
    {
        Record("GetErrorCode");
        return ErrorCode;
    }

    public static EncoderName[] GetSupportedEncoders(APIManager* i_Manager, bool i_CheckAMD)
    {
        Record("GetSupportedEncoders", i_CheckAMD);
        return SupportedEncoders;
    }

    public static sWidgetProperties GetWidgetProperties(APIManager* i_Manager, HWND__* i_Window)
    {
        Record("GetWidgetProperties", (IntPtr)i_Window);
        WidgetProperties.TryGetValue((IntPtr)i_Window, out sWidgetProperties properties);
        return properties;
    }
    #endregion

    #region Commands
    public static int StartStreaming(APIManager* i_Manager, StreamingRTMPParams i_Params, StreamingVideoOptions i_VideoOptions, StreamingAudioOptions i_AudioOptions, StreamType i_StreamType, ref int i_StreamId, StreamingAuthParams i_AuthParams, StreamingIngestServer i_IngestServer)
    {
        i_StreamId = ++LastStreamId;
        Record("StartStreaming", i_Params, i_VideoOptions, i_AudioOptions, i_StreamType, i_AuthParams, i_IngestServer);
        return StartStreamingCode;
    }

    public static bool StartCaptureReplay(APIManager* i_Manager, int i_StreamId, string i_FileName, uint i_HeadDuration, string i_MetadataJson) => Record("StartCaptureReplay", i_StreamId, i_FileName, i_HeadDuration, i_MetadataJson);
    public static bool DoCaptureFrame(APIManager* i_Manager, uint i_Id, string i_FileName, uint i_Width, uint i_Height, bool i_KeepAspectRatio, CAPTURE_FRAME_FORMAT i_Format) => Record("DoCaptureFrame", i_Id, i_FileName, i_Width, i_Height, i_KeepAspectRatio, i_Format);
    public static bool InjectInGamePlugin(APIManager* i_Manager, uint i_ProcessId, string i_PluginPath, string i_PluginPath64, int i_RequestId, string i_ExtraData, bool i_OutOfProcess) => Record("InjectInGamePlugin", i_ProcessId, i_PluginPath, i_PluginPath64, i_RequestId, i_ExtraData, i_OutOfProcess);

    public static bool SetWidgetProperties(APIManager* i_Manager, HWND__* i_Window, sWidgetProperties i_Properties)
    {
        WidgetProperties[(IntPtr)i_Window] = i_Properties;
        return Record("SetWidgetProperties", (IntPtr)i_Window, i_Properties);
    }

    public static bool SomeActionAsync(APIManager* i_Manager, int i_Param, void* i_Callback)
    {
        AsyncOperationCallback = (IntPtr)i_Callback;
        return Record("SomeActionAsync", i_Param);
    }

    public static bool SimulateCrash(APIManager* i_Manager, CrashType i_Type) => Record("SimulateCrash", i_Type);
    public static bool SetOverlayEnabled(APIManager* i_Manager, int i_StreamId) => Record("SetOverlayEnabled", i_StreamId);
    public static bool RemoveOverlay(APIManager* i_Manager, int i_StreamId) => Record("RemoveOverlay", i_StreamId);
    public static bool RequestProcess(APIManager* i_Manager, uint i_ProcessId, PROCESS_REQUEST i_Request) => Record("RequestProcess", i_ProcessId, i_Request);
    public static void SetEnabled(APIManager* i_Manager, bool i_Enabled) => Record("SetEnabled", i_Enabled);
    public static bool SetControlMode(APIManager* i_Manager, OVERLAY_CONTROL_MODE i_Mode) => Record("SetControlMode", i_Mode);
    public static bool Initialize(APIManager* i_Manager) => Record("Initialize");
    public static bool SetShowMode(APIManager* i_Manager, OVERLAY_SHOW_MODE i_Mode) => Record("SetShowMode", i_Mode);
    public static bool SetDebugMode(APIManager* i_Manager, bool i_Enabled) => Record("SetDebugMode", i_Enabled);
    public static bool SetAutoUpdate(APIManager* i_Manager, bool i_Enabled) => Record("SetAutoUpdate", i_Enabled);
    public static bool SetFpsDisplay(APIManager* i_Manager, FPSCounterDisplay2 i_Display) => Record("SetFpsDisplay", i_Display);
    public static bool SetOpacity(APIManager* i_Manager, float i_Value) => Record("SetOpacity", i_Value);
    public static bool SetPosition(APIManager* i_Manager, int i_X, int i_Y) => Record("SetPosition", i_X, i_Y);
    public static bool StartOverlay(APIManager* i_Manager) => Record("StartOverlay");
    public static bool StopOverlay(APIManager* i_Manager) => Record("StopOverlay");
    public static bool SetWidgetDragMode(APIManager* i_Manager, HWND__* i_Window, WidgetDragMode i_Mode) => Record("SetWidgetDragMode", (IntPtr)i_Window, i_Mode);
    public static bool DetachWidget(APIManager* i_Manager, HWND__* i_Window) => Record("DetachWidget", (IntPtr)i_Window);
    public static bool ReleaseWindow(APIManager* i_Manager, HWND__* i_Window) => Record("ReleaseWindow", (IntPtr)i_Window);
    public static bool SetWindowTopmost(APIManager* i_Manager, HWND__* i_Window, bool i_Value) => Record("SetWindowTopmost", (IntPtr)i_Window, i_Value);
    public static bool EnableGesture(APIManager* i_Manager, GESTURE_TYPE i_Type, uint i_DurationMilli, bool i_ShowLogo) => Record("EnableGesture", i_Type, i_DurationMilli, i_ShowLogo);
    public static bool SetVisible(APIManager* i_Manager, bool i_Value) => Record("SetVisible", i_Value);
    public static bool SetClipRegion(APIManager* i_Manager, int i_Key, int i_Modifiers, bool i_IsCapital) => Record("SetClipRegion", i_Key, i_Modifiers, i_IsCapital);
    public static bool SetHotKeysEnabled(APIManager* i_Manager, bool i_Enabled) => Record("SetHotKeysEnabled", i_Enabled);
    public static void SetDebugLogging(bool i_Value) => Record("SetDebugLogging", i_Value);
    public static void SetVerboseLogging(bool i_Value) => Record("SetVerboseLogging", i_Value);
    #endregion
}
