/*
 * Describes video encoder settings as one abstract base with one subclass per encoder family. The
 * base constructor sets the shared defaults first. Each subclass constructor then sets encoderName
 * and its own preset, and some also change the keyframe interval. Enum members without explicit
 * values are numbered from zero in declaration order, so reordering them changes the numbers they
 * carry.
 */
using System;
using Overlay.Streaming.Models;

namespace DrateZa.Streaming
{
    public abstract class EncoderConfig
    {
        public enum eProfile
        {
            PROFILE_DEFAULT = 0,
            PROFILE_BASELINE = 1,
            PROFILE_MAIN = 2,
            PROFILE_HIGH = 3,
        }

        public enum eRateControl
        {
            RC_CBR = 0,
            RC_CQP,
            RC_VBR,
            RC_VBR_MINQP,
            RC_2_PASS_QUALITY
        }

        public enum eEncoderName
        {
            INTEL = 0,
            X264,
            NVIDIA_NVENC,
            AMD_AMF,
            NVIDIA_NVENC_NEW
        };

        public eProfile profile;
        public eRateControl rateControl;
        public ushort keyframeIntervalInSeconds;
        /// <summary>
        /// The base constructor leaves this at its enum's default value, and each subclass
        /// constructor assigns it. Because it is internal, it is not part of the public surface.
        /// </summary>
        internal Overlay.Streaming.Models.EncoderConfig.EncoderName encoderName;
        public String encoderId;

        public EncoderConfig()
        {
            profile = eProfile.PROFILE_DEFAULT;
            rateControl = eRateControl.RC_CBR;
            keyframeIntervalInSeconds = 2;
        }
    }

    public class EncoderConfigIntel : EncoderConfig
    {
        public enum ePreset
        {
            LOW = 0,
            MEDIUM,
            HIGH,
        }
        public ePreset preset;

        public EncoderConfigIntel()
        {
            encoderName = Overlay.Streaming.Models.EncoderConfig.EncoderName.INTEL;
            preset = ePreset.MEDIUM;
            // This overrides the base interval of 2, so a new EncoderConfigIntel reports 3.
            keyframeIntervalInSeconds = 3;
        }
    }

    public class EncoderConfigX264 : EncoderConfig
    {
        public enum ePreset
        {
            ULTRAFAST = 0,
            SUPERFAST,
            VERYFAST,
            FASTER,
            FAST,
            MEDIUM,
            SLOW,
            SLOWER,
            VERYSLOW,
            PLACEBO,
        }
        public ePreset preset;

        /// <summary>
        /// These 'new' fields hide the base fields instead of replacing them, so an
        /// EncoderConfigX264 carries two copies of each. Its constructor sets only the hiding
        /// copies. Read through an EncoderConfig reference, keyframeIntervalInSeconds is still 2
        /// from the base constructor; read through an EncoderConfigX264 reference, it is 0.
        /// </summary>
        public new eProfile profile;
        public new eRateControl rateControl;
        public new ushort keyframeIntervalInSeconds;

        public EncoderConfigX264()
        {
            encoderName = Overlay.Streaming.Models.EncoderConfig.EncoderName.X264;
            preset = ePreset.ULTRAFAST;
            profile = eProfile.PROFILE_DEFAULT;
            rateControl = eRateControl.RC_CBR;
            keyframeIntervalInSeconds = 0;
        }
    }

    public class EncoderConfigNvidiaNvEnc : EncoderConfig
    {
        public enum ePreset
        {
            AUTOMATIC = 0,
            DEFAULT,
            HIGH_QUALITY,
            HIGH_PERFORMANCE,
            BLURAY_DISK,
            LOW_LATENCY,
            HIGH_PERFORMANCE_LOW_LATENCY,
            HIGH_QUALITY_LOW_LATENCY,
            LOSSLESS,
            HIGH_PERFORMANCE_LOSSLESS,
            STREAMING,
        }

        public ePreset preset;


        public EncoderConfigNvidiaNvEnc()
        {
            encoderName = Overlay.Streaming.Models.EncoderConfig.EncoderName.NVIDIA_NVENC;
            preset = ePreset.DEFAULT;
            keyframeIntervalInSeconds = 0;
        }
    }

    public class EncoderConfigNvidiaNvEncNew : EncoderConfigNvidiaNvEnc
    {

        public EncoderConfigNvidiaNvEncNew()
        {
            // The EncoderConfigNvidiaNvEnc constructor runs first and sets NVIDIA_NVENC. This line
            // replaces that value, so the subclass reports NVIDIA_NVENC_NEW while keeping the
            // inherited preset enum.
            encoderName = Overlay.Streaming.Models.EncoderConfig.EncoderName.NVIDIA_NVENC_NEW;
            preset = ePreset.DEFAULT;
            keyframeIntervalInSeconds = 0;
        }
    }

    public class EncoderConfigAmdAmf : EncoderConfig
    {
        public enum ePreset
        {
            AUTOMATIC = 0,
            BALANCED, 
            SPEED,
            QUALITY,
            ULTRA_LOW_LATENCY,
            LOW_LATENCY,
        }

        public ePreset preset;

        /// <summary>
        /// No keyframe interval is set here, so EncoderConfigAmdAmf keeps the base default of 2.
        /// </summary>
        public EncoderConfigAmdAmf()
        {
            encoderName = Overlay.Streaming.Models.EncoderConfig.EncoderName.AMD_AMF;
            preset = ePreset.AUTOMATIC;
        }
    }
}
