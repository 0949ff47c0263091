// Stand-in for the drive's download service (the maker's Nano3DriveV1DeviceServices library):
// the drive is a device and is not rebuilt. It prints the info field it is handed.
using System;
using ArchitectureLayer.Architecture;

namespace Nano3DriveV1DeviceServices.Download
{
    public static class DownloadFileService
    {
        public static void DownloadFiles(byte[] infoField, IKernel kernel)
        {
            Console.WriteLine("DownloadFiles: {0}", BitConverter.ToString(infoField));
        }
    }
}
