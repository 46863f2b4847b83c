/*
 * Tests the streaming, recording, replay and encoder commands and the streaming events.
 * Module1.StartStreamingCode sets the result that StartStreaming returns, and the new stream id
 * comes back through the ref argument. The event tests call each stored callback with native
 * arguments: ids and counters, native enum values, UTF-16 paths and messages passed as char*, and
 * UTF-8 JSON passed as sbyte*. They then check that every field of the event args was converted
 * and placed in order.
 */
using DrateZa.Streaming;
using Xunit;
using EncoderName = Overlay.Streaming.Models.EncoderConfig.EncoderName;

namespace DrateZa.Tests
{
    /// <summary>
    /// Unsafe for function pointers and pinned buffers.
    /// </summary>
    public unsafe class StreamingTests
    {
        [Fact]
        public void Streaming_and_recording_commands_reach_the_engine()
        {
            using var overlay = Engine.Start();
            var rtmp = new StreamingRTMPParams { ServerURL = "rtmp://localhost/live", StreamKey = "key" };
            var video = new StreamingVideoOptions();
            var audio = new StreamingAudioOptions();
            var auth = new StreamingAuthParams { ClientID = "client", OAuthData = "token" };
            var ingest = new StreamingIngestServer { ServerName = "local", ServerUrl = "rtmp://localhost" };
            // StartStreaming must return this code as it is, here 3.
            Module1.StartStreamingCode = 3;

            int fullId = 0, shortId = 0;
            // The full overload forwards auth and ingest. eStreamType.VideoRecorder reaches the
            // engine as StreamType 1.
            Assert.Equal(3, overlay.StartStreaming(rtmp, video, audio, eStreamType.VideoRecorder, ref fullId, auth, ingest));
            // The logged parameter objects are compared with Equals against the objects passed in,
            // in the order rtmp, video, audio, type, auth, ingest.
            Assert.Equal(new object[] { rtmp, video, audio, (StreamType)1, auth, ingest }, Engine.Last("StartStreaming"));
            Assert.Equal(3, overlay.StartStreaming(rtmp, video, audio, eStreamType.Replay, ref shortId));
            // The shorter overload forwards null for auth and ingest. eStreamType.Replay maps to
            // StreamType 2.
            Assert.Equal(new object[] { rtmp, video, audio, (StreamType)2, null, null }, Engine.Last("StartStreaming"));
            // The ref argument receives a nonzero id. The second call's id equals
            // Module1.LastStreamId and differs from the first.
            Assert.NotEqual(0, fullId);
            Assert.Equal(Module1.LastStreamId, shortId);
            Assert.NotEqual(fullId, shortId);

            Assert.True(overlay.StopStreaming(fullId));
            Assert.Equal(new object[] { fullId }, Engine.Last("StopStreaming"));
            Assert.True(overlay.StopVideoRecorder(shortId));
            // StopVideoRecorder is logged under the same StopStreaming name, with the given id.
            Assert.Equal(new object[] { shortId }, Engine.Last("StopStreaming"));
            Assert.True(overlay.SetVideoRecorderSettings_ShowOW(true));
            Assert.Equal(new object[] { true }, Engine.Last("SetVideoRecorderSettings_ShowOW"));

            // Three encoder names, so the test can check both conversion and order.
            Module1.SupportedEncoders = new[] { EncoderName.NVIDIA_NVENC_NEW, EncoderName.INTEL, EncoderName.AMD_AMF };
            // The native encoder names come back as the matching eEncoderName values, in the same
            // order.
            Assert.Equal(new[] { EncoderConfig.eEncoderName.NVIDIA_NVENC_NEW, EncoderConfig.eEncoderName.INTEL, EncoderConfig.eEncoderName.AMD_AMF },
                overlay.StreamingGetSupportedEncoders(true));
            // The argument true passed to StreamingGetSupportedEncoders reaches the engine.
            Assert.Equal(new object[] { true }, Engine.Last("GetSupportedEncoders"));
            overlay.StreamingGetSupportedEncoders();
            // Without an argument, false is sent.
            Assert.Equal(new object[] { false }, Engine.Last("GetSupportedEncoders"));
        }

        /// <summary>
        /// Each event is raised once with distinct values, and every field of its args is then
        /// checked.
        /// </summary>
        [Fact]
        public void Streaming_events_carry_the_engine_arguments()
        {
            using var overlay = Engine.Start();
            StreamingStartEventArgs started = null;
            StreamingStateChangedEventArgs changed = null;
            StreamingStopEventArgs stopped = null;
            StreamingErrorEventArgs error = null, warning = null;
            StreamingSourceImageChangedEventArgs source = null;
            StreamingDropFrameWraningEventArgs drop = null;
            StreamingVideoSplitEventArgs split = null;
            overlay.StreamingStartedEvent += (s, e) => started = e;
            overlay.StreamingStateChangedEvent += (s, e) => changed = e;
            overlay.StreamingStoppedEvent += (s, e) => stopped = e;
            overlay.StreamingErrorEvent += (s, e) => error = e;
            overlay.StreamingWarningEvent += (s, e) => warning = e;
            overlay.StreamingSourceImageChangedEvent += (s, e) => source = e;
            overlay.StreamingDropFrameWarningEvent += (s, e) => drop = e;
            overlay.StreamingVideoFileSpiltEvent += (s, e) => split = e;

            ((delegate* unmanaged<int, StreamType, byte, byte, byte>)Engine.Callback(Callback_Type.CBT_StreamingStarted_Event_CallBack))(4, (StreamType)1, 1, 0);
            // StreamType 1 maps to VideoRecorder. The bytes 1 and 0 become the two flags in order.
            Assert.Equal((4, eStreamType.VideoRecorder, true, false), (started.StreamId, started.StreamType, started.HasTobiiDevice, started.IsWgcCapture));

            ((delegate* unmanaged<int, byte, StreamType, byte>)Engine.Callback(Callback_Type.CBT_StreamingStateChanged_Event_CallBack))(4, 1, (StreamType)2);
            // The paused byte 1 becomes true, and StreamType 2 maps to Replay.
            Assert.Equal((4, true, eStreamType.Replay), (changed.StreamId, changed.Paused, changed.StreamType));

            // The metadata holds é, which UTF-8 stores as two bytes. It decodes back correctly
            // only if the handler reads sbyte* as UTF-8. The path is pinned separately because it
            // is UTF-16.
            fixed (byte* metadata = "{\"m\":\"é\"}"u8, info = "{\"i\":1}"u8, reason = "user"u8)
            fixed (char* path = "C:\\v\\clip.mp4")
            {
                ((delegate* unmanaged<int, uint, ulong, sbyte*, StreamType, byte, sbyte*, char*, sbyte*, byte>)Engine.Callback(Callback_Type.CBT_StreamingStopped_Event_CallBack))
                    (4, 99, 12000, (sbyte*)metadata, (StreamType)1, 1, (sbyte*)info, path, (sbyte*)reason);
            }
            // Process id and duration stay unsigned. The metadata text, including é, comes back
            // whole. The byte 1 becomes Disconnected == true.
            Assert.Equal((4, 99u, 12000ul, "{\"m\":\"é\"}", eStreamType.VideoRecorder, true), (stopped.StreamId, stopped.ProcessId, stopped.VideoDuration, stopped.MetadataJson, stopped.StreamType, stopped.Disconnected));
            // The info JSON and the reason are decoded from UTF-8, and the path from UTF-16.
            Assert.Equal(("{\"i\":1}", "C:\\v\\clip.mp4", "user"), (stopped.VideoInfoJson, stopped.FilePath, stopped.Reason));

            // Error and warning get the same two strings in swapped order, so a mix-up between the
            // message and the sub-message would show.
            fixed (char* message = "encoder failed", sub = "nvenc")
            {
                ((delegate* unmanaged<int, uint, char*, char*, StreamType, byte>)Engine.Callback(Callback_Type.CBT_StreamingError_Event_CallBack))(4, 77, message, sub, (StreamType)0);
                ((delegate* unmanaged<int, uint, char*, char*, StreamType, byte>)Engine.Callback(Callback_Type.CBT_StreamingWarning_Event_CallBack))(5, 78, sub, message, (StreamType)1);
            }
            // The first string is ErrorMessage and the second SubErrorMessage. StreamType 0 maps
            // to Streaming.
            Assert.Equal((4, 77u, "encoder failed", "nvenc", eStreamType.Streaming), (error.StreamId, error.ProcessId, error.ErrorMessage, error.SubErrorMessage, error.StreamType));
            // The warning uses StreamingErrorEventArgs too, with the same field order.
            Assert.Equal((5, 78u, "nvenc", "encoder failed", eStreamType.VideoRecorder), (warning.StreamId, warning.ProcessId, warning.ErrorMessage, warning.SubErrorMessage, warning.StreamType));

            ((delegate* unmanaged<int, StreamLiveSourceType, StreamLiveSourceType, StreamType, byte>)Engine.Callback(Callback_Type.CBT_StreamingSourceImageChanged_Event_CallBack))(4, (StreamLiveSourceType)0, (StreamLiveSourceType)2, (StreamType)1);
            // Source value 0 maps to Game and 2 maps to Image.
            Assert.Equal((4, eStreamImageSourceType.Game, eStreamImageSourceType.Image, eStreamType.VideoRecorder), (source.StreamId, source.OldSource, source.NewSource, source.StreamType));

            ((delegate* unmanaged<int, uint, uint, uint, byte>)Engine.Callback(Callback_Type.CBT_StreamingDropFrame_Event_CallBack))(4, 30, 600, 5);
            // The three unsigned counters arrive in the order dropped, submitted, timeout.
            Assert.Equal((4, 30u, 600u, 5u), (drop.StreamId, drop.DroppedFrames, drop.SumbitFrames, drop.DropFrameTimeoutInSec));

            // The two file names are UTF-16 and the metadata is UTF-8, so they need separate fixed
            // statements.
            fixed (char* file = "part1.mp4", next = "part2.mp4")
            fixed (byte* metadata = "{\"s\":2}"u8)
            {
                ((delegate* unmanaged<int, char*, ulong, int, char*, ulong, ulong, sbyte*, byte>)Engine.Callback(Callback_Type.CBT_StreamingVideoFileSplit_Event_CallBack))
                    (4, file, 60000, 2, next, 30000, 1700000000000, (sbyte*)metadata);
            }
            // StreamId is read both through the split type and through its StreamingEventArgs
            // base. The two reads would differ if the derived type declared its own StreamId and
            // only that one were set.
            Assert.Equal((4, 4, "part1.mp4", 60000ul, 2, "part2.mp4"), (split.StreamId, ((StreamingEventArgs)split).StreamId, split.FilePath, split.VideoDurationFromStart, split.Count, split.NextFilePath));
            // The 64-bit duration and epoch values survive without truncation.
            Assert.Equal((30000ul, 1700000000000ul, "{\"s\":2}"), (split.SplitVideoDuration, split.LastFramePTSEpoch, split.MetadataJson));
        }

        [Fact]
        public void Replay_capture_commands_and_events()
        {
            using var overlay = Engine.Start();
            // Duration 3000 is logged as 3000u, and the metadata JSON is forwarded.
            Assert.True(overlay.StartCaptureReplay(6, "replay.mp4", 3000, "{\"tag\":1}"));
            Assert.Equal(new object[] { 6, "replay.mp4", 3000u, "{\"tag\":1}" }, Engine.Last("StartCaptureReplay"));
            // The overload without metadata forwards null.
            Assert.True(overlay.StartCaptureReplay(6, "replay2.mp4", 500));
            Assert.Equal(new object[] { 6, "replay2.mp4", 500u, null }, Engine.Last("StartCaptureReplay"));
            Assert.True(overlay.StopCaptureReplay(6));
            Assert.Equal(new object[] { 6 }, Engine.Last("StopCaptureReplay"));

            StreamingReplayCacheFullyArmedEventArgs armed = null;
            StreamingReplayCaptureStartEventArgs start = null;
            StreamingReplayCaptureStopEventArgs stop = null;
            StreamingReplayCaptureErrorEventArgs error = null;
            overlay.StreamingReplayCacheFullyArmedEvent += (s, e) => armed = e;
            overlay.StreamingReplayCaptureStartEvent += (s, e) => start = e;
            overlay.StreamingReplayCaptureStopEvent += (s, e) => stop = e;
            overlay.StreamingReplayCaptureErrorEvent += (s, e) => error = e;

            ((delegate* unmanaged<int, byte>)Engine.Callback(Callback_Type.CBT_StreamingFullyPopulatedBuffer_Event_CallBack))(6);
            ((delegate* unmanaged<int, byte>)Engine.Callback(Callback_Type.CBT_StreamingReplayCaptureStarted_Event_CallBack))(7);
            // The file name and message are UTF-16, and the info and metadata JSON are UTF-8, so
            // each group is pinned by its own fixed statement.
            fixed (char* file = "replay.mp4", message = "disk full")
            fixed (byte* info = "{\"i\":2}"u8, metadata = "{\"tag\":1}"u8)
            {
                ((delegate* unmanaged<int, char*, ulong, long, byte, sbyte*, sbyte*, byte>)Engine.Callback(Callback_Type.CBT_StreamingReplayCaptureStopped_Event_CallBack))
                    (8, file, 3000, 1700000000, 1, (sbyte*)info, (sbyte*)metadata);
                ((delegate* unmanaged<int, char*, byte>)Engine.Callback(Callback_Type.CBT_StreamingReplayCaptureError_Event_CallBack))(9, message);
            }

            // Each replay event gets a different id (6 to 9), so a callback wired to the wrong
            // event would fail here.
            Assert.Equal(6, armed.StreamId);
            Assert.Equal(7, start.StreamId);
            // The duration stays ulong, the start time is a long, and the final byte 1 is exposed
            // as the long 1L.
            Assert.Equal((8, "replay.mp4", 3000ul, 1700000000L, 1L), (stop.StreamId, stop.FilePath, stop.VideoDuration, stop.VideoStartTime, stop.HasTobiiReplay));
            // Both JSON payloads are decoded from UTF-8.
            Assert.Equal(("{\"i\":2}", "{\"tag\":1}"), (stop.VideoInfoJson, stop.MetadataJson));
            // The error text is copied from the pinned UTF-16 message.
            Assert.Equal((9, "disk full"), (error.StreamId, error.ErrorMessage));
        }
    }
}
