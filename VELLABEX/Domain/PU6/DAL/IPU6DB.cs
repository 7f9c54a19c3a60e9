/*
 * Declares saving, fetching, filtering and removing PU-6 forms. It also declares counting unpacked
 * forms, updating fill dates and previewing how forms split into packs.
 */
using System;
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.DAL
{
    /// <summary>
    /// Хранение форм ПУ-6.
    /// </summary>
    public interface IPU6DB
    {
        PU6DTO Save(PU6DTO pu6);
        PU6DTO GetPU6Form(long pu6Id);
        /// <summary>
        /// Fills the form passed in rather than returning a new one, which keeps it separate from
        /// GetPU6Form.
        /// </summary>
        void FillPU6FormWithInnerObjects(PU6DTO pu6);
        List<PU6DTO> GetUnpackedPU6Forms();
        List<PU6DTO> GetUnpackPU6Forms();
        List<PU6DTO> GetPU6Forms(long packId);
        List<PU6DTO> GetPU6FormsWithContributionAndCharges(long packId);
        List<PU6DTO> GetPU6FormsByArchiveFilter(long pu6PackId, string lastName, string ensuranceNum, string activityTypeCode, decimal tariff);
        List<PU6DTO> GetPU6FormsByOperativeFilter(string ensuranceNum, string lastName, int quarter, int year, string activityTypeCode, decimal tariff, DateTime fillDate, PU6Type pu6Type);
        int GetCountUnpackPU6Forms();
        /// <summary>
        /// Sets the same fill date on every form whose id is in the list.
        /// </summary>
        void UpdateFillDate(List<long> pu6Ids, DateTime fillDate);
        bool Remove(long pu6Id);
        bool IsExistOperativeFormForPerson(string ensuranceNum, string lastName, string firstNameInitial, string middleNameInitial);
        List<PackDTO> GetPreviewSplinOnPacks();
        decimal GetTariff(PU6DTO pu6DTO);
    }
}
