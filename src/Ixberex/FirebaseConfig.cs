namespace Ixberex
{
    /// <summary>
    /// Firebase's part of the SDK settings: isEnable starts Firebase, storageConfig its Storage.
    /// </summary>
    [System.Serializable]
    public class FirebaseConfig : SDKAdapterConfig
    {
        public FirebaseStorageConfig storageConfig = new FirebaseStorageConfig();
    }
}
