/*
 * Stores a location and size, writes them to a binary stream and reads them back, and records
 * whether the location has been assigned. Load must read fields in the order Save writes them:
 * flag, X, Y, width, height.
 */
using System.Drawing;
using System.IO;

namespace BELRARIA.Account
{
    public class WiBase
    {
        public Size Size { get; set; }
        Point location;
        public Point Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
                // Any assignment clears the flag, even one that sets the same point again.
                Original = false;
            }
        }


        public bool Original { get; private set; }

        public WiBase()
        {
            Original = true;
        }

        public virtual void Save(System.IO.BinaryWriter bw)
        {
            bw.Write(Original);
            bw.Write(location.X);
            bw.Write(location.Y);
            bw.Write(Size.Width);
            bw.Write(Size.Height);
        }

        public virtual void Load(System.IO.BinaryReader br)
        {
            // Load sets the backing field directly, so the flag keeps the value it was saved with.
            Original = br.ReadBoolean();
            // C# evaluates arguments left to right, so X is read before Y, which matches Save.
            location = new Point(br.ReadInt32(), br.ReadInt32());
            Size = new Size(br.ReadInt32(), br.ReadInt32());
        }
    }
}
