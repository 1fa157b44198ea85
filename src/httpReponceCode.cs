/// <summary>
/// 服务器应答码
/// </summary>
public enum httpReponceCode
{ 
    /// <summary>
    /// error is 0 and is the default; others are implicit.
    /// </summary>
    error = 0, //数据错误，超时等
    success ,//成功
    timeOut,   //超时
    unauthorized //没有授权
}
