using System;
using System.Threading;
using Microsoft.SPOT;
using Microsoft.SPOT.Hardware;
using System.IO;
using GHI.Premium.IO;
using Microsoft.SPOT.IO;


namespace SDCardWriteTest
{
    /// <summary>
    /// Mounts the card, lists its files, then times 1000 writes of one 4 KB block to a new file.
    /// </summary>
    public class Program
    {
        static PersistentStorage sdCard = new PersistentStorage("SD"); //Storage device
        private static int logByteArrayLength = 4096; //Write block size in bytes 
        private static byte[] logByteArray = new byte[logByteArrayLength]; //Define write array
        private static FileStream testFile; //Filestream object for file that will be datalogged
        private static DateTime timeNow; //Create time object
        private static DateTime startTime; //Create start time object
        private static DateTime endTime; //Create time object
        private static TimeSpan timeDiff; //Create time span object
        private static String fileName; //File name based on time
        private static double writeRate; //Average write rate 

        public static void Main()
        {
            Debug.Print("Program Started");
            sdCard.MountFileSystem(); //Mount SD card fs
            // The name must match the one given to PersistentStorage above.
            Microsoft.SPOT.IO.VolumeInfo volume = new Microsoft.SPOT.IO.VolumeInfo("SD"); //Create volume object to get size/space
            Debug.Print("Volume Name:           " + volume.Name);
            Debug.Print("Volume Total Size:     " + volume.TotalSize);
            Debug.Print("Volume Free Space:     " + volume.TotalFreeSpace);            
            Debug.Print("Volume File System:    " + volume.FileSystem);
            Debug.Print("Volume Serial Num:     " + volume.SerialNumber);
            Debug.Print("Volume ID:             " + volume.VolumeID);
            Debug.Print("Volume Label:          " + volume.VolumeLabel);
            Debug.Print("Volume Root Dir:       " + volume.RootDirectory);                       
            String[] fileArray = Directory.GetFiles(volume.RootDirectory); 

            for (int fname = 0; fname < fileArray.Length; fname++)
            {
                FileInfo fileInfo = new FileInfo(fileArray[fname]);
                Debug.Print(fname + "  File name: " + fileArray[fname] + "   Creation Date = " + fileInfo.CreationTime + "  Length = " + fileInfo.Length);                
            }
            
            timeNow = DateTime.Now; //Capture current datetime
            fileName = volume.RootDirectory + "\\" + timeNow.Year + "-" + timeNow.Month + "-" + timeNow.Day + "T" + 
                        timeNow.Hour + "-" + timeNow.Minute + "-" + timeNow.Second;
            // FileMode.Create replaces any file with the same name, so two runs in the same second
            // write to one file.
            testFile = new FileStream(fileName, FileMode.Create, FileAccess.Write); //Open the file for writing

            // The cast wraps, so the block holds 0 to 255 repeated 16 times.
            for (int i = 0; i < logByteArray.Length; i++)
                logByteArray[i] = (byte)i;
            
            startTime = DateTime.Now;
            Debug.Print(timeNow.ToString());
            int numPackets = 1000;
            try
            {
                for (int i = 0; i < numPackets; i++)
                {
                    testFile.Write(logByteArray, 0, logByteArray.Length);
                    // This pause adds to the elapsed time, so changing it or numPackets also changes
                    // the 2 s taken off below.
                    Thread.Sleep(2);
                }
            }
            finally
            {
                testFile.Close(); //Flush the file to the card and release it, even when a write fails
            }
            endTime = DateTime.Now;
            Debug.Print(endTime.ToString());                        
            timeDiff = endTime.Subtract(startTime);
            // Subtracting 2 seconds removes the pauses from the timing, since 1000 sleeps of 2 ms
            // add about 2 s. Example: 1000 × 4096 = 4,096,000 bytes over 6.5 s measured gives
            // 4,096,000 / 4.5 ≈ 910,222 bytes/second.
            writeRate = numPackets * logByteArrayLength / (timeDiff.Minutes * 60 + timeDiff.Seconds + (double)timeDiff.Milliseconds / 1000 - 2);
            Debug.Print("Write Rate (bytes/second)  = " + writeRate.ToString("F0"));           
        }
    }
}
