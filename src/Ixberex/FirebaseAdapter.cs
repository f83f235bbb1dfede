/*
 * Declares empty serializable config types for Firebase messaging and remote-config settings.
 */
using System;
using UnityEngine;
using Firebase;


namespace Ixberex
{
	[Serializable]
	public class FirebaseMessageConfig : SDKAdapterConfig
	{

	}



	[Serializable]
	public class FirebaseRemoteConfig : SDKAdapterConfig
	{


	}





}
