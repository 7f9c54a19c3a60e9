/*
 * Stores, searches and deletes insured persons in the tblPU6Person table of the client SQLite
 * database. Every query starts from the same base SELECT and appends AND conditions, and all
 * readers go through one private method that maps rows to PersonDTO. SavePerson first looks up the
 * insurance number to keep it unique, then inserts or updates. Lookups that expect one match throw
 * when several rows come back, and a few interface members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Nabivalka.PU6.DAL.Exceptions;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using System.Data.SQLite;

namespace VELLABEX.Nabivalka.PU6.DAL.Client
{
    /// <summary>
    /// Методы для работы с информацией о физических лицах в клиентском
    /// приложении 
    /// </summary>
    public class PersonDB : BaseDB, IPersonDB, IValidationContextItem, IClientPersonDB
    {
        /// <summary>
        /// WHERE 1 = 1 lets every caller append conditions that start with AND; the trailing space
        /// keeps the appended text separated from it.
        /// </summary>
        private static readonly string selectCmd =
            @"SELECT personId, ensuranceNum, lName, fName, mName FROM tblPU6Person WHERE 1 = 1 ";

        /// <summary>
        /// personId is not supplied, so the database assigns it.
        /// </summary>
        private static readonly string insertCmd =
            @"INSERT INTO tblPU6Person(ensuranceNum, lName, fName, mName) VALUES(@ensuranceNum, @lName, @fName, @mName)";

        private static readonly string updateCmd =
            @"UPDATE tblPU6Person SET ensuranceNum = @ensuranceNum, lName = @lName, fName = @fName, mName = @mName WHERE personId = @personId";

        private static readonly string deleteCmd =
            @"DELETE FROM tblPU6Person WHERE personId = @personId";

        /// <summary>
        /// Removes every row in the table.
        /// </summary>
        private static readonly string deleteAllCmd =
            @"DELETE FROM tblPU6Person";


        // ------------------------------------------------------------------
        /// <summary>
        /// Получение информации о всех ЗЛ
        /// </summary>
        /// <returns>Список всех ЗЛ</returns>
        public List<PersonDTO> GetPersons()
        {
            // No extra conditions: returns every person, or an empty list.
            using (SQLiteCommand selectPersonsCommand = new SQLiteCommand(selectCmd, GetConnection()))
            {
                return GetPersons(selectPersonsCommand);
            }
        }

        /// <summary>
        /// Поиск ЗЛ по критериям
        /// </summary>
        /// <param name="ensuranceNum">Страховой номер</param>
        /// <param name="lastName">Фамилия</param>
        /// <param name="firstName">Имя</param>
        /// <param name="middleName">Отчество</param>
        /// <returns>Список найденных ЗЛ</returns>
        public List<PersonDTO> GetPersons(string ensuranceNum, string lastName, string firstName, string middleName)
        {
            string queryText = selectCmd;

            // Inputs are trimmed and uppercased in C#. A value that is null, or that becomes empty
            // after trimming, adds no filter, so four empty criteria return every person.
            if (ensuranceNum != null) ensuranceNum = ensuranceNum.Trim().ToUpper();
            if (lastName != null) lastName = lastName.Trim().ToUpper();
            if (firstName != null) firstName = firstName.Trim().ToUpper();
            if (middleName != null) middleName = middleName.Trim().ToUpper();

            if (!string.IsNullOrEmpty(ensuranceNum))
            {
                // Substring match with '%' on both sides, so "123" finds any number that contains
                // 123.
                queryText += "AND UPPER(ensuranceNum) LIKE " + "'%'|| UPPER(@ensuranceNum) ||'%' ";
            }
            if (!string.IsNullOrEmpty(lastName))
            {
                // Ё is replaced by Е on both the column and the parameter, so a name stored with
                // either letter matches a search typed with either.
                queryText += "AND REPLACE(UPPER(lName),'Ё','Е') LIKE " + "'%' || REPLACE(UPPER(@lName),'Ё','Е') ||'%' ";
            }
            if (!string.IsNullOrEmpty(firstName))
            {
                queryText += "AND REPLACE(UPPER(fName),'Ё','Е') LIKE " + "'%' || REPLACE(UPPER(@fName),'Ё','Е') ||'%' ";
            }
            if (!string.IsNullOrEmpty(middleName))
            {
                queryText += "AND REPLACE(UPPER(mName),'Ё','Е') LIKE " + "'%' || REPLACE(UPPER(@mName),'Ё','Е') ||'%' ";
            }

            using (SQLiteCommand selectPersonsCommand = new SQLiteCommand(queryText, GetConnection()))
            {
                // Parameters are added under the same conditions as the SQL fragments above; the
                // two sets of checks must stay in step so that every placeholder has a value.
                if (!string.IsNullOrEmpty(ensuranceNum))
                    selectPersonsCommand.Parameters.Add(CreateInputParameter("@ensuranceNum", DbType.String, ensuranceNum));
                if (!string.IsNullOrEmpty(lastName))
                    selectPersonsCommand.Parameters.Add(CreateInputParameter("@lName", DbType.String, lastName));
                if (!string.IsNullOrEmpty(firstName))
                    selectPersonsCommand.Parameters.Add(CreateInputParameter("@fName", DbType.String, firstName));
                if (!string.IsNullOrEmpty(middleName))
                    selectPersonsCommand.Parameters.Add(CreateInputParameter("@mName", DbType.String, middleName));

                return GetPersons(selectPersonsCommand);
            }
        }

        ///<summary>
        ///Имеет ли плательщик данные в таблице TblPerson
        /// </summary>
        /// <param name="payerId">ИД плательщика в БД ППС</param>
        /// <returns>Коллекция ЗЛ</returns>
        public List<PersonDTO> GetPayerPersons(int payerId)
        {
            // Not supported by this class; always throws NotSupportedException.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Поиск ЗЛ по страховому номеру (для проверки уникальности)
        /// </summary>
        /// <param name="ensuranceNum">Страховой номер</param>
        /// <returns>ЗЛ</returns>
        public PersonDTO GetPersonByEnsuranceNumber(string ensuranceNum)
        {
            // Case-insensitive exact match, without the trimming that the search method applies.
            string queryText = selectCmd +
                    "AND UPPER(ensuranceNum) = UPPER(@ensuranceNum)";

            using (SQLiteCommand selectPersonCommand = new SQLiteCommand(queryText, GetConnection()))
            {
                selectPersonCommand.Parameters.Add(CreateInputParameter("@ensuranceNum", DbType.String, ensuranceNum));

                List<PersonDTO> persons = GetPersons(selectPersonCommand);

                // More than one match throws ApplicationException with the row count, and that
                // exception also propagates out of SavePerson.
                switch (persons.Count)
                {
                    case 1: return persons[0];
                    case 0: return null;
                    default: throw new ApplicationException(string.Format("Method GetPersonByEnsuranceNumber returns {0} rows", persons.Count));
                }
            }
        }

        /// <summary>
        /// Сохранение информации о ЗЛ
        /// </summary>
        /// <param name="person">ЗЛ</param>
        /// <returns>True - если информация сохранена успешно, иначе - false</returns>
        public bool SavePerson(PersonDTO person)
        {
            if (person == null)
                throw new ArgumentNullException("person");

            // Uniqueness check: a stored person with this number blocks the save unless it is the
            // same record being edited.
            PersonDTO existingPerson = GetPersonByEnsuranceNumber(person.EnsuranceNumber);
            if (existingPerson != null)
            {
                // The condition reduces to person.IsNew() || person.PersonId !=
                // existingPerson.PersonId. Example: editing person 5 whose number belongs to
                // person 5 passes, while a new person or person 7 with that number throws
                // DuplicatedEnsuranceNumException carrying the found person.
                if (person.IsNew() || !person.IsNew() && person.PersonId != existingPerson.PersonId)
                {
                    throw new DuplicatedEnsuranceNumException("Person with this ensurance number already exists", existingPerson);
                }
            }

            // True when the INSERT or UPDATE affected at least one row; updating a PersonId that
            // has no row gives false.
            return (person.IsNew() ? InsertPerson(person) : UpdatePerson(person)) != 0;
        }


        /// <summary>
        /// Удаление информации о ЗЛ
        /// </summary>
        /// <param name="person">ЗЛ</param>
        /// <returns>True - если информация удалена успешно, иначе - false</returns>
        public bool DeletePerson(PersonDTO person)
        {
            if (person == null)
                throw new ArgumentNullException("person");
            // A person for which IsNew() is true has no stored id to delete by.
            if (person.IsNew())
                throw new ApplicationException("You can't delete new PersonDTO");

            using (SQLiteCommand command = new SQLiteCommand(deleteCmd, GetConnection()))
            {
                command.Parameters.Add(CreateInputParameter("@personId", DbType.Int64, person.PersonId));
                int result = command.ExecuteNonQuery();
                // False when no row had that personId.
                return result != 0;
            }
        }

        /// <summary>
        /// Удаление информации о всех ЗЛ
        /// </summary>
        /// <returns>True - если информация удалена успешно, иначе - false</returns>
        public bool DeleteAllPersons()
        {
            // Errors are logged and reported as false rather than thrown; an already empty table
            // still yields true.
            try
            {
                using (SQLiteCommand command = new SQLiteCommand(deleteAllCmd, GetConnection()))
                {
                    command.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка при удалении всех ЗЛ из БД!", ex);
                return false;
            }
            return true;
        }

        private static List<PersonDTO> GetPersons(SQLiteCommand command)
        {
            List<PersonDTO> persons = new List<PersonDTO>();

            // Column indexes follow selectCmd: personId, ensuranceNum, lName, fName, mName.
            using (SQLiteDataReader reader = command.ExecuteReader(CommandBehavior.SingleResult))
            {
                while (reader.Read())
                {
                    PersonDTO person = new PersonDTO();
                    person.PersonId = reader.GetInt64(0);
                    person.EnsuranceNumber = reader.GetString(1);
                    person.LastName = reader.GetString(2);
                    person.FirstName = reader.GetString(3);
                    // Only the middle name is checked for NULL and mapped to the DTO's null
                    // marker; the other columns are read directly.
                    person.MiddleName = reader.IsDBNull(4) ? BaseDTO.GetNullValue(person.MiddleName) : reader.GetString(4);
                    persons.Add(person);
                }
            }

            return persons;
        }

        private static int InsertPerson(PersonDTO person)
        {
            using (SQLiteCommand command = new SQLiteCommand(insertCmd, GetConnection()))
            {
                // Параметры команды
                command.Parameters.Add(CreateInputParameter("@ensuranceNum", DbType.String, person.EnsuranceNumber));
                command.Parameters.Add(CreateInputParameter("@lName", DbType.String, person.LastName));
                command.Parameters.Add(CreateInputParameter("@fName", DbType.String, person.FirstName));
                // An unset middle name is stored as SQL NULL, the reverse of the mapping in
                // GetPersons.
                command.Parameters.Add(BaseDTO.IsNullValue(person.MiddleName) ? CreateInputParameter("@mName", DbType.String, DBNull.Value)
                                                                              : CreateInputParameter("@mName", DbType.String, person.MiddleName));
                // Выполнение команды
                return command.ExecuteNonQuery();
            }
        }

        private static int UpdatePerson(PersonDTO person)
        {
            using (SQLiteCommand command = new SQLiteCommand(updateCmd, GetConnection()))
            {
                // Параметры команды
                command.Parameters.Add(CreateInputParameter("@ensuranceNum", DbType.String, person.EnsuranceNumber));
                command.Parameters.Add(CreateInputParameter("@lName", DbType.String, person.LastName));
                command.Parameters.Add(CreateInputParameter("@fName", DbType.String, person.FirstName));
                command.Parameters.Add(BaseDTO.IsNullValue(person.MiddleName) ? CreateInputParameter("@mName", DbType.String, DBNull.Value)
                                                                              : CreateInputParameter("@mName", DbType.String, person.MiddleName));
                // personId only selects the row to change and is not itself updated.
                command.Parameters.Add(CreateInputParameter("@personId", DbType.Int64, person.PersonId));

                // Выполнение команды
                return command.ExecuteNonQuery();
            }
        }

        public PersonDTO GetPerson(string ensuranceNum, string lName, string fNameInitial, string mNameInitial)
        {
            // The number compares case-insensitively and the last name in full, while first and
            // middle names compare only by their first letter, so "Иван" and "И" both match a
            // stored "Иван". ifnull turns NULL on either side into '', so a null initial matches
            // only persons whose name part is empty or NULL.
            string queryText = string.Concat(selectCmd,
                    " AND UPPER(ensuranceNum) = UPPER(@ensuranceNum) ",
                    " AND replace(UPPER(ifnull(LName, '')),'Ё','Е') = replace(UPPER(ifnull(@LName, '')),'Ё','Е') ",
                    " AND substr(replace(UPPER(ifnull(FName, '')),'Ё','Е'),1,1) = substr(replace(UPPER(ifnull(@FNameInitial, '')),'Ё','Е'),1,1) ",
                    " AND substr(replace(UPPER(ifnull(MName, '')),'Ё','Е'),1,1) = substr(replace(UPPER(ifnull(@MNameInitial, '')),'Ё','Е'),1,1) ");

            using (SQLiteCommand selectPersonCommand = new SQLiteCommand(queryText, GetConnection()))
            {
                selectPersonCommand.Parameters.Add(CreateInputParameter("@ensuranceNum", DbType.String, ensuranceNum));
                // Null arguments become DBNull.Value, so the ifnull calls above see SQL NULL.
                selectPersonCommand.Parameters.Add(CreateInputParameter("@LName", DbType.String, lName == null ? DBNull.Value : (object)lName));
                selectPersonCommand.Parameters.Add(CreateInputParameter("@FNameInitial", DbType.String, fNameInitial == null ? DBNull.Value : (object)fNameInitial));
                selectPersonCommand.Parameters.Add(CreateInputParameter("@MNameInitial", DbType.String, mNameInitial == null ? DBNull.Value : (object)mNameInitial));

                List<PersonDTO> persons = GetPersons(selectPersonCommand);

                // Several matches throw ApplicationException, and no match returns null.
                switch (persons.Count)
                {
                    case 1: return persons[0];
                    case 0: return null;
                    default: throw new ApplicationException(string.Format("Method GetPerson(string ensuranceNum, string lName, string fNameInitial, string mNameInitial) returns {0} rows", persons.Count));
                }
            }
        }

        /// <summary>
        /// Not supported by this class; always throws NotSupportedException.
        /// </summary>
        public PersonDTO GetPerson(long pupid)
        {
            throw new NotSupportedException();
        }
    }
}
