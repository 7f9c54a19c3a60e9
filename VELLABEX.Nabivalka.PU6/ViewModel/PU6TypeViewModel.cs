/*
 * Turns a PU6Type value into the Russian label shown when the item is displayed as text, for
 * example in a list built from these wrappers.
 */
using System;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.ViewModel
{
    public class PU6TypeViewModel
    {
        public PU6Type PU6Type { get; set; }

        public override string ToString()
        {
            string PU6Name = String.Empty;
            // Each of the seven listed types has its own label. Any other value leaves the empty
            // string, so the item shows blank.
            switch (PU6Type)
            {
                case PU6Type.Correct:
                    PU6Name = "Корректирующая (К)";
                    break;
                case PU6Type.Initial:
                    PU6Name = "Исходная (И)";
                    break;
                case PU6Type.Cancel:
                    PU6Name = "Отменяющая (О)";
                    break;
                case PU6Type.Appointment:
                    PU6Name = "Назначение пенсии (П)";
                    break;
                case PU6Type.InitialDebitor:
                    PU6Name = "Исходная (И) - <задолженность>";
                    break;
                case PU6Type.AppointmentDebitor:
                    PU6Name = "Назначение пенсии (П) - <задолженность>";
                    break;
                case PU6Type.CorrectDebitor:
                    PU6Name = "Корректирующая (К) - <задолженность>";
                    break;
            }
            // The result is never null: an unmatched value returns String.Empty.
            return PU6Name;
        }
    }
}
