/*
 * Gives handlers two focus flags that are stored independently: whether something is in the
 * foreground and whether the game has focus. The class sets no relation between them, so a handler
 * should read both.
 */
using System;
using System.Runtime.InteropServices;

namespace DrateZa
{
    public class ForegroundChangedEventArgs : EventArgs
    {     
        public bool IsInForeground
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_IsInForeground; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_IsInForeground = value; }
        }

        public bool GameInFocus
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get { return m_GameInFocus; }
            [param: MarshalAs(UnmanagedType.U1)]
            set { m_GameInFocus = value; }
        }

        private Boolean m_IsInForeground;
        private Boolean m_GameInFocus;
    }
}
