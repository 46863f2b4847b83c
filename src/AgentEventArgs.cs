/*
 * Carries one agent event to handlers as a plain mutable pair: which event occurred (EventID) and
 * the name of the process it concerns.
 */
using System;

namespace DrateZa
{
    public class AgentEventArgs : EventArgs
    {
        public eAgentEvent EventID
        {
            get { return m_EventID; }
            set { m_EventID = value; }
        }

        public String ProcessName
        {
            get { return m_ProcessName; }
            set { m_ProcessName = value; }
        }

        private String m_ProcessName;
        private eAgentEvent m_EventID;
    }
}
