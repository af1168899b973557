namespace Renrivan.Licensing.Toolkit.Properties
{
    using System.Drawing;

    /// <summary>
    /// The status icons of the wizard pages. The artwork is not part of the sources, so each icon
    /// is a blank 32 by 32 placeholder image.
    /// </summary>
    public static class Resources
    {
        static readonly Image _blankIcon = new Bitmap(32, 32);
        static readonly Image _checkIcon = new Bitmap(32, 32);
        static readonly Image _warnIcon = new Bitmap(32, 32);
        static readonly Image _okIcon = new Bitmap(32, 32);
        static readonly Image _failIcon = new Bitmap(32, 32);

        public static Image BlankIcon { get { return _blankIcon; } }

        public static Image CheckIcon { get { return _checkIcon; } }

        public static Image WarnIcon { get { return _warnIcon; } }

        public static Image OkIcon { get { return _okIcon; } }

        public static Image FailIcon { get { return _failIcon; } }
    }
}
