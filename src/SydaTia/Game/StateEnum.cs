namespace SydaTia.Game
{
    /// <summary>
    /// Elevator states; the value is saved in the elevator data, where 0 (None) means idle.
    /// </summary>
    public enum StateEnum
    {
        None = 0,
        MoveState = 1,
        WaitState = 2,
    }
}
