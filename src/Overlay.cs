/*
 * Defines the payload classes that overlay events carry, plus plain data records for widget
 * layout, peripheral devices, video capture devices and hot keys. Apart from VideoDeviceInfo.ID,
 * which joins two fields each time it is read, every class here only stores values: nothing
 * validates, computes or raises an event. A sender fills an instance through its setters or public
 * fields, and handlers read it afterwards, so the only ordering rule is to set values before
 * reading them. Several bool accessors carry one-byte marshalling attributes, so those flags cross
 * a native boundary as a single byte.
 */
using System;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Imaging;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace DrateZa
{
    #region [EventArgs]

    /// <summary>
    /// Holds a window's size and fullscreen state together with its window and monitor handles. The
    /// setters accept any value, so a zero Width or Height, or a zero handle, reaches handlers
    /// unchanged.
    /// </summary>
    public class ResolutionChangeEventArgs : EventArgs
    {
        private bool m_IsFullscreen;
        private uint m_Width;
        private uint m_Height;

        private IntPtr m_WindowHandle;
        private IntPtr m_WindowMonitor;

        public bool IsFullscreen
        {
            // U1 makes the bool marshal as one byte (1 for true, 0 for false) instead of the
            // four-byte default. It only takes effect when the accessor is invoked through
            // marshalling, and plain managed calls ignore it.
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_IsFullscreen; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_IsFullscreen = value; }
        }
        public uint Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public uint Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public IntPtr GameWindow
        {
            get { return m_WindowHandle; }
            set { m_WindowHandle = value; }
        }

        public IntPtr WindowMonitor
        {
            get { return m_WindowMonitor; }
            set { m_WindowMonitor = value; }
        }
    }

    public class LauncherWindowUpdateEventArgs : EventArgs
    {
        private int process_id_;
        private bool focus_;
        private sRectangle window_rect_;
        /// <summary>
        /// This handle is a 32-bit unsigned value, unlike the IntPtr handles in
        /// ResolutionChangeEventArgs, so it cannot hold the upper half of a 64-bit pointer value.
        /// </summary>
        private UInt32 window_handle_;
        private eLauncharWindowUpdateType update_type_;

        public int PrcoessId
        {
            get { return process_id_; }
            set { process_id_ = value; }
        }

        public bool IsInFocus
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return focus_; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { focus_ = value; }
        }

        public sRectangle WinodwRect
        {
            get { return window_rect_; }
            set { window_rect_ = value; }
        }

        public UInt32 WindowHandle
        {
            get { return window_handle_; }
            set { window_handle_ = value; }
        }

        public eLauncharWindowUpdateType UpdateType
        {
            get { return update_type_; }
            set { update_type_ = value; }
        }
    }

    /// <summary>
    /// The JSON is kept as an unparsed string, so handlers must parse it themselves. A null or
    /// malformed string passes through here without any check.
    /// </summary>
    public class GenericEventArgs : EventArgs
    {
        private string m_JsonString;
        public string JsonData
        {
            get { return m_JsonString; }
            set { m_JsonString = value; }
        }
    }

    public class ErrorNotificationsEventArgs : EventArgs
    {
        private int m_EId;
        private string m_SubSystem;
        private string m_Message;

        public int EId
        {
            get { return m_EId; }
            set { m_EId = value; }
        }

        public string SubSystem
        {
            get { return m_SubSystem; }
            set { m_SubSystem = value; }
        }

        public string Message
        {
            get { return m_Message; }
            set { m_Message = value; }
        }
    }

    public class FrameRenderEventArgs : EventArgs
    {
        private eFrameRenderEvent m_Status;
        private eFrameRendererType m_Type;

        public eFrameRenderEvent Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        public eFrameRendererType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
    }

    /// <summary>
    /// The current, short-average and average frame rates are stored as separate integers, and
    /// nothing here derives one from another. Handlers see exactly what the sender computed,
    /// including zero or negative values.
    /// </summary>
    public class FPSMajorChangedEventArgs : EventArgs
    {
        private eFPSStateEvent m_State;
        private int m_FPS;
        private int m_AverageFPS;
        private int m_ShortAverageFPS;
        private int m_PID;

        public eFPSStateEvent Status
        {
            get { return m_State; }
            set { m_State = value; }
        }

        public int FPS
        {
            get { return m_FPS; }
            set { m_FPS = value; }
        }

        public int ShortAverageFPS
        {
            get { return m_ShortAverageFPS; }
            set { m_ShortAverageFPS = value; }
        }

        public int AverageFPS
        {
            get { return m_AverageFPS; }
            set { m_AverageFPS = value; }
        }

        public int PID
        {
            get { return m_PID; }
            set { m_PID = value; }
        }
    }

    public class HotKeyEventArgs : EventArgs
    {
        private string m_HotKeyName;
        private bool m_IsDown;

        public string HotKeyName
        {
            get => m_HotKeyName;
            set => m_HotKeyName = value;
        }

        public bool IsDown
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => m_IsDown;
            [param: MarshalAs(UnmanagedType.U1)]
            set => m_IsDown = value;
        }
    }

    /// <summary>
    /// The two flags are independent, so setting one leaves the other as it was.
    /// </summary>
    public class TouchControlEventArgs : EventArgs
    {
        private bool m_TouchControlVisible;
        private bool m_SkinChangeRequested;

        public bool SkinChangeRequested
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_SkinChangeRequested; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_SkinChangeRequested = value; }
        }

        public bool TouchControlVisible
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_TouchControlVisible; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_TouchControlVisible = value; }
        }
    }

    public class ControlModeEventArgs : EventArgs
    {
        private eControlMode m_ControlMode;

        public eControlMode ControlMode
        {
            get { return m_ControlMode; }
            set { m_ControlMode = value; }
        }
    }

    public class LaunchUrlEventArgs : EventArgs
    {
        private string m_UrlToLaunch;
        public string UrlToLuanch
        {
            get { return m_UrlToLaunch; }
            set { m_UrlToLaunch = value; }
        }
    }

    public class GameConnectedEventArgs : EventArgs
    {
        private int m_ProcessId;

        public int ProcessId
        {
            get { return m_ProcessId; }

            set { m_ProcessId = value; }
        }
    }

    /// <summary>
    /// This class exposes public fields rather than properties, so it has no accessors to carry
    /// marshalling attributes, and any holder can overwrite either string.
    /// </summary>
    public class EHashEventArgs : EventArgs
    {
        public string Candidate;
        public string Origin;
    }

    #endregion

    #region [Widget Defs]
    public class sSize
    {
        public int width;
        public int height;
    }

    /// <summary>
    /// sizeMax and sizeMin are class references and vkKeyToIgnore is an array, so all three stay
    /// null until the creator assigns them. Readers must handle that null case.
    /// </summary>
    public class sWidgetProperties
    {
        public eWidgetStyle style;
        public eWidgetStyleEx styleEx;
        public sSize sizeMax;
        public sSize sizeMin;
        public sRectangle dragHotZone;
        public int shadowBorder;
        public sRectangle LockRect;
        public sRectangle borderOffset;

        public int[] vkKeyToIgnore;

    }
    #endregion

    #region [Logitec Defs]
    public class LogitechDeviceInfo
    {
        public string name;
        public int pid;
        public LogitechDeviceType type;
        public LogitechLigthingFeature lightingFeatures;
    }
    #endregion

    #region [DShow Cam Device Info]
    /// <summary>
    /// Name and Path are public fields with no checks, so either one may be null or empty.
    /// </summary>
    public class VideoDeviceInfo
    {
        public string Name;
        public string Path;

        /// <summary>
        /// The ID is built on every read by joining Name, a colon and Path. For example, Name "Cam"
        /// with Path "usb#1" gives "Cam:usb#1". A null Name gives ":usb#1", because string
        /// concatenation treats null as empty. The result is not cached, so changing either field
        /// changes the ID at once.
        /// </summary>
        public string ID
        {
            get { return Name + ":" + Path; }
        }
    }
    #endregion

    #region [Hot Key]
    public class HotKey
    {
        public int VKCode;
        public int Modifiers;
        public bool NonBlocking;
        public int CustomModifierVKCode;

        /// <summary>
        /// Sets every field to the zero or false value it would get by default anyway, so a new
        /// HotKey has no key code, no modifiers, no custom modifier key and NonBlocking turned off.
        /// </summary>
        public HotKey()
        {
            this.VKCode = 0;
            this.Modifiers = 0;
            this.NonBlocking = false;
            this.CustomModifierVKCode = 0;
        }
    }
    #endregion
}
