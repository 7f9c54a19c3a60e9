using System;
using System.Globalization;
using System.Linq;
using System.Text;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.Utils {
	/// <summary>
	/// Текст файла пачки: строка пачки, затем по каждой форме строка формы, за ней строки стажа и строки
	/// начислений (их число - в строке формы). Поля идут в порядке полей DTO через ";", пустое значение -
	/// пустое поле. Числа в инвариантном формате (суммы с точкой и двумя знаками), даты dd.MM.yyyy,
	/// флаги 1/0, чтобы файл не зависел от региональных настроек машины.
	/// </summary>
	internal static class PU6PackConverter {
		private const string Separator = ";";

		public static string PU6PackToText(PackDTO pack) {
			var text = new StringBuilder();

			AppendLine(text, Int(pack.PackNum), Int(pack.PayerId), pack.UNN, pack.PayerName, PU6TypeConverter.ToStr(pack.PU6Type),
				Int(pack.Year), Int(pack.Quarter), Sum(pack.PaymentSum), Sum(pack.ContributionSum), Sum(pack.Contribution),
				Int(pack.PU6Count), Date(pack.CreationDate), Sum(pack.PayedYear), Sum(pack.ASURPaidMonth1),
				Sum(pack.ASURPaidMonth2), Sum(pack.ASURPaidMonth3));

			foreach (PU6DTO pu6 in pack.PU6Forms) {
				AppendLine(text, PU6TypeConverter.ToClientStr(pu6.PU6Type), pu6.EnsuranceNum, pu6.LName, pu6.FName, pu6.MName,
					Int(pu6.Year), Int(pu6.Quarter), Sum(pu6.Tariff), Sum(pu6.PaymentSum), Sum(pu6.ContributionSum),
					Sum(pu6.Contribution), Int(pu6.ActivityPeriods.Count), Int(pu6.Contributions.Count), Date(pu6.FillDate),
					pu6.Phone, pu6.ActivityTypeCode, Int(pu6.ProfessionDetailCode), Int(pu6.ComplexDoctorCode),
					pu6.SpecialMark1, pu6.SpecialMark2, Int(pu6.ProfessionCode), Int(pu6.ProfessionSubCode), Flag(pu6.IsOKRB));

				foreach (ActivityPeriodDTO period in pu6.ActivityPeriods) {
					AppendLine(text, Date(period.DateFrom), Date(period.DateTo), period.ActivityTypeCode, period.ProfessionCodeText,
						Int(period.ProfessionCode), Int(period.ProfessionSubCode), Int(period.ProfessionDetailCode),
						Int(period.ComplexDoctorCode), Flag(period.IsOKRB), period.SpecialMark1, period.SpecialMark2,
						Int(period.Extra1), Int(period.Extra2));
				}

				foreach (ContributionDTO contribution in pu6.Contributions.OrderBy(c => c.Month)) {
					AppendLine(text, Int(contribution.Year), Int(contribution.Month), Sum(contribution.PaymentSum),
						Sum(contribution.ContributionSum), Sum(contribution.Tariff));
				}
			}

			return text.ToString();
		}

		private static void AppendLine(StringBuilder text, params string[] fields) {
			for (int i = 0; i < fields.Length; i++) {
				// The separator cannot appear inside a field.
				fields[i] = BaseDTO.IsNullValue(fields[i]) ? string.Empty : fields[i].Replace(Separator, " ");
			}
			text.Append(string.Join(Separator, fields)).Append("\r\n");
		}

		private static string Int(long value) {
			return BaseDTO.IsNullValue(value) || value == BaseDTO.Int_NullValue ? null : value.ToString(CultureInfo.InvariantCulture);
		}

		private static string Sum(decimal value) {
			return BaseDTO.IsNullValue(value) ? null : value.ToString("0.00", CultureInfo.InvariantCulture);
		}

		private static string Date(DateTime value) {
			return BaseDTO.IsNullValue(value) || value == DateTime.MinValue ? null : value.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
		}

		private static string Flag(bool value) {
			return value ? "1" : "0";
		}
	}
}
