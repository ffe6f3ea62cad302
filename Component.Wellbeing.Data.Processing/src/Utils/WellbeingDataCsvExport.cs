/*
 * Builds CSV text by reflecting over public properties: a header row from the first item's type,
 * then one comma-joined row per item. An ActivityRecord property is flattened into
 * ActivityRecord's own columns, and other non-simple values are expanded recursively. The
 * constructor switches the current thread to the invariant culture and Dispose restores the
 * earlier culture, so the invariant formatting holds only between construction and disposal on
 * that thread.
 */
using System.Globalization;
using System.Reflection;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Extensions;

namespace Component.Wellbeing.Data.Processing.Utils
{
    public class WellbeingDataCsvExport : IDisposable
    {
        private readonly CultureInfo _currentCultureBackup;

        public WellbeingDataCsvExport()
        {
            _currentCultureBackup = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public string CreateCsvData(IEnumerable<object> data)
        {
            try
            {
                var fitbitPackages = data.ToList();
                // Headers come only from the first element's type. An empty list makes First
                // throw, and the catch below turns that into the returned text.
                var firstProperty = fitbitPackages.First().GetType();
                var headers = string.Join(",", firstProperty.GetProperties()
                    .SelectMany<PropertyInfo, string>(p => p.Name != "ActivityRecord"
                                        ? new List<string>() {p.Name}
                                        : typeof(ActivityRecord).GetProperties().Select(arp => arp.Name)));

                var list = new List<string>() {headers};
                list.AddRange(fitbitPackages.Select(CreateCsvFromObject));

                var csv = string.Join("\n", list);
                return csv;
            }
            catch(Exception exception)
            {
                // Any failure returns the exception message as the result text instead of
                // throwing.
                return exception.Message;
            }
        }
        
        private static string CreateCsvFromObject(object obj)
        {
            // A null ActivityRecord emits one "null" per ActivityRecord property so the row keeps
            // the header's column count, while any other null becomes a single "null".
            var values = string.Join(",", obj.GetType().GetProperties().Select(p => p.GetValue(obj) != null ? GetPropertyString(p.GetValue(obj))
                : p.Name != "ActivityRecord" ? "null" : string.Join(",", typeof(ActivityRecord).GetProperties().Select(_ => "null"))));
            
            return values;
        }

        private static string GetPropertyString(object package)
        {
            var type = package.GetType();
            // Simple values are formatted with ToString under the invariant culture set in the
            // constructor, and any other object is expanded into its own comma-joined property
            // values.
            if(type.IsPrimitive || type == typeof(DateTime) || type == typeof(TimeSpan) || type.IsEnum || type == typeof(string))
            {
                return package.ToString();
            }
            
            return CreateCsvFromObject(package);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Restores the culture captured in the constructor onto whichever thread calls
            // Dispose.
            Thread.CurrentThread.CurrentCulture = _currentCultureBackup;
        }
    }
}
