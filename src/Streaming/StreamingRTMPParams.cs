/*
 * Holds the server URL and stream key for an RTMP stream as two unchecked strings, both null until
 * set.
 */
using System;

namespace DrateZa.Streaming
{
    public class StreamingRTMPParams
    {
        public String ServerURL
        {
            get { return m_ServerURL; }
            set { m_ServerURL = value; }
        }

        public String StreamKey
        {
            get { return m_StreamKey; }
            set { m_StreamKey = value; }
        }

        private String m_ServerURL;
        private String m_StreamKey;
    }
}
