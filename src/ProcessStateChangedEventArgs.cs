/*
 * Pairs a ProcessInfo with its new state and extra change info. Unlike the other argument types
 * here, it does not derive from EventArgs, so it cannot be assigned to an EventArgs reference.
 */
namespace DrateZa
{
    public class ProcessStateChangedEventArgs
    {
        public ProcessInfo Info
        {
            get { return m_ProcessInfo; }
            set { m_ProcessInfo = value; }
        }

        public eProcessState ProcessState
        {
            get { return m_ProcessState; }
            set { m_ProcessState = value; }
        }

        public eProcessStateChangeInfo StateInfo
        {
            get { return m_Info; }
            set { m_Info = value; }
        }

        private ProcessInfo m_ProcessInfo;
        private eProcessState m_ProcessState;
        private eProcessStateChangeInfo m_Info;
    }
}
