namespace AlneVel.Core.Utils
{
    public class StringUtil
    {
        /// <summary>
        /// Joins like Path.Combine with the given separator, without doubling one that first
        /// already ends with: ("D:\pkg", "Source.zip", "\") gives "D:\pkg\Source.zip".
        /// </summary>
        public static string Combine2(string first, string second, string separator)
        {
            if (string.IsNullOrEmpty(first))
            {
                return second;
            }
            if (first.EndsWith(separator))
            {
                return first + second;
            }
            return first + separator + second;
        }
    }
}
