using System.ComponentModel;
using System.Globalization;

namespace CYBEREL.Service.AppEnviroment
{
    /// <summary>
    /// Reads settings from the environment.
    /// </summary>
    public static class AppEnviromentService
    {
        /// <summary>
        /// Reads the variable and converts it to T. When it is absent the default text is used, and
        /// an empty text gives default(T). An absent required variable throws.
        /// </summary>
        public static T GetEnvironmentVariable<T>(string name, string defaultValue, bool required)
        {
            var value = Environment.GetEnvironmentVariable(name);
            if (string.IsNullOrEmpty(value))
            {
                if (required)
                {
                    throw new InvalidOperationException($"The environment variable {name} is not set.");
                }
                value = defaultValue;
            }
            if (string.IsNullOrEmpty(value))
            {
                return default;
            }
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(null, CultureInfo.InvariantCulture, value);
        }
    }
}
