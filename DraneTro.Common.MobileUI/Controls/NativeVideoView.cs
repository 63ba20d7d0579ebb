using System;
using DraneTro.Common.Business.Interfaces;
using Xamarin.Forms;

namespace DraneTro.Common.MobileUI.Controls
{
    /// <summary>
    /// The area the video is drawn into. The platform renderer gives it its native handle and
    /// density; its size is the size the layout gave it.
    /// </summary>
    public class NativeVideoView : View, INativeView
    {
        public IntPtr Handle { get; set; }

        public float Density { get; set; } = 1;

        public uint NativeWidth => (uint)Math.Max(0, Width * Density);

        public uint NativeHeight => (uint)Math.Max(0, Height * Density);
    }
}
