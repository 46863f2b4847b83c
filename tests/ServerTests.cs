/*
 * Tests the lifecycle and the guards of DrateZa. Before StartServer, every command returns false,
 * -1 or null, and nothing reaches Module1's log or callback table. StartServer logs
 * APIManager_create and publishes a start-overlay callback that calls the managed delegate.
 * Dispose destroys the API manager, empties the callback table and clears that pointer, and a
 * second Dispose logs nothing. The tests also cover the zero-handle guard on widget calls and the
 * rule that an event registers its native callback only once, however many handlers it gets.
 */
using System;
using Xunit;

namespace DrateZa.Tests
{
    /// <summary>
    /// Unsafe for the function pointers taken from Module1.
    /// </summary>
    public unsafe class ServerTests
    {
        [Fact]
        public void StartServer_joins_the_engine_and_Dispose_destroys_it()
        {
            // New does not call StartServer, so the overlay is not yet joined to the engine.
            var overlay = Engine.New();
            Assert.False(overlay.ToggleControlMode());

            int sum = 0;
            // The delegate returns false, so the start-overlay callback should report 0.
            Assert.True(overlay.StartServer((a, b, c) => { sum = a + b + c; return false; }));
            Assert.True(overlay.ToggleControlMode());
            Assert.Contains(Module1.Log, c => c.Name == "APIManager_create");

            // StartServer stored this pointer. It calls the delegate passed to StartServer.
            var startOverlay = (delegate* unmanaged<int, int, int, byte>)Module1.StartOverlayCallback;
            // With arguments 1, 2, 3, the delegate sets sum to 6 and returns false, which reaches
            // the native caller as 0.
            Assert.Equal(0, startOverlay(1, 2, 3));
            Assert.Equal(6, sum);

            // StopServer is logged, but the commands below still succeed, so StopServer does not
            // disconnect the overlay the way Dispose does.
            overlay.StopServer();
            Assert.Contains(Module1.Log, c => c.Name == "StopServer");
            // IsLGSInstalled reads this value at call time.
            Module1.LGSInstalled = true;
            Assert.True(overlay.IsLGSInstalled());
            // eCrashType.StackOverflow reaches the engine as CrashType 1.
            Assert.True(overlay.GenerateCrash(eCrashType.StackOverflow));
            Assert.Equal(new object[] { (CrashType)1 }, Engine.Last("SimulateCrash"));

            // Subscribing registers a callback, so the check after Dispose shows that Dispose
            // removes it.
            overlay.HotKeyExecEvent += (s, e) => { };
            Assert.NotEmpty(Module1.Callbacks);
            overlay.Dispose();
            // APIManager_destroy is logged with the argument 1u.
            Assert.Equal(new object[] { 1u }, Engine.Last("APIManager_destroy"));
            Assert.Contains(Module1.Log, c => c.Name == "DestroyServer");
            Assert.Empty(Module1.Callbacks);
            // Dispose also clears the start-overlay pointer.
            Assert.Equal(IntPtr.Zero, Module1.StartOverlayCallback);

            // Counting the log entries shows that the second Dispose makes no engine calls.
            int destroyed = Module1.Log.Count;
            overlay.Dispose();
            Assert.Equal(destroyed, Module1.Log.Count);
        }

        [Fact]
        public void Before_StartServer_every_command_fails_without_reaching_the_engine()
        {
            // Engine.New only. Disposing an overlay that never started must not fail either.
            using var overlay = Engine.New();
            int id = 0;
            var props = new sWidgetProperties();
            // A nonzero handle, so each failure below comes from the missing StartServer and not
            // from the zero-handle guard.
            var window = (IntPtr)7;

            Assert.False(overlay.GenerateCrash(eCrashType.Abort));
            // StartStreaming reports -1 here, even when given null parameters, and sets no stream
            // id.
            Assert.Equal(-1, overlay.StartStreaming(null, null, null, eStreamType.Streaming, ref id));
            Assert.False(overlay.StopStreaming(1));
            Assert.Null(overlay.StreamingGetSupportedEncoders());
            Assert.False(overlay.StartCaptureReplay(1, "r.mp4", 10));
            Assert.False(overlay.StopCaptureReplay(1));
            Assert.False(overlay.ProcessRequest(1, eProcessRequest.Inject));
            // It returns void, so only the empty log at the end shows it made no call.
            overlay.SearchAltHashCommand(true);
            Assert.False(overlay.SetOverlayControlMode(eControlMode.Overlay));
            Assert.False(overlay.ToggleControlMode());
            Assert.False(overlay.SetOverlayShowMode(eShowMode.Visible));
            Assert.False(overlay.DoCaptureFrame(1, "a.jpg", 1, 1));
            Assert.Equal(-1, overlay.GetGameFPS());
            Assert.Equal(-1, overlay.GetVisibleWidgets());
            Assert.False(overlay.SetVideoRecorderSettings_ShowOW(true));
            Assert.False(overlay.StopVideoRecorder(1));
            Assert.False(overlay.SetLaunchUrlEnabled(true));
            Assert.False(overlay.SetFPSCounterDisplay(eFPSCounterDisplay.TopLeft));
            Assert.False(overlay.UpdateOverlayFPSScale(1));
            Assert.False(overlay.UpdateOverlayFPSOffset(1, 1));
            Assert.False(overlay.ReleaseFocusedWidget());
            Assert.False(overlay.StartDraggingWidget(window));
            Assert.False(overlay.RequestOverlayWidgetFocus(window));
            Assert.False(overlay.OnWidgetClosed(window));
            Assert.False(overlay.SetWidgetProperties(window, props));
            Assert.False(overlay.GetWidgetProperties(window, ref props));
            Assert.False(overlay.DisableInGameWidgetRendering(window, true));
            Assert.False(overlay.StartGesture(eGestureType.Swipe, 1, true));
            Assert.False(overlay.EnableLockSetForegroundWindow(true));
            Assert.False(overlay.SimulateKeysInClient(1, 1, true));
            Assert.False(overlay.ClearAllHotKeys());
            Assert.False(overlay.SetHotkeysEnabled(true));
            Assert.False(overlay.InjectInGamePlugin("a.dll", "a64.dll", 1, null, false));
            Assert.False(overlay.SomeActionAsync(1, (p, s) => { }));
            // A subscription before StartServer must not register a callback.
            overlay.HotKeyExecEvent += (s, e) => { };

            // None of the calls above logged anything, and no callback was registered.
            Assert.Empty(Module1.Log);
            Assert.Empty(Module1.Callbacks);
        }

        [Fact]
        public void A_zero_window_handle_is_refused_before_the_engine()
        {
            // Started, so the zero handle alone has to cause each refusal.
            using var overlay = Engine.Start();
            var props = new sWidgetProperties();

            Assert.False(overlay.StartDraggingWidget(IntPtr.Zero));
            // The overload that takes a drag direction has the same guard.
            Assert.False(overlay.StartDraggingWidget(IntPtr.Zero, eWidgetDragDirection.Vertical));
            Assert.False(overlay.RequestOverlayWidgetFocus(IntPtr.Zero));
            Assert.False(overlay.SetWidgetProperties(IntPtr.Zero, props));
            Assert.False(overlay.GetWidgetProperties(IntPtr.Zero, ref props));
            // Start cleared the log, so an empty log means no call reached the engine.
            Assert.Empty(Module1.Log);
        }

        [Fact]
        public void An_event_registers_once_and_calls_every_subscriber_until_removed()
        {
            // Tests registration once per event and multicast dispatch to each handler.
            using var overlay = Engine.Start();
            int first = 0, second = 0;
            // Kept in a variable so the same delegate can be removed later.
            EventHandler<HotKeyEventArgs> firstHandler = (s, e) => first++;
            overlay.HotKeyExecEvent += firstHandler;
            overlay.HotKeyExecEvent += (s, e) => second++;
            // The second handler must not register the native callback again.
            Assert.Single(Module1.Log, c => c.Name == "RegisterCallback");

            var hotKey = (delegate* unmanaged<char*, byte, byte>)Engine.Callback(Callback_Type.CBT_OnHotKeyPressed_Event_CallBack);
            // A null hotkey name is accepted, and the callback returns 1.
            Assert.Equal(1, hotKey(null, 1));
            // One handler is removed. The registration stays in place for the remaining handler.
            overlay.HotKeyExecEvent -= firstHandler;
            hotKey(null, 0);

            // first ran only for the raise before its removal. second ran for both raises.
            Assert.Equal(1, first);
            Assert.Equal(2, second);
        }
    }
}
