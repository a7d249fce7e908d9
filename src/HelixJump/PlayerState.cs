namespace HelixJump
{
    /// <summary>
    /// 小球状态
    /// </summary>
    public enum PlayerState
    {
        Idle,
        Run,
        Sprint
    }
}
