namespace Utility
{
    /// <summary>
    /// 系统变量常量设置
    /// </summary>
    public class SysConfig
    {
        #region 获取环境变量
        /// <summary>
        /// 获取环境变量（未实现，原样返回变量名）
        /// </summary>
        /// <param name="_variableName">环境变量名</param>
        /// <returns>传入的环境变量名</returns>
        public string getEnvironment(string _variableName)
        {
            // The name is returned untouched, so a null or empty name comes back as is and nothing
            // is thrown.
            return _variableName;
        }
        #endregion

        #region 设置环境变量
        /// <summary>
        /// 设置环境变量（未实现）
        /// </summary>
        /// <param name="_variableName">环境变量名</param>
        /// <param name="_variableValue">环境变量值</param>
        /// <returns>总是返回 true</returns>
        public bool setEnvironment(string _variableName, string _variableValue)
        {

            // Neither argument is read, so nulls are accepted and the result never signals
            // failure.
            return true;
        }
        #endregion

        #region 获取Web.config 指定节点的属性
        /// <summary>
        /// 获取Web.config 指定节点的属性（未实现，原样返回节点名称）
        /// </summary>
        /// <param name="_nodeName">节点名称</param>
        /// <returns>传入的节点名称</returns>
        public string getWebConfig(string _nodeName)
        {

            // A null node name is returned as null, without any check.
            return _nodeName;
        }
        #endregion

        #region 设置Web.config节点属性
        /// <summary>
        /// 设置Web.config节点属性（未实现）
        /// </summary>
        /// <param name="_nodeName">节点名称</param>
        /// <param name="_nodeValue">节点属性</param>
        /// <returns>总是返回 true</returns>
        public bool setWebConfig(string _nodeName, string _nodeValue)
        {
            // Neither argument is read, so nulls are accepted.
            return true;
        }
        #endregion


    }
}
