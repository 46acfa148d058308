// Stand-in on this machine for the board's Microsoft.SPOT libraries (the .NET Micro Framework
// runtime), which only exist on the device: just the members that the program calls.
using System;
using System.IO;
using System.Resources;

namespace Microsoft.SPOT
{
    public static class Debug
    {
        // The board prints to the debugger's output; here that is standard output.
        public static void Print(string text)
        {
            Console.WriteLine(text);
        }
    }

    public static class ResourceUtility
    {
        public static object GetObject(ResourceManager rm, Enum id)
        {
            return rm.GetObject(id.ToString());
        }
    }
}

// Program imports this namespace and uses none of it.
namespace Microsoft.SPOT.Hardware
{
}

namespace Microsoft.SPOT.IO
{
    // The volume of a card mounted by GHI.Premium.IO.PersistentStorage: its folder in the working
    // directory, with size, free space and file system read from the disk that holds it.
    public class VolumeInfo
    {
        public readonly string Name;
        public readonly string RootDirectory;
        public readonly long TotalSize;
        public readonly long TotalFreeSpace;
        public readonly string FileSystem;
        public readonly string VolumeLabel;
        // The host does not give a folder a serial number or volume id.
        public readonly uint SerialNumber;
        public readonly int VolumeID;

        public VolumeInfo(string volumeName)
        {
            Name = volumeName;
            RootDirectory = Path.GetFullPath(volumeName);
            DriveInfo drive = new DriveInfo(RootDirectory);
            TotalSize = drive.TotalSize;
            TotalFreeSpace = drive.TotalFreeSpace;
            FileSystem = drive.DriveFormat;
            VolumeLabel = drive.VolumeLabel;
        }
    }
}
