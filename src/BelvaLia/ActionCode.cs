namespace BelvaLia
{
    /// <summary>
    /// The actions an input model reports for one frame.
    /// </summary>
    public enum ActionCode
    {
        ForwardPressed,
        BackPressed,
        LeftPressed,
        RightPressed,
        TurnLeftPressed,
        TurnRightPressed,
        EngineUpSpeedPressed,
        EngineDownSpeedPressed,
        SpeedUpPressed,
        SpeedDownPressed,
        SlowTransform,
        WeaponFire,
        WeaponSwitchUp,
        WeaponSwitchDown
    }
}
