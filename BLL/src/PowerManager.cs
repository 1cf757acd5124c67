/*
 * Maps each operation on power records to a stored procedure name and hands that name, with the
 * caller's value array, to the one DataStructure helper the instance holds. Procedure names are
 * built from a base such as "Del_Power" plus a suffix chosen by comparing the field string
 * arguments. A field string that matches no case leaves the base name in place. Single-array calls
 * go through getAffectRows or getDataTable, and list variants go through
 * getAffectRowsWithTransaction.
 */
using System.Collections.Generic;
using IFactory;
using DAL;
using System.Data;

namespace BLL
{
    public class PowerManager:IBussinessLogic
    {
        /// <summary>
        /// 枚举类，列举DS_Power表中的字段名称
        /// </summary>
        public enum field
        {
            /// <summary>
            /// Member names equal the field strings the methods test; for example,
            /// field.PowerId.ToString() gives "PowerId". The methods themselves take plain strings,
            /// not this enum.
            /// </summary>
            PowerId,
            ModuleName,
            RoleName,
            PowerName
        }

        /// <summary>
        /// Every method below routes through this one helper instance.
        /// </summary>
        DataStructure dllDataStructure = new DataStructure();

        public int add(object[] _value)
        {
            string procName = "Insert_Power";
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        public int addWithTransaction(List<object[]> _valueList)
        {
            string procName = "Insert_Power";
            // Passes the whole list to the transactional helper, using the same procedure name as
            // add.
            return this.dllDataStructure.getAffectRowsWithTransaction(procName, _valueList);
        }

        public int del(string _field1, object[] _value)
        {
            string procName = "Del_Power";
            // Only "PowerId" selects Del_PowerByPowerId. Any other field, including null, calls
            // plain Del_Power with the same values.
            if (_field1 == "PowerId")
            {
                procName += "ByPowerId";
            }
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        public int delWithTransaction(string _field1, string _field2, List<object[]> _valueList)
        {
            string procName = "Del_Power";
            // Both fields must match in this order, so ("ModuleName", "RoleName") falls back to
            // plain Del_Power. Because && short-circuits, ToString runs on _field2 only when
            // _field1 is "RoleName", and then _field2 must not be null.
            if (_field1 == "RoleName" && _field2.ToString() == "ModuleName")
            {
                procName += "ByRoleNameAndModuleName";
            }
            return this.dllDataStructure.getAffectRowsWithTransaction(procName, _valueList);
        }

        public int del(string _field1, string _field2, object[] _value)
        {
            string procName = "Del_Power";
            // Same selection as delWithTransaction, but for a single value array through the
            // non-transactional call.
            if (_field1 == "RoleName" && _field2.ToString() == "ModuleName")
            {
                procName += "ByRoleNameAndModuleName";
            }
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        public int edit(string _field, object[] _value)
        {
            string procName = "Update_Power";
            // "PowerId" gives Update_PowerByPowerId; any other field runs plain Update_Power.
            if (_field == "PowerId")
            {
                procName += "ByPowerId";
            }
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        public DataTable get()
        {
            string procName = "Select_Power";
            return this.dllDataStructure.getDataTable(procName);
        }

        /// <summary>
        /// 重新设置权范围
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editByRoleNameAndModuleNameUnUse(object[] _value)
        {
            string procName = "Update_PowerByRoleNameAndModuleNameUnUse";
            return this.dllDataStructure.getAffectRows(procName, _value);
        }
        
        /// <summary>
        /// 重新设置权范围
        /// </summary>
        /// <param name="_value"></param>
        /// <returns></returns>
        public int editByRoleNameAndModuleNameUse(object[] _value)
        {
            // Differs from editByRoleNameAndModuleNameUnUse only in the procedure it calls; the
            // values pass through unchanged.
            string procName = "Update_PowerByRoleNameAndModuleNameUse";
            return this.dllDataStructure.getAffectRows(procName, _value);
        }

        public DataTable get(string _field, object[] _value)
        {
            string procName = "Select_Power";
            // The four tests are separate ifs, but one string can equal only one name, so at most
            // one suffix is appended. For example, "RoleName" gives Select_PowerByRoleName, while
            // an unlisted field queries Select_Power with the given values.
            if (_field == "PowerId")
            {
                procName += "ByPowerId";
            }
            if (_field == "RoleName")
            {
                procName += "ByRoleName";
            }
            if (_field == "ModuleName")
            {
                procName += "ByModuleName";
            }
            if (_field == "PowerName")
            {
                procName += "ByPowerName";
            }
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        public DataTable get(string _field1, string _field2, object[] _value)
        {
            return new DataTable();
        }

        /// <summary>
        /// 获取导航数据
        /// </summary>
        /// <returns></returns>
        public DataTable getPowerDetail(string _field, object[] _value)
        {
            string procName = "Select_PowerDetail";
            // Only "ModuleName" adds a suffix. Any other field runs plain Select_PowerDetail,
            // still passing the values.
            if (_field == "ModuleName")
            {
                procName += "ByModuleName";
            }
            return this.dllDataStructure.getDataTable(procName,_value);
        }

        public DataTable getPowerByRoleNameAndModuleName(object[] _value)
        {
            string procName = "Select_PowerByRoleNameAndModuleName";
            return this.dllDataStructure.getDataTable(procName, _value);
        }

        public DataTable getPowerByRoleNameAndModuleNameAndPowerName(object[] _value)
        {
            string procName = "Select_PowerByRoleNameAndModuleNameAndPowerName";
            return this.dllDataStructure.getDataTable(procName, _value);
        }
        
        public DataTable getPowerDetail()
        {
            string procName = "Select_PowerDetail";
            // Unfiltered counterpart of the overload above; it passes no values at all.
            return this.dllDataStructure.getDataTable(procName);
        }

        /// <summary>
        /// 根据父节点菜单获取子节点菜单
        /// </summary>
        /// <param name="_parentModule"></param>
        /// <returns></returns>
        public DataTable getChildModuleByParentModule(string _parentModule)
        {
            string procName = "Select_PowerDetailByParentModule";
            // The parent module name becomes the single element of the value array, so the
            // procedure receives exactly one argument.
            object[] _value = { _parentModule };
            return this.dllDataStructure.getDataTable(procName, _value);
        }
        public int isExist(int _id)
        {
            return -1;
        }
    }
}
