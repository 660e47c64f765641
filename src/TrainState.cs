namespace MyopiaControl.Scripts
{
    /// <summary>
    /// Values of PlayerUnit.TrainState (an int): 0 none, 1 paused, 2 running.
    /// </summary>
    public static class TrainState
    {
        public const int Running = 2;
    }
}
