/*
 * Provides a filter that keeps only the digits of a string.
 */
using System.Linq;

namespace CYBEREL.DomainService.Payments.Asaas.Extensions
{
    public static class StringExtensions
    {
        public static string OnlyNumbers(this string stringValue)
        {
            // Null or whitespace input comes back unchanged, so "  " stays "  ". Otherwise
            // "12.345-678" gives "12345678" and "abc" gives an empty string.
            if (string.IsNullOrWhiteSpace(stringValue)) return stringValue;
            return new string(stringValue.Where(char.IsDigit).ToArray());

        }
    }
}
