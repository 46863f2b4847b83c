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

/// <summary>
/// In this stub, each bool command appends its name and arguments to Log and returns true.
/// StartStreaming instead writes the next id (1, 2, 3 and so on, counted in LastStreamId) and
/// returns StartStreamingCode, and the getters return the public static fields a test sets.
/// APIManager_create allocates a manager and wrapper with AllocHGlobal; APIManager_destroy frees
/// both and clears Callbacks and the two stored callback pointers. SetWidgetProperties stores by
/// window handle, so GetWidgetProperties gives the value back, or the type's default for a handle
/// never set. All this state is static and shared by every wrapper in the process.
/// </summary>
public static unsafe class Module1
{
    public static readonly List<(string Name, object[] Args)> Log = new List<(string Name, object[] Args)>();
    public static readonly Dictionary<Callback_Type, IntPtr> Callbacks = new Dictionary<Callback_Type, IntPtr>();
    public static readonly Dictionary<IntPtr, sWidgetProperties> WidgetProperties = new Dictionary<IntPtr, sWidgetProperties>();
    public static IntPtr StartOverlayCallback;
    public static IntPtr AsyncOperationCallback;

    // What the getters answer.
    public static int GameFPS;
    public static int VisibleWidgets;
    public static bool LGSInstalled;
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
        return i_Server;
    }

    public static void StopServer(VelnoTra* i_Server) => Record("StopServer");

    public static void DestroyServer(VelnoTra* i_Server) => Record("DestroyServer");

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
    public static bool IsLGSInstalled()
    {
        Record("IsLGSInstalled");
        return LGSInstalled;
    }

    public static int GetGameFPS(APIManager* i_Manager)
    {
        Record("GetGameFPS");
        return GameFPS;
    }

    public static int GetVisibleWidgets(APIManager* i_Manager)
    {
        Record("GetVisibleWidgets");
        return VisibleWidgets;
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
    public static bool StopStreaming(APIManager* i_Manager, int i_StreamId) => Record("StopStreaming", i_StreamId);
    public static bool StopCaptureReplay(APIManager* i_Manager, int i_StreamId) => Record("StopCaptureReplay", i_StreamId);
    public static bool RequestProcess(APIManager* i_Manager, uint i_ProcessId, PROCESS_REQUEST i_Request) => Record("RequestProcess", i_ProcessId, i_Request);
    public static void SearchAltHashCommand(APIManager* i_Manager, bool i_IncludeAlt2) => Record("SearchAltHashCommand", i_IncludeAlt2);
    public static bool SetControlMode(APIManager* i_Manager, OVERLAY_CONTROL_MODE i_Mode) => Record("SetControlMode", i_Mode);
    public static bool ToggleControlMode(APIManager* i_Manager) => Record("ToggleControlMode");
    public static bool SetShowMode(APIManager* i_Manager, OVERLAY_SHOW_MODE i_Mode) => Record("SetShowMode", i_Mode);
    public static bool SetVideoRecorderSettings_ShowOW(APIManager* i_Manager, bool i_ShowOW) => Record("SetVideoRecorderSettings_ShowOW", i_ShowOW);
    public static bool SetLaunchUrlEnabled(APIManager* i_Manager, bool i_Enabled) => Record("SetLaunchUrlEnabled", i_Enabled);
    public static bool SetFpsDisplay(APIManager* i_Manager, FPSCounterDisplay i_Display) => Record("SetFpsDisplay", i_Display);
    public static bool UpdateOverlayFPSScale(APIManager* i_Manager, float i_Scale) => Record("UpdateOverlayFPSScale", i_Scale);
    public static bool UpdateOverlayFPSOffset(APIManager* i_Manager, int i_OffsetX, int i_OffsetY) => Record("UpdateOverlayFPSOffset", i_OffsetX, i_OffsetY);
    public static bool ReleaseFocusedWidget(APIManager* i_Manager) => Record("ReleaseFocusedWidget");
    public static bool ClearAllHotKeys(APIManager* i_Manager) => Record("ClearAllHotKeys");
    public static bool StartDraggingWidget(APIManager* i_Manager, HWND__* i_Window, WidgetDragMode i_Mode) => Record("StartDraggingWidget", (IntPtr)i_Window, i_Mode);
    public static bool RequestOverlayWidgetFocus(APIManager* i_Manager, HWND__* i_Window) => Record("RequestOverlayWidgetFocus", (IntPtr)i_Window);
    public static bool OnWidgetClosed(APIManager* i_Manager, HWND__* i_Window) => Record("OnWidgetClosed", (IntPtr)i_Window);
    public static bool DisableInGameWidgetRendering(APIManager* i_Manager, HWND__* i_Window, bool i_Disable) => Record("DisableInGameWidgetRendering", (IntPtr)i_Window, i_Disable);
    public static bool StartGesture(APIManager* i_Manager, GESTURE_TYPE i_Type, uint i_DurationMilli, bool i_ShowLogo) => Record("StartGesture", i_Type, i_DurationMilli, i_ShowLogo);
    public static bool EnableLockSetForegroundWindow(APIManager* i_Manager, bool i_Enable) => Record("EnableLockSetForegroundWindow", i_Enable);
    public static bool SimulateKeysInClient(APIManager* i_Manager, int i_Key, int i_Modifiers, bool i_IsCapital) => Record("SimulateKeysInClient", i_Key, i_Modifiers, i_IsCapital);
    public static bool SetHotKeysEnabled(APIManager* i_Manager, bool i_Enabled) => Record("SetHotKeysEnabled", i_Enabled);
    public static void DisableSetForegroundWindowBlock(bool i_DisableBlock) => Record("DisableSetForegroundWindowBlock", i_DisableBlock);
    public static void GameIsExecuting(bool i_Executing) => Record("GameIsExecuting", i_Executing);
    #endregion
}
