/*
 * Default English captions for the main and settings forms, one public field per caption, read
 * through the shared FormText.Current instance.
 */
using Sunny.UI;

namespace Obsalin
{
    public class FormText : BaseConfig<FormText>
    {
        /// <summary>
        /// Tests compare control texts with these fields, so changing a value changes what the
        /// labels, buttons, menu items and tabs must show.
        /// </summary>
        public string Category = "Category", LimitResults = "Limit results", Data = "Data", SaveToList = "Save to list",
            Options = "Options", IsDebug = "Debug", IsLoadImages = "Load images", Start = "Start", Stop = "Stop",
            Continue = "Continue", ExportToExcel = "Export to Excel", OtherOptions = "Other options", Actions = "Actions",
            ClearCache = "Clear cache", Test = "Test", Process = "Process", Results = "Results", Logs = "Logs",
            Filters = "Filters", Login = "Login", Username = "Username", Password = "Password",
            IsSaveOnlyHasPhone = "Save only with phone", Interval = "Interval", GetList = "Get list", GetDetail = "Get detail",
            NextPage = "Next page", Seconds = "seconds", FilterBlockedUrls = "Blocked URLs, one a line",
            ResetDefault = "Reset to default", PhoneInitial = "phone initial";
    }
}
