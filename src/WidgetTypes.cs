/*
 * Holds argument types for widget events in two blocks of the same namespace. The first reports
 * the end of a widget drag, with the widget's handle and whether it was resized. The second
 * reports an exclusive-mode change, with a window handle and a 64-bit widget style.
 */
using System;

namespace DrateZa
{
    public class WidgetDragEndEventArgs : EventArgs
    {
        public UInt32 Handle
        {
            get { return m_WidgetHandle; }
            set { m_WidgetHandle = value; }
        }

        public Boolean Resized
        {
            // The MarshalAs names are written in full because this file imports only System. U1
            // sends the bool as one byte when it is marshaled across interop.
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return m_Resize; }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { m_Resize = value; }
        }

        private UInt32 m_WidgetHandle;
        private System.Boolean m_Resize;
    }
}

namespace DrateZa
{
    public class ExclusiveModeChangedEventArgs : EventArgs
    {
        public Boolean Exclusive
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return exclusive_; }
            [param: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            set { exclusive_ = value; }
        }

        public UInt32 WindowHandle
        {
            get { return window_handle_; }
            set { window_handle_ = value; }
        }

        public UInt64 WidgetStyle
        {
            get { return widget_style_; }
            set { widget_style_ = value; }
        }

        private System.Boolean exclusive_;
        private UInt32 window_handle_;
        private UInt64 widget_style_;
    }
}
