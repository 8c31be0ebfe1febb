// Stand-in for the Windows Mobile device's screen settings (Microsoft.WindowsCE.Forms).
// The orientation is only kept in a static field: this screen does not turn.
namespace Microsoft.WindowsCE.Forms
{
    public enum ScreenOrientation
    {
        Angle0,
        Angle90,
        Angle180,
        Angle270,
    }

    public static class SystemSettings
    {
        public static ScreenOrientation ScreenOrientation;
    }
}
