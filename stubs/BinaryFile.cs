// Replacement for the BinaryFile add-on library of the BASIC compiler: reads images stored in a
// stream one after another, each as a 4-byte little-endian length followed by the image file
// bytes (GIF, PNG or JPEG).
using System.Drawing;
using System.IO;

namespace BinaryFile
{
    public class BinaryFile
    {
        readonly BinaryReader reader;

        // The flag is accepted as the callers pass it; it does not change how images are read.
        public BinaryFile(Stream stream, bool b)
        {
            reader = new BinaryReader(stream);
        }

        public Image RetrieveImage()
        {
            int length = reader.ReadInt32();
            byte[] bytes = reader.ReadBytes(length);
            using (var ms = new MemoryStream(bytes))
            using (Image image = Image.FromStream(ms))
                return new Bitmap(image);
        }
    }
}
