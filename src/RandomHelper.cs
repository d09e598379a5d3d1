/*
 * Builds random strings of a given length from letters or digits. Each character is drawn on its
 * own from one shared System.Random. A length of 0 gives an empty string, and a negative length
 * throws in the StringBuilder constructor.
 */
using System;
using System.Text;

namespace StarkFramework.Helper
{
    public static class RandomHelper
    {
        private const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
        private const string numbers = "0123456789";
        private static Random random = new Random();

        public static string GenerateRandomChars(int length)
        {
            return generate(chars, length);
        }

        public static string GenerateRandomNumber(int length)
        {
            return generate(numbers, length);
        }

        static string generate(string source, int length)
        {
            StringBuilder sb = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                sb.Append(source[random.Next(source.Length)]);
            }
            return sb.ToString();
        }
    }
}
