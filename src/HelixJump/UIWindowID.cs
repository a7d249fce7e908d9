namespace HelixJump
{
    /// <summary>
    /// 窗口ID, the index of the window in UIManager.windows
    /// </summary>
    public enum UIWindowID
    {
        SuccessWindow
    }
}
