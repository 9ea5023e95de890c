/*
 * Lists date display formats with explicit values 0 to 9, so a stored number always maps to the
 * same format.
 */
namespace PDFSnS.PreferedSigAppearance
{
    public enum DateType
    {
        DATE_TIME_ZONE_EU = 0,
        DATE_TIME_ZONE_US = 1,
        DATE_TIME_YYYY_MM_DD = 2,
        FULL_DAY_DATE_TIME_ZONE = 3,
        DATE_TIME_EU = 4,
        DATE_TIME_US = 5,
        DATE_EU = 6,
        DATE_US = 7,
        REGIONAL_SETTINGS_LONG = 8,
        REGIONAL_SETTINGS_SHORT = 9
    };
}
