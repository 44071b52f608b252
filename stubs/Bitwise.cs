// Replacement for the Bitwise add-on library of the BASIC compiler: the program only declares an
// object of it and calls no members.
namespace Bitwise
{
    public class Bitwise
    {
    }
}
