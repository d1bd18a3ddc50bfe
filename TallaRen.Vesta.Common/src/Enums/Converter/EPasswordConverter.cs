/*
 * Packs a sequence of EPassword values into one 16-bit number held as decimal text, two bits per
 * value: Down 00, Up 01, Left 10, Right 11. GetPasswordsEnumArray unpacks the most significant
 * pair first, and GetPasswordsString packs in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TallaRen.Vesta.Common.Enums.Converter
{
    /// <summary>
    /// Конвертер перечисления пароля
    /// </summary>
    public static class EPasswordConverter
    {
        /// <summary>
        /// Конвертация значения пароля из шестнадцатибитного числа, в перечисление
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public static EPassword[] GetPasswordsEnumArray(string password)
        {
            var res = new List<EPassword>();
            int intPass = Convert.ToInt32(password);
            // Zero returns an empty array rather than eight Down values, so "0" reads back as an
            // empty sequence.
            if (intPass == 0)
            {
                return res.ToArray();
            }
            string binPass = Convert.ToString(intPass, 2);
            // The value must fit in 16 bits (0 to 65535); a larger or negative value gives a
            // negative pad count, and the string constructor throws. Example: "27" is 11011,
            // padded to 0000000000011011 and read as the pairs 00 00 00 00 00 01 10 11, giving
            // five Down, then Up, Left and Right.
            binPass = new string('0', 16 - binPass.Length) + binPass;
            for (int i = 0; i < binPass.Length - 1; i += 2)
            {
                string doubleBin = $"{binPass[i]}{binPass[i + 1]}";
                res.Add(GetPasswordEnum(doubleBin));
            }
            return res.ToArray();
        }

        /// <summary>
        /// Конвертация значения пароля из перечисления, в шестнадцатибитное число
        /// </summary>
        /// <param name="passwords"></param>
        /// <returns></returns>
        public static string GetPasswordsString(IEnumerable<EPassword> passwords)
        {
            // Null or empty input gives "0". Leading Down values add only leading zeros, so [Up,
            // Left, Right] also packs to 27 and reads back with five Down values in front.
            var binPass = passwords != null ? string.Join(string.Empty, passwords.ToList().Select(GetDoubleEnum)) : string.Empty;
            if (!string.IsNullOrEmpty(binPass))
            {
                return Convert.ToInt32(binPass, 2).ToString();
            }
            return "0";
        }

        private static string GetDoubleEnum(EPassword password)
        {
            return password switch
            {
                EPassword.Down => "00",
                EPassword.Up => "01",
                EPassword.Left => "10",
                EPassword.Right => "11",
                _ => string.Empty
            };
        }

        private static EPassword GetPasswordEnum(string password)
        {
            return password switch
            {
                "00" => EPassword.Down,
                "01" => EPassword.Up,
                "10" => EPassword.Left,
                "11" => EPassword.Right,
                _ => throw new ArgumentOutOfRangeException(nameof(password), password, null),
            };
        }
    }
}
