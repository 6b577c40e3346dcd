using Sony.PS4.SaveData;
using Sony.PS4.SaveData.FileOps;
using Sony.PS4.SaveData.Mounting;
using System.IO;
using UnityEngine;

/// <summary>
/// Writes the save text and the screenshot bytes into the mounted save-data folder.
/// </summary>
public class VirtuaVerseWriteFilesRequest : FileOperationRequest
{
	public string saveData = "";
	public byte[] screenshotData;
	
	public override void DoFileOperations(MountPoint mountPoint, FileOperationResponse response)
	{
		// The response passed in must be a VirtuaVerseWriteFilesResponse; any other type gives
		// null here.
		VirtuaVerseWriteFilesResponse writeResponse = response as VirtuaVerseWriteFilesResponse;
		
		//create the string
		string filename = mountPoint.PathName.Data + "/MySaveFile.txt";
		// WriteAllText replaces any earlier save text in full.
		File.WriteAllText(filename, saveData);
		
		FileInfo fi = new FileInfo(filename);
		// The running total starts with the size of the text file on disk.
		writeResponse.totalFileSizeWritten = fi.Length;
		
		
		//create the screenshot file
		
		string screenshotFile = mountPoint.PathName.Data + "/Data.dat";
		// Writes in chunks of at most 1000 bytes so progress can be reported as each one lands;
		// 2500 bytes goes out as 1000, 1000, then 500.
		int pos = 0;
		using (var fs = File.Create(screenshotFile))
		{
				// Write a buffer with 1000 bytes.
				while(pos < screenshotData.Length)
				{
					int amountToWrite = Mathf.Min(screenshotData.Length - pos, 1000);
					fs.Write(screenshotData, pos, amountToWrite);
					pos+= amountToWrite;
					//report progress back to the user
					//the response parameter will contain the most derived class, since C# uses virtual functions for the callback.
					response.UpdateProgress((float)pos / screenshotData.Length);
				}
		}
		
		// The total ends as text file length plus screenshot file length.
		fi = new FileInfo(screenshotFile);
		writeResponse.lastWriteTime = fi.LastWriteTime;//record the last write time of the screenshot file, not of the save data.
		writeResponse.totalFileSizeWritten += fi.Length;

	}

}

public class VirtuaVerseWriteFilesResponse : FileOperationResponse
{
	public System.DateTime lastWriteTime;
	public long totalFileSizeWritten;
}

/// <summary>
/// Lists every .txt file under the mount point, including subfolders.
/// </summary>
public class VirtuaVerseEnumerateFilesRequest : FileOperationRequest
{
	public override void DoFileOperations(MountPoint mountPoint, FileOperationResponse response)
	{
		VirtuaVerseEnumerateFilesResponse enumerateResponse = response as VirtuaVerseEnumerateFilesResponse;
		
		string path = mountPoint.PathName.Data;
		enumerateResponse.files = System.IO.Directory.GetFiles(path, "*.txt", System.IO.SearchOption.AllDirectories);
		
	}
}

public class VirtuaVerseEnumerateFilesResponse : FileOperationResponse
{
	public string[] files;
}

/// <summary>
/// Reads back the two files the write request creates, with the same names.
/// </summary>
public class VirtuaVerseReadFilesRequest : FileOperationRequest
{
	public override void DoFileOperations(MountPoint mountPoint, FileOperationResponse response)
	{
		VirtuaVerseReadFilesResponse readResponse = response as VirtuaVerseReadFilesResponse;
		string filename = mountPoint.PathName.Data + "/MySaveFile.txt";
		
		//read in the save data (the metadata)
		readResponse.saveData = File.ReadAllText(filename);
		
		//read in the screenshot data
		string screenshotFilename = mountPoint.PathName.Data + "/Data.dat";
		//Create an appropriately-sized buffer
		FileInfo fi = new FileInfo(screenshotFilename);
		// The buffer is sized from the file length before reading, so the loop must fill exactly
		// that many bytes.
		readResponse.screenshotData = new byte[fi.Length];
		
		//read from the file
		int pos = 0;
		using (var fs = File.OpenRead(screenshotFilename))
		{
				//read in 1000 bytes at a time.
				while(pos < fi.Length)
				{
					// Each chunk is at most 1000 bytes, and the last one is the remainder.
					int amountToRead = Mathf.Min((int)(fi.Length - pos), 1000);
					fs.Read(readResponse.screenshotData, pos, amountToRead);
					pos += amountToRead;
					
					//report progress back to the user
					response.UpdateProgress((float)pos / fi.Length);

				}
		}
	}
}

public class VirtuaVerseReadFilesResponse : FileOperationResponse
{
	public string saveData;//mount points may contain a lot of small files, so we'll store in a string.
	public byte[] screenshotData;
}
