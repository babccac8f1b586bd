/// <summary>
/// 字符串处理
/// </summary>
public class re
{
    /// <summary>
    /// 把单引号加倍，用于放进 SQL 引号里的文本
    /// </summary>
    public static string replace(string text)
    {
        return text.Replace("'", "''");
    }
}
