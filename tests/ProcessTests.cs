/*
 * Tests the process request command and the four process events. A native OWProcessInfo is built
 * on the stack from pinned strings and a pinned parent-id array, then passed by pointer to the
 * state-changed and unknown-process callbacks. All assertions run after the pins are released, so
 * the event args must hold managed copies of every field.
 */
using Xunit;

namespace DrateZa.Tests
{
    /// <summary>
    /// Unsafe for fixed pointers, the native struct and function pointers.
    /// </summary>
    public unsafe class ProcessTests
    {
        [Fact]
        public void Process_request_and_process_events()
        {
            using var overlay = Engine.Start();
            // eProcessRequest.Eject reaches the engine as native value 1. The process id is logged
            // as uint 42u.
            Assert.True(overlay.ProcessRequest(42, eProcessRequest.Eject));
            Assert.Equal(new object[] { 42u, (PROCESS_REQUEST)1 }, Engine.Last("RequestProcess"));

            ProcessStateChangedEventArgs changed = null;
            ProcessEventArgs unknown = null;
            AgentEventArgs agent = null;
            GameConnectedEventArgs connected = null;
            overlay.ProcessStateChanged += (s, e) => changed = e;
            overlay.UnknownProcessFound += (s, e) => unknown = e;
            overlay.AgentEvent += (s, e) => agent = e;
            overlay.OverlayClientConnctedEvent += (s, e) => connected = e;

            // The two parent ids are pinned by the second fixed statement and read through the
            // struct pointer.
            uint[] tree = { 4, 1 };
            fixed (char* name = "game.exe", commandLine = "game.exe -windowed", modules = "d3d11.dll;xinput.dll")
            fixed (uint* parents = tree)
            {
                // Each field gets a distinct value so that a swapped mapping would show.
                // parent_process_tree_size 2 tells the handler how many parent ids to read.
                var native = new OWProcessInfo
                {
                    process_id = 42, process_name = name, process_command_line = commandLine, renderer = 2,
                    is_admin = true, is_64bit = true, is_ow_injected = false, parent_process_tree = parents, parent_process_tree_size = 2,
                    modules = modules, creation_time = 133000000000000000, disable_full_screen_optimization = true, detection_source = 2,
                    exit_code = 259, is_oopo = true, oopo_crash_count = 3, is_app = false, window_handle = 0x10020,
                };
                ((delegate* unmanaged<OWProcessInfo*, PROCESS_STATE, uint, byte>)Engine.Callback(Callback_Type.CBT_ProcessStateChanged_Event_CallBack))(&native, (PROCESS_STATE)2, 1);
                // The same struct is reused after the first callback. The later check that
                // Info.ProcessID is still 42 shows the first event copied the data instead of
                // keeping the pointer.
                native.process_id = 43;
                ((delegate* unmanaged<OWProcessInfo*, byte>)Engine.Callback(Callback_Type.CBT_OnUnknownProcessFound_Event_CallBack))(&native);
                ((delegate* unmanaged<uint, char*, byte>)Engine.Callback(Callback_Type.CBT_OnAgentEvent_Event_CallBack))(1, name);
            }
            ((delegate* unmanaged<uint, byte>)Engine.Callback(Callback_Type.CBT_OverlayClientConnected_Event_CallBack))(42);

            // Read after the fixed block ends, when the native strings are no longer pinned.
            var info = changed.Info;
            // PROCESS_STATE 2 maps to Terminated, and state info 1 maps to Requested.
            Assert.Equal((eProcessState.Terminated, eProcessStateChangeInfo.Requested), (changed.ProcessState, changed.StateInfo));
            // Renderer value 2 maps to eProcessRenderer.D3D11.
            Assert.Equal((42u, "game.exe", "game.exe -windowed", eProcessRenderer.D3D11), (info.ProcessID, info.ProcessName, info.ProcessCommandLine, info.Renderer));
            Assert.Equal((true, true, false), (info.IsAdmin, info.Is64Bit, info.IsOwInjected));
            // Exactly parent_process_tree_size entries are copied into a managed array, in order.
            Assert.Equal(new uint[] { 4, 1 }, info.ParentProcessTree);
            // The creation time keeps its full 64-bit value, and detection source 2 maps to
            // eDetectionSource.Launcher.
            Assert.Equal(("d3d11.dll;xinput.dll", 133000000000000000L, true, eDetectionSource.Launcher), (info.Modules, info.CreationTime, info.DisableFullScreenOptimization, info.DetectionSource));
            // Exit code and window handle come back unsigned, and the crash count comes back as an
            // int.
            Assert.Equal((259u, true, 3, false, 0x10020u), (info.ExitCode, info.IsOOPO, info.OOPOCrashCount, info.IsApp, info.WindowHandle));
            // The unknown-process event sees the reused struct's new id 43 and the same name.
            Assert.Equal((43u, "game.exe"), (unknown.ProcessID, unknown.ProcessName));
            // Agent event id 1 maps to eAgentEvent.Disconnected.
            Assert.Equal((eAgentEvent.Disconnected, "game.exe"), (agent.EventID, agent.ProcessName));
            // The unsigned 42 passed to the callback is exposed as the int ProcessId.
            Assert.Equal(42, connected.ProcessId);
        }
    }
}
