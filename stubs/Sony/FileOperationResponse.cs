// Stand-in for Sony PS4 save data's FileOperationResponse: records the progress that a file operation reports.
using System.Collections.Generic;

namespace Sony.PS4.SaveData.FileOps
{
    public class FileOperationResponse
    {
        /// <summary>The last progress reported (0..1).</summary>
        public float progress;
        /// <summary>Every progress value reported, in order.</summary>
        public readonly List<float> progressReports = new List<float>();

        public virtual void UpdateProgress(float progress)
        {
            this.progress = progress;
            progressReports.Add(progress);
        }
    }
}
