/*
 * Downloads files from a Firebase Storage bucket to local disk. Init does nothing when storage is
 * disabled in SDKConfig. Otherwise it registers a callback with SDKMgr that, once Firebase is
 * ready, resolves the configured bucket URL into a root reference, sets the ready flag and then
 * initializes CrossPromoteMgr. LoadStorageResByName reports false through its optional callback
 * until that flag is set. After that, it fetches a child path of the root reference into a local
 * file.
 */
using UnityEngine;
using Firebase;
using Firebase.Storage;
using System;
using System.Threading;
using System.IO;
namespace Ixberex
{
	[Serializable]
	public class FirebaseStorageConfig:SDKAdapterConfig
	{
		public String bucketUrl;

	}
	public class FirebaseStorageMgr : TSingleton<FirebaseStorageMgr>
	{
		/// <summary>
		/// Set only after the bucket reference resolves, so every download waits for it.
		/// </summary>
		bool m_IsInit = false;

		FirebaseStorage m_Storage;
		StorageReference m_Storage_ref;
		public void Init()
		{
			if(!SDKConfig.S.firebaseConfig.storageConfig.isEnable)
			{
				return;
			}
			TMonoSingleton<SDKMgr>.S.RegisterFirebaseDepInitCB(() => {
				//FireBase 初始化完成以后再调用这些
				if(String.IsNullOrEmpty(SDKConfig.S.firebaseConfig.storageConfig.bucketUrl))
				{
					Log.w("[FirebaseStorageMgr] firebaseConfig.storageConfig.bucketUrl is Null");
					return;
				}
				m_Storage = FirebaseStorage.DefaultInstance;
				m_Storage_ref = m_Storage.GetReferenceFromUrl(SDKConfig.S.firebaseConfig.storageConfig.bucketUrl);
				m_IsInit = true;
				TSingleton<CrossPromoteMgr>.S.Init();
					

				});

		}


		public void LoadStorageResByName(string resPath, string fileSavePath, Action<bool> callback = null,string fileName = "")
		{
			if (m_IsInit == false)
			{
				if (null != callback)
				{
					callback(false);
				}

				return;
			}


			if (String.IsNullOrEmpty(resPath) || String.IsNullOrEmpty(fileSavePath))
			{
				Log.e("FirebaseStorageMgr LoadStorageResByName resPath or filePath not provide");

				if (null != callback)
				{
					callback(false);
				}
				return;
			}
			// An empty file name falls back to the remote path as the local name.
			if (String.IsNullOrEmpty(fileName))
			{
				fileName = resPath;
			}
			if (!Directory.Exists(fileSavePath))
			{
				Directory.CreateDirectory(fileSavePath);
			}
			
			var localFile = fileSavePath+"/"+fileName;
			StorageReference resRef = m_Storage_ref.Child(resPath);
			if (File.Exists(localFile))
				File.Delete(localFile);
			var task = resRef.GetFileAsync(localFile,new StorageProgress<DownloadState>(state =>
				{
					Debug.Log(string.Format(
									"Progress: {0} of {1} bytes transferred.",
									state.BytesTransferred,
									state.TotalByteCount
								));
				})
				, CancellationToken.None);
			task.ContinueWith(resultTask =>
					{
						// Faulted or cancelled downloads report false; any other completion
						// reports true.
						if (!resultTask.IsFaulted && !resultTask.IsCanceled)
						{
							if (null != callback)
							{
								callback(true);
							}

						}
						else
						{
							if (null != callback)
							{
								callback(false);
							}
						}
					});
		}
		



	}
}
