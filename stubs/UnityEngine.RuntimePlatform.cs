// Stands in for UnityEngine.RuntimePlatform and UnityEngine.SystemLanguage (Unity's values).
namespace UnityEngine
{
    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11
    }

    public enum SystemLanguage
    {
        English = 10,
        ChineseSimplified = 40
    }
}
