using System;
using System.IO;
using System.IO.Compression;

/// <summary>
/// 解压资源包和安装包
/// </summary>
public class ZipHelper
{
    /// <summary>
    /// 把整个压缩包解压到目录
    /// </summary>
    /// <param name="zipFile">压缩包路径</param>
    /// <param name="targetDir">解压到的目录</param>
    /// <param name="password">压缩包密码 (System.IO.Compression 不解密, 包须不加密)</param>
    /// <param name="overWrite">已有的文件是否覆盖</param>
    public static void UnZip(string zipFile, string targetDir, string password, bool overWrite)
    {
        using (ZipArchive archive = ZipFile.OpenRead(zipFile))
        {
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                ExtractEntry(entry, targetDir, overWrite);
            }
        }
    }

    /// <summary>
    /// 只解压压缩包里名为 fileName1、fileName2 的文件, 保留它们在包里的路径
    /// </summary>
    /// <param name="zipFile">压缩包路径</param>
    /// <param name="targetDir">解压到的目录</param>
    /// <param name="fileName1">要解压的文件名</param>
    /// <param name="fileName2">要解压的文件名</param>
    /// <param name="password">压缩包密码 (System.IO.Compression 不解密, 包须不加密)</param>
    /// <param name="overWrite">已有的文件是否覆盖</param>
    public static void UnSingerZip(string zipFile, string targetDir, string fileName1, string fileName2, string password, bool overWrite)
    {
        using (ZipArchive archive = ZipFile.OpenRead(zipFile))
        {
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                if (entry.Name == fileName1 || entry.Name == fileName2)
                {
                    ExtractEntry(entry, targetDir, overWrite);
                }
            }
        }
    }

    /// <summary>
    /// 删除目录和其中的所有文件
    /// </summary>
    /// <param name="dir">目录</param>
    public static void DeleteDirectory(string dir)
    {
        if (Directory.Exists(dir))
        {
            Directory.Delete(dir, true);
        }
    }

    static void ExtractEntry(ZipArchiveEntry entry, string targetDir, bool overWrite)
    {
        string root = Path.GetFullPath(targetDir);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        string path = Path.GetFullPath(Path.Combine(root, entry.FullName));
        if (!path.StartsWith(root, StringComparison.Ordinal))
        {
            return;
        }
        if (entry.Name == string.Empty)
        {
            // 目录
            Directory.CreateDirectory(path);
            return;
        }
        if (File.Exists(path) && !overWrite)
        {
            return;
        }
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        entry.ExtractToFile(path, true);
    }
}
