// Stand-in on this machine for the board's GHI.Premium.IO library: the SD card is the folder
// named by the device id in the working directory.
using System.IO;

namespace GHI.Premium.IO
{
    public class PersistentStorage
    {
        private readonly string deviceId;

        public PersistentStorage(string deviceId)
        {
            this.deviceId = deviceId;
        }

        // Mounting creates the card's folder when it is missing.
        public void MountFileSystem()
        {
            Directory.CreateDirectory(deviceId);
        }
    }
}
