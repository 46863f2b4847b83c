using System;
using System.Linq;
using Xunit;
using EncoderName = Overlay.Streaming.Models.EncoderConfig.EncoderName;

// The tests share the engine stand-in's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DrateZa.Tests
{
    /// <summary>
    /// Starts a DrateZa against a fresh engine stand-in and reads what reached the stand-in.
    /// </summary>
    static class Engine
    {
        public static DrateZa New()
        {
            Module1.Callbacks.Clear();
            Module1.WidgetProperties.Clear();
            Module1.GameFPS = 0;
            Module1.VisibleWidgets = 0;
            Module1.LGSInstalled = false;
            Module1.StartStreamingCode = 0;
            Module1.SupportedEncoders = new[] { EncoderName.X264 };
            var overlay = new DrateZa();
            Module1.Log.Clear();
            return overlay;
        }

        public static DrateZa Start()
        {
            var overlay = New();
            Assert.True(overlay.StartServer((a, b, c) => true));
            Module1.Log.Clear();
            return overlay;
        }

        /// <summary>
        /// The arguments of the last call the stand-in logged under this name.
        /// </summary>
        public static object[] Last(string i_Name)
        {
            var calls = Module1.Log.Where(c => c.Name == i_Name).ToList();
            Assert.NotEmpty(calls);
            return calls[^1].Args;
        }

        public static IntPtr Callback(Callback_Type i_Type)
        {
            return Module1.Callbacks[i_Type];
        }
    }
}
