namespace elvelia.UIForm
{
    /// <summary>
    /// Source of a panel's captions, passed as the mode of DataCenter.GetValueByKey: the scene
    /// panel takes its captions from the language file, mode 3.
    /// </summary>
    public enum CtrlType : byte
    {
        scene = 3,
    }

    /// <summary>
    /// Values of EditPlay.bPlayState: 0 stopped, 1 playing, 2 paused.
    /// </summary>
    public enum PlayState : byte
    {
        Stop = 0,
        play = 1,
        pause = 2,
    }

    /// <summary>
    /// How a scene is played, in the order of the "playmodes" language list: a number of runs
    /// and seconds are the two length units of bit 0 of the scene's "options" (0 count,
    /// 1 seconds); Hand is a scene played by hand ("_isHnad").
    /// </summary>
    public enum PlayMode
    {
        Count = 0,
        Second = 1,
        Hand = 2,
    }
}
