/*
 * Names one ingest server by a display name and a URL. Both are plain strings with no validation.
 */
using System;

namespace DrateZa.Streaming
{
    public class StreamingIngestServer
    {
        public String ServerName
        {
            get { return m_ServerName; }
            set { m_ServerName = value; }
        }

        public String ServerUrl
        {
            get { return m_ServerUrl; }
            set { m_ServerUrl = value; }
        }

        private String m_ServerName;
        private String m_ServerUrl;
    }
}
