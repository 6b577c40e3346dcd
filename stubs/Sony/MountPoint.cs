// Stand-in for Sony PS4 save data's MountPoint: a mounted save slot whose PathName.Data is a real folder on disk.
using System.IO;

namespace Sony.PS4.SaveData
{
    /// <summary>A mount point's path; Data is the folder's path.</summary>
    public class PathName
    {
        public PathName(string data) { Data = data; }
        public string Data { get; private set; }
    }
}

namespace Sony.PS4.SaveData.Mounting
{
    public class MountPoint
    {
        /// <summary>Host: mounts the given folder (made if missing) as the save slot.</summary>
        public MountPoint(string folder)
        {
            Directory.CreateDirectory(folder);
            PathName = new PathName(folder);
        }

        public PathName PathName { get; private set; }
    }
}
