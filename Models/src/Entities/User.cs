/*
 * Defines users and their rights, and converts rights to and from a compact string. ToStringSQL
 * writes only granted rights as "id:True;" pairs. ToListUserRight rebuilds a full list with every
 * UserRights value, each false unless the string grants it. ToBarcode is a separate helper that
 * shapes a string to thirteen characters.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Models.Enums;

namespace Models.Entities
{
    public class User
    {
        public int Id { get; set; }
        [Required]
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Validation fails unless ComfirmPassword equals Password.
        /// </summary>
        [Compare("Password", ErrorMessage = "两次输入的密码不匹配")]
        public string ComfirmPassword { get; set; }
        public int MaxPasswordTryTime { get; set; }
        public DateTime LastLogin { get; set; }
        public List<UserRight> UserRights { get; set; } = new List<UserRight>();
    }

    public class UserRight
    {
        public UserRights ID { get; set; }
        public bool Value { get; set; }
    }

    public static class ExtenstionMethods
    {
        public static string ToStringSQL(this List<UserRight> userRights)
        {
            string ToReturn = string.Empty;
            foreach (var m in userRights)
            {
                if (m.Value == true)
                {
                    // Writes the enum's number and the bool, e.g. a granted ChangePrice gives
                    // "4:True;"; an empty or all-false list gives an empty string.
                    ToReturn += string.Format("{0}:{1};", (int)m.ID, m.Value);
                }
            }
            return ToReturn;
        }

        public static List<UserRight> ToListUserRight(this string str)
        {
            List<UserRight> userRights = new List<UserRight>();
            // Every value is seeded as false first, so a right missing from the string reads back
            // as not granted.
            foreach (UserRights m in Enum.GetValues(typeof(UserRights)))
            {
                UserRight userright = new UserRight { ID = m, Value = false };
                userRights.Add(userright);
            }
            // Any failure, such as a null string, an unknown id or a bad bool, is swallowed.
            // Entries read before the failure keep their values, later ones stay false, and when
            // an id appears twice the later entry wins.
            try
            {
                string[] strs = str.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in strs)
                {
                    string[] ss = s.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    userRights.Where(u => u.ID == (UserRights)(int.Parse(ss[0]))).FirstOrDefault().Value = bool.Parse(ss[1]);
                }
            }
            catch (Exception)
            {
            }
            return userRights;
        }

        /// <summary>
        /// For non-null input the result is always thirteen characters: longer strings keep their
        /// first thirteen, and shorter ones are padded on the left.
        /// </summary>
        public static string ToBarcode(this string str, bool PadZero)
        {
            // Thirteen characters pass through unchanged, except when the string starts with '!':
            // then every '!' becomes a space, e.g. "!123456789012" gives " 123456789012".
            if (str.Length == 13)
            {
                if (str.StartsWith("!"))
                    return str.Replace("!", " ");
                return str;
            }
            else if (str.Length > 13)
                return str.Substring(0, 13);
            else
            {
                if (str.Length == 12)
                {
                    // PadZero affects only twelve-character input, adding one leading '0' instead
                    // of a space; shorter input is always padded with spaces.
                    if (PadZero)
                        return str.PadLeft(13, '0');
                    else
                        return str.PadLeft(13);
                }
                else
                    return str.PadLeft(13);
            }
        }
    }
}
