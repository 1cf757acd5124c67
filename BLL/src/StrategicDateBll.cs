/*
 * Offers one parameterless read that returns the DataTable the data layer produces for
 * SELECT_StrategicDate.
 */
using System.Data;
using DAL;
using IFactory;
using Utility;

namespace BLL
{
    public class StrategicDateBll
    {
        private DAL.DataStructure dllDataStructure = new DAL.DataStructure();

        public DataTable get()
        {
            string sql = "SELECT_StrategicDate";
            return dllDataStructure.getDataTable(sql);
        }
    }
}
