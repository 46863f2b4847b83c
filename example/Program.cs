// Uses the wrapper as a caller would, against the engine stand-in in stubs/, then plays the
// engine's part once by calling a callback the wrapper registered.
using System;
using DrateZa;
using DrateZa.Streaming;

unsafe
{
    using var overlay = new DrateZa.DrateZa();
    Console.WriteLine($"StartServer: {overlay.StartServer((a, b, c) => true)}");

    overlay.HotKeyExecEvent += (sender, e) => Console.WriteLine($"HotKeyExecEvent: {e.HotKeyName} down={e.IsDown}");

    int streamId = 0;
    var rtmp = new StreamingRTMPParams { ServerURL = "rtmp://localhost/live", StreamKey = "key" };
    int code = overlay.StartStreaming(rtmp, new StreamingVideoOptions(), new StreamingAudioOptions(), eStreamType.Streaming, ref streamId);
    Console.WriteLine($"StartStreaming: code {code}, stream id {streamId}");
    Console.WriteLine($"SetOverlayShowMode(Visible): {overlay.SetOverlayShowMode(eShowMode.Visible)}");
    Console.WriteLine($"DoCaptureFrame: {overlay.DoCaptureFrame(1, "shot.jpg", 1280, 720)}");
    Console.WriteLine($"StartDraggingWidget(zero handle): {overlay.StartDraggingWidget(IntPtr.Zero)}");

    // The engine's part: a hotkey was pressed.
    var hotKeyPressed = (delegate* unmanaged<char*, byte, byte>)Module1.Callbacks[Callback_Type.CBT_OnHotKeyPressed_Event_CallBack];
    fixed (char* name = "ToggleOverlay")
    {
        hotKeyPressed(name, 1);
    }
}
