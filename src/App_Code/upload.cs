using System;
using System.IO;
using System.Web;
using System.Web.UI.HtmlControls;

/// <summary>
/// 文件上传
/// </summary>
public class upload
{
    /// <summary>
    /// 上传后的文件名
    /// </summary>
    public string s = "";
    /// <summary>
    /// Up 的结果 n 对应的提示
    /// </summary>
    public string[] Resup = { "<script language=javascript>alert('文件上传成功');</script>", "<script language=javascript>alert('请选择要上传的文件');</script>" };
    /// <summary>
    /// 把文件以新文件名保存到 path 目录：成功返回 "0"，没有选择文件返回 "1"
    /// </summary>
    public string Up(HtmlInputFile file, string path)
    {
        if (file.PostedFile == null || file.PostedFile.FileName == "")
        {
            return "1";
        }
        string dir = HttpContext.Current.Server.MapPath(path);
        Directory.CreateDirectory(dir);
        s = Guid.NewGuid().ToString("N") + Path.GetExtension(file.PostedFile.FileName);
        file.PostedFile.SaveAs(Path.Combine(dir, s));
        return "0";
    }
}
