/*
 * Keeps one department's fishbone diagram records by business year. Each public method maps to one
 * fixed stored procedure and passes the caller's object array straight through a DataStructure
 * instance. Add creates a record; GetFishBoneByDepartmentAndYear and GetFishBoneById read records;
 * UploadAttachmentPath, SubmitFishBoneDiagram and DelFishBoneById change or remove a record by its
 * Id.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DAL;

namespace BLL
{
    public class FishBoneDiagram
    {
        private DataStructure dllDataStructure = new DataStructure();

        /// <summary>
        /// 增加鱼骨图内容
        /// </summary>
        /// <param name="_value">DepartmentId,BusinessYear,Type,Evaluate,IsSummited</param>
        /// <returns>1 增加成功，0 增加失败</returns>
        public int Add(object[] _value)
        {
            // The array order must follow the parameter list documented above, since it reaches
            // the procedure as is.
            string sSql = "Insert_FishBoneDiagram";
            int resultValue = dllDataStructure.getAffectRows(sSql, _value);
            return resultValue;
        }

        /// <summary>
        /// 根据部门与年份获取鱼骨图
        /// </summary>
        /// <param name="_value">DepartmentId,BusinessYear</param>
        /// <returns>鱼骨图数据表</returns>
        public DataTable GetFishBoneByDepartmentAndYear(object[] _value)
        {
            // The procedure name starts with upper-case SELECT, unlike the other classes here; the
            // array carries department and year in that order.
            string sSql = "SELECT_FishBoneDiagramByDepartmentAndYear";
            return dllDataStructure.getDataTable(sSql, _value);      
        }

        /// <summary>
        /// 根据编号获取鱼骨图
        /// </summary>
        /// <param name="_value">Id</param>
        /// <returns>鱼骨图数据表</returns>
        public DataTable GetFishBoneById(object[] _value)
        {
            string sSql = "SELECT_FishBoneDiagramById";
            return dllDataStructure.getDataTable(sSql, _value);
        }

        /// <summary>
        /// 上传鱼骨图附件路径
        /// </summary>
        /// <param name="_value">AttachmentPath,Id</param>
        /// <returns>1 上传成功，0 上传失败</returns>
        public int UploadAttachmentPath(object[] _value)
        {
            // The path comes before the Id in the array, which is the reverse of the order a
            // reader might expect.
            string sSql = "Update_FishBoneDiagramAttachmentPathById";
            int resultValue = dllDataStructure.getAffectRows(sSql, _value);
            return resultValue;
        }

        /// <summary>
        /// 删除鱼骨图
        /// </summary>
        /// <param name="_value">Id</param>
        /// <returns>1 删除成功，0 删除失败</returns>
        public int DelFishBoneById(object[] _value)
        {
            string sSql = "Del_FishBoneDiagramById";
            int resultValue = dllDataStructure.getAffectRows(sSql, _value);
            return resultValue;
        }
        /// <summary>
        /// 提交鱼骨图
        /// </summary>
        /// <param name="_value">Id</param>
        /// <returns>1 提交成功，0 提交失败</returns>
        public int SubmitFishBoneDiagram(object[] _value)
        {
            // Only the Id is sent; the submitted state is set by the procedure itself, not by a
            // value passed from here.
            string sSql = "Update_FishBoneDiagramSubmitById";
            int resultValue = dllDataStructure.getAffectRows(sSql, _value);
            return resultValue;
        }


    }
}
