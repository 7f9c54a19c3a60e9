using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.BLL
{
    /// <summary>
    /// Строковые коды типа формы ПУ-6 в БД. Форма хранит клиентский код (ToClientStr), у форм
    /// "с задолженностью" он оканчивается на "Л". Пачка, настройки и фильтры используют код пачки
    /// (ToStr): исходная и назначение пенсии с задолженностью попадают в одну пачку со своим
    /// основным типом (пачка "И" - формы И и ИЛ, пачка "П" - формы П и ПЛ), остальные типы - каждый в свою.
    /// Код пачки всегда начало клиентского кода, поэтому фильтр "LIKE код пачки%" находит оба.
    /// </summary>
    public static class PU6TypeConverter
    {
        /// <summary>
        /// Код пачки.
        /// </summary>
        public static string ToStr(PU6Type pu6Type)
        {
            switch (pu6Type)
            {
                case PU6Type.Initial:
                case PU6Type.InitialDebitor:
                    return "И";
                case PU6Type.Correct:
                    return "К";
                case PU6Type.Cancel:
                    return "О";
                case PU6Type.Appointment:
                case PU6Type.AppointmentDebitor:
                    return "П";
                case PU6Type.CorrectDebitor:
                    return "КЛ";
                default:
                    return BaseDTO.String_NullValue;
            }
        }

        /// <summary>
        /// Код формы.
        /// </summary>
        public static string ToClientStr(PU6Type pu6Type)
        {
            switch (pu6Type)
            {
                case PU6Type.InitialDebitor:
                    return "ИЛ";
                case PU6Type.AppointmentDebitor:
                    return "ПЛ";
                default:
                    return ToStr(pu6Type);
            }
        }

        /// <summary>
        /// Тип по коду формы или пачки; неизвестный код дает Undefined.
        /// </summary>
        public static PU6Type ToPU6Type(string pu6Type)
        {
            switch ((pu6Type ?? string.Empty).Trim().ToUpperInvariant())
            {
                case "И":
                    return PU6Type.Initial;
                case "К":
                    return PU6Type.Correct;
                case "О":
                    return PU6Type.Cancel;
                case "П":
                    return PU6Type.Appointment;
                case "ИЛ":
                    return PU6Type.InitialDebitor;
                case "ПЛ":
                    return PU6Type.AppointmentDebitor;
                case "КЛ":
                    return PU6Type.CorrectDebitor;
                default:
                    return PU6Type.Undefined;
            }
        }
    }
}
