/*
 * Two tab identifiers, Welcome and ShareSettings, for choosing a tab.
 */
namespace AppAdvisory
{
    public enum VSTab
    {
        Welcome,
        ShareSettings
    }
}
