/*
 * Screen layouts: each aspect ratio or resolution appears as a horizontal and a vertical pair.
 */
namespace AlmeVik
{
    public enum ScreenMode
    {
        HORIZONTAL_16_9 = 0,
        VERTICAL_16_9 = 1,
        HORIZONTAL_16_10 = 2,
        VERTICAL_16_10 = 3,
        HORIZONTAL_4_3 = 4,
        VERTICAL_4_3 = 5,
        HORIZONTAL_800_480 = 6,
        VERTICAL_800_480 = 7
    }
}
