using System;

namespace VELLABEX.Domain.Base
{
    /// <summary>
    /// Base of the DTOs. A field that has no value holds the null marker of its type
    /// instead of null: the DAL stores such fields as SQL NULL and reads SQL NULL back as the marker.
    /// </summary>
    public abstract class BaseDTO
    {
        public const int Int_NullValue = int.MinValue;
        public const long Long_NullValue = long.MinValue;
        public const decimal Decimal_NullValue = decimal.MinValue;
        public const string String_NullValue = null;
        public static readonly DateTime DateTime_NullValue = new DateTime(1900, 1, 1);

        /// <summary>
        /// True while the object has not been stored yet.
        /// </summary>
        public abstract bool IsNew();

        public static bool IsNullValue(int value)
        {
            return value == Int_NullValue;
        }

        public static bool IsNullValue(long value)
        {
            return value == Long_NullValue;
        }

        public static bool IsNullValue(decimal value)
        {
            return value == Decimal_NullValue;
        }

        public static bool IsNullValue(DateTime value)
        {
            return value == DateTime_NullValue;
        }

        public static bool IsNullValue(string value)
        {
            return value == String_NullValue;
        }

        // The argument only chooses the type of the null marker returned.
        public static int GetNullValue(int value)
        {
            return Int_NullValue;
        }

        public static long GetNullValue(long value)
        {
            return Long_NullValue;
        }

        public static decimal GetNullValue(decimal value)
        {
            return Decimal_NullValue;
        }

        public static DateTime GetNullValue(DateTime value)
        {
            return DateTime_NullValue;
        }

        public static string GetNullValue(string value)
        {
            return String_NullValue;
        }

        public static int GetNullValue(int? value)
        {
            return Int_NullValue;
        }

        public static decimal GetNullValue(decimal? value)
        {
            return Decimal_NullValue;
        }

    }
}
