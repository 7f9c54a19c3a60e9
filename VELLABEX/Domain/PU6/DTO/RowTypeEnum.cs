namespace VELLABEX.Domain.PU6.DTO
{
    /// <summary>
    /// Тип строки перечня (rowType в tblVELLABEXReportRow, без учета регистра).
    /// </summary>
    public enum RowTypeEnum
    {
        Header,
        Insert,
        Update,
        Delete
    }
}
