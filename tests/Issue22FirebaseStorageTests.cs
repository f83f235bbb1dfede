/*
 * Tests FirebaseStorageMgr against a temporary folder named by FIREBASE_STORAGE_ROOT, in which a
 * test-bucket folder holds one icon.png. Each test instance creates its own folder in the
 * constructor, and Dispose restores the shared storage config, clears the variable and deletes the
 * folder. The Load helper turns the callback answer into a bool the tests can assert on.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Ixberex;
using Xunit;

namespace Game.Tests
{
    public class Issue22FirebaseStorageTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance means that runs never share a folder.
        /// </summary>
        private readonly string m_Root = Path.Combine(Path.GetTempPath(), "storage-test-" + Guid.NewGuid().ToString("N"));
        private readonly FirebaseStorageConfig m_Config = SDKConfig.S.firebaseConfig.storageConfig;
        /// <summary>
        /// The config object is shared through SDKConfig, so its shipped values are kept here and
        /// restored in Dispose.
        /// </summary>
        private readonly bool m_ShippedEnable;
        private readonly string m_ShippedBucketUrl;

        public Issue22FirebaseStorageTests()
        {
            m_ShippedEnable = m_Config.isEnable;
            m_ShippedBucketUrl = m_Config.bucketUrl;
            Environment.SetEnvironmentVariable("FIREBASE_STORAGE_ROOT", m_Root);
            Directory.CreateDirectory(Path.Combine(m_Root, "test-bucket"));
            File.WriteAllText(Path.Combine(m_Root, "test-bucket", "icon.png"), "icon");
        }

        public void Dispose()
        {
            m_Config.isEnable = m_ShippedEnable;
            m_Config.bucketUrl = m_ShippedBucketUrl;
            Environment.SetEnvironmentVariable("FIREBASE_STORAGE_ROOT", null);
            Directory.Delete(m_Root, true);
        }

        [Fact]
        public void EnabledStorageCopiesAFileOfTheConfiguredBucketAndAnswersFalseForAMissingOne()
        {
            m_Config.isEnable = true;
            m_Config.bucketUrl = "gs://test-bucket";
            TMonoSingleton<SDKMgr>.S.InitSDK();
            string target = Path.Combine(m_Root, "downloads");

            Assert.True(Load(TSingleton<FirebaseStorageMgr>.S, "icon.png", target));
            Assert.Equal("icon", File.ReadAllText(Path.Combine(target, "icon.png")));
            Assert.False(Load(TSingleton<FirebaseStorageMgr>.S, "missing.png", target));
        }

        [Fact]
        public void DisabledStorageAnswersFalseToEveryCall()
        {
            m_Config.isEnable = false;
            m_Config.bucketUrl = "gs://test-bucket";
            // A separate manager, initialised while storage is disabled, answers false even for
            // the file that exists.
            FirebaseStorageMgr storage = new FirebaseStorageMgr();
            storage.Init();
            TMonoSingleton<SDKMgr>.S.InitSDK();

            Assert.False(Load(storage, "icon.png", Path.Combine(m_Root, "downloads")));
            Assert.False(Load(storage, "missing.png", Path.Combine(m_Root, "downloads")));
        }

        private static bool Load(FirebaseStorageMgr storage, string resPath, string savePath)
        {
            // The answer is awaited for at most ten seconds, and TrySetResult ignores any second
            // answer.
            TaskCompletionSource<bool> answer = new TaskCompletionSource<bool>();
            storage.LoadStorageResByName(resPath, savePath, ok => answer.TrySetResult(ok));
            Assert.True(answer.Task.Wait(10000), "no answer");
            return answer.Task.Result;
        }
    }
}
