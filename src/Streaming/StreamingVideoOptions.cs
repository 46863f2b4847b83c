/*
 * Defines the video settings for a stream or recording. StreamingVideoOptions is the top-level
 * container and points to optional nested option objects for desktop capture, the overlay,
 * auxiliary sources and OOPO capture. Every field is public and unchecked, and each constructor
 * only sets starting values.
 */
using System;
using DrateZa.Streaming;

namespace DrateZa.Streaming
{
    public class DesktopCaptureOptions
    {
        public Boolean captureDesktop;
        public UInt32 desktopMonitorHandle;
        public eDesktopCaptureMethod method;

        public DesktopCaptureOptions()
        {
            captureDesktop = false;
            desktopMonitorHandle = 0;
            method = eDesktopCaptureMethod.Normal;
        }
    }

    public class TobiiOverlayOptions
    {
        public enum eEffect
        {
            DEFUALT = 0,
            BUBBLE = 1,
            SOLID = 2,
            INVERT = 3
        }

        public eEffect effect;
        public UInt32 color;
        public Boolean enabled;
        public Boolean supported;

        public TobiiOverlayOptions()
        {
            color = 0x80808080;
            enabled = false;
            supported = false;
            effect = eEffect.DEFUALT;
        }
    }

    public class auxSource
    {
        public enum eTransformSource
        {
            origin = 0,
            stretch = 1
        }

        public eTransformSource transformSource;
        public bool enabled;
        public bool secondaryFile;
        public String name;
        public String sourceId;
        public String parameters;
        public float posX;
        public float posY;
        public float scaleX;
        public float scaleY;

        public auxSource()
        {
            // A new auxSource starts enabled, marked secondaryFile and set to stretch. Its
            // position and scale floats are never set here, so they start at 0 until the caller
            // fills them.
            enabled = true;
            secondaryFile = true;
            transformSource = eTransformSource.stretch;
        }
    }

    public class OOPOVideoCapture
    {
        public Boolean enableOOPOGameCapture;
        public Boolean disableWgc;
        public Boolean recordIxneviaWindowWGC;

        public OOPOVideoCapture()
        {
            enableOOPOGameCapture = true;
            disableWgc = false;
            recordIxneviaWindowWGC = true;
        }
    }

    public class StreamingVideoOptions
    {   
        public enum eMouseCaptureMethod
        {
            All = 0,
            Game = 1,
            Desktop = 2,
            /// <summary>
            /// None has no explicit value and follows Desktop, so its value is 3.
            /// </summary>
            None
        }

        public uint fps;
        public uint width;
        public uint height;
        public uint maxKbps;
        public bool autoCalcKbps;
        public UInt32 replayTailMS;
        public UInt32 testDropFramesInterval;
        public float notifyDroppedFrameRatioLimit;
        /// <summary>
        /// As a UInt32, this cannot exceed 4,294,967,295 bytes, about 4 GiB; the constructor leaves
        /// it at 0.
        /// </summary>
        public UInt32 maxFileSizeBytes;
        public UInt32 maxFileTimeSec;
        public Boolean enableOnDemandSplit;
        public string encoderConfigJson;
        public Boolean includeFullSizeVideo;
        public Boolean compatibilityMode;
        public string extraOptionsJson;        
        public Boolean keepCaptureGameOnLostFocus;
        public eMouseCaptureMethod mouseCaptureMethod;
        public DesktopCaptureOptions desktopOptions;
        public TobiiOverlayOptions tobiiOptions;
        public auxSource[] auxSources;
        public OOPOVideoCapture oopoOptions;


        public StreamingVideoOptions()
        {
            // fps, width, height and maxKbps are not set here, so they stay 0 until the caller
            // provides them.
            autoCalcKbps = false;
            mouseCaptureMethod = eMouseCaptureMethod.All;
            // The nested option objects start out null: desktopOptions and tobiiOptions are set to
            // null here, and auxSources and oopoOptions are never assigned. Consumers must check
            // each one before use.
            desktopOptions = null;
            tobiiOptions = null;

            // 40000 ms gives a 40-second replay tail.
            replayTailMS = 40000;
            testDropFramesInterval = 5000;
            notifyDroppedFrameRatioLimit = 0.5f;
            maxFileSizeBytes = 0;
            maxFileTimeSec = 0;
            includeFullSizeVideo = false;
            compatibilityMode = false;
            enableOnDemandSplit = false;

            keepCaptureGameOnLostFocus = false;
        }
    }
}
