/*
 * Reads and writes a variant string made of an optional color group and an optional size group,
 * such as "Color:red^2;blue^1;|Size:S^1;M^2;". Each group is a "Color:" or "Size:" prefix followed
 * by name^quantity entries that end in ';', and the two groups are joined by '|'. getColorString
 * and getSizeString cut out one group's entries, getDictionary and GetMoreInfoSurplus turn those
 * entries into name and quantity pairs, and the GetString overloads build the string back. Merge
 * chains all three to add up the quantities of two strings.
 */
using Models.App;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Models.ExtenstionMethods
{
    public static class MoreSurplus
    {
        /// <summary>
        /// Get String Size Group from MoreSurplus String
        /// For string extraction
        /// </summary>
        /// <param name="moreSurplus">MoreSurplus String</param>
        /// <returns></returns>
        public static string getSizeString(this string moreSurplus)
        {
            // Only the first two '|' segments are checked, so for the example string this returns
            // "S^1;M^2;", and a string with no size group returns empty. Null input, or input made
            // only of '|', throws inside the try and also yields empty.
            try
            {
                if (moreSurplus.Contains("|"))
                {
                    var s = moreSurplus.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (s[0].StartsWith("Size:"))
                    {
                        return s[0].Substring(5);
                    }
                    else
                    {
                        if (s.Length > 1)
                        {
                            if (s[1].Length > 1)
                            {
                                if (s[1].StartsWith("Size:"))
                                {
                                    return s[1].Substring(5);
                                }
                            }
                        }
                    }


                }
                else
                {
                    // Without '|' the whole string is one group, so "Size:S^1;" gives "S^1;",
                    // while a lone color group gives empty.
                    if (moreSurplus.StartsWith("Size:"))
                    {
                        return moreSurplus.Substring(5);
                    }
                }
                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Get String Color Group from MoreSurplus String
        /// For string extraction
        /// </summary>
        /// <param name="moreSurplus">MoreSurplus String</param>
        /// <returns></returns>
        public static string getColorString(this string moreSurplus)
        {
            // Follows the same rules as getSizeString but with the six-character "Color:" prefix;
            // for the example string it returns "red^2;blue^1;".
            try
            {
                if (moreSurplus.Contains("|"))
                {
                    var s = moreSurplus.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (s[0].StartsWith("Color:"))
                    {
                        return s[0].Substring(6);
                    }
                    else
                    {
                        if (s.Length > 1)
                        {
                            if (s[1].Length > 1)
                            {
                                if (s[1].StartsWith("Color:"))
                                {
                                    return s[1].Substring(6);
                                }
                            }
                        }
                    }


                }
                else
                {
                    if (moreSurplus.StartsWith("Color:"))
                    {
                        return moreSurplus.Substring(6);
                    }
                }
                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
        /// <summary>
        /// Get MoreInfoSurplus from MoreSurplus String
        /// For GridViews
        /// </summary>
        /// <param name="moreInfoString">MoreSurplus data</param>
        /// <returns></returns>
        public static List<MoreInfoSurplus> GetMoreInfoSurplus(this string moreInfoString)
        {
            // Input is split only on ';', so it must be a group's entries without the prefix;
            // passing "Size:S^1;" whole gives the name "Size:S". Each entry becomes a valid item
            // named by the text before its first '^', with a quantity parsed from the rest by
            // Convert.ToSingle in the current culture. An entry without '^', or with a non-numeric
            // quantity, throws out of this method.
            var c = new List<MoreInfoSurplus>();
            if (!string.IsNullOrWhiteSpace(moreInfoString))
            {
                var dpNames = moreInfoString.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var n in dpNames)
                {
                    c.Add(new MoreInfoSurplus() { IsValid = true, Name = n.Substring(0, n.IndexOf("^")), Quantity = Convert.ToSingle(n.Substring(n.IndexOf("^") + 1)) });
                }
            }
            return c;
        }
        public static string Merge(this string moreInfo1, string MoreInfo2)
        {
            // Both inputs are split into color and size dictionaries. A malformed entry, or a name
            // repeated within one group, makes getDictionary throw, and that exception leaves
            // Merge.
            var ColorDictionary = getDictionary(getColorString(moreInfo1));
            var SizeDictionary = getDictionary(getSizeString(moreInfo1));
            var ColorDictionary2 = getDictionary(getColorString(MoreInfo2));
            var SizeDictionary2 = getDictionary(getSizeString(MoreInfo2));

            foreach (var d in ColorDictionary2)
            {
                // A name present in both inputs has its quantities added, and a new name is
                // appended. For example, "Color:red^2;" merged with "Color:red^1;blue^3;" gives
                // red 3 and blue 3, and with no size group the result still ends in '|'.
                if (ColorDictionary.TryGetValue(d.Key, out var v))
                {
                    v = v + d.Value;
                    ColorDictionary[d.Key] = v;
                }
                else
                    ColorDictionary.Add(d.Key, d.Value);
            }
            foreach (var d in SizeDictionary2)
            {
                if (SizeDictionary.TryGetValue(d.Key, out var v))
                {
                    v = v + d.Value;
                    SizeDictionary[d.Key] = v;
                }
                else
                    SizeDictionary.Add(d.Key, d.Value);
            }
            return GetString(ColorDictionary, SizeDictionary);
        }

        /// <summary>
        /// Writes each pair as key^value; under its prefix, formatting the float values in the
        /// current culture. A color group is always followed by '|', even when there is no size
        /// group, while a size-only result has no '|'. Two empty dictionaries give an empty string.
        /// getColorString and getSizeString can read both forms back.
        /// </summary>
        public static string GetString(Dictionary<string, float> ColorGroup, Dictionary<string, float> SizeGroup)
        {
            var ColorExpress = string.Empty;
            if (ColorGroup.Count > 0)
            {
                ColorExpress = "Color:";
                foreach (var c in ColorGroup)
                {
                    ColorExpress += $"{c.Key}^{c.Value};";
                }
            }
            var SizeExpress = string.Empty;
            if (SizeGroup.Count > 0)
            {
                SizeExpress = "Size:";
                foreach (var c in SizeGroup)
                {
                    SizeExpress += $"{c.Key}^{c.Value};";
                }
            }
            if (string.IsNullOrWhiteSpace(ColorExpress))
            {
                if (string.IsNullOrWhiteSpace(SizeExpress))
                {
                    return string.Empty;
                }
                else
                {
                    return SizeExpress;
                }
            }
            else
            {
                return ColorExpress + "|" + SizeExpress;
            }
        }

        /// <summary>
        /// Uses the same layout as the dictionary overload but leaves out entries whose IsValid is
        /// false. A non-empty list whose entries are all invalid still writes its bare prefix, for
        /// example "Color:|".
        /// </summary>
        public static string GetString(List<MoreInfoSurplus> ColorGroup, List<MoreInfoSurplus> SizeGroup)
        {
            var ColorExpress = string.Empty;
            if (ColorGroup.Count > 0)
            {
                ColorExpress = "Color:";
                foreach (var c in ColorGroup)
                {
                    if (c.IsValid)
                    {
                        ColorExpress += $"{c.Name}^{c.Quantity};";
                    }
                }
            }
            var SizeExpress = string.Empty;
            if (SizeGroup.Count > 0)
            {
                SizeExpress = "Size:";
                foreach (var c in SizeGroup)
                {
                    if (c.IsValid)
                    {
                        SizeExpress += $"{c.Name}^{c.Quantity};";
                    }
                }
            }
            if (string.IsNullOrWhiteSpace(ColorExpress))
            {
                if (string.IsNullOrWhiteSpace(SizeExpress))
                {
                    return string.Empty;
                }
                else
                {
                    return SizeExpress;
                }
            }
            else
            {
                return ColorExpress + "|" + SizeExpress;
            }
        }

        /// <summary>
        /// Entries are taken as already formatted name^quantity text and joined with ';', so no ';'
        /// follows the last one: ["red^2", "blue^1"] with no sizes gives "Color:red^2;blue^1|".
        /// </summary>
        public static string GetString(List<string> ColorGroup, List<string> SizeGroup)
        {
            var ColorExpress = string.Empty;
            if (ColorGroup.Count > 0)
            {
                ColorExpress = "Color:" + string.Join(";", ColorGroup);
            }
            var SizeExpress = string.Empty;
            if (SizeGroup.Count > 0)
            {
                SizeExpress = "Size:" + string.Join(";", SizeGroup);
            }
            if (string.IsNullOrWhiteSpace(ColorExpress))
            {
                if (string.IsNullOrWhiteSpace(SizeExpress))
                {
                    return string.Empty;
                }
                else
                {
                    return SizeExpress;
                }
            }
            else
            {
                return ColorExpress + "|" + SizeExpress;
            }
        }

        /// <summary>
        /// Get Color and Size Group from MoreSurplus String
        /// For List Nums with Values
        /// No Error Handling, Should handle what Error maybe
        /// </summary>
        /// <param name="moreInfo">MoreSurplus String</param>
        /// <returns></returns>
        public static Dictionary<string, float> getDictionary(this string moreInfo)
        {
            // Takes one group's entries, as returned by getColorString or getSizeString; null or
            // blank input gives an empty dictionary.
            var MoreInfoKVPs = new Dictionary<string, float>();
            if (!string.IsNullOrWhiteSpace(moreInfo))
            {
                var dpNames = moreInfo.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var n in dpNames)
                {
                    var kv = n.Split(new char[] { '^' });
                    // Each entry is split on every '^', and only the first two parts are used.
                    // Dictionary.Add throws on a repeated name, a missing '^' throws on kv[1], and
                    // a non-numeric quantity throws in Convert.ToSingle; nothing is caught here.
                    MoreInfoKVPs.Add(kv[0], Convert.ToSingle(kv[1]));
                }
            }
            return MoreInfoKVPs;
        }
    }
}
