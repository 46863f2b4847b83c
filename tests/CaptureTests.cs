/*
 * Exercises the capture parts of DrateZa against the recording engine. Commands are checked
 * against the arguments Engine.Last reports for them. Engine callbacks are called by hand through
 * unmanaged function pointers taken from Engine.Callback, and then the raised event args are
 * inspected. Bools cross as bytes, 1 for true and 0 for false.
 */
using Xunit;

namespace DrateZa.Tests
{
    public unsafe class CaptureTests
    {
        [Fact]
        public void Screenshot_and_gif_commands_and_events()
        {
            using var overlay = Engine.Start();
            Assert.True(overlay.DoCaptureFrame(2, "shot.png", 640, 480, false, eCaptureImageFileFormat.FORMAT_PNG));
            // FORMAT_PNG is expected to arrive as (CAPTURE_FRAME_FORMAT)1.
            Assert.Equal(new object[] { 2u, "shot.png", 640u, 480u, false, (CAPTURE_FRAME_FORMAT)1 }, Engine.Last("DoCaptureFrame"));
            Assert.True(overlay.DoCaptureFrame(3, "shot.jpg", 320, 200));
            // The four-argument overload is expected to send true for keeping the aspect ratio and
            // format 0.
            Assert.Equal(new object[] { 3u, "shot.jpg", 320u, 200u, true, (CAPTURE_FRAME_FORMAT)0 }, Engine.Last("DoCaptureFrame"));

            CaptureImageReadyEventArgs image = null;
            CaptureSnapshotReadyEventArgs snapshot = null;
            CaptureGifResultEventArgs gif = null;
            GifResultEventArgs gifStart = null;
            overlay.CaptureImageReadyEvent += (s, e) => image = e;
            overlay.CaptureSnapshotInMemReadyEvent += (s, e) => snapshot = e;
            overlay.CaptureGifResultEvent += (s, e) => gif = e;
            overlay.StartRecordGifResultEvent += (s, e) => gifStart = e;

            byte[] pixels = { 1, 2, 3, 4 };
            // fixed pins the strings and the array so the raw pointers stay valid for the calls.
            fixed (char* file = "shot.png", gifFile = "clip.gif", failure = "no frames")
            fixed (byte* data = pixels)
            {
                ((delegate* unmanaged<uint, byte, CAPTURE_FRAME_FORMAT, char*, byte>)Engine.Callback(Callback_Type.CBT_CaptureImageReady_Event_CallBack))(2, 1, (CAPTURE_FRAME_FORMAT)1, file);
                ((delegate* unmanaged<byte, int, byte*, uint, byte>)Engine.Callback(Callback_Type.CBT_CaptureSnapshotInMemoryReady_Event_CallBack))(1, 5, data, 3);
                ((delegate* unmanaged<uint, byte, char*, ulong, char*, byte>)Engine.Callback(Callback_Type.CBT_CaptureGifResult_Event_CallBack))(6, 1, gifFile, 2500, null);
                ((delegate* unmanaged<uint, byte, char*, byte>)Engine.Callback(Callback_Type.CBT_StartRecordGif_Event_CallBack))(7, 0, failure);
            }
            // Changed after the callback returned, yet the check below still expects 1, showing
            // that Data was copied rather than aliased, and only the 3 bytes the callback was told
            // about.
            pixels[0] = 9;

            Assert.Equal((2u, true, eCaptureImageFileFormat.FORMAT_PNG, "shot.png"), (image.Id, image.IsSucceded, image.FileFormat, image.FileName));
            Assert.Equal((true, 5), (snapshot.IsSucceded, snapshot.ID));
            Assert.Equal(new byte[] { 1, 2, 3 }, snapshot.Data);
            Assert.Equal((6u, true, "clip.gif", 2500ul, (string)null), (gif.Id, gif.IsSucceded, gif.FileName, gif.VideoDuration, gif.Error));
            Assert.Equal((7u, false, "no frames"), (gifStart.Id, gifStart.IsSucceded, gifStart.Error));
        }

        [Fact]
        public void Snapshot_data_is_null_without_a_buffer_or_bytes()
        {
            using var overlay = Engine.Start();
            CaptureSnapshotReadyEventArgs snapshot = null;
            overlay.CaptureSnapshotInMemReadyEvent += (s, e) => snapshot = e;
            var ready = (delegate* unmanaged<byte, int, byte*, uint, byte>)Engine.Callback(Callback_Type.CBT_CaptureSnapshotInMemoryReady_Event_CallBack);

            // A null buffer gives null Data even though a size of 16 is passed.
            ready(0, 1, null, 16);
            Assert.Equal((false, 1, (byte[])null), (snapshot.IsSucceded, snapshot.ID, snapshot.Data));
            byte pixel = 1;
            // A real buffer with a size of 0 also gives null, not an empty array.
            ready(1, 2, &pixel, 0);
            Assert.Equal((2, (byte[])null), (snapshot.ID, snapshot.Data));
        }
    }
}
