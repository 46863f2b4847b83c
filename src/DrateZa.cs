/*
 * Exposes a native overlay, capture and streaming API as managed events and methods. The
 * constructor allocates and creates a native server object, and Dispose destroys and frees it.
 * Most instance methods forward to a Module1 function through m_pAPIManager, and return false, -1
 * or null when that pointer is null. Most public events pair a managed handler field with a CPP
 * delegate field. The first subscription wraps a private callback in that delegate and hands its
 * function pointer to Module1.RegisterCallback. From then on, native notifications land in the
 * callback, which builds event args and raises the managed handlers.
 */
using DrateZa.Streaming;
using Overlay.Streaming;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DrateZa
{
    public unsafe partial class DrateZa : IDisposable
    {
        #region Fields
        /// <summary>
        /// Managed subscriber lists, one per public event. The callback methods below read these
        /// lists and raise them only when they are non-null. With no subscriber, a native
        /// notification is dropped and the callback still reports true.
        /// </summary>
        private EventHandler<StreamingStartEventArgs> m_StreamingStartedEvent;
        private EventHandler<StreamingStateChangedEventArgs> m_StreamingStateChangedEvent;
        private EventHandler<StreamingStopEventArgs> m_StreamingStoppedEvent;
        private EventHandler<StreamingErrorEventArgs> m_StreamingErrorEvent;
        private EventHandler<StreamingErrorEventArgs> m_StreamingWarningEvent;
        private EventHandler<StreamingSourceImageChangedEventArgs> m_StreamingSourceImageChangedEvent;
        private EventHandler<StreamingDropFrameWraningEventArgs> m_StreamingDropFrameWarningEvent;
        private EventHandler<StreamingReplayCacheFullyArmedEventArgs> m_StreamingReplayCacheFullyArmedEvent;
        private EventHandler<StreamingReplayCaptureStartEventArgs> m_StreamingReplayCaptureStartEvent;
        private EventHandler<StreamingReplayCaptureStopEventArgs> m_StreamingReplayCaptureStopEvent;
        private EventHandler<StreamingReplayCaptureErrorEventArgs> m_StreamingReplayCaptureErrorEvent;
        private EventHandler<StreamingVideoSplitEventArgs> m_StreamingVideoFileSpiltEvent;
        private EventHandler<ProcessStateChangedEventArgs> m_ProcessStateChanged;
        private EventHandler<ProcessEventArgs> m_UnknownProcessFound;
        private EventHandler<AgentEventArgs> m_AgentEvent;
        private EventHandler<ForegroundChangedEventArgs> m_ForegroundChanged;
        private EventHandler<CaptureImageReadyEventArgs> m_CaptureImageReadyEvent;
        private EventHandler<CaptureSnapshotReadyEventArgs> m_CaptureSnapshotReadyEvent;
        private EventHandler<CaptureGifResultEventArgs> m_CaptureGifResultEvent;
        private EventHandler<GifResultEventArgs> m_StartRecordGifResultEvent;
        private EventHandler<ResolutionChangeEventArgs> m_ResolutionChangeEvent;
        private EventHandler<ErrorNotificationsEventArgs> m_ErrorNotificationsEvent;
        private EventHandler<FrameRenderEventArgs> m_FrameRenderEvent;
        private EventHandler<FPSMajorChangedEventArgs> m_FPSMajorEvent;
        private EventHandler<HotKeyEventArgs> m_HotKeyEvent;
        private EventHandler<TouchControlEventArgs> m_TouchControlEvent;
        private EventHandler<ControlModeEventArgs> m_ControlModeEvent;
        private EventHandler<LaunchUrlEventArgs> m_LaunchUrlEvent;
        private EventHandler m_InGameBlockedFeatureEvent;
        private EventHandler<GameConnectedEventArgs> m_OverlayClientConnctedEvent;
        private EventHandler<WidgetDragEndEventArgs> m_WidgetEndDraggingEvent;
        private EventHandler<ExclusiveModeChangedEventArgs> m_ExclusiveModeChangedEvent;
        private EventHandler<LauncherWindowUpdateEventArgs> m_LauncerWindowUpdatedEvent;
        private EventHandler<GenericEventArgs> m_GenericEvent;
        private EventHandler<VideoCompositionEventArgs> m_VideoCompositionCompletedEvent;
        private EventHandler<HashesOfInterestAppearanceChangedEventArgs> m_HashesOfInterestAppearanceChangedEvent;
        private EventHandler<PluginLoadedEventArgs> m_InGamePluginLoadedEvent;
        private EventHandler<EHashEventArgs> m_HashEmailCandidate;
        /// <summary>
        /// Destroyed and reset to null by ClearApiWrapper. ReleaseServer runs ClearApiWrapper
        /// before it tears down the server.
        /// </summary>
        private APIManagerWrapper* m_pAPIManagerWrapper;
        /// <summary>
        /// Holds the result of Module1.CreateServer from the constructor, or null if the 32-byte
        /// allocation returned null. ReleaseServer destroys it, frees the same 32 bytes and nulls
        /// it.
        /// </summary>
        private VelnoTra* m_VelnoTra;
        /// <summary>
        /// The constructor sets this to null. Every guarded method checks it and returns its
        /// failure value, with no native call, while it stays null.
        /// </summary>
        private APIManager* m_pAPIManager;
        #endregion

        /// <summary>
        /// Casts the managed crash kind to the native CrashType by its numeric value and passes it
        /// to Module1.SimulateCrash. Without a manager it returns false at once.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public bool GenerateCrash(eCrashType i_CrashType)
        {
            if (m_pAPIManager != null)
            {
                return Module1.SimulateCrash(m_pAPIManager, (CrashType)i_CrashType);
            }
            else
            {
                return false;
            }
        }
        #region HotKeysAndInputControl
        /// <summary>
        /// Native registration runs only on the first subscription, while the CPP delegate field is
        /// still null. The delegate is kept in a field rather than a local because
        /// Marshal.GetFunctionPointerForDelegate does not keep the delegate alive. If it were
        /// collected, native code would call through a dead pointer. Removing handlers never
        /// unregisters the native callback; hotKeyEventCB then finds no handlers and returns true.
        /// </summary>
        public event EventHandler<HotKeyEventArgs> HotKeyExecEvent
        {
            add
            {
                if (m_HotkeyEventDelegateCPP == null)
                {
                    m_HotkeyEventDelegateCPP = hotKeyEventCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_HotkeyEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_OnHotKeyPressed_Event_CallBack, p.ToPointer());
                }
                m_HotKeyEvent += value;
            }
            remove
            {
                m_HotKeyEvent -= value;
            }
        }

        /// <summary>
        /// Registers touchControlCB once under the touch control callback type, then only grows the
        /// managed list. Adding the same handler twice makes it run twice per notification, because
        /// delegate += keeps duplicates; each -= removes one occurrence.
        /// </summary>
        public event EventHandler<TouchControlEventArgs> TouchControlEvent
        {
            add
            {
                if (m_TouchControlEventDelegateCPP == null)
                {
                    m_TouchControlEventDelegateCPP = touchControlCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_TouchControlEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_TouchControl_Event_CallBack, p.ToPointer());
                }
                m_TouchControlEvent += value;
            }
            remove
            {
                m_TouchControlEvent -= value;
            }
        }

        /// <summary>
        /// Routes native control-mode changes to ControlModeCB. That callback passes the
        /// eControlMode value through unchanged, with no enum conversion.
        /// </summary>
        public event EventHandler<ControlModeEventArgs> ControlModeEvent
        {
            add
            {
                if (m_ControlModeEventDelegateCPP == null)
                {
                    m_ControlModeEventDelegateCPP = ControlModeCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_ControlModeEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_ControlMode_Event_CallBack, p.ToPointer());
                }
                m_ControlModeEvent += value;
            }
            remove
            {
                m_ControlModeEvent -= value;
            }

        }

        /// <summary>
        /// Follows the same first-subscription pattern. The function pointer is taken from the
        /// stored field, not from a temporary delegate, so the pointer stays valid for as long as
        /// this object holds the field.
        /// </summary>
        public event EventHandler<LaunchUrlEventArgs> LaunchUrlEvent
        {
            add
            {
                if (m_LaunchUrlEventDelegateCPP == null)
                {
                    m_LaunchUrlEventDelegateCPP = launchUrlCB;
                    var pointerDelegate = Marshal.GetFunctionPointerForDelegate(m_LaunchUrlEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_LaunchUrl_Event_CallBack, pointerDelegate.ToPointer());
                }
                m_LaunchUrlEvent += value;
            }
            remove
            {
                m_LaunchUrlEvent -= value;
            }
        }

        /// <summary>
        /// Uses a plain EventHandler. InGameBlockedFeatureCB raises it with null event args, so
        /// handlers must not dereference the args parameter.
        /// </summary>
        public event EventHandler InGameBlockedFeatureEvent
        {
            add
            {
                if (m_InGameBlockedFeatureEventDelegateCPP == null)
                {
                    m_InGameBlockedFeatureEventDelegateCPP = InGameBlockedFeatureCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_InGameBlockedFeatureEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_InGameBlockedFeature_Event_CallBack, p.ToPointer());
                }
                m_InGameBlockedFeatureEvent += value;
            }
            remove
            {
                m_InGameBlockedFeatureEvent -= value;
            }
        }
        #endregion
        #region Streaming
        /// <summary>
        /// The callback delegate is built with an explicit new here. This is equivalent to the
        /// method-group assignment used by the non-streaming events; either way the field keeps it
        /// reachable.
        /// </summary>
        public event EventHandler<StreamingStartEventArgs> StreamingStartedEvent
        {
            add
            {
                if (m_StreamingStartedEventDelegateCPP == null)
                {
                    m_StreamingStartedEventDelegateCPP = new StreamingStartedEventDelegateCPP(StreamingStartedEventCB);
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_StreamingStartedEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_StreamingStarted_Event_CallBack, p.ToPointer());
                }
                m_StreamingStartedEvent += value;
            }
            remove
            {
                m_StreamingStartedEvent -= value;
            }
        }

        /// <summary>
        /// Registers StreamingStateChangedEventCB once. Each notification then carries the stream
        /// id, the paused flag and the stream type, cast to eStreamType.
        /// </summary>
        public event EventHandler<StreamingStateChangedEventArgs> StreamingStateChangedEvent
        {
            add
            {
                if (m_StreamingStateChangedEventDelegateCPP == null)
                {
                    m_StreamingStateChangedEventDelegateCPP = new StreamingStateChangedEventDelegateCPP(StreamingStateChangedEventCB);
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_StreamingStateChangedEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_StreamingStateChanged_Event_CallBack, p.ToPointer());
                }
                m_StreamingStateChangedEvent += value;
            }
            remove
            {
                m_StreamingStateChangedEvent -= value;
            }
        }
     
        /// <summary>
        /// Registers StreamingStoppedEventCB for the stopped notification. The delegate signature
        /// mixes 8-bit and 16-bit string pointers, so the callback must convert each with the
        /// matching routine.
        /// </summary>
        public event EventHandler<StreamingStopEventArgs> StreamingStoppedEvent
        {
            add
            {
                if (m_StreamingStoppedEventDelegateCPP == null)
                {
                    m_StreamingStoppedEventDelegateCPP = new StreamingStoppedEventDelegateCPP(StreamingStoppedEventCB);
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_StreamingStoppedEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_StreamingStopped_Event_CallBack, p.ToPointer());
                }
                m_StreamingStoppedEvent += value;
            }
            remove
            {
                m_StreamingStoppedEvent -= value;
            }
        }
       
        /// <summary>
        /// Error notifications from native streaming reach StreamingErrorEventCB. It fills
        /// StreamingErrorEventArgs with both message strings, the stream id, the process id and the
        /// stream type.
        /// </summary>
        public event EventHandler<StreamingErrorEventArgs> StreamingErrorEvent
        {
            add
            {
                if (m_StreamingErrorEventDelegateCPP == null)
                {
                    m_StreamingErrorEventDelegateCPP = new StreamingErrorEventDelegateCPP(StreamingErrorEventCB);
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_StreamingErrorEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_StreamingError_Event_CallBack, p.ToPointer());
                }
                m_StreamingErrorEvent += value;
            }
            remove
            {
                m_StreamingErrorEvent -= value;
            }
        }

        /// <summary>
        /// Uses its own native callback type and delegate, but the same StreamingErrorEventArgs
        /// type as StreamingErrorEvent. A handler shared by both events cannot tell them apart by
        /// the args type alone.
        /// </summary>
        public event EventHandler<StreamingErrorEventArgs> StreamingWarningEvent
        {
            add
            {
                if (m_StreamingWarningEventDelegateCPP == null)
                {
                    m_StreamingWarningEventDelegateCPP = new StreamingWarningEventDelegateCPP(StreamingWarningEventCB);
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_StreamingWarningEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_StreamingWarning_Event_CallBack, p.ToPointer());
                }
                m_StreamingWarningEvent += value;
            }
            remove
            {
                m_StreamingWarningEvent -= value;
            }
        }

        /// <summary>
        /// The backing delegate field is named m_StreamingSourceChangedDelegateCPP, not after the
        /// event. The first-subscription check must test that field, or registration would repeat
        /// on every add.
        /// </summary>
        public event EventHandler<StreamingSourceImageChangedEventArgs> StreamingSourceImageChangedEvent
        {
            add
            {
                if (m_StreamingSourceChangedDelegateCPP == null)
                {
                    m_StreamingSourceChangedDelegateCPP = new StreamingSourceImageChangedEventDelegateCPP(StreamingSourceImageEventCB);
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_StreamingSourceChangedDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_StreamingSourceImageChanged_Event_CallBack, p.ToPointer());
                }
                m_StreamingSourceImageChangedEvent += value;
            }
            remove
            {
                m_StreamingSourceImageChangedEvent -= value;
            }
        }

        /// <summary>
        /// Registers StreamingDropFrameWarningEventCB under the drop-frame callback type. The args
        /// type keeps its spelling StreamingDropFrameWraningEventArgs.
        /// </summary>
        public event EventHandler<StreamingDropFrameWraningEventArgs> StreamingDropFrameWarningEvent
        {
            add
            {
                if (m_StreamingDropFrameWarningDelegateCPP == null)
                {
                    m_StreamingDropFrameWarningDelegateCPP = new StreamingDropFrameWarningEventDelegateCPP(StreamingDropFrameWarningEventCB);
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_StreamingDropFrameWarningDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_StreamingDropFrame_Event_CallBack, p.ToPointer());
                }
                m_StreamingDropFrameWarningEvent += value;
            }
            remove
            {
                m_StreamingDropFrameWarningEvent -= value;
            }
        }

        /// <summary>
        /// Registered under CBT_StreamingFullyPopulatedBuffer_Event_CallBack. The managed event and
        /// callback use the replay-cache naming for the same notification.
        /// </summary>
        public event EventHandler<StreamingReplayCacheFullyArmedEventArgs> StreamingReplayCacheFullyArmedEvent
        {
            add
            {
                if (m_StreamingReplayCacheFullyArmedEventDelegateCPP == null)
                {
                    m_StreamingReplayCacheFullyArmedEventDelegateCPP = new StreamingReplayCacheFullyArmedEventDelegateCPP(StreamingReplayCacheFullyArmedEventCB);
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_StreamingReplayCacheFullyArmedEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_StreamingFullyPopulatedBuffer_Event_CallBack, p.ToPointer());
                }
                m_StreamingReplayCacheFullyArmedEvent += value;
            }
            remove
            {
                m_StreamingReplayCacheFullyArmedEvent -= value;
            }
        }
        /// <summary>
        /// Raised with only the stream id. StreamingReplayCaptureStartEventCB copies it into the
        /// args.
        /// </summary>
        public event EventHandler<StreamingReplayCaptureStartEventArgs> StreamingReplayCaptureStartEvent
        {
            add
            {
                if (m_StreamingReplayCaptureStartEventDelegateCPP == null)
                {
                    m_StreamingReplayCaptureStartEventDelegateCPP = new StreamingReplayCaptureStartEventDelegateCPP(StreamingReplayCaptureStartEventCB);
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_StreamingReplayCaptureStartEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_StreamingReplayCaptureStarted_Event_CallBack, p.ToPointer());
                }
                m_StreamingReplayCaptureStartEvent += value;
            }
            remove
            {
                m_StreamingReplayCaptureStartEvent -= value;
            }
        }
        /// <summary>
        /// StreamingReplayCaptureStopEventCB is assigned here by explicit construction. The native
        /// signature carries a file name, durations, a start time and two JSON strings for the
        /// handler.
        /// </summary>
        public event EventHandler<StreamingReplayCaptureStopEventArgs> StreamingReplayCaptureStopEvent
        {
            add
            {
                if (m_StreamingReplayCaptureStopEventDelegateCPP == null)
                {
                    m_StreamingReplayCaptureStopEventDelegateCPP = new StreamingReplayCaptureStopEventDelegateCPP(StreamingReplayCaptureStopEventCB);
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_StreamingReplayCaptureStopEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_StreamingReplayCaptureStopped_Event_CallBack, p.ToPointer());
                }
                m_StreamingReplayCaptureStopEvent += value;
            }
            remove
            {
                m_StreamingReplayCaptureStopEvent -= value;
            }
        }
        /// <summary>
        /// Registers StreamingReplayCaptureErrorEventCB. The error text arrives as a 16-bit string
        /// pointer and is converted with marshalWchar.
        /// </summary>
        public event EventHandler<StreamingReplayCaptureErrorEventArgs> StreamingReplayCaptureErrorEvent
        {
            add
            {
                if (m_StreamingReplayCaptureErrorEventDelegateCPP == null)
                {
                    m_StreamingReplayCaptureErrorEventDelegateCPP = new StreamingReplayCaptureErrorEventDelegateCPP(StreamingReplayCaptureErrorEventCB);
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_StreamingReplayCaptureErrorEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_StreamingReplayCaptureError_Event_CallBack, p.ToPointer());
                }
                m_StreamingReplayCaptureErrorEvent += value;
            }
            remove
            {
                m_StreamingReplayCaptureErrorEvent -= value;
            }
        }
        /// <summary>
        /// Uses method-group assignment for StreamingVideoFileSpiltEventCB. The native split
        /// callback passes both the finished and the next file name, plus a running count.
        /// </summary>
        public event EventHandler<StreamingVideoSplitEventArgs> StreamingVideoFileSpiltEvent
        {
            add
            {
                if (m_StreamingVideoFileSpiltEventDelegateCPP == null)
                {
                    m_StreamingVideoFileSpiltEventDelegateCPP = StreamingVideoFileSpiltEventCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_StreamingVideoFileSpiltEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_StreamingVideoFileSplit_Event_CallBack, p.ToPointer());
                }
                m_StreamingVideoFileSpiltEvent += value;
            }
            remove
            {
                m_StreamingVideoFileSpiltEvent -= value;
            }
        }
        #endregion
        #region ProcessEvents
        /// <summary>
        /// Registers ProcessStateChangedCB. The native process info pointer is converted to a
        /// managed object inside the callback, before handlers run, so handlers never see the
        /// native pointer.
        /// </summary>
        public event EventHandler<ProcessStateChangedEventArgs> ProcessStateChanged
        {
            add
            {
                if (m_ProcessStateChangedDelegateCPP == null)
                {
                    m_ProcessStateChangedDelegateCPP = ProcessStateChangedCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_ProcessStateChangedDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_ProcessStateChanged_Event_CallBack, p.ToPointer());
                }
                m_ProcessStateChanged += value;
            }
            remove
            {
                m_ProcessStateChanged -= value;
            }
        }
        
        /// <summary>
        /// Registers UnknownProcessFoundCB under CBT_OnUnknownProcessFound. The args carry only the
        /// converted process info.
        /// </summary>
        public event EventHandler<ProcessEventArgs> UnknownProcessFound
        {
            add
            {
                if (m_UnknownProcessFoundDelegateCPP == null)
                {
                    m_UnknownProcessFoundDelegateCPP = UnknownProcessFoundCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_UnknownProcessFoundDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_OnUnknownProcessFound_Event_CallBack, p.ToPointer());
                }
                m_UnknownProcessFound += value;
            }
            remove
            {
                m_UnknownProcessFound -= value;
            }
        }
        
        /// <summary>
        /// Registers AgentEventCB. The native event id is cast to eAgentEvent, and the process name
        /// is converted from a 16-bit string.
        /// </summary>
        public event EventHandler<AgentEventArgs> AgentEvent
        {
            add
            {
                if (m_AgentEventDelegateCPP == null)
                {
                    m_AgentEventDelegateCPP = AgentEventCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_AgentEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_OnAgentEvent_Event_CallBack, p.ToPointer());
                }
                m_AgentEvent += value;
            }
            remove
            {
                m_AgentEvent -= value;
            }
        }
        #endregion
        #region RenderEvents
        /// <summary>
        /// Registers ForegroundChangedCB. Its two native flags are marshaled as one-byte bools and
        /// copied straight into the args.
        /// </summary>
        public event EventHandler<ForegroundChangedEventArgs> ForegroundChanged
        {
            add
            {
                if (m_ForegroundChangedDelegateCPP == null)
                {
                    m_ForegroundChangedDelegateCPP = ForegroundChangedCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_ForegroundChangedDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_ForegroundChanged_Event_CallBack, p.ToPointer());
                }
                m_ForegroundChanged += value;
            }
            remove
            {
                m_ForegroundChanged -= value;
            }

        }
        #endregion
        #region CaptureEvents
        /// <summary>
        /// Registers CaptureImageReadyEventCB. The native frame format is cast to
        /// eCaptureImageFileFormat by value.
        /// </summary>
        public event EventHandler<CaptureImageReadyEventArgs> CaptureImageReadyEvent
        {
            add
            {
                if (m_CaptureImageReadyEventDelegateCPP == null)
                {
                    m_CaptureImageReadyEventDelegateCPP = CaptureImageReadyEventCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_CaptureImageReadyEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_CaptureImageReady_Event_CallBack, p.ToPointer());
                }
                m_CaptureImageReadyEvent += value;
            }
            remove
            {
                m_CaptureImageReadyEvent -= value;
            }
        }

        /// <summary>
        /// The public name says InMem, while the backing handler and CPP fields are named
        /// m_CaptureSnapshotReadyEvent and m_CaptureSnapshotReadyEventDelegateCPP. The registration
        /// uses CBT_CaptureSnapshotInMemoryReady.
        /// </summary>
        public event EventHandler<CaptureSnapshotReadyEventArgs> CaptureSnapshotInMemReadyEvent
        {
            add
            {
                if (m_CaptureSnapshotReadyEventDelegateCPP == null)
                {
                    m_CaptureSnapshotReadyEventDelegateCPP = CaptureSnapshotInMemReadyEventCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_CaptureSnapshotReadyEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_CaptureSnapshotInMemoryReady_Event_CallBack, p.ToPointer());
                }
                m_CaptureSnapshotReadyEvent += value;
            }
            remove
            {
                m_CaptureSnapshotReadyEvent -= value;
            }
        }

        /// <summary>
        /// Registers CaptureGifResultEventCB. That callback converts both the file name and the
        /// error string, so handlers receive both whether the capture succeeded or not.
        /// </summary>
        public event EventHandler<CaptureGifResultEventArgs> CaptureGifResultEvent
        {
            add
            {
                if (m_CaptureGifResultEventDelegateCPP == null)
                {
                    m_CaptureGifResultEventDelegateCPP = CaptureGifResultEventCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_CaptureGifResultEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_CaptureGifResult_Event_CallBack, p.ToPointer());
                }
                m_CaptureGifResultEvent += value;
            }
            remove
            {
                m_CaptureGifResultEvent -= value;
            }
        }
        
        /// <summary>
        /// Routes the start-of-GIF-recording result to StartGifRecordResultEventCB. It reports
        /// success and an error string, but no file name.
        /// </summary>
        public event EventHandler<GifResultEventArgs> StartRecordGifResultEvent
        {
            add
            {
                if (m_StartRecordGifResultEventDelegateCPP == null)
                {
                    m_StartRecordGifResultEventDelegateCPP = StartGifRecordResultEventCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_StartRecordGifResultEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_StartRecordGif_Event_CallBack, p.ToPointer());
                }
                m_StartRecordGifResultEvent += value;
            }
            remove
            {
                m_StartRecordGifResultEvent -= value;
            }
        }
        #endregion
        #region AdvancedCallbacks
        /// <summary>
        /// Registers resolutionChangedCB under CBT_OnResolutionChange. Its native delegate receives
        /// a pointer to a resolution-change struct.
        /// </summary>
        public event EventHandler<ResolutionChangeEventArgs> ResolutionChangeEvent
        {
            add
            {
                if (m_ResolutionChangeEventDelegateCPP == null)
                {
                    m_ResolutionChangeEventDelegateCPP = resolutionChangedCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_ResolutionChangeEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_OnResolutionChange_Event_CallBack, p.ToPointer());
                }
                m_ResolutionChangeEvent += value;
            }
            remove
            {
                m_ResolutionChangeEvent -= value;
            }
        }

        /// <summary>
        /// Registers errorNotificationsCB. Each notification carries a numeric id and two strings,
        /// the subsystem and the message.
        /// </summary>
        public event EventHandler<ErrorNotificationsEventArgs> ErrorNotificationsEvent
        {
            add
            {
                if (m_ErrorNotificationsEventDelegateCPP == null)
                {
                    m_ErrorNotificationsEventDelegateCPP = errorNotificationsCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_ErrorNotificationsEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_ErrorNotification_Event_CallBack, p.ToPointer());
                }
                m_ErrorNotificationsEvent += value;
            }
            remove
            {
                m_ErrorNotificationsEvent -= value;
            }
        }

        /// <summary>
        /// Registers frameRenderEventCB. Both native enum arguments are cast by value to the
        /// managed eFrameRenderEvent and eFrameRendererType.
        /// </summary>
        public event EventHandler<FrameRenderEventArgs> FrameRenderEvent
        {
            add
            {
                if (m_FrameRenderEventDelegateCPP == null)
                {
                    m_FrameRenderEventDelegateCPP = frameRenderEventCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_FrameRenderEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_FrameRender_Event_CallBack, p.ToPointer());
                }
                m_FrameRenderEvent += value;
            }
            remove
            {
                m_FrameRenderEvent -= value;
            }
        }
        #endregion
        #region FPSMonitorEvents
        /// <summary>
        /// Registered under CBT_OnGameFPSStateChanged. fpsMajorChangedEventCB copies the current,
        /// average and short-average rates along with the process id.
        /// </summary>
        public event EventHandler<FPSMajorChangedEventArgs> FPSMajorChangedEvent
        {
            add
            {
                if (m_FPSMajorEventDelegateCPP == null)
                {
                    m_FPSMajorEventDelegateCPP = fpsMajorChangedEventCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_FPSMajorEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_OnGameFPSStateChanged_Event_CallBack, p.ToPointer());
                }
                m_FPSMajorEvent += value;
            }
            remove
            {
                m_FPSMajorEvent -= value;
            }
        }
        #endregion
        #region OverlayClientEvents
        /// <summary>
        /// Registers OverlayClientConnctedCB. Notifications carry only the native process id, which
        /// the callback converts to int.
        /// </summary>
        public event EventHandler<GameConnectedEventArgs> OverlayClientConnctedEvent
        {
            add
            {
                if (m_OverlayClientConnctedEventDelegateCPP == null)
                {
                    m_OverlayClientConnctedEventDelegateCPP = OverlayClientConnctedCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_OverlayClientConnctedEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_OverlayClientConnected_Event_CallBack, p.ToPointer());
                }
                m_OverlayClientConnctedEvent += value;
            }
            remove
            {
                m_OverlayClientConnctedEvent -= value;
            }
        }
        #endregion
        #region WidgetControlEvents
        /// <summary>
        /// Registers WidgetEndDragEventCB under CBT_WidgetEndDraging. The native side supplies the
        /// widget window handle and whether the drag ended a resize.
        /// </summary>
        public event EventHandler<WidgetDragEndEventArgs> WidgetEndDraggingEvent
        {
            add
            {
                if (m_WidgetEndDraggingEventDelegateCPP == null)
                {
                    m_WidgetEndDraggingEventDelegateCPP = WidgetEndDragEventCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_WidgetEndDraggingEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_WidgetEndDraging_CallBack_Event, p.ToPointer());
                }
                m_WidgetEndDraggingEvent += value;
            }
            remove
            {
                m_WidgetEndDraggingEvent -= value;
            }
        }

    
        /// <summary>
        /// The native delegate for this event returns void. ExclusiveModeChangedEventCB therefore
        /// has no return value and no return marshaling attribute.
        /// </summary>
        public event EventHandler<ExclusiveModeChangedEventArgs> ExclusiveModeChanged
        {
            add
            {
                if (m_ExclusiveModeChangedEventDelegateCPP == null)
                {
                    m_ExclusiveModeChangedEventDelegateCPP = ExclusiveModeChangedEventCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_ExclusiveModeChangedEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_WidgetExclusiveModeChanged_CallBack_Event, p.ToPointer());
                }
                m_ExclusiveModeChangedEvent += value;
            }
            remove
            {
                m_ExclusiveModeChangedEvent -= value;
            }

        }
        #endregion
        #region GameLauncher
        /// <summary>
        /// Registers LauncherWindowUpdatedEventCB under CBT_LauncerUpdatedWindow. Its native
        /// signature also returns void and passes the window rectangle by value.
        /// </summary>
        public event EventHandler<LauncherWindowUpdateEventArgs> LauncerWindowUpdatedEvent
        {
            add
            {
                if (m_LauncerWindowUpdatedEvent == null)
                {
                    m_LauncerWindowUpdatedEventDelegateCPP = LauncherWindowUpdatedEventCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_LauncerWindowUpdatedEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_LauncerUpdatedWindow_Event_CallBack, p.ToPointer());
                }
                m_LauncerWindowUpdatedEvent += value;
            }
            remove
            {
                m_LauncerWindowUpdatedEvent -= value;
            }

        }
        #endregion
        #region GenericCallback
        /// <summary>
        /// Catch-all event. The native side passes one 8-bit JSON string, and OnGenericEventCB
        /// turns it into GenericEventArgs.
        /// </summary>
        public event EventHandler<GenericEventArgs> OnEvent
        {
            add
            {
                if (m_GenericEventDelegateCPP == null)
                {
                    m_GenericEventDelegateCPP = OnGenericEventCB;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_GenericEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_Generic_Event_CallBack, p.ToPointer());
                }
                m_GenericEvent += value;
            }
            remove
            {
                m_GenericEvent -= value;
            }
        }
        #endregion

        #region Delegates
        #region Events
        #region ProcessEvents

        /// <summary>
        /// Native callback signatures follow. Each bool return and bool parameter is marshaled as
        /// one byte (U1) instead of the default four-byte Win32 BOOL. Changing an attribute would
        /// misread the value the native code passes or expects.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool ProcessStateChangedDelegateCPP(OWProcessInfo* process_info, PROCESS_STATE processState, uint psci);
        private ProcessStateChangedDelegateCPP m_ProcessStateChangedDelegateCPP;

        /// <summary>
        /// In C#, char* is a pointer to 16-bit UTF-16 units. Every such parameter is turned into a
        /// string with marshalWchar, not with an ANSI routine.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool AgentEventDelegateCPP(UInt32 i_EventID, char* i_ProcessName);
        private DrateZa.AgentEventDelegateCPP m_AgentEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool UnknownProcessFoundDelegateCPP(OWProcessInfo* process_info);
        /// <summary>
        /// Has no access modifier, so it is private by default like the other delegate fields. It
        /// must stay a field to keep the delegate alive while native code holds its pointer.
        /// </summary>
        UnknownProcessFoundDelegateCPP m_UnknownProcessFoundDelegateCPP;
        #endregion
        /// <summary>
        /// Takes only one-byte bools, so no unsafe modifier is needed, unlike the pointer-taking
        /// delegates.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private delegate bool ForegroundChangedDelegateCPP([MarshalAsAttribute(UnmanagedType.U1)] bool i_IsInForeground, [MarshalAsAttribute(UnmanagedType.U1)] bool i_GameInFocus); 
        ForegroundChangedDelegateCPP m_ForegroundChangedDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool CaptureImageReadyEventDelegateCPP(UInt32 i_Id, [MarshalAsAttribute(UnmanagedType.U1)] bool i_IsSucceded, CAPTURE_FRAME_FORMAT i_FileType, char* i_FileName);
        private CaptureImageReadyEventDelegateCPP m_CaptureImageReadyEventDelegateCPP;

        /// <summary>
        /// The native side passes a raw buffer and its byte count. The managed callback copies the
        /// bytes out before raising the event.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool CaptureSnapshotInMemReadyEventDelegateCPP([MarshalAsAttribute(UnmanagedType.U1)] bool bSucceded, int id, Byte* data, uint size);
        private CaptureSnapshotInMemReadyEventDelegateCPP m_CaptureSnapshotReadyEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool CaptureGifResultEventDelegateCPP(uint i_Id, [MarshalAsAttribute(UnmanagedType.U1)] bool i_IsSucceded, char* i_FileName, UInt64 duration, char* i_Error);
        private CaptureGifResultEventDelegateCPP m_CaptureGifResultEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool StartRecordGifResultEventDelegateCPP(uint i_Id, [MarshalAsAttribute(UnmanagedType.U1)] bool i_IsSucceded, char* i_Error);
        private StartRecordGifResultEventDelegateCPP m_StartRecordGifResultEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool ResolutionChangeEventDelegateCPP(OWResolutionChangesArgs* args);
        private ResolutionChangeEventDelegateCPP m_ResolutionChangeEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool ErrorNotificationsEventDelegateCPP(Int32 i_EId, char* i_SubSystem, char* i_Message);
        private ErrorNotificationsEventDelegateCPP m_ErrorNotificationsEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private delegate bool FrameRenderEventDelegateCPP(FRAME_RENDER_STATE i_FrameRenderState, FRAME_RENDERER_TYPE i_FrameRendererType);
        private FrameRenderEventDelegateCPP m_FrameRenderEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private delegate bool FPSMajorChangedEventDelegateCPP(UInt32 processID, FPS_MONITOR_STATE i_FPSState, Int32 fps, Int32 i_AverageFPS, Int32 i_ShortAverageFPS);
        private FPSMajorChangedEventDelegateCPP m_FPSMajorEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool HotKeyEventDelegateCPP(char* i_HotKeyName, [MarshalAsAttribute(UnmanagedType.U1)] bool i_IsDown);
        private HotKeyEventDelegateCPP m_HotkeyEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private delegate bool TouchControlEventDelegateCPP([MarshalAsAttribute(UnmanagedType.U1)] bool i_TouchControlActive, [MarshalAsAttribute(UnmanagedType.U1)] bool i_SkinChangeRequested);
        private TouchControlEventDelegateCPP m_TouchControlEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private delegate bool ControlModeEventDelegateCPP(eControlMode i_ControlMode);
        private ControlModeEventDelegateCPP m_ControlModeEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool LaunchUrlEventDelegateCPP(char* i_UrlToLaunch);
        private LaunchUrlEventDelegateCPP m_LaunchUrlEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private delegate bool InGameBlockedFeatureEventDelegateCPP(); 
        private InGameBlockedFeatureEventDelegateCPP m_InGameBlockedFeatureEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool StreamingStartedEventDelegateCPP(Int32 i_StreamId, StreamType i_StreamType, [MarshalAsAttribute(UnmanagedType.U1)] bool i_HasTobiiPlugin, [MarshalAsAttribute(UnmanagedType.U1)] bool i_WgcCapture);
        private StreamingStartedEventDelegateCPP m_StreamingStartedEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private delegate bool StreamingStateChangedEventDelegateCPP(Int32 i_StreamId, [MarshalAsAttribute(UnmanagedType.U1)] bool i_Paused, StreamType i_StreamType);
        private StreamingStateChangedEventDelegateCPP m_StreamingStateChangedEventDelegateCPP;

        /// <summary>
        /// This delegate mixes sbyte* parameters, which are 8-bit strings such as the JSON blobs
        /// and the reason, with a char* file path. The parameter order must match the native caller
        /// exactly, since nothing is checked at run time.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool StreamingStoppedEventDelegateCPP(int i_StreamId, uint i_ProcessID, UInt64 i_VideoDuration, sbyte* i_MetadataJson, StreamType i_StreamType, [MarshalAsAttribute(UnmanagedType.U1)] bool disconnected, sbyte* i_VideoInfoJson, char* i_FilePath, sbyte* i_dReason);
        private StreamingStoppedEventDelegateCPP m_StreamingStoppedEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool StreamingErrorEventDelegateCPP(Int32 i_StreamId, uint processID, char* i_ErrorMessage, char* i_SubErrorMessage, StreamType i_StreamType);
        private StreamingErrorEventDelegateCPP m_StreamingErrorEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool StreamingWarningEventDelegateCPP(Int32 i_StreamId, UInt32 i_ProcessId, char* i_Message, char* i_SubMessage, StreamType i_StreamType);
        private StreamingWarningEventDelegateCPP m_StreamingWarningEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private delegate bool OverlayClientConnctedEventDelegateCPP(uint process_id);
        private OverlayClientConnctedEventDelegateCPP m_OverlayClientConnctedEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private delegate bool StreamingSourceImageChangedEventDelegateCPP(Int32 i_StreamId, StreamLiveSourceType i_OldSource, StreamLiveSourceType i_NewSource, StreamType i_StreamType);
        private StreamingSourceImageChangedEventDelegateCPP m_StreamingSourceChangedDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private delegate bool StreamingDropFrameWarningEventDelegateCPP(Int32 i_StreamId, UInt32 i_TotalDroppedFrames, UInt32 i_TotalSubmitFrames, UInt32 i_DropFrameTimeout);
        private StreamingDropFrameWarningEventDelegateCPP m_StreamingDropFrameWarningDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private delegate bool StreamingReplayCacheFullyArmedEventDelegateCPP(Int32 i_StreamId);
        private StreamingReplayCacheFullyArmedEventDelegateCPP m_StreamingReplayCacheFullyArmedEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private delegate bool StreamingReplayCaptureStartEventDelegateCPP(Int32 i_StreamId);
        private StreamingReplayCaptureStartEventDelegateCPP m_StreamingReplayCaptureStartEventDelegateCPP;

        /// <summary>
        /// i_video_system_start_time is signed 64-bit while the duration is unsigned. The callback
        /// must keep these types to line up with the native stack layout.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool StreamingReplayCaptureStopEventDelegateCPP(Int32 i_StreamId, char* file_name, UInt64 i_video_duration, Int64 i_video_system_start_time, [MarshalAsAttribute(UnmanagedType.U1)] bool has_tobii_replay, sbyte* i_VideoInfoJson, sbyte* i_MetadataJson);
        private StreamingReplayCaptureStopEventDelegateCPP m_StreamingReplayCaptureStopEventDelegateCPP;

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool StreamingReplayCaptureErrorEventDelegateCPP(Int32 i_StreamId, char* i_ErrorMessage);
        private StreamingReplayCaptureErrorEventDelegateCPP m_StreamingReplayCaptureErrorEventDelegateCPP;

        /// <summary>
        /// The split callback passes eight arguments, including two file names and three 64-bit
        /// timing values. Any edit to the order or types breaks the native call silently.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool StreamingVideoFileSpiltEventDelegateCPP(int stream_id, char* file_name, UInt64 duration, int count, char* next_file_name, UInt64 split_video_duration, UInt64 last_frame_pts_epoch, sbyte* metadata_json);
        private StreamingVideoFileSpiltEventDelegateCPP m_StreamingVideoFileSpiltEventDelegateCPP;

        /// <summary>
        /// Receives the widget as a native HWND__ pointer. The managed callback converts it to a
        /// numeric handle for the event args.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool WidgetEndDraggingEventDelegateCPP(HWND__* Widget, [MarshalAsAttribute(UnmanagedType.U1)] bool end_resize);
        private WidgetEndDraggingEventDelegateCPP m_WidgetEndDraggingEventDelegateCPP;

        /// <summary>
        /// Returns void, unlike most callbacks here, so the native caller reads no result from it.
        /// </summary>
        private unsafe delegate void ExclusiveModeChangedEventDelegateCPP([MarshalAsAttribute(UnmanagedType.U1)] bool is_exclusive, UInt32 widget_handle, UInt64 widget_style);
        private ExclusiveModeChangedEventDelegateCPP m_ExclusiveModeChangedEventDelegateCPP;

        /// <summary>
        /// tagRECT is passed by value, not by pointer. Its layout must match the native RECT
        /// struct.
        /// </summary>
        private unsafe delegate void LauncerWindowUpdatedEventDelegateCPP(Int32 process_id, [MarshalAsAttribute(UnmanagedType.U1)] bool is_in_focus, tagRECT window_rect, UInt32 window_handle, LauncherWindowUpdateType update_type);
        private LauncerWindowUpdatedEventDelegateCPP m_LauncerWindowUpdatedEventDelegateCPP;

        /// <summary>
        /// The only argument is an 8-bit JSON string pointer.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private unsafe delegate bool GenericEventDelegateCPP(sbyte* event_data_json);
        private GenericEventDelegateCPP m_GenericEventDelegateCPP;
        #endregion
        #endregion

        /// <summary>
        /// Converts the native process info once with ConvertProcessInfo and casts both numeric
        /// state values to managed enums. It returns true whether or not anyone is subscribed.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        bool ProcessStateChangedCB(OWProcessInfo* process_info, PROCESS_STATE processState, UInt32 psci)
        {
            if (m_ProcessStateChanged != null)
            {
                var eventArgs = new ProcessStateChangedEventArgs();
                eventArgs.Info = ConvertProcessInfo(process_info);
                eventArgs.ProcessState = (eProcessState)processState;
                eventArgs.StateInfo = (eProcessStateChangeInfo)psci;
                m_ProcessStateChanged(this, eventArgs);

            }
            return true;
        }

        /// <summary>
        /// The event id is cast to eAgentEvent by value, so an id with no named member still
        /// reaches handlers as a raw number.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        bool AgentEventCB(UInt32 i_EventID, char* i_ProcessName)
        {
            if (m_AgentEvent != null)
            {
                var eventArgs = new AgentEventArgs();
                eventArgs.EventID = (eAgentEvent)i_EventID;
                eventArgs.ProcessName = marshalWchar(i_ProcessName);
                m_AgentEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Runs only the conversion and the raise when handlers exist. Otherwise the native pointer
        /// is never read.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        bool UnknownProcessFoundCB(OWProcessInfo* process_info)
        {
            if (m_UnknownProcessFound != null)
            {
                var eventArgs = new ProcessEventArgs();
                eventArgs.Info = ConvertProcessInfo(process_info);
                m_UnknownProcessFound(this, eventArgs);

            }
            return true;
        }

        /// <summary>
        /// Copies both flags as they are; for example, a native (true, false) becomes
        /// IsInForeground = true and GameInFocus = false.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private bool ForegroundChangedCB([MarshalAsAttribute(UnmanagedType.U1)] bool i_IsInForeground, [MarshalAsAttribute(UnmanagedType.U1)] bool i_GameInFocus)
        {
            if (m_ForegroundChanged != null)
            {
                var eventArgs = new ForegroundChangedEventArgs();
                eventArgs.IsInForeground = i_IsInForeground;
                eventArgs.GameInFocus = i_GameInFocus;
                m_ForegroundChanged(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Passes the capture id through and converts the file name with marshalWchar. The format
        /// enum is cast by value.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe bool CaptureImageReadyEventCB(UInt32 i_id, [MarshalAsAttribute(UnmanagedType.U1)] bool i_IsSucceded, CAPTURE_FRAME_FORMAT i_FileFormat, char* i_FileName)
        {
            if (m_CaptureImageReadyEvent != null)
            {
                var eventArgs = new CaptureImageReadyEventArgs();
                eventArgs.Id = i_id;
                eventArgs.IsSucceded = i_IsSucceded;
                eventArgs.FileFormat = (eCaptureImageFileFormat)i_FileFormat;
                eventArgs.FileName = marshalWchar(i_FileName);
                m_CaptureImageReadyEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Copies the native buffer into a managed array, so handlers keep the bytes after this
        /// callback returns. When data is null or size is 0, Data is left unset rather than set to
        /// an empty array.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe bool CaptureSnapshotInMemReadyEventCB([MarshalAsAttribute(UnmanagedType.U1)] bool bSucceded, int id, Byte* data, uint size)
        {
            if (m_CaptureSnapshotReadyEvent != null)
            {
                var eventArgs = new CaptureSnapshotReadyEventArgs();
                eventArgs.IsSucceded = bSucceded;
                eventArgs.ID = id;
                // Both conditions are needed. A null pointer with a nonzero size would make
                // Marshal.Copy fail, and a zero size needs no array.
                if (data != null && size > 0)
                {
                    byte[] outArray = new byte[size];
                    Marshal.Copy((IntPtr)data, outArray, 0, (int)size);
                    eventArgs.Data = outArray;
                }
                m_CaptureSnapshotReadyEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Converts both the file name and the error string on every call, and stores the native
        /// duration in VideoDuration.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe bool CaptureGifResultEventCB(uint i_id, [MarshalAsAttribute(UnmanagedType.U1)] bool i_IsSucceded, char* i_FileName, UInt64 duration, char* i_Error)
        {
            if (m_CaptureGifResultEvent != null)
            {
                var eventArgs = new CaptureGifResultEventArgs();
                eventArgs.Id = i_id;
                eventArgs.IsSucceded = i_IsSucceded;
                eventArgs.FileName = marshalWchar(i_FileName);
                eventArgs.Error = marshalWchar(i_Error);
                eventArgs.VideoDuration = duration;
                m_CaptureGifResultEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Reports the start-of-recording outcome. Only the id, the success flag and the converted
        /// error string reach handlers.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe bool StartGifRecordResultEventCB(uint i_id, [MarshalAsAttribute(UnmanagedType.U1)] bool i_IsSucceded, char* i_Error)
        {
            if (m_StartRecordGifResultEvent != null)
            {
                var eventArgs = new GifResultEventArgs();
                eventArgs.Id = i_id;
                eventArgs.IsSucceded = i_IsSucceded;
                eventArgs.Error = marshalWchar(i_Error);
                m_StartRecordGifResultEvent(this, eventArgs);
            }
            return true;
        }

       /// <summary>
       /// Copies the numeric id as it is and converts the subsystem and message strings separately.
       /// </summary>
       [return: MarshalAsAttribute(UnmanagedType.U1)]
       unsafe bool errorNotificationsCB(Int32 i_EId, char* i_SubSystem, char* i_Message)
        {
            if (m_ErrorNotificationsEvent != null)
            {
                var eventArgs = new ErrorNotificationsEventArgs();
                eventArgs.EId = i_EId;
                eventArgs.SubSystem = marshalWchar(i_SubSystem);
                eventArgs.Message = marshalWchar(i_Message);
                m_ErrorNotificationsEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Maps the native render state to Status and the renderer kind to Type, both by numeric
        /// cast.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private bool frameRenderEventCB(FRAME_RENDER_STATE i_FrameRenderState, FRAME_RENDERER_TYPE i_FrameRendererType)
        {
            if (m_FrameRenderEvent != null)
            {
                var eventArgs = new FrameRenderEventArgs();
                eventArgs.Status = (eFrameRenderEvent)i_FrameRenderState;
                eventArgs.Type = (eFrameRendererType)i_FrameRendererType;
                m_FrameRenderEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Copies the three rates unchanged. The unsigned process id is cast to int without a
        /// check, so for example 4294967295 becomes -1 in PID.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private bool fpsMajorChangedEventCB(UInt32 processID, FPS_MONITOR_STATE i_FPSState, Int32 fps, Int32 i_AverageFPS, Int32 i_ShortAverageFPS)
        {
            if (m_FPSMajorEvent != null)
            {
                var eventArgs = new FPSMajorChangedEventArgs();
                eventArgs.Status = (eFPSStateEvent)i_FPSState;
                eventArgs.FPS = fps;
                eventArgs.AverageFPS = i_AverageFPS;
                eventArgs.ShortAverageFPS = i_ShortAverageFPS;
                eventArgs.PID = (int)processID;
                m_FPSMajorEvent(this, eventArgs);

            }
            return true;
        }

        /// <summary>
        /// Builds HotKeyEventArgs from the converted hotkey name and the key-down flag, then raises
        /// the handlers.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe bool hotKeyEventCB(char* i_HotKeyName, [MarshalAsAttribute(UnmanagedType.U1)] bool i_IsDown)
        {
            if (m_HotKeyEvent != null)
            {
                var eventArgs = new HotKeyEventArgs();
                eventArgs.HotKeyName = marshalWchar(i_HotKeyName);
                eventArgs.IsDown = i_IsDown;
                m_HotKeyEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// The native i_TouchControlActive flag is stored in TouchControlVisible.
        /// i_SkinChangeRequested goes to SkinChangeRequested.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private bool touchControlCB([MarshalAsAttribute(UnmanagedType.U1)] bool i_TouchControlActive, [MarshalAsAttribute(UnmanagedType.U1)] bool i_SkinChangeRequested)
        {
            if (m_TouchControlEvent != null)
            {
                var eventArgs = new TouchControlEventArgs();
                eventArgs.SkinChangeRequested = i_SkinChangeRequested;
                eventArgs.TouchControlVisible = i_TouchControlActive;
                m_TouchControlEvent(this, eventArgs);

            }
            return true;
        }

        /// <summary>
        /// The control mode arrives already typed as the managed eControlMode, so it is assigned
        /// with no cast.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        bool ControlModeCB(eControlMode i_ControlMode)
        {
            if (m_ControlModeEvent != null)
            {
                var eventArgs = new ControlModeEventArgs();
                eventArgs.ControlMode = i_ControlMode;
                m_ControlModeEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// The converted URL is stored in the property spelled UrlToLuanch.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe bool launchUrlCB(char* i_UrlToLaunch)
        {
            if (m_LaunchUrlEvent != null)
            {
                var eventArgs = new LaunchUrlEventArgs();
                eventArgs.UrlToLuanch = marshalWchar(i_UrlToLaunch);
                m_LaunchUrlEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Raises with null args, since the native callback has no parameters to carry.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        bool InGameBlockedFeatureCB()
        {
            if (m_InGameBlockedFeatureEvent != null)
            {
                m_InGameBlockedFeatureEvent(this, null);
            }
            return true;
        }

        /// <summary>
        /// Casts the native stream type to eStreamType and copies the two capability flags as they
        /// are.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        bool StreamingStartedEventCB(Int32 i_StreamId, StreamType i_StreamType, [MarshalAsAttribute(UnmanagedType.U1)] bool i_HasTobiiPlugin, [MarshalAsAttribute(UnmanagedType.U1)] bool i_WgcCapture)
        {
            if (m_StreamingStartedEvent != null)
            {
                var eventArgs = new StreamingStartEventArgs();
                eventArgs.StreamId = i_StreamId;
                eventArgs.StreamType = (eStreamType)i_StreamType;
                eventArgs.HasTobiiDevice = i_HasTobiiPlugin;
                eventArgs.IsWgcCapture = i_WgcCapture;
                m_StreamingStartedEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Carries the paused flag, so one event covers both pausing and resuming a stream.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        bool StreamingStateChangedEventCB(Int32 i_StreamId, [MarshalAsAttribute(UnmanagedType.U1)] bool i_Paused, StreamType i_StreamType)
        {
            if (m_StreamingStateChangedEvent != null)
            {
                var eventArgs = new StreamingStateChangedEventArgs();
                eventArgs.Paused = i_Paused;
                eventArgs.StreamId = i_StreamId;
                eventArgs.StreamType = (eStreamType)i_StreamType;
                m_StreamingStateChangedEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Fills the message, sub-message, stream id, process id and cast stream type before
        /// raising.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe bool StreamingErrorEventCB(Int32 i_StreamId, uint i_ProcessId, char* i_ErrorMessage, char* i_SubErrorMessage, StreamType i_StreamType)
        {
            if (m_StreamingErrorEvent != null)
            {
                var eventArgs = new StreamingErrorEventArgs();
                eventArgs.ErrorMessage = marshalWchar(i_ErrorMessage);
                eventArgs.SubErrorMessage = marshalWchar(i_SubErrorMessage);
                eventArgs.StreamId = i_StreamId;
                eventArgs.ProcessId = i_ProcessId;
                eventArgs.StreamType = (eStreamType)i_StreamType;
                m_StreamingErrorEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Reuses StreamingErrorEventArgs. The warning text is stored in ErrorMessage and the
        /// sub-message in SubErrorMessage.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe bool StreamingWarningEventCB(Int32 i_StreamId, UInt32 i_ProcessId, char* i_Message, char* i_SubMessage, StreamType i_StreamType)
        {
            if (m_StreamingWarningEvent != null)
            {
                var eventArgs = new StreamingErrorEventArgs();
                eventArgs.ErrorMessage = marshalWchar(i_Message);
                eventArgs.SubErrorMessage = marshalWchar(i_SubMessage);
                eventArgs.StreamId = i_StreamId;
                eventArgs.ProcessId = i_ProcessId;
                eventArgs.StreamType = (eStreamType)i_StreamType;
                m_StreamingWarningEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Wraps the unsigned process id in GameConnectedEventArgs as an int, using the same
        /// unchecked cast as the frame-rate callback.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private bool OverlayClientConnctedCB(UInt32 process_id)
        {
            if (m_OverlayClientConnctedEvent != null)
            {
                var eventArgs = new GameConnectedEventArgs();
                eventArgs.ProcessId = (int)process_id;
                m_OverlayClientConnctedEvent(this, eventArgs);

            }
            return true;
        }

        /// <summary>
        /// Casts both the old and the new native source to eStreamImageSourceType, so handlers can
        /// compare the two.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        private bool StreamingSourceImageEventCB(Int32 i_StreamId, StreamLiveSourceType i_OldSource, StreamLiveSourceType i_NewSource, StreamType i_StreamType)
        {
            if (m_StreamingSourceImageChangedEvent != null)
            {
                var eventArgs = new StreamingSourceImageChangedEventArgs();
                eventArgs.StreamId = i_StreamId;
                eventArgs.OldSource = (eStreamImageSourceType)i_OldSource;
                eventArgs.NewSource = (eStreamImageSourceType)i_NewSource;
                eventArgs.StreamType = (eStreamType)i_StreamType;
                m_StreamingSourceImageChangedEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Copies the native counters unchanged. i_DropFrameTimeout is stored in
        /// DropFrameTimeoutInSec and the submit count in SumbitFrames.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        bool StreamingDropFrameWarningEventCB(Int32 i_StreamId, UInt32 i_TotalDroppedFrames, UInt32 i_TotalSubmitFrames, UInt32 i_DropFrameTimeout)
        {
            if (m_StreamingDropFrameWarningEvent != null)
            {
                var eventArgs = new StreamingDropFrameWraningEventArgs();
                eventArgs.StreamId = i_StreamId;
                eventArgs.DroppedFrames = i_TotalDroppedFrames;
                eventArgs.SumbitFrames = i_TotalSubmitFrames;
                eventArgs.DropFrameTimeoutInSec = i_DropFrameTimeout;
                m_StreamingDropFrameWarningEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Only the stream id is forwarded.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        bool StreamingReplayCacheFullyArmedEventCB(Int32 i_StreamId)
        {
            if (m_StreamingReplayCacheFullyArmedEvent != null)
            {
                var eventArgs = new StreamingReplayCacheFullyArmedEventArgs();
                eventArgs.StreamId = i_StreamId;
                m_StreamingReplayCacheFullyArmedEvent(this, eventArgs);
            }
            return true;
        }

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        bool StreamingReplayCaptureStartEventCB(Int32 i_StreamId)
        {
            if (m_StreamingReplayCaptureStartEvent != null)
            {
                var eventArgs = new StreamingReplayCaptureStartEventArgs();
                eventArgs.StreamId = i_StreamId;
                m_StreamingReplayCaptureStartEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Converts the error message before assigning the stream id. Both are set before handlers
        /// run.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe bool StreamingReplayCaptureErrorEventCB(Int32 i_StreamId, char* i_ErrorMessage)
        {
            if (m_StreamingReplayCaptureErrorEvent != null)
            {
                var eventArgs = new StreamingReplayCaptureErrorEventArgs();
                eventArgs.ErrorMessage = marshalWchar(i_ErrorMessage);
                eventArgs.StreamId = i_StreamId;
                m_StreamingReplayCaptureErrorEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// The HWND pointer is cast to uint and stored as Handle; end_resize becomes Resized.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        unsafe bool WidgetEndDragEventCB(HWND__* hwnd, [MarshalAsAttribute(UnmanagedType.U1)] bool end_resize)
        {
            if (m_WidgetEndDraggingEvent != null)
            {
                var eventArgs = new WidgetDragEndEventArgs();
                eventArgs.Handle = (uint)hwnd;
                eventArgs.Resized = end_resize;
                m_WidgetEndDraggingEvent(this, eventArgs);
            }
            return true;
        }

        /// <summary>
        /// Has no return value because its native delegate returns void.
        /// </summary>
        unsafe void ExclusiveModeChangedEventCB([MarshalAsAttribute(UnmanagedType.U1)] bool is_exclusive, uint widget_handle, UInt64 widget_style)
        {
            if (m_ExclusiveModeChangedEvent != null)
            {
                var eventArgs = new ExclusiveModeChangedEventArgs();
                eventArgs.Exclusive = is_exclusive;
                eventArgs.WindowHandle = widget_handle;
                eventArgs.WidgetStyle = widget_style;
                m_ExclusiveModeChangedEvent(this, eventArgs);
            }

        }
        #region ChecksAndHelpers
        /// <summary>
        /// Forwards directly to Module1 without the manager check, so it runs even while
        /// m_pAPIManager is null.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public bool IsLGSInstalled()
        {
            return Module1.IsLGSInstalled();
        }
        #endregion
        #region Server

        /// <summary>
        /// Allocates a 32-byte native block and passes it to Module1.CreateServer, keeping the
        /// returned pointer. If the allocation returns null, CreateServer is skipped and m_VelnoTra
        /// becomes null.
        /// </summary>
        public DrateZa()
        {
            // The same 32-byte size is used in both delete calls below, so this size and theirs
            // must change together.
            VelnoTra* ws = (VelnoTra*)Module1.@new(32ul);
            VelnoTra* server;
            bool constructed = false;
            try
            {
                // Setting constructed only after CreateServer returns tells the finally block
                // whether the call threw.
                server = ws != null ? Module1.CreateServer(ws) : null;
                constructed = true;
            }
            finally
            {
                // Frees the raw block only when CreateServer threw, so the memory does not leak
                // while the exception propagates.
                if (!constructed)
                {
                    Module1.delete(ws, 32ul);
                }
            }
            // The manager pointer starts null. Guarded methods fail until it is set.
            m_VelnoTra = server;
            m_pAPIManager = null;
        }

        /// <summary>
        /// Releases native state only when disposing is true. A call with false does nothing.
        /// </summary>
        protected unsafe virtual void Dispose([MarshalAsAttribute(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.ReleaseServer();
            }
        }
        /// <summary>
        /// Tears down in a fixed order: the API wrapper first, then the server.
        /// </summary>
        private unsafe void ReleaseServer()
        {
            // The wrapper is destroyed before the server it is used with.
            ClearApiWrapper();
            if (m_VelnoTra != null)
            {
                Module1.DestroyServer(m_VelnoTra);
                Module1.delete(m_VelnoTra, 32ul);
                // Nulled after both native calls, so a second ReleaseServer finds null and does
                // nothing.
                this.m_VelnoTra = null;
            }
        }

        /// <summary>
        /// Placeholder that returns true. It is seeded as the first entry of the overlay callback
        /// list below.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        bool startOverlayCallbackDummy(int i_Param, int i_Param2, int i_Param3)
        {
            return true;
        }

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public delegate bool StartOverlayCallbacksDelegate(int i_Param, int i_Param2, int i_Param3);

        /// <summary>
        /// The first add seeds the list with startOverlayCallbackDummy, so removing every added
        /// handler leaves the dummy rather than null.
        /// </summary>
        private event StartOverlayCallbacksDelegate StartOverlayCallbacks
        {
            add
            {
                if (m_StartOverlayCallbacks == null)
                {
                    m_StartOverlayCallbacks = new DrateZa.StartOverlayCallbacksDelegate(startOverlayCallbackDummy);
                }
                // Delegate.Combine builds a new multicast delegate, and the cast restores the
                // field type. Combining with a null value leaves the list unchanged.
                m_StartOverlayCallbacks = (DrateZa.StartOverlayCallbacksDelegate)Delegate.Combine(m_StartOverlayCallbacks, value);

            }
            remove
            {
                // Delegate.Remove returns the list unchanged when value is not in it.
                m_StartOverlayCallbacks = (DrateZa.StartOverlayCallbacksDelegate)Delegate.Remove(m_StartOverlayCallbacks, value);
            }
        }

        /// <summary>
        /// Holds the combined overlay callbacks, keeping each added delegate reachable from this
        /// object.
        /// </summary>
        DrateZa.StartOverlayCallbacksDelegate m_StartOverlayCallbacks;
        /// <summary>
        /// Destroys the wrapper only if it exists and nulls it afterwards, so a repeated call makes
        /// no native call.
        /// </summary>
        private unsafe void ClearApiWrapper()
        {
            if (m_pAPIManagerWrapper != null)
            {
                Module1.APIManager_destroy(m_pAPIManagerWrapper, 1u);
                m_pAPIManagerWrapper = null;
            }
        }


        /// <summary>
        /// Passes m_VelnoTra to the native stop. The field stays set, so Dispose still destroys and
        /// frees it later.
        /// </summary>
        public unsafe void StopServer()
        {
            Module1.StopServer(m_VelnoTra);
        }
        #endregion
        #region Streaming

        /// <summary>
        /// Converts each native encoder value to eEncoderName by numeric cast with
        /// Array.ConvertAll. Returns null, not an empty array, when there is no manager.
        /// </summary>
        public EncoderConfig.eEncoderName[] StreamingGetSupportedEncoders([MarshalAsAttribute(UnmanagedType.U1)] bool chckeAMD)
        {
            if (m_pAPIManager != null)
            {
                return Array.ConvertAll(Module1.GetSupportedEncoders(m_pAPIManager, chckeAMD), name => (EncoderConfig.eEncoderName)name);
            }
            return null;
        }

        /// <summary>
        /// Forwards with chckeAMD set to false.
        /// </summary>
        public EncoderConfig.eEncoderName[] StreamingGetSupportedEncoders()
        {
            return StreamingGetSupportedEncoders(false);
        }

        /// <summary>
        /// Forwards to the seven-argument overload with the last two arguments null. i_StreamId is
        /// passed by ref, so that overload can write the assigned stream id back.
        /// </summary>
        public int StartStreaming(StreamingRTMPParams i_StreamingParams, StreamingVideoOptions i_StreamingVideoOptions, StreamingAudioOptions i_StreamingAudioOptions, eStreamType i_eStreamType, ref int i_StreamId)
        {
            return StartStreaming(i_StreamingParams, i_StreamingVideoOptions, i_StreamingAudioOptions, i_eStreamType, ref i_StreamId, null, null);
        }

        /// <summary>
        /// Returns false with no native call when there is no manager.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool StopStreaming(int i_StreamId)
        {
            if (m_pAPIManager != null)
            {
                return Module1.StopStreaming(m_pAPIManager, i_StreamId);
            }
            return false;
        }

        /// <summary>
        /// Forwards with the last argument null.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public bool StartCaptureReplay(int i_StreamId, string i_FileName, uint i_HeadDuration)
        {
            return StartCaptureReplay(i_StreamId, i_FileName, i_HeadDuration, null);
        }

        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool StopCaptureReplay(int i_StreamId)
        {
            if (m_pAPIManager != null)
            {
                return Module1.StopCaptureReplay(m_pAPIManager, i_StreamId);
            }
            return false;
        }

        /// <summary>
        /// Casts the managed request kind to the native PROCESS_REQUEST by value.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool ProcessRequest(UInt32 i_ProcessId, eProcessRequest i_processRequest)
        {
            if (m_pAPIManager != null)
            {
                return Module1.RequestProcess(m_pAPIManager, i_ProcessId, (PROCESS_REQUEST)i_processRequest);
            }
            return false;
        }

        #endregion
        #region LSPOverlayControl
        /// <summary>
        /// Returns nothing, so a missing manager means the command is silently skipped.
        /// </summary>
        public unsafe void SearchAltHashCommand([MarshalAsAttribute(UnmanagedType.U1)] bool includeAlt2)
        {
            if (m_pAPIManager != null)
            {
                Module1.SearchAltHashCommand(m_pAPIManager, includeAlt2);
            }
        }

        #endregion
        #region HotKeysAndInputControl

        /// <summary>
        /// Casts eControlMode to the native OVERLAY_CONTROL_MODE by value and reports the native
        /// result.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool SetOverlayControlMode(eControlMode i_controlMode)
        {
            if (m_pAPIManager != null)
            {
                return Module1.SetControlMode(m_pAPIManager, (OVERLAY_CONTROL_MODE)i_controlMode);
            }
            return false;
        }

        /// <summary>
        /// Takes no mode argument and passes only the manager to the native toggle.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool ToggleControlMode()
        {
            if (m_pAPIManager != null)
            {
                return Module1.ToggleControlMode(m_pAPIManager);
            }
            return false;
        }

        /// <summary>
        /// Casts eShowMode to the native OVERLAY_SHOW_MODE by value.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool SetOverlayShowMode(eShowMode i_showMode)
        {
            if (m_pAPIManager != null)
            {
                return Module1.SetShowMode(m_pAPIManager, (OVERLAY_SHOW_MODE)i_showMode);
            }
            return false;
        }

        /// <summary>
        /// Forwards with true and FORMAT_JPG, so this overload always asks for a JPG file.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public bool DoCaptureFrame(UInt32 i_Id, string i_FileName, UInt32 i_width, UInt32 i_height)
        {
            return DoCaptureFrame(i_Id, i_FileName, i_width, i_height, true, eCaptureImageFileFormat.FORMAT_JPG);
        }

        #endregion
        #region RenderControl
        /// <summary>
        /// Returns -1 without a manager, so callers must treat -1 as "unavailable" and not as a
        /// rate.
        /// </summary>
        public unsafe Int32 GetGameFPS()
        {
            if (m_pAPIManager != null)
            {
                return Module1.GetGameFPS(m_pAPIManager);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Uses -1 for "no manager", the same convention as GetGameFPS.
        /// </summary>
        public unsafe Int32 GetVisibleWidgets()
        {
            if (m_pAPIManager != null)
            {
                return Module1.GetVisibleWidgets(m_pAPIManager);
            }
            else
            {
                return -1;
            }
        }
        #endregion
        #region VideoRecorderSettings
        /// <summary>
        /// Forwards the flag unchanged to the native video recorder setting.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool SetVideoRecorderSettings_ShowOW([MarshalAsAttribute(UnmanagedType.U1)] bool bShowOW)
        {
            if (m_pAPIManager != null)
            {
                return Module1.SetVideoRecorderSettings_ShowOW(m_pAPIManager, bShowOW);
            }
            return false;
        }

        /// <summary>
        /// Calls the same native StopStreaming as StopStreaming. Both methods behave alike for the
        /// same stream id.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool StopVideoRecorder(int i_StreamId)
        {
            if (m_pAPIManager != null)
            {
                return Module1.StopStreaming(m_pAPIManager, i_StreamId);
            }
            return false;
        }
        #endregion
        #region AdvancedFeatures
        /// <summary>
        /// Forwards the enable flag as it is.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool SetLaunchUrlEnabled([MarshalAsAttribute(UnmanagedType.U1)] bool i_bEnabled)
        {
            if (m_pAPIManager != null)
            {
                return Module1.SetLaunchUrlEnabled(m_pAPIManager, i_bEnabled);
            }
            return false;
        }

        /// <summary>
        /// Casts eFPSCounterDisplay to the native FPSCounterDisplay by value.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool SetFPSCounterDisplay(eFPSCounterDisplay i_FPSDisplay)
        {
            if (m_pAPIManager != null)
            {
                return Module1.SetFpsDisplay(m_pAPIManager, (FPSCounterDisplay)i_FPSDisplay);
            }
            return false;
        }

        /// <summary>
        /// Passes the float scale through with no range check.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool UpdateOverlayFPSScale(float i_FPSScale)
        {
            if (m_pAPIManager != null)
            {
                return Module1.UpdateOverlayFPSScale(m_pAPIManager, i_FPSScale);
            }
            return false;
        }

        /// <summary>
        /// Both offsets go to the native side as signed values, so negative offsets are passed as
        /// well.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool UpdateOverlayFPSOffset(Int32 i_OffsetX, Int32 i_OffsetY)
        {
            if (m_pAPIManager != null)
            {
                return Module1.UpdateOverlayFPSOffset(m_pAPIManager, i_OffsetX, i_OffsetY);
            }
            return false;
        }

        /// <summary>
        /// Needs no window handle; the native side decides which widget is focused.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool ReleaseFocusedWidget()
        {
            if (m_pAPIManager != null)
            {
                return Module1.ReleaseFocusedWidget(m_pAPIManager);
            }
            return false;
        }
        #endregion
        #region WidgetControl
        /// <summary>
        /// Defaults to BiDirectional dragging.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public bool StartDraggingWidget(System.IntPtr hWnd)
        {
            return StartDraggingWidget(hWnd, eWidgetDragDirection.BiDirectional);
        }

        /// <summary>
        /// Checks the manager first and the handle second, and returns false for either before any
        /// native call.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool StartDraggingWidget(System.IntPtr hWnd, eWidgetDragDirection drag_mode)
        {
            if (m_pAPIManager == null)
            {
                return false;
            }
            // A zero handle is rejected here, so the native call never receives a null window.
            if (hWnd == IntPtr.Zero)
            {
                return false;
            }
            return Module1.StartDraggingWidget(m_pAPIManager, (HWND__*)hWnd, (WidgetDragMode)drag_mode);
        }

        /// <summary>
        /// Uses the same two guards as StartDraggingWidget before casting the handle to HWND__.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool RequestOverlayWidgetFocus(System.IntPtr hWnd)
        {
            if (m_pAPIManager == null)
            {
                return false;
            }
            if (hWnd == IntPtr.Zero)
            {
                return false;
            }
            return Module1.RequestOverlayWidgetFocus(m_pAPIManager, (HWND__*)hWnd);
        }

        /// <summary>
        /// Static: it needs no instance or manager and can be called before one exists.
        /// </summary>
        public static void DisableSetForegroundWindowBlock([MarshalAsAttribute(UnmanagedType.U1)] bool disable_block)
        {
            Module1.DisableSetForegroundWindowBlock(disable_block);
        }

        /// <summary>
        /// Static like DisableSetForegroundWindowBlock; it forwards the executing flag directly.
        /// </summary>
        public static void GameIsExecuting([MarshalAsAttribute(UnmanagedType.U1)] bool executing)
        {
            Module1.GameIsExecuting(executing);
        }

        /// <summary>
        /// Converts the IntPtr handle through int before the HWND__ cast.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool OnWidgetClosed(System.IntPtr hWnd)
        {
            if (m_pAPIManager != null)
            {
                return Module1.OnWidgetClosed(m_pAPIManager, (HWND__*)(int)hWnd);
            }
            return false;
        }
        /// <summary>
        /// Forwards to SetWidgetPropertiesImpl, which does the actual work.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public bool SetWidgetProperties(IntPtr hWnd, sWidgetProperties i_WidgetProperties)
        {
            return SetWidgetPropertiesImpl(hWnd, i_WidgetProperties);
        }

        /// <summary>
        /// The struct is passed by ref, so GetWidgetPropertiesImpl can fill the caller's copy.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public bool GetWidgetProperties(IntPtr hWnd, ref sWidgetProperties i_WidgetProperties)
        {
            return GetWidgetPropertiesImpl(hWnd, ref i_WidgetProperties);
        }

        /// <summary>
        /// Converts the handle through int, as OnWidgetClosed does, then passes the disable flag.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool DisableInGameWidgetRendering(System.IntPtr hWnd, [MarshalAsAttribute(UnmanagedType.U1)] bool disable)
        {
            if (m_pAPIManager != null)
            {
                return Module1.DisableInGameWidgetRendering(m_pAPIManager, (HWND__*)(int)hWnd, disable);
            }
            return false;
        }

        /// <summary>
        /// Casts the gesture kind by value and the duration to uint, so a negative duration such as
        /// -1 reaches the native side as 4294967295.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool StartGesture(eGestureType GestureType, int durationMilli, [MarshalAsAttribute(UnmanagedType.U1)] bool showLogo)
        {
            if (m_pAPIManager != null)
            {
                return Module1.StartGesture(m_pAPIManager, (GESTURE_TYPE)GestureType, (uint)durationMilli, showLogo);
            }
            return false;
        }

        
        /// <summary>
        /// Forwards the enable flag when a manager exists.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool EnableLockSetForegroundWindow([MarshalAsAttribute(UnmanagedType.U1)] bool enable)
        {
            if (m_pAPIManager != null)
            {
                return Module1.EnableLockSetForegroundWindow(m_pAPIManager, enable);
            }
            return false;
        }

        #endregion
        #region FrameControl
        /// <summary>
        /// Passes the key, the modifier bits and the capital flag unchanged.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool SimulateKeysInClient(Int32 key, Int32 modifiers, [MarshalAsAttribute(UnmanagedType.U1)] bool is_capital)
        {
            if (m_pAPIManager != null)
            {
                return Module1.SimulateKeysInClient(m_pAPIManager, key, modifiers, is_capital);
            }
            return false;
        }

        /// <summary>
        /// Reports the native result, or false without a manager.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool ClearAllHotKeys()
        {
            if (m_pAPIManager != null)
            {
                return Module1.ClearAllHotKeys(m_pAPIManager);
            }
            return false;
        }

        /// <summary>
        /// Forwards the flag to the native hotkey enable call.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool SetHotkeysEnabled([MarshalAsAttribute(UnmanagedType.U1)] bool enable)
        {
            if (m_pAPIManager != null)
            {
                return Module1.SetHotKeysEnabled(m_pAPIManager, enable);
            }
            return false;
        }

        #endregion
        /// <summary>
        /// Signature for progress callbacks used by SomeActionAsync.
        /// </summary>
        public delegate void AsyncOperationCallbackDelegate(int i_Progress, int i_Status);

        /// <summary>
        /// Forwards to the six-argument overload with 0 as the first argument.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public bool InjectInGamePlugin(string pluginPath, string pluginPath64, int request_id, string extraData, [MarshalAsAttribute(UnmanagedType.U1)] bool out_of_process)
        {
            return InjectInGamePlugin(0, pluginPath, pluginPath64, request_id, extraData, out_of_process);
        }
        /// <summary>
        /// Empty placeholder that seeds the async callback list.
        /// </summary>
        void asyncOperationCallbackDummy(int i_Progress, int i_Status)
        {
        }

        /// <summary>
        /// Seeded with asyncOperationCallbackDummy on first add, like StartOverlayCallbacks. Uses
        /// as instead of a cast, which yields null only if the combined delegate has another type.
        /// </summary>
        private event AsyncOperationCallbackDelegate AsyncOperationCallbacks
        {
            add
            {
                if (m_AsyncOperationCallbacks == null)
                {
                    m_AsyncOperationCallbacks = new AsyncOperationCallbackDelegate(asyncOperationCallbackDummy);
                }
                m_AsyncOperationCallbacks = Delegate.Combine(m_AsyncOperationCallbacks, value) as AsyncOperationCallbackDelegate;
            }
            remove
            {
                m_AsyncOperationCallbacks = Delegate.Remove(m_AsyncOperationCallbacks, value) as AsyncOperationCallbackDelegate;
            }
        }

        /// <summary>
        /// Keeps every callback passed to SomeActionAsync reachable, because each call adds to it.
        /// </summary>
        AsyncOperationCallbackDelegate m_AsyncOperationCallbacks;


        #region CallBacks

        #region VideoComposition

        /// <summary>
        /// Registers NotifyVideoCompositionCompleted under the video composition callback type, on
        /// the first subscription only.
        /// </summary>
        public event EventHandler<VideoCompositionEventArgs> VideoCompositionCompletedEvent
        {
            add
            {
                if (m_VideoCompositionCompletedEventDelegateCPP == null)
                {
                    m_VideoCompositionCompletedEventDelegateCPP = NotifyVideoCompositionCompleted;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_VideoCompositionCompletedEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_VideoComposition_Event_CallBack, p.ToPointer());
                }
                m_VideoCompositionCompletedEvent += value;
            }
            remove
            {
                m_VideoCompositionCompletedEvent -= value;
            }
        }




        /// <summary>
        /// Returns void. The error arrives as a 16-bit string pointer.
        /// </summary>
        private unsafe delegate void VideoCompositionCompletedEventDelegateCPP(int videoId, [MarshalAsAttribute(UnmanagedType.U1)] bool success, char* error);
        private VideoCompositionCompletedEventDelegateCPP m_VideoCompositionCompletedEventDelegateCPP;


        #endregion

        #region HashesOfInterestAppearanceChangedEvent

        /// <summary>
        /// Registers NotifyHashesOfInterestAppearanceChanged once, then only grows the handler
        /// list.
        /// </summary>
        public event EventHandler<HashesOfInterestAppearanceChangedEventArgs> HashesOfInterestAppearanceChangedEvent
        {
            add
            {
                if (m_HashesOfInterestAppearanceChangedEventDelegateCPP == null)
                {
                    m_HashesOfInterestAppearanceChangedEventDelegateCPP = NotifyHashesOfInterestAppearanceChanged;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_HashesOfInterestAppearanceChangedEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_HashesOfInterestAppeared_Event_CallBack, p.ToPointer());
                }
                m_HashesOfInterestAppearanceChangedEvent += value;
            }
            remove
            {
                m_HashesOfInterestAppearanceChangedEvent -= value;
            }
        }

  
        /// <summary>
        /// Receives two native arrays, each with its element count: one for appeared entries and
        /// one for disappeared entries.
        /// </summary>
        private unsafe delegate void HashesOfInterestAppearanceChangedEventDelegateCPP(texture_recognition.CommunicationsHashInfo* appeared_list, uint appeared_list_size, texture_recognition.CommunicationsHashInfo* disappeared_list, uint disappeared_list_size);
        private HashesOfInterestAppearanceChangedEventDelegateCPP m_HashesOfInterestAppearanceChangedEventDelegateCPP;

        #endregion


        #region InGamePluginLoaded
        /// <summary>
        /// Registers the public NotifyInGamePluginLoaded method itself as the native callback.
        /// </summary>
        public event EventHandler<PluginLoadedEventArgs> InGamePluginLoaded
        {
            add
            {
                if (m_InGamePluginLoadedEventDelegateCPP == null)
                {
                    m_InGamePluginLoadedEventDelegateCPP = NotifyInGamePluginLoaded;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_InGamePluginLoadedEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_InGamePluginLoaded_Event_CallBack, p.ToPointer());
                }
                m_InGamePluginLoadedEvent += value;
            }
            remove
            {
                m_InGamePluginLoadedEvent -= value;
            }

        }
        /// <summary>
        /// Public, so managed code can also raise the event directly. It copies the request id and
        /// error code.
        /// </summary>
        public void NotifyInGamePluginLoaded(int request_id, int error_code)
        {
            if (m_InGamePluginLoadedEvent != null)
            {
                var eventArgs = new PluginLoadedEventArgs();
                eventArgs.RequestId = request_id;
                eventArgs.ErrorCode = error_code;
                m_InGamePluginLoadedEvent(this, eventArgs);
            }
        }

 
        /// <summary>
        /// Two ints, so no unsafe modifier is needed.
        /// </summary>
        private delegate void InGamePluginLoadedEventDelegateCPP(int request_id, int error_code);
        private InGamePluginLoadedEventDelegateCPP m_InGamePluginLoadedEventDelegateCPP;
        #endregion


        #region HashEmailCandidate
        /// <summary>
        /// Converts both 16-bit strings with marshalWchar before raising the event.
        /// </summary>
        public unsafe void NotifyHashEmailCandidateEvent(char* candidate, char* origin_str)
        {
            if (m_HashEmailCandidate != null)
            {
                var eventArgs = new EHashEventArgs();
                eventArgs.Candidate = marshalWchar(candidate);
                eventArgs.Origin = marshalWchar(origin_str);
                m_HashEmailCandidate(this, eventArgs);
            }
        }

        /// <summary>
        /// Registers NotifyHashEmailCandidateEvent once, then only grows the handler list.
        /// </summary>
        public event EventHandler<EHashEventArgs> HashEmailCandidateEvent
        {
            add
            {
                if (m_HashEmailCandidateEventDelegateCPP == null)
                {
                    m_HashEmailCandidateEventDelegateCPP = NotifyHashEmailCandidateEvent;
                    IntPtr p = Marshal.GetFunctionPointerForDelegate(m_HashEmailCandidateEventDelegateCPP);
                    Module1.RegisterCallback(m_pAPIManager, Callback_Type.CBT_HashEmailCandidate_Event_CallBack, p.ToPointer());
                }
                m_HashEmailCandidate += value;
            }
            remove
            {
                m_HashEmailCandidate -= value;
            }

        }

        /// <summary>
        /// Returns void, matching NotifyHashEmailCandidateEvent.
        /// </summary>
        private unsafe delegate void HashEmailCandidateEventDelegateCPP(char* candidate, char* origin);
        private HashEmailCandidateEventDelegateCPP m_HashEmailCandidateEventDelegateCPP;

        #endregion


        /// <summary>
        /// Adds the callback to the managed list before checking for a manager. On a false return,
        /// the callback stays in the list anyway.
        /// </summary>
        [return: MarshalAsAttribute(UnmanagedType.U1)]
        public unsafe bool SomeActionAsync(int i_Param, AsyncOperationCallbackDelegate i_AsyncOperationCallback)
        {
            // Holding the callback in the list keeps it alive while native code may still call
            // through its pointer.
            AsyncOperationCallbacks += i_AsyncOperationCallback;
            // A null callback makes GetFunctionPointerForDelegate throw ArgumentNullException; the
            // add before it does nothing in that case.
            IntPtr p = Marshal.GetFunctionPointerForDelegate(i_AsyncOperationCallback);
            if (m_pAPIManager != null)
            {
                return Module1.SomeActionAsync(m_pAPIManager, i_Param, p.ToPointer());
            }
            return false;
        }
        #endregion

        /// <summary>
        /// A second call finds both native pointers null and does no native work.
        /// </summary>
        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
