/*
 * Tests that an overlay from Engine.Start passes widget, gesture and foreground-window commands to
 * the engine with converted arguments, and that engine callbacks raise the matching managed
 * events. The first test calls each command and compares the arguments that Engine.Last reports
 * under that command's name. The second test takes raw callback pointers from Engine.Callback,
 * calls them as unmanaged function pointers, and checks the event args captured by handlers. Each
 * test disposes its overlay through using.
 */
using System;
using Xunit;

namespace DrateZa.Tests
{
    /// <summary>
    /// unsafe is required for the function-pointer casts and the HWND__* pointer in the second
    /// test.
    /// </summary>
    public unsafe class WidgetTests
    {
        [Fact]
        public void Widget_commands_reach_the_engine_for_their_window()
        {
            using var overlay = Engine.Start();
            var window = (IntPtr)0x2040;
            Assert.True(overlay.StartDraggingWidget(window));
            // The overload without a direction is expected to send drag mode 0, while the Vertical
            // direction maps to mode 2 on the next call.
            Assert.Equal(new object[] { window, (WidgetDragMode)0 }, Engine.Last("StartDraggingWidget"));
            Assert.True(overlay.StartDraggingWidget(window, eWidgetDragDirection.Vertical));
            Assert.Equal(new object[] { window, (WidgetDragMode)2 }, Engine.Last("StartDraggingWidget"));
            Assert.True(overlay.RequestOverlayWidgetFocus(window));
            Assert.Equal(new object[] { window }, Engine.Last("RequestOverlayWidgetFocus"));
            Assert.True(overlay.ReleaseFocusedWidget());
            Assert.Empty(Engine.Last("ReleaseFocusedWidget"));
            Assert.True(overlay.OnWidgetClosed(window));
            Assert.Equal(new object[] { window }, Engine.Last("OnWidgetClosed"));
            Assert.True(overlay.DisableInGameWidgetRendering(window, true));
            Assert.Equal(new object[] { window, true }, Engine.Last("DisableInGameWidgetRendering"));
            // GetVisibleWidgets is expected to return what was assigned to Module1.VisibleWidgets,
            // here 3.
            Module1.VisibleWidgets = 3;
            Assert.Equal(3, overlay.GetVisibleWidgets());
            Assert.True(overlay.StartGesture(eGestureType.Swipe, 500, true));
            // Swipe is expected to arrive as GESTURE_TYPE 1, and the duration 500 as an unsigned
            // value.
            Assert.Equal(new object[] { (GESTURE_TYPE)1, 500u, true }, Engine.Last("StartGesture"));
            Assert.True(overlay.EnableLockSetForegroundWindow(true));
            Assert.Equal(new object[] { true }, Engine.Last("EnableLockSetForegroundWindow"));
            // These two are static calls on DrateZa rather than overlay methods, but they are
            // still checked through Engine.Last.
            DrateZa.DisableSetForegroundWindowBlock(true);
            Assert.Equal(new object[] { true }, Engine.Last("DisableSetForegroundWindowBlock"));
            DrateZa.GameIsExecuting(false);
            Assert.Equal(new object[] { false }, Engine.Last("GameIsExecuting"));

            var props = new sWidgetProperties { style = eWidgetStyle.Draggable | eWidgetStyle.Resizable, shadowBorder = 4, vkKeyToIgnore = new[] { 0x1B } };
            var read = new sWidgetProperties();
            // Reading fails before any set, and after setting, handle 0x3000 still fails, so
            // properties are kept per window handle.
            Assert.False(overlay.GetWidgetProperties(window, ref read));
            Assert.True(overlay.SetWidgetProperties(window, props));
            Assert.False(overlay.GetWidgetProperties((IntPtr)0x3000, ref read));
            Assert.True(overlay.GetWidgetProperties(window, ref read));
            // The round trip keeps the style flags, shadow border 4 and the first ignored key
            // 0x1B.
            Assert.Equal((eWidgetStyle.Draggable | eWidgetStyle.Resizable, 4, 0x1B), (read.style, read.shadowBorder, read.vkKeyToIgnore[0]));
        }

        [Fact]
        public void Widget_and_launcher_events()
        {
            using var overlay = Engine.Start();
            WidgetDragEndEventArgs dragged = null;
            ExclusiveModeChangedEventArgs exclusive = null;
            LauncherWindowUpdateEventArgs launcher = null;
            // Each handler stores its args so the assertions can run after the callbacks return.
            overlay.WidgetEndDraggingEvent += (s, e) => dragged = e;
            overlay.ExclusiveModeChanged += (s, e) => exclusive = e;
            overlay.LauncerWindowUpdatedEvent += (s, e) => launcher = e;

            ((delegate* unmanaged<HWND__*, byte, byte>)Engine.Callback(Callback_Type.CBT_WidgetEndDraging_CallBack_Event))((HWND__*)0x2040, 1);
            ((delegate* unmanaged<byte, uint, ulong, void>)Engine.Callback(Callback_Type.CBT_WidgetExclusiveModeChanged_CallBack_Event))(1, 0x2040, 0x80000000UL);
            // The rect is passed by value, and the launcher event should expose the same four
            // coordinates.
            var rect = new tagRECT { left = 10, top = 20, right = 810, bottom = 620 };
            ((delegate* unmanaged<int, byte, tagRECT, uint, LauncherWindowUpdateType, void>)Engine.Callback(Callback_Type.CBT_LauncerUpdatedWindow_Event_CallBack))(42, 1, rect, 0x5000, (LauncherWindowUpdateType)1);

            // Byte 1 is expected to become Resized true, and the pointer 0x2040 a uint handle.
            Assert.Equal((0x2040u, true), (dragged.Handle, dragged.Resized));
            Assert.Equal((true, 0x2040u, 0x80000000UL), (exclusive.Exclusive, exclusive.WindowHandle, exclusive.WidgetStyle));
            // Update type 1 is expected to map to Changed, and byte 1 to IsInFocus true.
            Assert.Equal((42, true, 0x5000u, eLauncharWindowUpdateType.Changed), (launcher.PrcoessId, launcher.IsInFocus, launcher.WindowHandle, launcher.UpdateType));
            Assert.Equal((10, 20, 810, 620), (launcher.WinodwRect.left, launcher.WinodwRect.top, launcher.WinodwRect.right, launcher.WinodwRect.bottom));
        }
    }
}
