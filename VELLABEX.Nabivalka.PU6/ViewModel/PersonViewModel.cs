/*
 * Keeps two copies of a person's details. Person holds the values as typed. PersonInRightAlphabet
 * holds copies converted by LanguageConverter: the insurance number in Latin letters and the names
 * in Cyrillic. Each property setter updates the typed value, then the matching converted field and
 * its private cache, and then calls CheckData. CheckData revalidates all four fields against the
 * cached converted values, adds or removes a per-field error through ViewModelBase, and sets
 * SaveEnabled. Change notification is raised last, after the errors are current.
 */
using System;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Domain.Base;
using System.Text.RegularExpressions;
using VELLABEX.Nabivalka.Common;

namespace VELLABEX.Nabivalka.PU6.ViewModel
{
    class PersonViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Лицо с реквизитами латиницей
        /// </summary>
        public PersonDTO PersonInRightAlphabet
        {
            get;
            private set;
        }

        /// <summary>
        /// Лицо с реквизитами кириллицой
        /// </summary>
        private PersonDTO Person
        {
            get;
            set;
        }

        // Номер страхового свидетельства
        private string ensuranceNumLatin;
        public string EnsuranceNum
        {
            get
            {
                return Person.EnsuranceNumber;
            }
            set
            {
                // The comparison is against the typed value, so re-entering the same text does
                // nothing: no conversion, no validation and no notification.
                if (Person.EnsuranceNumber != value)
                {
                    // Input is trimmed and upper-cased before it is stored. Null is replaced with
                    // BaseDTO's null value for the field's type rather than stored as null.
                    if (value != null)
                    {
                        Person.EnsuranceNumber = value.Trim().ToUpper();
                    }
                    else
                    {
                        Person.EnsuranceNumber = BaseDTO.GetNullValue(Person.EnsuranceNumber);
                    }
                    // If the converter returns null, the published copy falls back to the typed
                    // number. ValidEnsuranceNumSymbolsAndLength uses the same fallback.
                    ensuranceNumLatin = LanguageConverter.GetLatinString(Person.EnsuranceNumber);
                    PersonInRightAlphabet.EnsuranceNumber = ensuranceNumLatin ?? EnsuranceNum;                    
                    CheckData();
                    NotifyPropertyChanged("EnsuranceNum");                    
                }
            }
        }

        // Фамилия на кириллице
        private string lastNameCyrillic;
        public string LastName
        {
            get
            {
                return Person.LastName;
            }
            set
            {
                if (Person.LastName != value)
                {
                    // The last name is stored exactly as typed, unlike the insurance number and
                    // middle name. Only the Cyrillic copy is trimmed. A null conversion result
                    // stays null, and IsCorrectLastName treats it as invalid.
                    Person.LastName = value;
                    lastNameCyrillic = LanguageConverter.GetCyrillicString(Person.LastName);
                    if (lastNameCyrillic != null)
                    {
                        lastNameCyrillic = lastNameCyrillic.Trim();
                    }
                    PersonInRightAlphabet.LastName = lastNameCyrillic;
                    CheckData();
                    NotifyPropertyChanged("LastName");                   

                }  
            }
        }

        // Имя на кириллице
        private string firstNameCyrillic;
        public string FirstName
        {
            get
            {
                return Person.FirstName;
            }
            set
            {
                if (Person.FirstName != value)
                {
                    // As with LastName, the typed value is kept unchanged and only the converted
                    // copy is trimmed. A null result reaches PersonInRightAlphabet unchanged.
                    Person.FirstName = value;
                    firstNameCyrillic = LanguageConverter.GetCyrillicString(Person.FirstName);
                    if (firstNameCyrillic != null)
                    {
                        firstNameCyrillic = firstNameCyrillic.Trim();
                    }
                    PersonInRightAlphabet.FirstName = firstNameCyrillic;
                    CheckData();
                    NotifyPropertyChanged("FirstName");                    
                }
            }
        }

        // Отчество на кириллице
        private string middleNameCyrillic;
        public string MiddleName
        {
            get
            {
                return Person.MiddleName;
            }
            set
            {
                if (Person.MiddleName != value)
                {
                    // The middle name is trimmed and upper-cased like the insurance number, so
                    // lower-case input reaches the converter already upper-cased.
                    if (value != null)
                    {
                        Person.MiddleName = value.Trim().ToUpper();
                    }
                    else
                    {
                        Person.MiddleName = BaseDTO.GetNullValue(Person.MiddleName);
                    }
                    middleNameCyrillic = LanguageConverter.GetCyrillicString(Person.MiddleName);
                    PersonInRightAlphabet.MiddleName = middleNameCyrillic;
                    CheckData();
                    NotifyPropertyChanged("MiddleName");                 

                }
            }
        }

        private bool saveEnabled;
        public bool SaveEnabled
        {
            get
            {
                return saveEnabled;
            }
            // Only CheckData sets this property. The setter calls CheckData again, but on that
            // nested pass the value no longer differs, so the nested assignment returns at once.
            private set
            {
                if (saveEnabled != value)
                {
                    saveEnabled = value;
                    CheckData();
                    NotifyPropertyChanged("SaveEnabled");
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// CheckData is not run here, so SaveEnabled stays false and no errors exist until a
        /// property is first set.
        /// </summary>
        public PersonViewModel()
        {
            Person = new PersonDTO();
            PersonInRightAlphabet = new PersonDTO();
        }

        public PersonViewModel(PersonDTO person)
        {
            // Copies the fields into a new DTO, so edits through this view model change the copy
            // and not the object passed in.
            Person = new PersonDTO() { EnsuranceNumber = person.EnsuranceNumber, LastName = person.LastName, FirstName = person.FirstName, MiddleName = person.MiddleName, PersonId = person.PersonId };
            PersonInRightAlphabet = new PersonDTO()
            {
                EnsuranceNumber = LanguageConverter.GetLatinString(person.EnsuranceNumber),
                LastName = LanguageConverter.GetCyrillicString(person.LastName),
                FirstName = LanguageConverter.GetCyrillicString(person.FirstName),
                MiddleName = LanguageConverter.GetCyrillicString(person.MiddleName),
                PersonId = person.PersonId
            };
            // The caches must be filled here because CheckData reads only the caches. Without
            // this, the first edit would validate the other fields as empty.
            ensuranceNumLatin = PersonInRightAlphabet.EnsuranceNumber;
            lastNameCyrillic = PersonInRightAlphabet.LastName;
            firstNameCyrillic = PersonInRightAlphabet.FirstName;
            middleNameCyrillic = PersonInRightAlphabet.MiddleName;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Every field is checked on every call, not only the one that changed, so each field's
        /// error stays in step with the current values. SaveEnabled ends true only if all four
        /// checks pass. Example: a valid number and names but middle name "ИВАН1" fails the
        /// pattern, so a MiddleName error is added and SaveEnabled becomes false.
        /// </summary>
        private void CheckData()
        {
            bool saveEnabled = true;
            // The symbol-and-length test runs first, and the full check runs only when it passes.
            // A failure at either step records a different message under the same key.
            if (ValidEnsuranceNumSymbolsAndLength())
            {
                if (IsCorrectEnsuranceNum())
                {
                    RemoveError("EnsuranceNum");
                }
                else
                {
                    AddError("EnsuranceNum", "Неверный формат страхового номера.");
                    saveEnabled = false;
                }
            }
            else
            {
                AddError("EnsuranceNum", "Неверный формат страхового номера." + "\r\n" + "Длина страхового номера должна быть равна 14 символам." + "\r\n" + "Допустимыми являются буквы латинского алфавита и цифры.");
                saveEnabled = false;
            }

            if (IsCorrectLastName())
            {
                RemoveError("LastName");
            }
            else
            {
                AddError("LastName", "Неверный формат фамилии ЗЛ." + "\r\n" + "Допустимыми являются буквы русского алфавита и знаки ' и -");
                saveEnabled = false;
            }

            if (IsCorrectFirstName())
            {
                RemoveError("FirstName");
            }
            else
            {
                AddError("FirstName", "Неверный формат имени ЗЛ." + "\r\n" + "Допустимыми являются буквы русского алфавита и знаки ' и -");
                saveEnabled = false;
            }

            if (IsCorrectMiddleName())
            {
                RemoveError("MiddleName");
            }
            else
            {
                AddError("MiddleName", "Неверный формат отчества ЗЛ." + "\r\n" + "Допустимыми являются буквы русского алфавита и знаки ' и -");
                saveEnabled = false;
            }

            SaveEnabled = saveEnabled;
        }

        // Проверка длины и символов страхового номера LAT (латинский)
        private bool ValidEnsuranceNumSymbolsAndLength()
        {
            // Falls back to the typed number when the Latin conversion returned null.
            // IsCorrectEnsuranceNum has no such fallback and fails on null or empty.
            return EnsuranceNumberValidator.AreValidSymbolsAndLength(ensuranceNumLatin ?? EnsuranceNum);
        }

        /// <summary>
        /// Проверка страхового номера на правильность
        /// </summary>
        /// <returns>true, если страховой номер корректный, false в противном случае</returns>
        private bool IsCorrectEnsuranceNum()
        {
            return !String.IsNullOrEmpty(ensuranceNumLatin) && EnsuranceNumberValidator.Check(ensuranceNumLatin);
        }

        /// <summary>
        /// Проверка, правильно ли заполнена фамилия
        /// </summary>
        /// <returns>true, если фамилия заполнена корректно</returns>
        private bool IsCorrectLastName()
        {
            // An empty or unconverted last name fails. Otherwise, inner spaces are allowed through
            // IsCorrectNameWithSpace.
            return !String.IsNullOrEmpty(lastNameCyrillic) && IsCorrectNameWithSpace(lastNameCyrillic);
        }

        /// <summary>
        /// Проверка, правильно ли заполнено имя
        /// </summary>
        /// <returns>true, если имя заполнено корректно</returns>
        private bool IsCorrectFirstName()
        {
            return !String.IsNullOrEmpty(firstNameCyrillic) && IsCorrectNameWithSpace(firstNameCyrillic);
        }

        /// <summary>
        /// Проверка, правильно ли заполнено отчество
        /// </summary>
        /// <returns>true, если отчество заполнено корректно</returns>
        private bool IsCorrectMiddleName()
        {
            // An empty middle name is allowed, while an empty last or first name fails; a middle name
            // that cannot be converted fails too.
            return String.IsNullOrEmpty(MiddleName) || middleNameCyrillic != null && IsCorrectName(middleNameCyrillic);
        }

        /// <summary>
        /// Проверка, является ли данное значение корректным ФИО (отчества)
        /// </summary>
        /// <param name="name">ФИО (отчество)</param>
        /// <returns>true, если данное значение корректное ФИО(отчество), false в противном случае</returns>
        private static bool IsCorrectName(string name)
        {
            // Matches 1 to 28 characters, each an upper-case Cyrillic letter, Ё, a hyphen or an
            // apostrophe. Ё is listed separately because the А-Я range does not include it.
            // "ПЕТРОВИЧ" passes, while "Петрович" and "ПЕТРО ВИЧ" fail.
            return Regex.IsMatch(name, "^[-А-Я\\'Ё]{1,28}$");
        }

        /// <summary>
        /// Проверка, является ли данное значение корректным ФИО (фамилии, имени) с пробелом внутри слова
        /// </summary>
        /// <param name="name">ФИО (фамилия, имя)</param>
        /// <returns>true, если данное значение является корректным ФИО, false в противном случае</returns>
        private static bool IsCorrectNameWithSpace(string name)
        {
            // The same pattern as IsCorrectName plus the space character, so "ДЕ ЛА ФУЭНТЕ" passes
            // if the whole name stays within 28 characters.
            return Regex.IsMatch(name, "^[-А-Я\\'Ё ]{1,28}$");
        }
        #endregion

    }
}
