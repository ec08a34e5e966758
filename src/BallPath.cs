namespace homerun
{
    /// <summary>
    /// The paths a hit ball can fly, in the order of ThrowSimulation.Targets. The range names are
    /// aliases of the first and last path of each kind, which Player_PitcherController picks from.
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

        Swing_Strike = HOMERUN0,
        Swing_Inside_High = HOMERUN4,
        FoulBall_Left = HIT0,
        FoulBall_Right_High = HIT4,
        OP_Outside = FOUL0,
        OP_Inside_High = FOUL3,
    }
}
