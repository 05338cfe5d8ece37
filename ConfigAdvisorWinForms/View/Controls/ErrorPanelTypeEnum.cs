/*
 * Error panel kinds, explicitly numbered starting at one.
 */
namespace ConfigAdvisorWinForms.View.Controls
{
    public enum ErrorPanelTypeEnum{
        PingType = 1,
        Other = 2,
        /// <summary>
        /// Implicitly gets value 3, one after Other.
        /// </summary>
        GPSNOSIGNAL
    }
}
