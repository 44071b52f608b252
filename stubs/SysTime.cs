// Stand-in for the SysTime add-on library of the BASIC compiler, which set the device clock.
// The clock of this machine is not changed: each call writes the requested value as one line
// to standard output.
namespace SysTime
{
    public class SysTime
    {
        public void SetDate(int month, int day, int year)
        {
            global::System.Console.WriteLine("SysTime.SetDate " + month + "/" + day + "/" + year);
        }

        public void SetTime(int hour, int minute, int second)
        {
            global::System.Console.WriteLine("SysTime.SetTime " + hour + ":" + minute.ToString("00") + ":" + second.ToString("00"));
        }
    }
}
