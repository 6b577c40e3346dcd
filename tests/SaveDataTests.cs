/*
 * Tests the save-slot requests against a MountPoint on a temporary folder. xUnit builds a new
 * instance of the class for every test, so each test gets its own folder, and Dispose deletes it
 * recursively. Write and Read pair each request with a new response and run DoFileOperations on
 * the mount. The assertions then check the files on disk and the fields of the response.
 */
using System;
using System.IO;
using System.Linq;
using Sony.PS4.SaveData.Mounting;
using Xunit;

// PS4 save slot: writing, listing and reading the save files.
public class SaveDataTests : GameTest, IDisposable
{
    /// <summary>
    /// The GUID makes the folder unique, so tests never share save files.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "h1-save-" + Guid.NewGuid());
    readonly MountPoint mount;

    public SaveDataTests()
    {
        mount = new MountPoint(folder);
    }

    /// <summary>
    /// Because the class lists IDisposable itself, the interface maps to this method instead of the
    /// hidden base one. That is why it must call base.Dispose after deleting the folder.
    /// </summary>
    public new void Dispose()
    {
        Directory.Delete(folder, true);
        base.Dispose();
    }

    [Fact]
    public void WriteStoresSaveTextAndScreenshotInThousandByteChunks()
    {
        // 2500 bytes are written in 1000-byte chunks, reporting 1000/2500 = 0.4, then 0.8, then 1.
        // The total of 2506 adds the six characters of "slot 1".
        var response = Write("slot 1", Bytes(2500, 7));

        Assert.Equal("slot 1", File.ReadAllText(Path.Combine(folder, "MySaveFile.txt")));
        Assert.Equal(Bytes(2500, 7), File.ReadAllBytes(Path.Combine(folder, "Data.dat")));
        Assert.Equal(new[] { 0.4f, 0.8f, 1f }, response.progressReports);
        Assert.Equal(2506, response.totalFileSizeWritten);
        Assert.Equal(File.GetLastWriteTime(Path.Combine(folder, "Data.dat")), response.lastWriteTime);
    }

    [Fact]
    public void EnumerateListsTextFilesInSubfoldersToo()
    {
        Write("slot 1", Bytes(10, 1));
        Directory.CreateDirectory(Path.Combine(folder, "old"));
        File.WriteAllText(Path.Combine(folder, "old", "Backup.txt"), "");
        var response = new VirtuaVerseEnumerateFilesResponse();

        new VirtuaVerseEnumerateFilesRequest().DoFileOperations(mount, response);
        // Backup.txt sits in a subfolder, so the listing has to recurse.
        Assert.Equal(new[] { "Backup.txt", "MySaveFile.txt" }, response.files.Select(Path.GetFileName).OrderBy(f => f));
    }

    [Fact]
    public void ReadGivesBackTheWrittenTextAndScreenshot()
    {
        Write("slot 2", Bytes(1500, 3));
        var response = Read();

        Assert.Equal("slot 2", response.saveData);
        Assert.Equal(Bytes(1500, 3), response.screenshotData);
        // 1500 bytes are read as 1000 (1000/1500) and then the remaining 500 (1).
        Assert.Equal(new[] { 1000f / 1500, 1f }, response.progressReports);
    }

    [Fact]
    public void SmallerScreenshotOverALargerOneLeavesNoOldTail()
    {
        Write("slot 1", Bytes(2500, 7));
        // A 1200-byte screenshot over a 2500-byte one must read back exactly 1200 bytes.
        Write("slot 1", Bytes(1200, 9));
        Assert.Equal(Bytes(1200, 9), Read().screenshotData);
    }

    VirtuaVerseWriteFilesResponse Write(string text, byte[] screenshot)
    {
        var response = new VirtuaVerseWriteFilesResponse();
        new VirtuaVerseWriteFilesRequest { saveData = text, screenshotData = screenshot }.DoFileOperations(mount, response);
        return response;
    }

    VirtuaVerseReadFilesResponse Read()
    {
        var response = new VirtuaVerseReadFilesResponse();
        new VirtuaVerseReadFilesRequest().DoFileOperations(mount, response);
        return response;
    }

    static byte[] Bytes(int count, int seed)
    {
        // The byte cast wraps i × seed at 256, so different seeds give different patterns.
        return Enumerable.Range(0, count).Select(i => (byte)(i * seed)).ToArray();
    }
}
