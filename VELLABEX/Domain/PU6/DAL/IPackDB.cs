/*
 * Declares reading, filtering, numbering, removing and bulk-saving packs of PU-6 forms.
 */
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.DAL
{
    /// <summary>
    /// Хранение пачек форм ПУ-6.
    /// </summary>
    public interface IPackDB
    {
        PackDTO GetPack(long packId);
        int GetCountPack();
        List<PackDTO> GetAllPacks();
        List<PackDTO> GetPacksByFilter(int year, int quarter, PU6Type pu6Type, long packNum, string lastName, string ensuranceNum, string activityTypeCode, decimal tariff);
        bool RemovePack(long packId);
        void RemoveAllPacks();
        /// <summary>
        /// Pack ids and pack numbers are separate values, and each has its own list and maximum
        /// query.
        /// </summary>
        List<long> GetAllPackIds();
        List<long> GetAllPackNums();
        long GetMaxPackNum();
        long GetMaxPU6PackId();
        bool IsExistPack(long packNum);
        /// <summary>
        /// Fills a pack in place, as IPU6DB does for forms.
        /// </summary>
        void FillPackWithInnerObjects(PackDTO pack);
        void SavePacks(List<PackDTO> packs);
    }
}
