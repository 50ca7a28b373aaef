/*
 * Maps each non-null public property of any object to a name/value pair by reflection.
 */
namespace GreeceEInvoice.Models.Extensions
{
    public static class Dictionary
    {
        public static System.Collections.Generic.Dictionary<string, string> toDictionary<T>
        (T value)
        {
            var properties = new System.Collections.Generic.Dictionary<string, string>();
            var valueType = value.GetType();
            foreach (var prop in valueType.GetProperties())
            {
                var propValue = prop.GetValue(value);

                if (propValue != null)
                {
                    // Each non-null value must be a string, or this cast throws
                    // InvalidCastException; int or DateTime properties always throw.
                    properties.Add(prop.Name, (string)propValue);
                }
            }
            return properties;
        }
    }
}
