namespace WelroLix 
{
    /// <summary>
    /// Allow emphasis that is easier to work with than multiple bools for controlling the filtering of incoming logs
    /// </summary>
    public enum LogStyle
    {
        None = 0,
        Emphasis = 1,
        StrongEmphasis = 2,
    }
}
