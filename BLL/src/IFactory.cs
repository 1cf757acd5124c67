namespace IFactory
{
    /// <summary>
    /// 业务逻辑接口，由各业务管理类实现
    /// </summary>
    public interface IBussinessLogic
    {
    }

    /// <summary>
    /// 身份验证接口，由Authentication实现
    /// </summary>
    public interface IAuthentication
    {
    }
}
