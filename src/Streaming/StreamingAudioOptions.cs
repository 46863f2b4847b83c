/*
 * Groups the audio settings for a stream: volume levels, device ids, mono flags, extra JSON
 * options and the encoder. Only the encoder is set explicitly; every other field starts at zero,
 * false or null.
 */
using System;

namespace DrateZa.Streaming
{
    public class StreamingAudioOptions
    {
        public enum eAudioEncoder
        {
            LAMEMP3 = 0,
            LIBFAAC
        }

        public int GameVolume;
        public int MicrophoneVolume;

        public String InputDeviceId;
        public String OutputDeviceId;

        public String ExtraOptionsJson;
        public bool InputDeviceMono;
        public bool OutputDeviceMono;
        public eAudioEncoder audioEncoder;

        public StreamingAudioOptions()
        {
            audioEncoder = eAudioEncoder.LAMEMP3;
        }
    }
}
