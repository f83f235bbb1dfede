using System;
using UnityEngine;
using Firebase;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using Firebase.Messaging;


namespace Ixberex
{
	/// <summary>
	/// Serializable so Unity can show and store these entries in the SDK configuration.
	/// </summary>
	[Serializable]
	public class FirebaseMessageConfig : SDKAdapterConfig
	{

	}



	[Serializable]
	public class FirebaseRemoteConfig : SDKAdapterConfig
	{


	}





}
