/*
 * Tests ZipManager.UnZip and the AemAPI calls, running the uploads and folder creation against a
 * local server that Aem.Start runs in-process, and checking the results on disk. Each test works
 * in fresh temp directories.
 */
using System.IO.Compression;
using Utils;
using Xunit;

public class Tests
{
    /// <summary>
    /// Returns a new unique directory on each call, so tests never share files.
    /// </summary>
    static string Temp() => Directory.CreateTempSubdirectory().FullName;

    [Fact]
    public void UnZipExtractsThenFailsOnExistingFile()
    {
        string dir = Temp(), zip = Path.Combine(dir, "a.zip"), dest = Path.Combine(dir, "out");
        using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
        using (var writer = new StreamWriter(archive.CreateEntry("f.txt").Open()))
        {
            writer.Write("hi");
        }
        Assert.True(ZipManager.UnZip(zip, dest));
        Assert.Equal("hi", File.ReadAllText(Path.Combine(dest, "f.txt")));
        // f.txt now exists in dest, so a second extraction is expected to return false.
        Assert.False(ZipManager.UnZip(zip, dest));
    }

    [Fact]
    public void UploadStoresFileAndFailsOnBadPasswordOrMissingFile()
    {
        string root = Temp(), file = Path.Combine(Temp(), "p.zip");
        File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
        // Port 0 lets the OS pick a free port, and app.Urls then holds the bound address.
        using var app = Aem.Start("http://127.0.0.1:0", root, "admin", "admin");
        string url = app.Urls.First();
        Assert.True(AemAPI.UploadFileOnAEM(url, "admin", "admin", "/content/dam", file));
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(root, "content/dam/p.zip")));
        // The server answers 401 when the credentials don't match.
        Assert.False(AemAPI.UploadFileOnAEM(url, "admin", "bad", "/content/dam", file));
        Assert.False(AemAPI.UploadFileOnAEM(url, "admin", "admin", "/content/dam", file + ".no"));
    }

    [Fact]
    public void CreateFolderCreatesThenAcceptsExisting()
    {
        string root = Temp();
        using var app = Aem.Start("http://127.0.0.1:0", root, "admin", "admin");
        string url = app.Urls.First();
        Assert.True(AemAPI.CreateFolderOnAEM(url, "admin", "admin", "/content/dam/new"));
        Assert.True(Directory.Exists(Path.Combine(root, "content/dam/new")));
        // The folder already exists, so the server replies 200 instead of 201, which still counts
        // as success.
        Assert.True(AemAPI.CreateFolderOnAEM(url, "admin", "admin", "/content/dam/new"));
    }
}
