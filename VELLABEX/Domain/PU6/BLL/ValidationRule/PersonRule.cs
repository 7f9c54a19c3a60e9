using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL.ValidationRule
{
    /// <summary>
    /// ЗЛ с номером формы есть в журнале ЗЛ, и ФИО совпадает: фамилия полностью, имя и отчество
    /// по первой букве, Ё равна Е (как при поиске ЗЛ в редакторе формы).
    /// </summary>
    public class PersonRule : PU6Rule
    {
        private const string EnsuranceNumberError = "Страховой номер и ФИО в журнале ЗЛ не найден. Добавьте сначала его в журнал ЗЛ.";

        public override void Check(PU6DTO pu6, PU6ValidationContext context, List<RuleMessage> messages)
        {
            // Пустой номер отмечает правило формата номера.
            if (RuleUtils.IsEmpty(pu6.EnsuranceNum))
            {
                return;
            }

            PersonDTO person = context.PersonDB.GetPersonByEnsuranceNumber(pu6.EnsuranceNum);
            if (person == null
                || Normalize(person.LastName) != Normalize(pu6.LName)
                || GetInitial(person.FirstName) != GetInitial(pu6.FName)
                || GetInitial(person.MiddleName) != GetInitial(pu6.MName))
            {
                messages.Add(new RuleMessage(pu6, EnsuranceNumberError));
            }
        }

        private static string Normalize(string name)
        {
            return (name ?? string.Empty).Trim().ToUpperInvariant().Replace('Ё', 'Е');
        }

        private static string GetInitial(string name)
        {
            string normalized = Normalize(name);
            return normalized.Length > 0 ? normalized.Substring(0, 1) : string.Empty;
        }
    }
}
