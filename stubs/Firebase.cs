// Stands in for the Firebase Unity SDK. Firebase Storage is a small working replacement that serves
// files from local folders: the root folder is the setting FIREBASE_STORAGE_ROOT (default storage/ in
// the data folder), each bucket is the subfolder named after the bucket's host part
// ("gs://my-app.appspot.com" -> my-app.appspot.com); the game names its bucket by the URL in its SDK
// settings, so no bucket or address is fixed here.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Firebase.Storage
{
    public class FirebaseStorage
    {
        private static FirebaseStorage s_DefaultInstance = new FirebaseStorage();

        public static FirebaseStorage DefaultInstance
        {
            get { return s_DefaultInstance; }
        }

        /// <summary>
        /// A gs:// or http(s):// URL: its host part names the bucket, the rest is the path in it.
        /// </summary>
        public StorageReference GetReferenceFromUrl(string fullUrl)
        {
            Uri uri = new Uri(fullUrl);
            return new StorageReference(uri.Host, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
        }

        internal static string GetRootFolder()
        {
            string root = Environment.GetEnvironmentVariable("FIREBASE_STORAGE_ROOT");
            if (!string.IsNullOrEmpty(root))
            {
                return root;
            }
            return Path.Combine(UnityEngine.Application.persistentDataPath, "storage");
        }
    }

    public class StorageReference
    {
        private string m_Bucket;
        private string m_Path;

        internal StorageReference(string bucket, string path)
        {
            m_Bucket = bucket;
            m_Path = path;
        }

        /// <summary>
        /// The location pathString below this one, in the same bucket, e.g. "promote/icon.png".
        /// </summary>
        public StorageReference Child(string pathString)
        {
            return new StorageReference(m_Bucket, m_Path.Length == 0 ? pathString : m_Path + "/" + pathString);
        }

        /// <summary>
        /// Copies the stored file to destinationFilePath on a worker thread, reporting progress per
        /// block. The task faults when the file is not in the bucket's folder.
        /// </summary>
        public Task GetFileAsync(string destinationFilePath, IProgress<DownloadState> progressHandler = null,
            CancellationToken cancelToken = default(CancellationToken))
        {
            string source = Path.Combine(FirebaseStorage.GetRootFolder(), m_Bucket, m_Path);
            return Task.Run(() =>
            {
                if (!File.Exists(source))
                {
                    throw new FileNotFoundException("Object does not exist at location: " + m_Bucket + "/" + m_Path, source);
                }
                using (FileStream input = File.OpenRead(source))
                using (FileStream output = File.Create(destinationFilePath))
                {
                    long total = input.Length;
                    long transferred = 0;
                    byte[] buffer = new byte[64 * 1024];
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        cancelToken.ThrowIfCancellationRequested();
                        output.Write(buffer, 0, read);
                        transferred += read;
                        if (progressHandler != null)
                        {
                            progressHandler.Report(new DownloadState(transferred, total));
                        }
                    }
                }
            }, cancelToken);
        }
    }

    public class DownloadState
    {
        internal DownloadState(long bytesTransferred, long totalByteCount)
        {
            BytesTransferred = bytesTransferred;
            TotalByteCount = totalByteCount;
        }

        public long BytesTransferred { get; private set; }

        public long TotalByteCount { get; private set; }
    }

    public class StorageProgress<T> : IProgress<T>
    {
        private Action<T> m_Handler;

        public StorageProgress(Action<T> handler)
        {
            m_Handler = handler;
        }

        public void Report(T value)
        {
            m_Handler(value);
        }
    }
}
