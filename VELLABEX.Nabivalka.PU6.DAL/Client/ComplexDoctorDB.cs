using System;
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;
using System.Data;
using System.Data.SQLite;
using System.Globalization;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    /// <summary>
    /// A reference class to provide access to ComplexDoctorDB table.
    /// </summary>
    public class ComplexDoctorDB : BaseDB
    {
        /// <summary>
        /// The reader is disposed before the list is returned.
        /// </summary>
        private List<string> GetStringList(SQLiteCommand command)
        {
            var list = new List<string>();
            using (SQLiteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // ToString turns a NULL column into an empty string rather than skipping the row.
                    list.Add(reader.GetValue(0).ToString());
                }
            }
            return list;
        }

        ///<summary>
        /// Method returns all posts from ComplexDoctor table
        ///</summary>
        public List<string> GetDoctorPosts()
        {
            var doctorPosts = new List<string>();
            using (var command = new SQLiteCommand(" SELECT DISTINCT(DOCTORPOST) FROM TBLCOMPLEXDOCTOR", GetConnection()))
            {
                doctorPosts = GetStringList(command);

            }
            return doctorPosts;
        }

        ///<summary>
        /// Method returns all department names from ComplexDoctor table
        ///</summary>
        public List<string> GetDoctorDepartments()
        {
            var doctorDepartments = new List<string>();
            using (var command = new SQLiteCommand(" SELECT DISTINCT(DEPARTMENTNAME) FROM TBLCOMPLEXDOCTOR", GetConnection()))
            {
                doctorDepartments = GetStringList(command);
            }
            return doctorDepartments;
        }

        /// <summary>
        /// Method returns complexDoctorCode for specified doctor and department 
        /// </summary>
        /// <param name="post">Doctor post</param>
        /// <param name="department">Department name</param>
        /// <returns>complexDoctorCode</returns>
        public int GetComplexDoctorCode(string post, string department)
        {   
            int result; 
            using (var command = new SQLiteCommand(" SELECT COMPLEXDOCTORCODE FROM TBLCOMPLEXDOCTOR WHERE DEPARTMENTNAME=@departmentName AND DOCTORPOST=@doctorPost", GetConnection()))
            {
                command.Parameters.Add(CreateInputParameter("@doctorPost", DbType.String, post));
                command.Parameters.Add(CreateInputParameter("@departmentName", DbType.String, department));
                // With no matching row ExecuteScalar returns null, Convert.ToString gives an empty
                // string, and TryParse leaves result at 0, so 0 means "not found".
                int.TryParse(Convert.ToString(command.ExecuteScalar()), NumberStyles.Number, CultureInfo.InvariantCulture, out result);
            } 

            return result;
        }

        /// <summary>
        /// Method returns ComplexDoctor for specified complexDoctorCode 
        /// </summary>
        /// <param name="complexDoctorCode">Complex doctor code to find</param>
        /// <returns>complex doctor</returns>
        public ComplexDoctorDTO GetComplexDoctor(int complexDoctorCode)
        {
            // Stays null when no row matches the code.
            ComplexDoctorDTO result = null;

            using (var command = new SQLiteCommand(" SELECT COMPLEXDOCTORCODE, DOCTORPOST, DEPARTMENTNAME FROM TBLCOMPLEXDOCTOR WHERE COMPLEXDOCTORCODE = @complexDoctorCode", GetConnection()))
            {
                command.Parameters.Add(CreateInputParameter("@complexDoctorCode", DbType.Int32, complexDoctorCode));                
                
                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        result = new ComplexDoctorDTO();
                        // The code is copied from the argument, not read from column 0; GetString
                        // throws if post or department is NULL.
                        result.ComplexDoctorCode = complexDoctorCode;
                        result.DoctorPost = reader.GetString(1);
                        result.DoctorDepartment = reader.GetString(2);
                    }
                }
            }
            return result;
        }

    }
}
