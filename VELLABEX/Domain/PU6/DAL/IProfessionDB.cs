using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Domain.PU6.DAL
{
    /// <summary>
    /// Справочники профессий ОКРБ и перечня.
    /// </summary>
    public interface IProfessionDB
    {
        ProfessionDTO GetProfession(int okrbCode, int subcode, bool isOKRBProfession);
        ProfessionDTO GetProfession(int professionId, bool isOKRBProfession);
    }
}
