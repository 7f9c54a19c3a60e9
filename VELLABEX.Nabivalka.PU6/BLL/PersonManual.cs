/*
 * Moves insured persons between the database and a plain text file in code page 1251, one person
 * per line as number=last name=first name=middle name=, a layout the import regex reads back.
 * Export writes every stored person. Import parses each line, uppercases and normalizes the names,
 * skips numbers already stored and returns the persons that fail the number format check. Both
 * methods log failures, set their out counts to -1 and return false instead of throwing, while
 * ClearPersons deletes all persons.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Nabivalka.PU6.DAL.Client;

namespace VELLABEX.Nabivalka.PU6.BLL
{
    public class PersonManual
    {
        // Для загрузки/выгрузки ЗЛ
        const string RegexPatternPerson = @"(?<EnsuranceNum>[\dA-Za-zА-Яa-я]{14})=\s*(?<LastName>[А-Яа-яЁёA-Za-z'\- ]+)\s*=\s*(?<FirstName>[А-Яа-яЁёA-Za-z'\- ]+)\s*=\s*(?<MiddleName>[А-Яа-яЁёA-Za-z'\-]*)\s*=";

        #region Выгрузка ЗЛ в файл

        /// <summary>
        /// Выгрузка ЗЛ в файл.
        /// </summary>
        /// <param name="fullFileName">Полный путь к файлу.</param>
        /// <param name="countUnloadedPersons">Количество выгруженных ЗЛ.</param>
        public bool UnloadPersonToFile(string fullFileName, out int countUnloadedPersons)
        {
            List<PersonDTO> persons;
            try
            {
                // Persons are read before the file is opened, so a database failure returns
                // without creating or truncating the output file.
                persons = new PersonDB().GetPersons();
            }
            catch (Exception error)
            {
                Program.Log.Error("Ошибка при загрузке списка ЗЛ из БД!", error);
                countUnloadedPersons = -1;
                return false;
            }
            countUnloadedPersons = 0;
            // Запись заранее в формате %ЕН%=%Фамилия%=%Имя%=%Отчество%=
            try
            {
                // FileMode.Create overwrites an existing file of that name.
                using (FileStream fs = new FileStream(fullFileName, FileMode.Create, FileAccess.ReadWrite))
                {
                    // Чтобы была кириллица
                    using (StreamWriter writer = new StreamWriter(fs, Encoding.GetEncoding(1251)))
                    {
                        foreach (PersonDTO person in persons)
                        {
                            // A null middle name is written as an empty field, giving a line like
                            // 'number=LAST=FIRST==' that import accepts.
                            writer.WriteLine("{0}={1}={2}={3}=", person.EnsuranceNumber, person.LastName,
                                             person.FirstName, person.MiddleName);
                            countUnloadedPersons++;
                        }
                        writer.Flush();
                    }
                }
            }
            catch (Exception error)
            {
                Program.Log.Error("Ошибка при выгрузке списка ЗЛ в файл!", error);
                // A write failure resets the count to -1 and leaves the partly written file in
                // place.
                countUnloadedPersons = -1;
                return false;
            }
            return true;
        }

        #endregion

        #region Загрузка ЗЛ

        /// <summary>
        /// Загрузка ЗЛ из файла.
        /// </summary>
        /// <param name="fullFileName">Полный путь к файлу.</param>
        /// <param name="countPersonsInFile">Количество строк(предположительно ФИО и ЕН).</param>
        /// <param name="countLoadedPersons">Количество загруженных в БД ЗЛ(при этом строк в файле может быть больше, 
        /// так как используется проверка на наличие повторений).</param>
        /// <param name="incorrectEnsNumFormatPersons">Некорректные записи ЗЛ.</param>
        public bool LoadPersonFromFile(string fullFileName, out int countPersonsInFile, out int countLoadedPersons, out List<PersonDTO> incorrectEnsNumFormatPersons)
        {
            incorrectEnsNumFormatPersons = new List<PersonDTO>();
            var allLines = new string[] {};
            // Получить все данные из файла
            try
            {
                allLines = File.ReadAllLines(fullFileName, Encoding.GetEncoding(1251));
            }
            catch (Exception error)
            {
                Program.Log.Error("Ошибка при чтении списка ЗЛ из файла!", error);
                countPersonsInFile = -1;
                countLoadedPersons = -1;
                return false;
            }
            var persons = new List<PersonDTO>();
            // The pattern is not anchored, so text around a match is ignored and one line can
            // yield several persons. It needs a 14-character number followed by last, first and
            // middle names, each closed by '='. Example: '1234567A123PB1=ИВАНОВ=ИВАН==' matches
            // with an empty middle name, which the middle-name group allows, while the other two
            // name groups require at least one character.
            var regex = new Regex(RegexPatternPerson, RegexOptions.Multiline);
            // countPersonsInFile counts non-empty lines, including lines that match nothing or
            // hold only whitespace, so it can be higher or lower than the number of persons
            // parsed.
            countPersonsInFile = 0;
            countLoadedPersons = 0;
            foreach (string line in allLines)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    // Считаются непустые строки файла
                    countPersonsInFile++;
                    foreach (Match match in regex.Matches(line))
                    {
                        GroupCollection groups = match.Groups;
                        var person = new PersonDTO {
                            EnsuranceNumber = groups["EnsuranceNum"].Value.ToUpper(), 
                            LastName = groups["LastName"].Value,
                            FirstName = groups["FirstName"].Value,
                            MiddleName = groups["MiddleName"].Value
                        };
                        // Приведение и удаление пробелов в конце
                        person.LastName = person.LastName.Trim().ToUpper();
                        person.FirstName = person.FirstName.Trim().ToUpper();
                        person.MiddleName = person.MiddleName == null ? null : person.MiddleName.Trim().ToUpper();
                        // Names are trimmed and uppercased before this conversion. A null result
                        // drops the person silently, without listing it as incorrect.
                        person = LanguageConverter.GetPersonInNormalAlphabet(person);
                        // Чистка - изменение кодовой страницы, большие буквы, в ЕН все хорошо
                        if (person != null)
                        {
                            persons.Add(person);
                        }
                    }
                }
            }
            // Сохранение в БД
            try
            {
                PersonDB personDB = new PersonDB();
                foreach (PersonDTO person in persons)
                {
                    // A person whose number is already in the database is skipped and counted
                    // neither as loaded nor as incorrect.
                    if (personDB.GetPersonByEnsuranceNumber(person.EnsuranceNumber) == null)
                    {
                        // Проверка формата страхового номера
                        if (EnsuranceNumberValidator.Check2(person.EnsuranceNumber))
                        {
                            // A false return from SavePerson also leaves the person out of both
                            // the count and the incorrect list.
                            if (personDB.SavePerson(person))
                            {
                                countLoadedPersons++;
                            }
                        }
                        else
                        {
                            incorrectEnsNumFormatPersons.Add(person);
                        }
                    }
                }
            }
            catch (Exception error)
            {
                Program.Log.Error("Ошибка при сохранении списка ЗЛ из файла в БД!", error);
                // The count becomes -1 even if persons earlier in the loop were already saved.
                countLoadedPersons = -1;
                return false;
            }
            return true;
        }

        #endregion



        /// <summary>
        /// Очистить ЗЛ.
        /// </summary>
        public bool ClearPersons()
        {
            // Unlike the load and unload methods, no exception is caught here, so a failure in
            // DeleteAllPersons propagates and true is returned only when the deletion completes.
            new PersonDB().DeleteAllPersons();
            return true;
        }
    }
}
