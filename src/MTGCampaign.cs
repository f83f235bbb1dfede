/*
 * Serializable data shapes for campaign records. MTGCampaign stores every field as a string. The
 * wrapper classes hold an array in a field named objects, so a list can be read as a field of a
 * single object. MTGCampaignTrack pairs a campaign with a URL.
 */
using UnityEngine;
using System;

[Serializable]
public class MTGCampaign
{
    public string adId;
    public string packageName;
    public string appName;
    public string appDesc;
    public string appSize;
    public string iconUrl;
    public string imageUrl;
    public string adCall;
    public string type;
    public string timestamp;
    public string dataTemplate;
    /// <summary>
    /// Stored as a string, like the timestamp and size fields, not as a number.
    /// </summary>
    public string index;

}

/// <summary>
/// 用于Parse数据
/// </summary>
[Serializable]
public class MTGCampaignArrayWrapper
{
    public MTGCampaign[] objects;
}

/// <summary>
/// 用于Parse数据
/// </summary>
[Serializable]
public class MTGTemplateWrapper
{
    public MTGTemplate[] objects;
}

[Serializable]
public class MTGCampaignTrack
{
    public MTGCampaign campaign;
    public string url;
}
