/*
 * Tests in-game plugin injection, texture-hash search, video composition, generic JSON events and
 * the async-operation callback. Commands are checked through Module1's log. Events are raised by
 * calling the stored unmanaged callbacks with native arguments: structs placed on the stack,
 * pinned UTF-16 strings, or UTF-8 bytes passed as sbyte*. The hash test also shows how the handler
 * treats a zero count and a null array pointer.
 */
using Xunit;
using HashInfo = texture_recognition.CommunicationsHashInfo;

namespace DrateZa.Tests
{
    /// <summary>
    /// Unsafe for function pointers, stackalloc and pinned strings.
    /// </summary>
    public unsafe class PluginAndHashTests
    {
        [Fact]
        public void InjectInGamePlugin_and_the_plugin_loaded_event()
        {
            using var overlay = Engine.Start();
            // The process id given as int 1234 is logged as 1234u, so the overlay converts it to
            // uint before calling the engine.
            Assert.True(overlay.InjectInGamePlugin(1234, "plugin.dll", "plugin64.dll", 9, "{\"x\":1}", true));
            Assert.Equal(new object[] { 1234u, "plugin.dll", "plugin64.dll", 9, "{\"x\":1}", true }, Engine.Last("InjectInGamePlugin"));
            // The overload without a process id forwards 0u. A null JSON argument stays null
            // instead of becoming an empty string.
            Assert.True(overlay.InjectInGamePlugin("plugin.dll", "plugin64.dll", 10, null, false));
            Assert.Equal(new object[] { 0u, "plugin.dll", "plugin64.dll", 10, null, false }, Engine.Last("InjectInGamePlugin"));

            PluginLoadedEventArgs loaded = null;
            overlay.InGamePluginLoaded += (s, e) => loaded = e;
            ((delegate* unmanaged<int, int, void>)Engine.Callback(Callback_Type.CBT_InGamePluginLoaded_Event_CallBack))(9, -2);
            // Unlike most callbacks here, the plugin-loaded callback returns void. The request id
            // and the negative error code pass through unchanged.
            Assert.Equal((9, -2), (loaded.RequestId, loaded.ErrorCode));
        }

        [Fact]
        public void Texture_hash_search_and_events()
        {
            using var overlay = Engine.Start();
            // This command returns nothing, so only the logged argument can be checked.
            overlay.SearchAltHashCommand(true);
            Assert.Equal(new object[] { true }, Engine.Last("SearchAltHashCommand"));

            HashesOfInterestAppearanceChangedEventArgs hashes = null;
            EHashEventArgs candidate = null;
            overlay.HashesOfInterestAppearanceChangedEvent += (s, e) => hashes = e;
            overlay.HashEmailCandidateEvent += (s, e) => candidate = e;
            // One pointer is kept so the same callback can be called twice with different inputs.
            var changed = (delegate* unmanaged<HashInfo*, uint, HashInfo*, uint, void>)Engine.Callback(Callback_Type.CBT_HashesOfInterestAppeared_Event_CallBack);

            // stackalloc places both structs on the stack, so they need no pinning before their
            // address is passed.
            var appeared = stackalloc HashInfo[] { new HashInfo { hash = 1, alt_hash = 2, alt2_hash = 3 }, new HashInfo { hash = 4, alt_hash = 5, alt2_hash = 6 } };
            var gone = new HashInfo { hash = 7 };
            // The counts tell the handler how many entries to read: 2 from appeared and 1 from
            // gone.
            changed(appeared, 2, &gone, 1);
            // Each entry keeps its position and its field order of hash, alt_hash, alt2_hash.
            Assert.Equal(new ulong[] { 1, 2, 3, 4, 5, 6 }, new[] { hashes.Appeared[0].Hash, hashes.Appeared[0].AltHash, hashes.Appeared[0].Alt2Hash, hashes.Appeared[1].Hash, hashes.Appeared[1].AltHash, hashes.Appeared[1].Alt2Hash });
            Assert.Equal(7ul, Assert.Single(hashes.Disappeared).Hash);

            // A zero count with a valid pointer, and a null pointer with count 3, must both yield
            // null arrays rather than empty arrays or a read through null.
            changed(appeared, 0, null, 3);
            Assert.Null(hashes.Appeared);
            Assert.Null(hashes.Disappeared);

            // Pinned for the two calls below. The first assert runs inside the block, but the args
            // must still hold their own string copies.
            fixed (char* email = "player@localhost", origin = "login-screen")
            {
                ((delegate* unmanaged<char*, char*, void>)Engine.Callback(Callback_Type.CBT_HashEmailCandidate_Event_CallBack))(email, origin);
                Assert.Equal(("player@localhost", "login-screen"), (candidate.Candidate, candidate.Origin));
                ((delegate* unmanaged<char*, char*, void>)Engine.Callback(Callback_Type.CBT_HashEmailCandidate_Event_CallBack))(null, origin);
                // A null candidate pointer becomes a null Candidate instead of an empty string.
                Assert.Null(candidate.Candidate);
            }
        }

        /// <summary>
        /// Covers the video-composition event and the generic event, whose payload arrives as UTF-8
        /// JSON.
        /// </summary>
        [Fact]
        public void Video_composition_and_generic_events()
        {
            using var overlay = Engine.Start();
            VideoCompositionEventArgs composed = null;
            GenericEventArgs generic = null;
            overlay.VideoCompositionCompletedEvent += (s, e) => composed = e;
            overlay.OnEvent += (s, e) => generic = e;

            fixed (char* error = "codec missing")
            {
                ((delegate* unmanaged<int, byte, char*, void>)Engine.Callback(Callback_Type.CBT_VideoComposition_Event_CallBack))(11, 0, error);
            }
            // The callback gets only an sbyte* with no length, so it reads up to a terminator. The
            // storage of a u8 literal ends with a null byte.
            fixed (byte* json = "{\"event\":\"ready\"}"u8)
            {
                ((delegate* unmanaged<sbyte*, byte>)Engine.Callback(Callback_Type.CBT_Generic_Event_CallBack))((sbyte*)json);
            }

            Assert.Equal((11, false, "codec missing"), (composed.VideoId, composed.Success, composed.Error));
            // The JSON text comes back decoded from UTF-8 with no bytes lost or added.
            Assert.Equal("{\"event\":\"ready\"}", generic.JsonData);
        }

        /// <summary>
        /// The async operation's callback is stored apart from the Callbacks table, in
        /// Module1.AsyncOperationCallback.
        /// </summary>
        [Fact]
        public void SomeActionAsync_hands_the_callback_to_the_engine()
        {
            using var overlay = Engine.Start();
            (int Progress, int Status) reported = default;
            // Only the operation id 7 is logged. The managed delegate reaches the engine as the
            // separate function pointer used below.
            Assert.True(overlay.SomeActionAsync(7, (progress, status) => reported = (progress, status)));
            Assert.Equal(new object[] { 7 }, Engine.Last("SomeActionAsync"));

            ((delegate* unmanaged<int, int, void>)Module1.AsyncOperationCallback)(50, 1);
            // Calling that pointer with (50, 1) reaches the lambda as (progress, status) in the
            // same order.
            Assert.Equal((50, 1), reported);
        }
    }
}
