/*
 * Declares reading the average salary for a month or for a whole year, getting the range of stored
 * years, and saving one year's list of monthly values.
 */
using System.Collections.Generic;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.DAL
{
    /// <summary>
    /// Средняя заработная плата по месяцам.
    /// </summary>
    public interface IAverageSalaryDB
    {
        decimal GetAverageSalary(int year, int month);
        List<AverageSalaryDTO> GetAverageSalaries(int year);
        int[] GetMinAndMaxYear();
        void SaveAverageSalary(int year, List<AverageSalaryDTO> salaries);
    }
}
