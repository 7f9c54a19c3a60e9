using System;
using System.Collections.Generic;
using VELLABEX.Nabivalka.PU6.ViewModel;
using VELLABEX.Domain.PU6.DTO;
using VELLABEX.Domain.PU6.BLL;
using VELLABEX.Nabivalka.PU6.DAL.Client;
using VELLABEX.Domain.Base;
using System.Globalization;

namespace VELLABEX.Nabivalka.PU6.BLL
{
    /// <summary>
    /// Splits forms into numbered packs of up to 200 forms and builds pack objects with their
    /// totals.
    /// </summary>
    public class FormationPack
    {
        /// <summary>
        /// Максимальное количество форм в одной пачке.
        /// </summary>
        private const int MaxCountFormInPack = 200;

        private readonly PackDB packDB = new PackDB();

        #region ФОРМАТИРОВАТЬ ПАЧКИ 

        /// <summary>
        /// Форматировать пачки.
        /// </summary>
        /// <param name="packs">Формы пачек для форматирования.</param>
        /// <returns>Список ПУ-6 пачек.</returns>
        public List<PackDTO> FormatePack(List<DgvFormationPackViewModel> packs)
        {
            // All numbers are checked before any pack is built, so one bad number stops the whole
            // batch.
            List<long> numPacks = packDB.GetAllPackNums();
            ASURPaidDB asurPaidDB = new ASURPaidDB();
            foreach (DgvFormationPackViewModel pack in packs)
            {
                if (!pack.NumberPack.HasValue)
                {
                    throw new Exception("Number pack must be determinated");
                }
                if (numPacks.Contains(pack.NumberPack.Value))
                {
                    throw new Exception("Invalid Pack Number");
                }
                // Types "И" and "П" need the payment record for their year and quarter, checked
                // here so that it is not null when read below.
                if (pack.PU6TypeString == "И" || pack.PU6TypeString == "П")
                {
                    // Проверить, что запись существует
                    if (asurPaidDB.GetASURPaidRecordByYearQuarter(Convert.ToInt32(pack.Year), Convert.ToInt32(pack.Quarter)) == null)
                    {
                        throw new Exception("Для выбранного периода (год, квартал) не указаны данные о перечислениях.");
                    }
                }
            }

            List<PackDTO> packsDTO = new List<PackDTO>();
            // В единственном числе
            PayerDB payerDB = new PayerDB();
            // У данной организации указатель на тот же объект, который создастся при выборе организации
            VELLABEXPayerDTO payerDTO = payerDB.GetPayer(int.MinValue);
            foreach (DgvFormationPackViewModel packDgvDTO in packs)
            {
                PackDTO packDTO = new PackDTO();
                if (packDgvDTO.PU6TypeString == "И" || packDgvDTO.PU6TypeString == "П")
                {
                    // Данные о перечислениях за период
                    ASURPaid asurPaid = asurPaidDB.GetASURPaidRecordByYearQuarter(Convert.ToInt32(packDgvDTO.Year), Convert.ToInt32(packDgvDTO.Quarter));
                    packDTO.ASURPaidMonth1 = Convert.ToDecimal(asurPaid.Month1);
                    packDTO.ASURPaidMonth2 = Convert.ToDecimal(asurPaid.Month2);
                    packDTO.ASURPaidMonth3 = Convert.ToDecimal(asurPaid.Month3);
                    packDTO.PayedYear      = Convert.ToDecimal(asurPaid.PayedYear);
                }
                else
                {
                    packDTO.ASURPaidMonth1 = BaseDTO.Decimal_NullValue;
                    packDTO.ASURPaidMonth2 = BaseDTO.Decimal_NullValue;
                    packDTO.ASURPaidMonth3 = BaseDTO.Decimal_NullValue;
                    packDTO.PayedYear      = BaseDTO.Decimal_NullValue;
                }
                packDTO.Payer = payerDTO;
                packDTO.PayerId = payerDTO.PayerId;
                // UNP задано целым числом
                packDTO.UNN = payerDTO.UNP.ToString(CultureInfo.InvariantCulture);
                packDTO.PayerName = payerDTO.ShortName;
                packDTO.PackNum = packDgvDTO.NumberPack ?? 0;
                packDTO.PU6PackId = packDgvDTO.NumberPack ?? 0; 
                packDTO.Year = packDgvDTO.Year ?? 0;
                packDTO.PU6Type = packDgvDTO.PU6Type;
                packDTO.Quarter = packDgvDTO.Quarter ?? 0;
                packDTO.CreationDate = DateTime.Today;
                int counter = 0;

                // A total stays at the null marker until some form has a value, so a pack whose
                // forms are all empty keeps the marker instead of 0; for example amounts empty,
                // 10, 5 give 15.
                decimal paymentSumSumm = BaseDTO.Decimal_NullValue;
                decimal contributionSumSumm = BaseDTO.Decimal_NullValue;
                decimal contributionSumm = BaseDTO.Decimal_NullValue;

                foreach (PU6DTO pu6DTO in packDgvDTO.PU6Forms)
                {
                    // Указатель на тот же у всех
                    pu6DTO.Payer = payerDTO;
                    // В единственном числе
                    pu6DTO.PayerId = payerDTO.PayerId;
                    // Обеспечить предварительный ноль 
                    if (!BaseDTO.IsNullValue(pu6DTO.PaymentSum) && BaseDTO.IsNullValue(paymentSumSumm))
                    {
                        paymentSumSumm = 0;
                    }
                    if (!BaseDTO.IsNullValue(pu6DTO.PaymentSum))
                    {
                        paymentSumSumm += pu6DTO.PaymentSum;
                    }
                    // Обеспечить предварительный ноль 
                    if (!BaseDTO.IsNullValue(pu6DTO.ContributionSum) && BaseDTO.IsNullValue(contributionSumSumm))
                    {
                        contributionSumSumm = 0;
                    }
                    if (!BaseDTO.IsNullValue(pu6DTO.ContributionSum))
                    {
                        contributionSumSumm += pu6DTO.ContributionSum;
                    }
                    // Обеспечить предварительный ноль 
                    if (!BaseDTO.IsNullValue(pu6DTO.Contribution) && BaseDTO.IsNullValue(contributionSumm))
                    {
                        contributionSumm = 0;
                    }
                    if (!BaseDTO.IsNullValue(pu6DTO.Contribution))
                    {
                        contributionSumm += pu6DTO.Contribution;
                    }
                    counter++;
                    packDTO.AddPU6(pu6DTO);
                }
                packDTO.PU6Count = counter;
                // Дата упаковки
                packDTO.CreationDate = DateTime.Today;
                packDTO.Contribution = contributionSumm;
                packDTO.ContributionSum = contributionSumSumm;
                packDTO.PaymentSum = paymentSumSumm;
                packsDTO.Add(packDTO);
            }

            return packsDTO;
        }

        /// <summary>
        /// Проверка номера пачки. Вернет true, если номер пачки не пересекается с номерами других выделенных пачек и с номерами пачек в БД.
        /// </summary>
        /// <param name="oldPackNum">Номер пачки для переименовывания.</param>
        /// <param name="newPackNum">Новый номер пачки.</param>
        /// <param name="packs">Формы выбранных для формирования пачек.</param>
        /// <returns></returns>
        public bool IsRenumberPackNum(int oldPackNum, int newPackNum, List<DgvFormationPackViewModel> packs)
        {
            bool isValid = true;
            // A number is rejected if another selected pack already has it, which includes the
            // pack being renumbered itself.
            if (packs.Find(pack => pack.NumberPack == newPackNum) != null)
            {
                isValid = false;
            }
            if (packDB.IsExistPack(newPackNum))
            {
                isValid = false;
            }
            return isValid;
        }

        #endregion

        #region РАЗДЕЛИТЬ ФОРМЫ НА ПАЧКИ

        /// <summary>
        /// Разделить формы на пачки. Вернуть формы пачек для просмотра с номерами пачек 
        /// и количеством ПУ-6 в пачке(list preview - флаг, не используется при распределении 
        /// по пачкам).
        /// </summary>
        /// <param name="fromPackNum">Номер первой создаваемой пачки.</param>
        /// <param name="pu6ListForPacking">ПУ-6 для разделения по пачкам.</param>
        public List<DgvFormationPackViewModel> GetPreviewSplitOnPacks(long fromPackNum, List<PU6DTO> pu6ListForPacking)
        {
            List<DgvFormationPackViewModel> packs = new List<DgvFormationPackViewModel>();
            foreach (PU6DTO pu6Form in pu6ListForPacking)
            {
                DgvFormationPackViewModel pack = GetPackForPU6Form(packs, pu6Form);
                if (pack != null)
                {
                    pack.PU6Count++;
                }
                else
                {
                    pack = new DgvFormationPackViewModel {PU6Count = 1, PU6Type = pu6Form.PU6Type, Year = pu6Form.Year, Quarter = pu6Form.Quarter};
                    packs.Add(pack);
                }
                pack.PU6Forms.Add(pu6Form);
            }
            // Numbers are given out one after another, so the packs need a free range of this
            // length.
            int necessaryCountPack = packs.Count;
            fromPackNum = GetFirstPackNum(fromPackNum, necessaryCountPack);
            foreach (DgvFormationPackViewModel pack in packs)
            {
                // If no free range was found, GetFirstPackNum returns -1 and the numbers start
                // from -1.
                pack.NumberPack = (int) fromPackNum;
                fromPackNum++;
            }
            return packs;
        }

        /// <summary>
        /// Получить пачку для ПУ-6 формы.
        /// </summary>
        /// <param name="packs">Пачки для поиска пачки.</param>
        /// <param name="pu6DTO">ПУ-6 форма.</param>
        private static DgvFormationPackViewModel GetPackForPU6Form(IEnumerable<DgvFormationPackViewModel> packs, PU6DTO pu6DTO)
        {
            foreach (DgvFormationPackViewModel pack in packs)
            {
                if (IsIncludePU6TypeInOnePack(pack.PU6Type, pu6DTO.PU6Type))
                {
                    // A pack takes a form only with the same type group, year and quarter, and
                    // while it holds fewer than MaxCountFormInPack forms; otherwise a new pack is
                    // opened.
                    if (pack.Year == pu6DTO.Year && pack.Quarter == pu6DTO.Quarter && pack.PU6Count < MaxCountFormInPack)
                    {
                        return pack;
                    }  
                }
            }
            return null;
        }

        /// <summary>
        /// К одной пачке может относиться разные типы ПУ-6.
        /// В пачку ИИ могут входить формы ИИ + ИИЛ. В пачку ИП входят формы ИП + ИПЛ.
        /// Все остальные пачки содержат только свой тип.
        /// </summary>
        /// <param name="packType">Тип пачки, для котрой проверяем возможность добавления формы</param>
        /// <param name="formType">Тип формы ПУ-6</param>
        private static bool IsIncludePU6TypeInOnePack(PU6Type packType, PU6Type formType)
        {
            // Types count as one group when they convert to the same string.
            return PU6TypeConverter.ToStr(packType) == PU6TypeConverter.ToStr(formType);
        }

        /// <summary>
        /// Получить первый номер пачки, относительно количества пачек.
        /// </summary>
        /// <param name="fromPackNum">Номер первой создаваемой пачки.</param>
        /// <param name="necessaryCountPack">Необходимое количество пачек.</param>
        private long GetFirstPackNum(long fromPackNum, int necessaryCountPack)
        {
            // Sentinels 0 and int.MaxValue bound the gaps, so the search can go below the first
            // number or past the last.
            List<long> existingPackNums = packDB.GetAllPackNums();
            existingPackNums.Sort();
            existingPackNums.Insert(0, 0);
            existingPackNums.Insert(existingPackNums.Count, int.MaxValue);
            bool isFoundPackNum = false;
            for (int i = 0; i < existingPackNums.Count - 1; i++)
            {
                if (fromPackNum <= existingPackNums[i])
                {
                    fromPackNum = existingPackNums[i] + 1;
                }
                // The gap is large enough when its upper bound minus the start is at least the
                // count. Example: existing 1,2,6, start 1, two packs: the start moves to 3,
                // 6-3=3>=2, result 3.
                if (existingPackNums[i + 1] - fromPackNum >= necessaryCountPack)
                {
                    isFoundPackNum = true;
                    break;
                }
            }
            // Если подходящий набор пачек найден
            if (isFoundPackNum)
            {
                return fromPackNum;
            }
            return -1;
        }

        #endregion
    }
}
