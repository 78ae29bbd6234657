/*
 * Loads a configuration type from a JSON file beside the program, once per type, and defines the
 * interface texts with English defaults. BaseConfig<UiTextConfig>.Current gives one shared
 * instance. The first read chooses between UiTextConfig.json and the constructor's values, and
 * later reads reuse that choice.
 */
using System;
using System.IO;
using Newtonsoft.Json;

namespace Obsalin
{
    public class BaseConfig<T> where T : new()
    {
        /// <summary>
        /// Lazy&lt;T&gt; runs Load at most once per closed type and is thread-safe by default, so
        /// concurrent first reads share one instance.
        /// </summary>
        private static readonly Lazy<T> current = new Lazy<T>(Load);

        // Read once: from T's JSON file beside the program when there is one, else T's defaults.
        public static T Current => current.Value;

        private static T Load()
        {
            // The file name comes from the type's short name, so UiTextConfig reads
            // UiTextConfig.json from the base directory.
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, typeof(T).Name + ".json");
            // Json.NET builds T with its parameterless constructor and then sets only the
            // properties the file holds, so a text the file omits keeps its English default.
            return File.Exists(file) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(file)) : new T();
        }
    }

    public class UiTextConfig
    {
        public string Stop { get; set; }
        public string Start { get; set; }
        public string GetList { get; set; }
        public string GetDetail { get; set; }
        public string DetailDataNotFound { get; set; }
        public string DuplicateData { get; set; }
        public string Completed { get; set; }
        public string Options { get; set; }
        public string Filters { get; set; }
        public string Login { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string IsSaveOnlyHasPhone { get; set; }
        public string Interval { get; set; }
        public string NextPage { get; set; }
        public string Seconds { get; set; }
        public string FilterBlockedUrls { get; set; }
        public string ResetDefault { get; set; }
        public string PhoneInitial { get; set; }

        public UiTextConfig()
        {
            Stop = "Stop";
            Start = "Start";
            GetList = "Get list";
            GetDetail = "Get detail";
            DetailDataNotFound = "Detail data not found";
            DuplicateData = "Duplicate data";
            Completed = "Completed";
            Options = "Options";
            Filters = "Filters";
            Login = "Login";
            Username = "Username";
            Password = "Password";
            IsSaveOnlyHasPhone = "Save only leads with a phone";
            Interval = "Interval";
            NextPage = "Next page";
            Seconds = "seconds";
            FilterBlockedUrls = "Blocked URLs";
            ResetDefault = "Reset to default";
            PhoneInitial = "Phone initial";
        }
    }
}
