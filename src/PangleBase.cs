/// <summary>
/// 基础类
/// </summary>
public abstract class PangleBase
{
    /// <summary>
    /// This is the signature for the SDK initialization result: a success flag plus a message.
    /// </summary>
    public delegate void PangleInitializeCallBack(bool success, string message);

    /// <summary>
    /// 初始化SDK
    /// </summary>
    /// <param name="callback"></param>
    public delegate void InitializeSDK(PangleInitializeCallBack callback);

    //穿山甲版本号
    public const string PangleSdkVersion = "4.0.1.1";

}
