/*
 * Parses '|'-separated expressions into lists of basic ingredients, categories, paid ingredients
 * and taste groups, and turns those lists back into text through the Extention methods. The
 * constructors split on '|' and drop empty pieces, while each ToExpression writes a comma after
 * every item, so its output is a different format from the one the constructors read.
 * PaidIngredients also carries prices, which Sum totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Models.Foods.Ingredients
{
    public class BasicIngredient
    {
        public string Name { get; set; }
    }

    public class BasicIngredients
    {
        public List<BasicIngredient> Ingredients { get; set; } = new List<BasicIngredient>();

        public BasicIngredients()
        {
        }

        /// <summary>
        /// Each non-empty '|' piece becomes one ingredient name exactly as written, so
        /// "Tomato|Cheese||" gives Tomato and Cheese. Null or blank input leaves the list empty.
        /// </summary>
        public BasicIngredients(string Expression)
        {
            if (string.IsNullOrWhiteSpace(Expression))
            {
                return;
            }
            else
            {
                var extractGroup = Expression.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var group in extractGroup)
                {
                    Ingredients.Add(new BasicIngredient { Name = group });
                }
            }
        }
    }

    public class Category
    {
        public string Name { get; set; }
    }
    public class Categories
    {
        public List<Category> CategoryCollection { get; set; } = new List<Category>();

        public Categories() { }
        /// <summary>
        /// Uses the same splitting as BasicIngredients: each non-empty '|' piece becomes one
        /// category name.
        /// </summary>
        public Categories(string Expression)
        {
            if (string.IsNullOrWhiteSpace(Expression))
            {
                return;
            }
            else
            {
                var extractGroup = Expression.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var group in extractGroup)
                {
                    CategoryCollection.Add(new Category() { Name = group });
                }
            }
        }
    }

    public static class Extention
    {
        /// <summary>
        /// Lists only checked tastes, each followed by ','. Mild checked and Hot unchecked gives
        /// "Mild,", and with none checked the result is empty. Tastes must not be null.
        /// </summary>
        public static string ToExpression(this TasteGroup tasteGroup)
        {

            var Expression = string.Empty;
            foreach (var s in tasteGroup.Tastes)
            {
                if (s.Checked)
                {
                    Expression += s.Text;
                    Expression += ",";
                }
            }
            return Expression;
        }
        public static string ToExpression(this BasicIngredients basicIngredients)
        {

            var Expression = string.Empty;
            foreach (var s in basicIngredients.Ingredients)
            {
                Expression += s.Name;
                Expression += ",";
            }
            return Expression;
        }
        /// <summary>
        /// Writes the name, the price formatted with N2 in the current culture and the quantity, so
        /// Cheese at 0.5 times 2 gives "Cheese:0.50 x2,". The output contains no '|', so the
        /// PaidIngredients constructor reads nothing from it.
        /// </summary>
        public static string ToExpression(this PaidIngredients paidIngredients)
        {
            var Expression = string.Empty;
            foreach (var s in paidIngredients.Ingredients)
            {
                Expression += $"{s.Name}:{s.Price:N2} x{s.Quantity},";
            }
            return Expression;
        }
        public static string ToExpression(this Categories categories)
        {
            var Expression = string.Empty;
            foreach (var s in categories.CategoryCollection)
            {
                Expression += s.Name;
                Expression += ",";
            }
            return Expression;
        }

        /// <summary>
        /// Totals price times quantity over all ingredients: 0.50 x 2 plus 1.20 x 1 gives 2.20, and
        /// an empty list gives 0.
        /// </summary>
        public static decimal Sum(this PaidIngredients paidIngredients)
        {
            return paidIngredients.Ingredients.Select(i => i.Price * i.Quantity).Sum();
        }
    }

    public class PaidIngredient
    {
        public decimal Price { get; set; }
        public string Name { get; set; }
        public int Quantity { get; set; }
    }

    public class PaidIngredients
    {
        public List<PaidIngredient> Ingredients { get; set; } = new List<PaidIngredient>();

        public PaidIngredients()
        {

        }

        /// <summary>
        /// Only expressions containing '|' are read, so a single "Cheese:0.50" without '|' adds
        /// nothing. Each piece is split on a full-width colon if it contains one, and on ':'
        /// otherwise.
        /// </summary>
        public PaidIngredients(string Expression)
        {
            if (string.IsNullOrWhiteSpace(Expression))
            {
                return;
            }
            //Test if still OLD Version
            else if (Expression.Contains("|"))
            {
                var extractGroup = Expression.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var group in extractGroup)
                {
                    var ExtractEle = group.Contains("：") ? "：" : ":";
                    var Items = group.Split(ExtractEle.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    var price = 0.0m;
                    // A missing or unparseable price leaves the price at 0; prices are read with
                    // the invariant culture, so '.' is the decimal point. A piece made only of
                    // colons leaves Items empty, and Items[0] then throws out of the constructor.
                    // Every ingredient gets quantity 1, so "Cheese:0.50|Ham:1.20" gives Cheese
                    // 0.50 and Ham 1.20.
                    try
                    {
                        price = decimal.Parse(Items[1],System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch (Exception)
                    {
                    }
                    Ingredients.Add(new PaidIngredient { Name = Items[0], Price = price, Quantity = 1 });
                }
            }


        }
    }

    public class Taste
    {
        public string Text { get; set; }
        public bool Checked { get; set; } = false;
    }

    public class TasteGroup
    {
        public List<Taste> Tastes { get; set; }
    }

    public class TasteControls
    {
        /// <summary>
        /// TasteGroups is created before the blank check, so it is an empty list even for blank
        /// input.
        /// </summary>
        public TasteControls(string express)
        {
            TasteGroups = new List<TasteGroup>();
            if (string.IsNullOrWhiteSpace(express))
            {
                return;
            }
            else
            {
                var extractGroup = express.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (var group in extractGroup)
                {
                    var subGroup = new TasteGroup();
                    subGroup.Tastes = new List<Taste>();
                    // A piece containing '-' becomes a choice group whose first taste is checked
                    // and the rest unchecked. "Mild-Medium-Hot|Salt" gives Mild checked with
                    // Medium and Hot unchecked, then a group holding only Salt, checked. A piece
                    // made only of dashes yields an empty group.
                    if (group.Contains("-"))
                    {
                        var tastes = group.Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        var isSelected = false;
                        foreach (var taste in tastes)
                        {
                            subGroup.Tastes.Add(new Taste() { Checked = !isSelected, Text = taste });
                            isSelected = true;
                        }
                    }
                    else
                    {
                        subGroup.Tastes.Add(new Taste() { Checked = true, Text = group });
                    }
                    TasteGroups.Add(subGroup);
                }
            }
        }
        public List<TasteGroup> TasteGroups { get; set; }
    }
}
