/*
 * Managed enums for the overlay's options and states, plus the hash-detail record used by
 * texture-recognition events. Several are cast by number to and from the engine's enums in
 * DrateZaImpl.cs; for example, FORMAT_PNG, value 1, reaches the engine as (CAPTURE_FRAME_FORMAT)1.
 * So each member's position sets what the engine sees, and inserting or reordering members changes
 * that mapping.
 */
using System;

namespace DrateZa
{
    public enum eCrashType
    {
        AccessViolation = 0,
        StackOverflow,
        Abort
    }

    /// <summary>
    /// Also the target of the reverse cast in the stop callback, so 0, 1 and 2 name the same stream
    /// kinds in both directions.
    /// </summary>
    public enum eStreamType
    {
        Streaming = 0,
        VideoRecorder,
        Replay
    }

    public enum eCaptureImageFileFormat
    {
        FORMAT_JPG = 0,
        FORMAT_PNG,
        FORMAT_BMP
    }

    public enum eControlMode
    {
        Game = 0,
        Overlay
    }

    public enum eShowMode
    {
        Hidden = 0,
        Visible
    }

    public enum eProcessState
    {
        Started = 0,
        Injected,
        Terminated
    }

    public enum eProcessStateChangeInfo
    {
        None = 0,
        Requested,
        Crashed
    }

    public enum eProcessRequest
    {
        Inject = 0,
        Eject
    }

    public enum eAgentEvent
    {
        Connected = 0,
        Disconnected
    }

    public enum eProcessRenderer
    {
        Unknown = 0,
        D3D9,
        D3D11,
        D3D12,
        OpenGL,
        Vulkan
    }

    public enum eDetectionSource
    {
        Unknown = 0,
        ProcessScan,
        Launcher
    }

    public enum eFrameRenderEvent
    {
        Started = 0,
        Stopped
    }

    public enum eFrameRendererType
    {
        Unknown = 0,
        D3D9,
        D3D11,
        D3D12,
        OpenGL,
        Vulkan
    }

    public enum eFPSStateEvent
    {
        Normal = 0,
        Drop,
        Recover
    }

    public enum eFPSCounterDisplay
    {
        Hidden = 0,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public enum eStreamImageSourceType
    {
        Game = 0,
        Desktop,
        Image
    }

    /// <summary>
    /// The values are single bits, so they combine: Draggable | Transparent is 5, and None is the
    /// empty set.
    /// </summary>
    [Flags]
    public enum eWidgetStyle
    {
        None = 0,
        Draggable = 1,
        Resizable = 2,
        Transparent = 4
    }

    /// <summary>
    /// Combines the same way as eWidgetStyle: TopMost | NoFocus is 3.
    /// </summary>
    [Flags]
    public enum eWidgetStyleEx
    {
        None = 0,
        TopMost = 1,
        NoFocus = 2
    }

    public enum eWidgetDragDirection
    {
        BiDirectional = 0,
        Horizontal,
        Vertical
    }

    public enum eGestureType
    {
        Tap = 0,
        Swipe
    }

    public enum eLauncharWindowUpdateType
    {
        Created = 0,
        Changed,
        Destroyed
    }

    public enum LogitechDeviceType
    {
        Keyboard = 0,
        Mouse,
        Headset
    }

    public enum LogitechLigthingFeature
    {
        None = 0,
        Monochrome,
        Rgb,
        PerKeyRgb
    }

    /// <summary>
    /// The fields that identify one texture hash of interest.
    /// </summary>
    public class HashOfInterestDetails
    {
        /// <summary>
        /// Plain public fields, filled one to one from the native hash struct by ConvertHashList.
        /// </summary>
        public UInt64 Hash;
        public UInt64 AltHash;
        public UInt64 Alt2Hash;
    }
}

namespace DrateZa.Streaming
{
    public enum eDesktopCaptureMethod
    {
        Normal = 0,
        DXGI,
        WGC
    }
}
