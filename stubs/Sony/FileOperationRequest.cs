// Stand-in for Sony PS4 save data's FileOperationRequest: the game overrides DoFileOperations; the host calls it.
using Sony.PS4.SaveData.Mounting;

namespace Sony.PS4.SaveData.FileOps
{
    public class FileOperationRequest
    {
        /// <summary>Reads or writes files under mountPoint.PathName.Data, reporting through response; the base does nothing.</summary>
        public virtual void DoFileOperations(MountPoint mountPoint, FileOperationResponse response)
        {
        }
    }
}
