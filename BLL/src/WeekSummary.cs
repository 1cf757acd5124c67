/*
 * Weekly summaries are read and written by passing fixed command names and caller values to a
 * private DataStructure. Only the two-field get builds its name from the nested field enum.
 */
using Model;
using System.Data;
using DAL;

namespace BLL
{
    public class WeekSummary
    {
        /// <summary>
        /// ToString is called on both field strings, so a null field throws NullReferenceException.
        /// WeekDate then Department gives Select_WeekSummaryByWeekDateAndDepartment; any other pair
        /// sends plain Select_WeekSummary.
        /// </summary>
        public DataTable get(string _field1, string _field2, object[] _value)
        {
            string _func = "Select_WeekSummary";
            if (_field1.ToString() == field.WeekDate.ToString() && _field2.ToString() == field.Department.ToString())
            {
                _func += "ByWeekDateAndDepartment";
            }
            return this.dllDataStructure.getDataTable(_func, _value);

        }
        /// <summary>
        /// New rows go in through Insert_PreWeekSummary, the only insert this class sends.
        /// </summary>
        public int add(object[] _value)
        {
            string _func = "Insert_PreWeekSummary";
            return dllDataStructure.getAffectRows(_func, _value);
        }

        public int editAttachmentPath(object[] _value)
        {
            string _func = "Update_WeekSummaryAttachmentPathById";
            return dllDataStructure.getAffectRows(_func, _value);
        }

        /// <summary>
        /// Targets the pre-attachment path update, while editAttachmentPath sends the other path
        /// update; both take their id and path from the values.
        /// </summary>
        public int editPreAttachmentPath(object[] _value)
        {
            string _func = "Update_WeekSummaryPreAttachmentPathById";
            return dllDataStructure.getAffectRows(_func, _value);
        }

        public int editWeekSummary(object[] _value)
        {
            string _func = "Update_WeekSummaryById";
            return dllDataStructure.getAffectRows(_func, _value);
        }

        public DataTable GetSummaryById(object[] _value)
        {
            string _func = "Select_WeekSummaryById";
            return dllDataStructure.getDataTable(_func, _value);
        }

        private DataStructure dllDataStructure = new DataStructure();

        #region  成员定义
        public enum field
        {
            WeekDate,
            PreWeekSummary,
            WeekSummary,
            Sponsor,
            SponsorId,
            AttachmentPath,
            Department
        }
        #endregion      
    }
}
