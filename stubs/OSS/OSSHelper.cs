// OSS 替身：代替插件更新所读的云存储（OSS），没有可用的 SDK。把一个本地目录当作存储桶：
// 目录取环境变量 EVLENEX_OSS，默认 c:\EvleNexConfig\OSS；每个桶是其下的同名子目录（yk、yktest），
// 文件名即对象名（如 IXDENIA.CardRS.Demo2/IXDENIA.CardRS.Demo2.dll），签名是文件内容的 MD5。
using System.Security.Cryptography;
using IXDENIA.Helper;

namespace IXDENIA.Common.Base.Helper
{
    /// <summary>
    /// 存储桶
    /// </summary>
    public enum EBucket
    {
        yk, yktest
    }

    /// <summary>
    /// 文件名和签名
    /// </summary>
    public record OSSFileMeta(string Name, string Sign);

    public static class OSSHelper
    {
        private static string BucketDir(EBucket bucket) =>
            Path.Combine(Environment.GetEnvironmentVariable("EVLENEX_OSS") ?? Path.Combine(ConstHelper.PathBase, "OSS"), bucket.ToString());

        /// <summary>
        /// 列出以prefix开头、排在marker之后的文件
        /// </summary>
        public static Task<List<OSSFileMeta>> GetFileMetasAsync(EBucket bucket, string prefix, string marker)
        {
            var dir = BucketDir(bucket);
            if (!Directory.Exists(dir))
                return Task.FromResult(new List<OSSFileMeta>());

            var list = Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Select(ii => Path.GetRelativePath(dir, ii).Replace('\\', '/'))
                .Where(ii => ii.StartsWith(prefix) && string.CompareOrdinal(ii, marker) > 0)
                .OrderBy(ii => ii, StringComparer.Ordinal)
                .Select(ii => new OSSFileMeta(ii, Convert.ToHexString(MD5.HashData(File.ReadAllBytes(Path.Combine(dir, ii))))))
                .ToList();
            return Task.FromResult(list);
        }

        /// <summary>
        /// 下载文件到filename
        /// </summary>
        public static async Task DownloadAsync(EBucket bucket, string name, string filename)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(filename));
            await using var source = File.OpenRead(Path.Combine(BucketDir(bucket), name));
            await using var target = File.Create(filename);
            await source.CopyToAsync(target);
        }
    }
}
