// Stand-in for the Hardware add-on library of the BASIC compiler (class System.Hardware):
// framework version and garbage collection; the backlight and Today screen calls are Pocket PC
// only.
namespace System
{
    public class Hardware
    {
        public string NetVersion { get { return Environment.Version.ToString(); } }

        public void GCCollect()
        {
            GC.Collect();
        }

        // Pocket PC only: the desktop disables the menus that use these.
        public void BackLightOn() { }
        public void BackLightNormal() { }
        public void ShowTodayScreen() { }
    }
}
