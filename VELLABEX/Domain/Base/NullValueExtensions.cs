/*
 * Each IsNullValue forwards to the matching BaseDTO check, so both ways of writing the test share
 * one definition of the marker. Each GetNullValue returns the BaseDTO constant for the receiver's
 * type and ignores the receiver's value.
 */
using System;

namespace VELLABEX.Domain.Base
{
    /// <summary>
    /// The BaseDTO null marker checks written as calls on the value itself.
    /// </summary>
    public static class NullValueExtensions
    {
        public static bool IsNullValue(this int value)
        {
            return BaseDTO.IsNullValue(value);
        }

        public static bool IsNullValue(this long value)
        {
            return BaseDTO.IsNullValue(value);
        }

        public static bool IsNullValue(this decimal value)
        {
            return BaseDTO.IsNullValue(value);
        }

        public static bool IsNullValue(this DateTime value)
        {
            return BaseDTO.IsNullValue(value);
        }

        /// <summary>
        /// Works on a null receiver, because an extension call passes null as an argument instead
        /// of dereferencing it; a null string is itself the marker.
        /// </summary>
        public static bool IsNullValue(this string value)
        {
            return BaseDTO.IsNullValue(value);
        }

        /// <summary>
        /// Example: 5.GetNullValue() gives int.MinValue, the same as for any other int.
        /// </summary>
        public static int GetNullValue(this int value)
        {
            return BaseDTO.Int_NullValue;
        }

        public static long GetNullValue(this long value)
        {
            return BaseDTO.Long_NullValue;
        }

        public static decimal GetNullValue(this decimal value)
        {
            return BaseDTO.Decimal_NullValue;
        }

        /// <summary>
        /// Returns 1 January 1900, the DateTime marker, whatever the receiver holds.
        /// </summary>
        public static DateTime GetNullValue(this DateTime value)
        {
            return BaseDTO.DateTime_NullValue;
        }

        public static string GetNullValue(this string value)
        {
            return BaseDTO.String_NullValue;
        }
    }
}
