using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using VELLABEX.Domain.Base;
using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.Utils {
	/// <summary>
	/// Текст файла пачки: строка пачки, затем по каждой форме строка формы, строки стажа и строки начислений,
	/// в конце строка окончания. Поля разделены ";", пустое значение - пустое поле, суммы с точкой и двумя знаками,
	/// даты dd.MM.yyyy.
	/// </summary>
	internal static class PU6PackConverter {
		private const string Separator = ";";

		public static string PU6PackToText(PackDTO pack) {
			var text = new StringBuilder();

			AppendLine(text, "ПАЧКА", pack.UNN, pack.PayerName, Int(pack.PackNum), PU6TypeConverter.ToStr(pack.PU6Type),
				Int(pack.Year), Int(pack.Quarter), Int(pack.PU6Forms.Count), Sum(pack.PaymentSum), Sum(pack.ContributionSum),
				Sum(pack.Contribution), Sum(pack.PayedYear), Sum(pack.ASURPaidMonth1), Sum(pack.ASURPaidMonth2),
				Sum(pack.ASURPaidMonth3), Date(pack.CreationDate));

			int number = 0;
			foreach (PU6DTO pu6 in pack.PU6Forms) {
				number++;
				AppendLine(text, "ПУ6", Int(number), PU6TypeConverter.ToClientStr(pu6.PU6Type), pu6.EnsuranceNum, pu6.LName,
					pu6.FName, pu6.MName, Date(pu6.FillDate), pu6.Phone, pu6.IsOKRB ? "1" : "0", Int(pu6.ProfessionCode),
					Int(pu6.ProfessionSubCode), Int(pu6.ProfessionDetailCode), Int(pu6.ComplexDoctorCode), pu6.SpecialMark1,
					pu6.SpecialMark2, pu6.ActivityTypeCode, Sum(pu6.Tariff), Sum(pu6.PaymentSum), Sum(pu6.ContributionSum),
					Sum(pu6.Contribution));

				foreach (ActivityPeriodDTO period in pu6.ActivityPeriods ?? new List<ActivityPeriodDTO>()) {
					AppendLine(text, "СТАЖ", Date(period.DateFrom), Date(period.DateTo), period.ActivityTypeCode,
						Int(period.Extra1), Int(period.Extra2));
				}

				foreach (ContributionDTO contribution in pu6.Contributions ?? new List<ContributionDTO>()) {
					AppendLine(text, "НАЧ", Int(contribution.Month), Sum(contribution.PaymentSum),
						Sum(contribution.ContributionSum), Sum(contribution.Tariff));
				}
			}

			AppendLine(text, "КОНЕЦ", Int(number));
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
	}
}
