using System.Configuration;

/// <summary>
/// 网站信息：给出的值为空时取 web.config 的 appSettings
/// </summary>
public class info
{
    /// <summary>
    /// 语言编号
    /// </summary>
    public static string languages(string id)
    {
        return id != "" ? id : ConfigurationManager.AppSettings["languages"];
    }
    /// <summary>
    /// 模板编号
    /// </summary>
    public static string model(string id)
    {
        return id != "" ? id : ConfigurationManager.AppSettings["model"];
    }
}
