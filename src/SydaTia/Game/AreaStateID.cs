namespace SydaTia.Game
{
    public enum AreaStateID
    {
        None,
        Disabled,
        ReadyToUnlock,
        Focused,
        UnlockedButNotFocused,
    }
}
