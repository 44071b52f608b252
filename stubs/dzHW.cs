// Replacement for the dzHW add-on library of the BASIC compiler: the system tick count.
namespace dzHW
{
    public class dzHW
    {
        // Milliseconds since the system started.
        public int GetTickCount()
        {
            return global::System.Environment.TickCount;
        }
    }
}
