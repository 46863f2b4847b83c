/*
 * Holds a client ID and OAuth data as two strings for streaming authorization, exposed through
 * plain properties.
 */
namespace DrateZa.Streaming
{
    public class StreamingAuthParams
    {
        private string m_OAuthData;
        private string m_ClientID;

        public string ClientID
        {
            // Getters and setters pass values through unchanged, with no validation, so null or
            // empty strings are kept as given.
            get { return m_ClientID; }
            set { m_ClientID = value; }
        }

        public string OAuthData
        {
            get { return m_OAuthData; }
            set { m_OAuthData = value; }
        }
    }
}
