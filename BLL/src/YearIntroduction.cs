/*
 * Year plan introductions are added, read by department and year or by id, given new attachment
 * paths, deleted and submitted. Each operation sends one fixed command name with the caller's
 * values to a private DataStructure. Reads return a DataTable; writes return the affected-row
 * count the data layer reports.
 */
using System.Data;
using DAL;

namespace BLL
{
    public class YearIntroduction
    {
        //添加年计划
        public int Add(object[] _value)
        {
            string _func = "Insert_YearIntroduction";
            return dllDataStructure.getAffectRows(_func, _value);
        }

        public DataTable GetYearIntroductionByDepartmentAndYear(object[] _value)
        {
            string _func = "SELECT_YearIntroductionByDepartmentAndYear";
            return dllDataStructure.getDataTable(_func, _value);
        }

        public DataTable GetYearIntroductionById(object[] _value)
        {
            string _func = "SELECT_YearIntroductionById";
            return dllDataStructure.getDataTable(_func, _value);
        }

        public int UploadAttachmentPath(object[] _value)
        {
            string _func = "Update_YearIntroductionAttachmentPathById";
            return dllDataStructure.getAffectRows(_func, _value);
        }

        public int DelYearIntroductionById(object[] _value)
        {
            string _func = "Del_YearIntroductionById";
            return dllDataStructure.getAffectRows(_func, _value);
        }

        /// <summary>
        /// Submission is sent as an update by id through Update_YearIntroductionSubmitById, not as
        /// a separate insert.
        /// </summary>
        public int SubmitYearIntroduction(object[] _value)
        {
            string _func = "Update_YearIntroductionSubmitById";
            return dllDataStructure.getAffectRows(_func, _value);
        }

        private DataStructure dllDataStructure = new DataStructure();
    }
}
