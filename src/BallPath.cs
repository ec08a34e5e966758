namespace homerun
{
    /// <summary>
    /// The paths a hit ball can fly, in the order of ThrowSimulation.Targets.
    /// </summary>
    public enum BallPath
    {
        HOMERUN0,
        HOMERUN1,
        HOMERUN2,
        HOMERUN3,
        HOMERUN4,
        HIT0,
        HIT1,
        HIT2,
        HIT3,
        HIT4,
        FOUL0,
        FOUL1,
        FOUL2,
        FOUL3,
    }
}
