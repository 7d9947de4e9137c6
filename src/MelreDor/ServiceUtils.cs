using System;

namespace MelreDor
{
    public static class ServiceUtils
    {
        /// <summary>
        /// Capitalises the first letter of each underscore-separated word and drops the underscores,
        /// so "bundle_id" gives "BundleId" and "BundleId" stays as it is.
        /// </summary>
        public static string UnderscoreWordsToPascalCase(string name)
        {
            string result = string.Empty;
            foreach (string word in name.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries))
            {
                result += char.ToUpperInvariant(word[0]) + word.Substring(1);
            }
            return result;
        }
    }
}
