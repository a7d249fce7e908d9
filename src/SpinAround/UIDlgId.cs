namespace SpinAround
{
    /// <summary>
    /// 弹窗
    /// </summary>
    public enum UIDlgId
    {
        ResultDlg,
    }
}
