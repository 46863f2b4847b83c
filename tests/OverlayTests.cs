/*
 * Checks the overlay-control commands and events of DrateZa against Module1. Each command runs on
 * a started overlay, and the test compares the arguments Module1 logged for it, which shows how
 * managed enums become native values. Next, handlers are attached to the events. The unmanaged
 * entries Module1 stored in its Callbacks table are then called directly through function
 * pointers, and the test checks the converted arguments each event received. Subscribing to an
 * event is what registers its callback, so every handler is attached before Engine.Callback looks
 * up that callback type.
 */
using System;
using Xunit;

namespace DrateZa.Tests
{
    /// <summary>
    /// Marked unsafe for the unmanaged function pointers and the fixed char pointers passed to the
    /// raw callbacks.
    /// </summary>
    public unsafe class OverlayTests
    {
        [Fact]
        public void Overlay_modes_and_input_commands_and_events()
        {
            // Start clears the log after StartServer, so Engine.Last sees only the calls below.
            // The using disposes the overlay, which logs APIManager_destroy and empties
            // Module1.Callbacks.
            using var overlay = Engine.Start();
            Assert.True(overlay.SetOverlayControlMode(eControlMode.Overlay));
            // eControlMode.Overlay must reach the engine as native value 1. Last returns the
            // newest call with that name, so each check follows its own command.
            Assert.Equal(new object[] { (OVERLAY_CONTROL_MODE)1 }, Engine.Last("SetControlMode"));
            Assert.True(overlay.ToggleControlMode());
            // A command without parameters logs an empty argument array. Last already fails if the
            // call was never logged, so this checks both that the call arrived and that it had no
            // arguments.
            Assert.Empty(Engine.Last("ToggleControlMode"));
            Assert.True(overlay.SetOverlayShowMode(eShowMode.Visible));
            Assert.Equal(new object[] { (OVERLAY_SHOW_MODE)1 }, Engine.Last("SetShowMode"));
            Assert.True(overlay.SetHotkeysEnabled(false));
            Assert.Equal(new object[] { false }, Engine.Last("SetHotKeysEnabled"));
            Assert.True(overlay.ClearAllHotKeys());
            Assert.Empty(Engine.Last("ClearAllHotKeys"));
            // Key code 65, value 2 and the flag arrive unchanged and in the same order.
            Assert.True(overlay.SimulateKeysInClient(65, 2, true));
            Assert.Equal(new object[] { 65, 2, true }, Engine.Last("SimulateKeysInClient"));
            Assert.True(overlay.SetLaunchUrlEnabled(true));
            Assert.Equal(new object[] { true }, Engine.Last("SetLaunchUrlEnabled"));

            // Each handler stores its event args here. A value left null means the event was never
            // raised, and the asserts below then fail on it.
            HotKeyEventArgs hotKey = null;
            TouchControlEventArgs touch = null;
            ControlModeEventArgs mode = null;
            LaunchUrlEventArgs url = null;
            // The blocked-feature event is only counted, because its arguments are not checked.
            int blocked = 0;
            ForegroundChangedEventArgs foreground = null;
            overlay.HotKeyExecEvent += (s, e) => hotKey = e;
            overlay.TouchControlEvent += (s, e) => touch = e;
            overlay.ControlModeEvent += (s, e) => mode = e;
            overlay.LaunchUrlEvent += (s, e) => url = e;
            overlay.InGameBlockedFeatureEvent += (s, e) => blocked++;
            overlay.ForegroundChanged += (s, e) => foreground = e;

            // fixed pins both strings so their char pointers stay valid during the calls. The
            // asserts run after the block ends, so the handlers must have copied the text into
            // managed strings.
            fixed (char* name = "ToggleOverlay", link = "https://localhost/help")
            {
                ((delegate* unmanaged<char*, byte, byte>)Engine.Callback(Callback_Type.CBT_OnHotKeyPressed_Event_CallBack))(name, 1);
                ((delegate* unmanaged<char*, byte>)Engine.Callback(Callback_Type.CBT_LaunchUrl_Event_CallBack))(link);
            }
            ((delegate* unmanaged<byte, byte, byte>)Engine.Callback(Callback_Type.CBT_TouchControl_Event_CallBack))(1, 0);
            ((delegate* unmanaged<eControlMode, byte>)Engine.Callback(Callback_Type.CBT_ControlMode_Event_CallBack))(eControlMode.Overlay);
            ((delegate* unmanaged<byte>)Engine.Callback(Callback_Type.CBT_InGameBlockedFeature_Event_CallBack))();
            ((delegate* unmanaged<byte, byte, byte>)Engine.Callback(Callback_Type.CBT_ForegroundChanged_Event_CallBack))(0, 1);

            // The byte 1 passed with the hotkey name becomes IsDown == true.
            Assert.Equal(("ToggleOverlay", true), (hotKey.HotKeyName, hotKey.IsDown));
            // Touch bytes (1, 0) map in order to TouchControlVisible and SkinChangeRequested.
            Assert.Equal((true, false), (touch.TouchControlVisible, touch.SkinChangeRequested));
            Assert.Equal(eControlMode.Overlay, mode.ControlMode);
            // The property name UrlToLuanch is used as declared.
            Assert.Equal("https://localhost/help", url.UrlToLuanch);
            Assert.Equal(1, blocked);
            // Bytes (0, 1) map in order: IsInForeground comes from the first and GameInFocus from
            // the second.
            Assert.Equal((false, true), (foreground.IsInForeground, foreground.GameInFocus));
        }

        /// <summary>
        /// Covers the FPS query, the FPS counter commands and the frame, resolution and
        /// error-notification events.
        /// </summary>
        [Fact]
        public void Fps_and_rendering_commands_and_events()
        {
            using var overlay = Engine.Start();
            // Set after Start, so GetGameFPS reads the current Module1 value on each call rather
            // than a value captured at startup.
            Module1.GameFPS = 144;
            Assert.Equal(144, overlay.GetGameFPS());
            Assert.True(overlay.SetFPSCounterDisplay(eFPSCounterDisplay.TopRight));
            // eFPSCounterDisplay.TopRight must reach the engine as native value 2.
            Assert.Equal(new object[] { (FPSCounterDisplay)2 }, Engine.Last("SetFpsDisplay"));
            Assert.True(overlay.UpdateOverlayFPSScale(1.5f));
            Assert.Equal(new object[] { 1.5f }, Engine.Last("UpdateOverlayFPSScale"));
            // Negative offsets pass through as signed ints.
            Assert.True(overlay.UpdateOverlayFPSOffset(-10, 20));
            Assert.Equal(new object[] { -10, 20 }, Engine.Last("UpdateOverlayFPSOffset"));

            FPSMajorChangedEventArgs fps = null;
            FrameRenderEventArgs render = null;
            ResolutionChangeEventArgs resolution = null;
            ErrorNotificationsEventArgs notification = null;
            overlay.FPSMajorChangedEvent += (s, e) => fps = e;
            overlay.FrameRenderEvent += (s, e) => render = e;
            overlay.ResolutionChangeEvent += (s, e) => resolution = e;
            overlay.ErrorNotificationsEvent += (s, e) => notification = e;

            ((delegate* unmanaged<uint, FPS_MONITOR_STATE, int, int, int, byte>)Engine.Callback(Callback_Type.CBT_OnGameFPSStateChanged_Event_CallBack))(42, (FPS_MONITOR_STATE)1, 30, 55, 40);
            ((delegate* unmanaged<FRAME_RENDER_STATE, FRAME_RENDERER_TYPE, byte>)Engine.Callback(Callback_Type.CBT_FrameRender_Event_CallBack))((FRAME_RENDER_STATE)1, (FRAME_RENDERER_TYPE)3);
            // The native struct lives on the stack and is passed by address. Its window and
            // monitor pointers carry raw values that the event must return as IntPtr.
            var args = new OWResolutionChangesArgs { fullscreen = true, width = 2560, height = 1440, window = (HWND__*)0x1234, monitor = (void*)0x99 };
            ((delegate* unmanaged<OWResolutionChangesArgs*, byte>)Engine.Callback(Callback_Type.CBT_OnResolutionChange_Event_CallBack))(&args);
            // Both strings stay pinned only for the call, so the notification args must hold
            // copies.
            fixed (char* subsystem = "d3d11", message = "device lost")
            {
                ((delegate* unmanaged<int, char*, char*, byte>)Engine.Callback(Callback_Type.CBT_ErrorNotification_Event_CallBack))(12, subsystem, message);
            }

            // FPS monitor state 1 maps to eFPSStateEvent.Drop. The three ints are the current,
            // average and short-average FPS, in that order.
            Assert.Equal((42, eFPSStateEvent.Drop, 30, 55, 40), (fps.PID, fps.Status, fps.FPS, fps.AverageFPS, fps.ShortAverageFPS));
            // Render state 1 maps to Stopped, and renderer type 3 maps to D3D12.
            Assert.Equal((eFrameRenderEvent.Stopped, eFrameRendererType.D3D12), (render.Status, render.Type));
            // Width and height stay unsigned, and the pointers 0x1234 and 0x99 come back as IntPtr
            // with the same values.
            Assert.Equal((true, 2560u, 1440u, (IntPtr)0x1234, (IntPtr)0x99), (resolution.IsFullscreen, resolution.Width, resolution.Height, resolution.GameWindow, resolution.WindowMonitor));
            // The error id 12 and both texts arrive in the order the callback received them.
            Assert.Equal((12, "d3d11", "device lost"), (notification.EId, notification.SubSystem, notification.Message));
        }
    }
}
